/*
 * Declares an object that commands act on, whose GetState text the invokers print after each step.
 */
namespace CommandPatternLib
{
    public interface ICommandReceiver
    {
        string GetState();
    }
}
