using System.Threading.Tasks;

namespace CommandPatternLib
{
    /// <summary>
    /// Declares a console loop that sends input to an undo/redo command invoker.
    /// </summary>
    public interface IURCommandLoop
    {
        IURCommandInvoker commandInvoker { get; set; }
        Task RunAsync();
    }
}
