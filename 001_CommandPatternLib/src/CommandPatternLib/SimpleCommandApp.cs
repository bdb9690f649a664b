/*
 * Runs a console prompt over command lists kept per Type, always dispatching to the list for
 * CurrentType, which starts as object. Commands are added as whole ICommandList objects or one at
 * a time, with a CommandList created for a type on first use. Each input line is split into a
 * command and parameters. exit, clear and help are handled here, and any other name runs if the
 * current list knows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public class SimpleCommandApp:ISimpleCommandApp
    {
        public Type CurrentType { get; set; }
        /// <summary>
        /// A list must exist for CurrentType before RunAsync handles help or any ordinary command,
        /// because the indexer throws KeyNotFoundException for a missing key.
        /// </summary>
        readonly Dictionary<Type, ICommandList> commandRepo = new Dictionary<Type, ICommandList>();
        

        public SimpleCommandApp() 
        { 
            CurrentType = typeof(object);
        }

        public async Task RunAsync() 
        {
            string[] parameters = new string[] { };
            string objType = null;
          
            while (true) 
            {
                Console.Write(objType+"> ");
                var input = Console.ReadLine(); // Example: "printobject 1,2,3" or "printobject,2,3"
                // A null line means input has ended and leaves the loop.
                if (input == null) return;
               
                // Splits once at the first space or comma and trims both parts, so 'printobject
                // 1,2,3' and 'printobject,2,3' both give command 'printobject'. The remainder is
                // then split on commas and spaces with empty pieces dropped.
                var parts = input.Split(new[] { ' ', ',' }, 2).Select(x=>x.Trim()).ToArray();
                var command = parts[0];
                
                if (parts.Length > 1)
                {
                    parameters = parts[1].Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    parameters = new string[] { };
                }

                // The built-in words match only in lower case.
                switch (command)
                {
                    case "exit":
                        return;
                    case "clear":
                        Console.Clear();
                        break;
                    case "help":
                        Console.WriteLine(commandRepo[CurrentType].GetHelp());
                        break;
                    default:
                        if (commandRepo[CurrentType].GetCommandNames().Select(x => x.ToLower()).Contains(command.ToLower()))
                        {
                            await commandRepo[CurrentType].ExecuteAsync(command, parameters);
                        }
                        else
                        {
                            Console.WriteLine($"Unknown command: {command}");
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Replaces any list already stored for that type.
        /// </summary>
        public void AddCommandList(ICommandList commandList,Type type) => commandRepo[type] = commandList;
        
        public void AddCommandList(ICommandList commandList) => AddCommandList(commandList, typeof(object));
  
        public void RegisterCommand(string strCommand, Action<string[]> command,string Help,Type type) 
        {
            // Creates the type's list on first use. Adding a name already in that list throws from
            // CommandList.
            if(!commandRepo.ContainsKey(type))
                commandRepo[type] = new CommandList();
            
            commandRepo[type].AddCommand(strCommand, command, Help);

        }

        public void RegisterCommand(string strCommand, Func<string[],Task> command, string Help, Type type)
        {
            if (!commandRepo.ContainsKey(type))
                commandRepo[type] = new CommandList();

            commandRepo[type].AddCommandAsync(strCommand, command, Help);
        }
    }
}
