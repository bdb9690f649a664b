/*
 * Maps category names to their own command invokers and tracks one selected invoker as the current
 * category. Registration and execution go either to a named category or to the current one. Names
 * that match no category are ignored rather than raising errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public class CommandRepository:ICommandRepository
    {
        /// <summary>
        /// Null until SetCurrentCategory is called with an existing category. The category-less
        /// ExecuteAsync and getCommands depend on it.
        /// </summary>
        private ICommandInvoker current;
        private Dictionary<string,ICommandInvoker> invokers = new Dictionary<string,ICommandInvoker>();
      

        public void RegisterCommand(string Category, string strCommand, Func<object[], Task> action) 
        {
            // A registration for an unknown category is dropped silently, so CreateCommandCategory
            // must come first.
            if (invokers.ContainsKey(Category))
                invokers[Category].RegisterCommand(strCommand, action);

        }
        public void RegisterCommand(string Category, string strCommand, Action<object[]> action)
        {
            if (invokers.ContainsKey(Category))
                invokers[Category].RegisterCommand(strCommand, action);

        }

        public void CreateCommandCategory(string Category)
        {
            // Calling this again for an existing category keeps its invoker and its commands.
            if (!invokers.ContainsKey(Category))
                invokers.Add(Category,new CommandInvoker());
        }

        public IEnumerable<string> getCommands(string Category)
        {
            if (invokers.ContainsKey(Category))
                return invokers[Category].getCommands().ToList();

            return Enumerable.Empty<string>();
        }

        public IEnumerable<string> getCommands()
        {
            if (current != null)
                return current.getCommands();

            return Enumerable.Empty<string>();
        }

        public void SetCurrentCategory(string Category)
        {
            if (invokers.ContainsKey(Category))
                current = invokers[Category];
        }

        public async Task ExecuteAsync(string command, object[] parameters)
        {
            // Requires a current category. With none set, current is null and this call throws
            // NullReferenceException.
            await current.ExecuteAsync(command, parameters);     
        }
        public async Task ExecuteAsync(string Category, string command, object[] parameters)
        {
            // An unknown category does nothing, as does an unknown command inside the invoker.
            if (invokers.Keys.Contains(Category))
                await invokers[Category].ExecuteAsync(command, parameters);

        }
        public IEnumerable<string> getAllCategories() 
        { 
            if(invokers != null)
                return invokers.Keys.ToList();

            return Enumerable.Empty<string>();
        }
    }
}
