/*
 * Stores objects in one YAML file per type inside Path, reading and rewriting the whole file on
 * each call. Save gives each object the next ID through a public int Id property found by
 * reflection, and Find and Delete match on that property. The list overload writes the given list
 * exactly as it is.
 */
using System.Reflection;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace SimpleYamlDBLib
{
    public class YamlDatabase : IYamlDB
    {
        /// <summary>
        /// Serializer and deserializer both use camel case, so a property Id is written and read as
        /// the key id; they must share one convention for loaded fields to match.
        /// </summary>
        private readonly ISerializer _serializer;
        private readonly IDeserializer _deserializer;
        public string Path { get; set; }
        public YamlDatabase(string basePath)
        {
            Path = basePath;
            _serializer = new SerializerBuilder()
                .WithNamingConvention(CamelCaseNamingConvention.Instance)
                .Build();

            _deserializer = new DeserializerBuilder()
                .WithNamingConvention(CamelCaseNamingConvention.Instance)
                .Build();
        }

        /// <summary>
        /// Maps T to Path/&lt;TypeName&gt;.yaml, for example Customer.yaml for a Customer type; an
        /// empty Path is replaced by the current directory and stays set on the property.
        /// </summary>
        private string GetFilePath<T>()
        {
            string typeName = typeof(T).Name;
            if(string.IsNullOrEmpty(Path))
                Path=Directory.GetCurrentDirectory();
            return System.IO.Path.Combine(Path, $"{typeName}.yaml");
        }

        public int Save<T>(T obj)
        {
            var objects = LoadAll<T>();
            // The new ID is one past the highest stored ID, so gaps are never refilled: stored IDs
            // 1 and 4 give 5, and an empty or missing file gives 1.
            int newId = (objects.Count > 0) ? objects.Max(o => GetObjectId(o)) + 1 : 1;
            SetObjectId(obj, newId);
            objects.Add(obj);
            SaveToFile(objects);
            return newId;
        }
        /// <summary>
        /// Overwrites the type's file with exactly this list; IDs are neither assigned nor checked.
        /// </summary>
        public List<T> Save<T>(List<T> objs)
        {
            SaveToFile(objs);
            return objs;
        }

        public List<T> LoadAll<T>()
        {
            var filePath = GetFilePath<T>();
            if (!File.Exists(filePath))
            {
                return new List<T>();
            }
            // Read the file
            var yaml = File.ReadAllText(filePath);
            // An empty file deserializes to null, which is turned into an empty list.
            var objects = _deserializer.Deserialize<List<T>>(yaml) ?? new List<T>();
            return objects;
        }
        public T Find<T>(int ID)
        {
            var objects = LoadAll<T>();
            // Returns default(T), which is null for classes, when no object has that ID.
            return objects.FirstOrDefault(obj => GetObjectId(obj) == ID);
        }
        public bool Delete<T>(int ID)
        {
            var objects = LoadAll<T>();
            var obj = objects.FirstOrDefault(o => GetObjectId(o) == ID);
            if(obj == null) {return false;}
            objects.Remove(obj);
            SaveToFile(objects);
            return true;
        }
        private void SaveToFile<T>(List<T> objects)
        {
            var filePath = GetFilePath<T>();

            var yaml = _serializer.Serialize(objects);
            File.WriteAllText(filePath, yaml);
        }

        /// <summary>
        /// Needs a public property named Id of type int; otherwise the reflection call or the cast
        /// throws.
        /// </summary>
        private int GetObjectId<T>(T obj)
        {
            return (int)obj.GetType().GetProperty("Id").GetValue(obj);
        }
        private void SetObjectId<T>(T obj, int id)
        {
            obj.GetType().GetProperty("Id").SetValue(obj, id);
        }
    }
}
