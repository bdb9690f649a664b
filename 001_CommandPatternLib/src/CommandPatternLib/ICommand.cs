/*
 * Declares a command that runs with object parameters and returns the receiver it produced.
 */
namespace CommandPatternLib
{
    public interface ICommand
    {
        ICommandReceiver Execute(object[] parameter);
    }
    
    
}
