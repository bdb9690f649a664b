/*
 * Runs undoable commands against one receiver and keeps a linear history for undo and redo.
 * Execute first tries a registered command, then separately checks for the words undo and redo.
 * Each step replaces the current receiver with the one the command returns and prints its state.
 * CommandIndex marks the last applied entry in commandList, and -1 means nothing is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public class URCommandInvoker:IURCommandInvoker
    {
        /// <summary>
        /// Each name maps to its command object and the predicate that must accept the name before
        /// the command runs.
        /// </summary>
        private Dictionary<string, Tuple<IURCommand, Predicate<string>>> commands;
        private List<IURCommand> commandList;
        private int CommandIndex;
        private ICommandReceiver current ;

        public URCommandInvoker(ICommandReceiver obj) 
        {
            commands = new Dictionary<string, Tuple<IURCommand, Predicate<string>>>();
            commandList = new List<IURCommand>();
            CommandIndex = -1;
            current = obj;
        }

        public void Execute(string Command, object[] parameters)
        {
            if (commands.Keys.Contains(Command))
            {
                // The predicate receives the command name, not the parameters.
                if (commands[Command].Item2.Invoke(Command))
                {
                    commands[Command].Item1.Update(current);
                    // Running a new command discards the redo tail past CommandIndex. With history
                    // A,B,C and index 1, C is removed and the new command appended, leaving index
                    // 2.
                    commandList.RemoveRange(CommandIndex + 1, commandList.Count - CommandIndex - 1);
                    // The registered instance itself is stored, so running the same command twice
                    // puts one object in the history twice.
                    commandList.Add(commands[Command].Item1);
                    CommandIndex = commandList.Count - 1;
                    current = commandList[CommandIndex].Execute(parameters);
                    Console.WriteLine(current.GetState());
                }

            }
            // These checks are separate from the branch above, so undo and redo are handled
            // whether or not a command of that name is registered.
            if (Command == "undo")
            {
                if (CommandIndex < 0)
                    return;
                // The post-decrement undoes the entry at the current index and then steps back, so
                // index 2 undoes entry 2 and leaves 1. No Update call comes before Undo here.
                current = commandList[CommandIndex--].Undo();
                Console.WriteLine(current.GetState());
            }
            if (Command == "redo")
            {
                // Redo applies the entry just past CommandIndex only if one exists, so after a new
                // command discards the tail there is nothing to redo.
                if (commandList.Count > CommandIndex + 1)
                {
                    current = commandList[++CommandIndex].Redo();
                    Console.WriteLine(current.GetState());
                }
            }

        }

        public void AddCommand(string strCommand, IURCommand commandObj, Predicate<string> predicate)
        {
            commands.Add(strCommand, new Tuple<IURCommand, Predicate<string>>(commandObj, predicate));
        }
        public IEnumerable<string> getCommands()
        {
            return commands.Keys.ToList();
        }

        public Task ExecuteAsync(string command, object[] parameters)
        {
            Execute(command, parameters);
            return Task.CompletedTask;
        }
    }
}
