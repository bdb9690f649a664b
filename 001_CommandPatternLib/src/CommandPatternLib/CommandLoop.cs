/*
 * Runs a console prompt that splits each line on commas into a command and parameters, then
 * executes it in the repository's current category.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public class CommandLoop:ICommandLoop
    {
        /// <summary>
        /// Must be set before RunAsync. The loop calls ExecuteAsync without a category, which needs
        /// the repository to have a current category selected.
        /// </summary>
        public ICommandRepository commandRepository { get; set; }

    
        public async Task RunAsync() 
        {
            string command ="";
            object[] parameters = null;
            while (true) 
            {
                Console.Write(">");
                command = Console.ReadLine() ?? "exit";
                parameters = new object[] { };
                   
                if (command.Contains(","))
                {
                    // 'add,1,2' gives command 'add' and parameters '1' and '2'. Spaces are not
                    // separators and stay inside each piece.
                    var v = command.Split(',');
                    command = v[0];
                    parameters = v.Skip(1).ToArray();
                }
                if (command.ToLower() == "exit")
                {
                    break;
                }
                else if(command.ToLower() == "clear")
                {
                    Console.Clear(); continue;
                }
                await commandRepository.ExecuteAsync(command, parameters);
            }
        }
    }
}
