/*
 * Declares a store of receivers keyed by a type name and an ID, supporting save, fetch and a
 * remove that reports success as a bool.
 */
namespace CommandPatternLib
{
    public interface IObjectDB
    {
        void SaveObject(string Type ,string ID,ICommandReceiver obj);
        ICommandReceiver GetObject(string type, string Id);
        bool RemoveObject(string Type, string ID);

    }
}
