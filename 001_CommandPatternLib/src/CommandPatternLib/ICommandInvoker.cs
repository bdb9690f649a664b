/*
 * Declares a per-category store of named commands that accepts synchronous or task-returning
 * actions, runs them by name and lists their names.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public interface ICommandInvoker
    {
        Task ExecuteAsync(string command, object[] parameters);
        void RegisterCommand(string command, Func<object[], Task> action);

        void RegisterCommand(string command, Action<object[]> action);

        IEnumerable<string> getCommands();
    }
}
