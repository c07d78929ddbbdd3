using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace AccountRight.UpdateServices
{
    /// <summary>
    /// Keeps the items in memory and writes them to, or reads them from, one JSON file.
    /// </summary>
    public class LocalStorage<T> : ILocalStorage<T>
    {
        private readonly string _filePath;

        public LocalStorage(string filePath)
        {
            _filePath = filePath;
            Items = new List<T>();
        }

        public List<T> Items { get; set; }

        public void SaveToDisk()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_filePath)));
            File.WriteAllText(_filePath, JsonConvert.SerializeObject(Items));
        }

        public void LoadFromDisk()
        {
            // No file yet means nothing was saved before: the first run starts empty.
            Items = File.Exists(_filePath) ? JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(_filePath)) : new List<T>();
        }
    }
}
