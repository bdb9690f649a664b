/*
 * Declares a console loop that runs commands against a repository supplied through its property.
 */
using System.Threading.Tasks;

namespace CommandPatternLib
{
    public interface ICommandLoop
    {
        ICommandRepository commandRepository {  get; set; }
        Task RunAsync();
    }
}
