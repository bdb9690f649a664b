/*
 * Declares an invoker for undoable commands, each added under a name with a predicate that gates
 * it, run directly or through a task, and listed by name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public interface IURCommandInvoker
    {
        void Execute(string Command, object[] parameters);
        Task ExecuteAsync(string command, object[] parameters);
        void AddCommand(string strCommand, IURCommand commandObj, Predicate<string> predicate);
        IEnumerable<string> getCommands();
    }
}
