/*
 * Declares the same undoable command as IURCommand, typed to a receiver type T.
 */
namespace CommandPatternLib
{
    public interface IURCommand<T> where T : ICommandReceiver
    {
        T Execute(object[] parameter);

        T Undo();

        T Redo();
        void Update(T value);
    }
}
