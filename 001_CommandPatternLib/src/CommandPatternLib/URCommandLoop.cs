/*
 * Runs a console prompt for an undo/redo invoker. Each line is split on commas into a command and
 * parameters, and exit and clear are handled here. Registered names, plus undo and redo, go to the
 * invoker, and other input is ignored without a message.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
namespace CommandPatternLib
{
    public class URCommandLoop:IURCommandLoop
    {
        public IURCommandInvoker commandInvoker { get; set; }

        public URCommandLoop(IURCommandInvoker commandInvoker) 
        {
            this.commandInvoker = commandInvoker;
        }
        public async Task RunAsync() 
        {
            string command ="";
            object[] parameters = null;
            while (true) 
            {
                Console.Write(">");
                command = Console.ReadLine() ?? "exit";
                parameters = new object[] { };
                   
                // Only commas separate parameters, so 'add,5' gives command 'add' with parameter
                // '5', while 'add 5' stays one command name.
                if (command.Contains(","))
                {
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
                    Console.Clear();
                }
                else if (commandInvoker.getCommands().Select(x => x.ToLower()).Contains(command.ToLower()))
                {
                    await commandInvoker.ExecuteAsync(command, parameters);
                }
                else if (command.ToLower() == "undo" || command.ToLower() == "redo")
                {
                    await commandInvoker.ExecuteAsync(command, parameters);
                }
            }
        }
    }
}
