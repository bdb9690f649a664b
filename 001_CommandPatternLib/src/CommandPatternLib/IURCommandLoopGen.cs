/*
 * Declares a console loop that feeds input to an undo/redo invoker typed to receiver T.
 */
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public interface IURCommandLoop<T> where T: ICommandReceiver
    {
        IURCommandInvoker<T> commandInvoker { get; set; }
        Task RunAsync();
    }
}
