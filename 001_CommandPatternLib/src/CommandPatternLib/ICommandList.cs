/*
 * Declares a command list that holds commands with help text, added as synchronous actions or
 * async functions. Commands run by name with string parameters, and GetHelp describes them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public interface ICommandList
    {
        void AddCommand(string StrCommand, Action<string[]> command, string help);

        void AddCommandAsync(string StrCommand,Func<string[],Task> command, string help);
        
        IEnumerable<string> GetCommandNames();
        
        Task ExecuteAsync(string StrCommand, string[] parameters);

        string GetHelp();
    }
}
