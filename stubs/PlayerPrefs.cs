// Stand-in for the Unity engine's PlayerPrefs (not Unity's code): int and float values by key, kept in
// memory, and in a JSON file once UseFile has named one (Save writes it).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public SortedDictionary<string, int> ints { get; set; } = new SortedDictionary<string, int>();
            public SortedDictionary<string, float> floats { get; set; } = new SortedDictionary<string, float>();
        }

        static Store store = new Store();
        static string path;

        public static void UseFile(string file)
        {
            path = file;
            store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
        }

        /// <summary>
        /// Writes nothing until UseFile has named a file, so values live only in memory, whereas
        /// Unity's Save writes them to disk.
        /// </summary>
        public static void Save()
        {
            if (path != null)
            {
                File.WriteAllText(path, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
            }
        }

        internal static void Clear() => store = new Store();

        public static bool HasKey(string key) => store.ints.ContainsKey(key) || store.floats.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            store.ints.Remove(key);
            store.floats.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            store.floats.Remove(key);
            store.ints[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return store.ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            store.ints.Remove(key);
            store.floats[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return store.floats.TryGetValue(key, out float value) ? value : defaultValue;
        }
    }
}
