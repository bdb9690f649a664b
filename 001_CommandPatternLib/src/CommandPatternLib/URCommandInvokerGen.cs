/*
 * Typed version of the undo/redo invoker, where registered commands act on a receiver of type T
 * and a linear history supports undo and redo. It calls Update with the current receiver before
 * Execute and also before every Undo and Redo, so each command acts on the latest state. Each step
 * prints the resulting receiver's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public class URCommandInvoker<T>:IURCommandInvoker<T> where T:ICommandReceiver
    {
        private Dictionary<string, Tuple<IURCommand<T>, Predicate<string>>> commands;
        private List<IURCommand<T>> commandList;
        /// <summary>
        /// Index of the last applied history entry. It is -1 when nothing is applied or everything
        /// has been undone.
        /// </summary>
        private int CommandIndex;
        private T current ;

        public URCommandInvoker(T obj) 
        {
            commands = new Dictionary<string, Tuple<IURCommand<T>, Predicate<string>>>();
            commandList = new List<IURCommand<T>>();
            CommandIndex = -1;
            current = obj;
        }

        public void Execute(string Command, object[] parameters)
        {
            if (commands.Keys.Contains(Command))
            {
                if (commands[Command].Item2.Invoke(Command))
                {
                    commands[Command].Item1.Update(current);
                    // Drops undone entries past CommandIndex before appending. History A,B,C with
                    // index 0 becomes A, then A plus the new command, with index 1.
                    commandList.RemoveRange(CommandIndex + 1, commandList.Count - CommandIndex - 1);
                    commandList.Add(commands[Command].Item1);
                    CommandIndex = commandList.Count - 1;
                    current = commandList[CommandIndex].Execute(parameters);
                    Console.WriteLine(current.GetState());
                }

            }
            if (Command == "undo")
            {
                if (CommandIndex < 0)
                    return;
                // The command receives the current receiver before Undo, and the index steps back
                // only after the state is printed.
                commandList[CommandIndex].Update(current);
                current = commandList[CommandIndex].Undo();
                Console.WriteLine(current.GetState());
                CommandIndex--;
            }
            if (Command == "redo")
            {
                if (commandList.Count > CommandIndex+1)
                {
                    // The entry to redo is the one just past CommandIndex, and it receives the
                    // current receiver before the index moves onto it.
                    commandList[CommandIndex + 1].Update(current);
                    current = commandList[++CommandIndex].Redo();
                    Console.WriteLine(current.GetState());
                }
            }

        }

        public void AddCommand(string strCommand, IURCommand<T> commandObj, Predicate<string> predicate)
        {
            commands.Add(strCommand, new Tuple<IURCommand<T>, Predicate<string>>(commandObj, predicate));
        }
        public IEnumerable<string> getCommands()
        {
            return commands.Keys.ToList();
        }

        /// <summary>
        /// Runs synchronously and returns an already completed task, so awaiting callers gain no
        /// concurrency.
        /// </summary>
        public Task ExecuteAsync(string command, object[] parameters)
        {
            Execute(command, parameters);
            return Task.CompletedTask;
        }
    }
}
