/*
 * Declares a category-based console shell where commands are registered with help text under a
 * category, synchronously or asynchronously, and RunAsync drives the prompt.
 */
using System;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public interface ICommandApp
    {
        string CurrentCategory { get; set; } // Readable Property
        void RegisterCommand(string strCommand, Action<string[]> command, string Help, string Category);
        void RegisterCommand(string strCommand, Func<string[], Task> command, string Help, string Category);
        Task RunAsync();
    }
}
