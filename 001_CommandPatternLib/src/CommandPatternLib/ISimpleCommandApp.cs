/*
 * Declares a console app that keeps command lists per Type, with CurrentType choosing the active
 * list. Lists can be added whole or commands one at a time, and RunAsync runs the prompt.
 */
using System;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public interface ISimpleCommandApp
    {
        Type CurrentType { get; set; }
        void AddCommandList(ICommandList commandList, Type type);
        void AddCommandList(ICommandList commandList);
  
        void RegisterCommand(string strCommand, Action<string[]> command, string Help, Type type);

        void RegisterCommand(string strCommand, Func<string[], Task> command, string Help,Type type);


        Task RunAsync();
    }
}
