using System.Collections.Generic;
using CommandPatternLib;

namespace Example
{
    // "add N" on a Counter, for both invokers. The invokers keep this one object and run it again and
    // again, so it keeps the amount of each run: undo takes back the last done, redo does the last undone again.
    public class AddCommand : IURCommand, IURCommand<Counter>
    {
        private Counter counter;
        private readonly Stack<int> done = new Stack<int>();
        private readonly Stack<int> undone = new Stack<int>();

        /// <summary>
        /// Throws InvalidCastException for a receiver that is not a Counter.
        /// </summary>
        public void Update(ICommandReceiver value) => counter = (Counter)value;

        public void Update(Counter value) => counter = value;

        public Counter Execute(object[] parameter)
        {
            // A new add drops what was undone, so redo cannot bring back an amount from before it.
            undone.Clear();
            // A missing parameter throws IndexOutOfRangeException, as the tests expect.
            done.Push(int.Parse(parameter[0].ToString()));
            counter.Value += done.Peek();
            return counter;
        }

        public Counter Undo() => Move(done, undone, -1);

        public Counter Redo() => Move(undone, done, 1);

        private Counter Move(Stack<int> from, Stack<int> to, int sign)
        {
            // With nothing to move, the counter stays as it is.
            if (from.TryPop(out int amount))
            {
                to.Push(amount);
                counter.Value += sign * amount;
            }
            return counter;
        }

        ICommandReceiver ICommand.Execute(object[] parameter) => Execute(parameter);

        ICommandReceiver IURCommand.Undo() => Undo();

        ICommandReceiver IURCommand.Redo() => Redo();
    }
}
