/*
 * Declares the invoker for undoable commands typed to receiver T. Commands are added with a gating
 * predicate, run by name directly or as a task, and listed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public interface IURCommandInvoker<T> where T : ICommandReceiver
    {
        void Execute(string Command, object[] parameters);
        Task ExecuteAsync(string command, object[] parameters);
        void AddCommand(string strCommand, IURCommand<T> commandObj, Predicate<string> predicate);
        IEnumerable<string> getCommands();
    }
}
