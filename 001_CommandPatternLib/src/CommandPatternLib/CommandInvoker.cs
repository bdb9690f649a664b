/*
 * Holds one category's commands as awaitable delegates keyed by name and runs them by
 * case-insensitive lookup. Synchronous actions are wrapped so every entry can be awaited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public class CommandInvoker:ICommandInvoker
    {
        private readonly Dictionary<string, Func<object[], Task>> commands = new Dictionary<string, Func<object[], Task>>(); 

        public void RegisterCommand(string command, Func<object[], Task> action)
        {
            // Assigning through the indexer replaces any command already registered under the same
            // exact name.
            commands[command] = action;
        }
        
        public void RegisterCommand(string command, Action<object[]> action)
        {
            commands[command] = (parameters) =>
            {
                // Task.Run puts the synchronous action on the thread pool and returns a task that
                // completes or faults with it.
                return Task.Run(() => action(parameters));
            };
        }
        
        public async Task ExecuteAsync(string command, object[] parameters)
        {
            // Unknown names do nothing. If keys differ only by case, the first one enumerated is
            // run.
            if (commands.Keys.Select(x => x.ToLower()).Contains(command.ToLower()))
            {
                var cmd = commands.Keys.FirstOrDefault(x => x.ToLower() == command.ToLower());
                
                await commands[cmd](parameters);
            }
        }

        public IEnumerable<string> getCommands()
        {
            return commands.Keys;
        }
    }
}
