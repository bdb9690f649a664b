/*
 * Runs a console prompt for a typed undo/redo invoker. Registered names and the words undo and
 * redo go to the invoker until exit is entered, and unmatched input is ignored.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
namespace CommandPatternLib
{
    public class CommandLoop<T>:IURCommandLoop<T> where T:ICommandReceiver
    {
        public IURCommandInvoker<T> commandInvoker { get; set; }

        public CommandLoop(IURCommandInvoker<T> commandInvoker) 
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
                   
                // Parameters are parsed only when the line contains a space. The line is then
                // split on spaces and commas with empty pieces dropped, so 'add 1, 2' gives
                // command 'add' and parameters '1' and '2', while 'add,1' stays a single command
                // name.
                if (command.Contains(" "))
                {
                    var v = command.Split(new char[] {' ',','});
                    command = v[0];
                    parameters = v.Skip(1).Where(x => x.Length > 0).ToArray();
                }
                // exit matches in any case, and this loop has no clear command.
                if (command.ToLower() == "exit")
                {
                    break;
                }
                if(commandInvoker.getCommands().Select(x => x.ToLower()).Contains(command.ToLower()))
                {
                    await commandInvoker.ExecuteAsync(command, parameters);
                }
                else if(command.ToLower() == "undo" || command.ToLower()=="redo") 
                {
                    await commandInvoker.ExecuteAsync(command, parameters);
                }
            }
        }
    }

    
}
