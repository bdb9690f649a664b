using CommandPatternLib;

namespace Example
{
    // The receiver of the undo modes: a whole number that "add" changes
    public class Counter : ICommandReceiver
    {
        public int Value { get; set; }

        /// <summary>
        /// Printed by the undo loops, such as "Value: 8" after add 5 and add 3.
        /// </summary>
        public string GetState() => "Value: " + Value;
    }
}
