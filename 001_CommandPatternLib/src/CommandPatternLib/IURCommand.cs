/*
 * Declares a command that can also undo and redo, and receives the object it works on through
 * Update.
 */
namespace CommandPatternLib
{
    public interface IURCommand:ICommand
    {
        ICommandReceiver Undo();

        ICommandReceiver Redo();
        void Update(ICommandReceiver value);
    }
}
