/*
 * Declares a per-type object store that saves one or many objects, loads them all, and finds or
 * deletes one by integer ID.
 */
using System.Collections.Generic;
using System.IO;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;
using YamlDotNet;

namespace SimpleYamlDBLib
{
    public interface IYamlDB
    {
        string Path { get; set; }
        int Save<T>(T obj);
        List<T> Save<T>(List<T> obj);
        List<T> LoadAll<T>();
        T Find<T>(int ID);
        bool Delete<T>(int ID);
    }
}
