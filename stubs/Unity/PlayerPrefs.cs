// Stand-in for UnityEngine.PlayerPrefs: saved settings, kept in a JSON file under
// Application.persistentDataPath. Every change is written through to the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";

        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static readonly object sync = new object();
        private static Store store;
        private static string loadedFrom;

        /// <summary>
        /// The values of the current data folder, read from its file when first needed or when
        /// Application.persistentDataPath has changed since the last read.
        /// </summary>
        private static Store Current()
        {
            string path = Path.Combine(Application.persistentDataPath, FileName);
            if (store == null || path != loadedFrom)
            {
                store = File.Exists(path)
                    ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store()
                    : new Store();
                loadedFrom = path;
            }
            return store;
        }

        private static void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(store));
        }

        private static void Remove(Store s, string key)
        {
            s.Ints.Remove(key);
            s.Strings.Remove(key);
        }

        public static int GetInt(string key, int defaultValue)
        {
            // The lock lets any thread read and write here; Unity allows PlayerPrefs calls only
            // from the main thread and throws elsewhere.
            lock (sync)
            {
                int value;
                return Current().Ints.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static void SetInt(string key, int value)
        {
            lock (sync)
            {
                Store s = Current();
                Remove(s, key);
                s.Ints[key] = value;
                // Each set rewrites the whole file at once; Unity keeps changes in memory and
                // writes them on PlayerPrefs.Save or when the application quits.
                Write();
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            lock (sync)
            {
                string value;
                return Current().Strings.TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static void SetString(string key, string value)
        {
            lock (sync)
            {
                Store s = Current();
                Remove(s, key);
                s.Strings[key] = value;
                Write();
            }
        }

        public static bool HasKey(string key)
        {
            lock (sync)
            {
                Store s = Current();
                return s.Ints.ContainsKey(key) || s.Strings.ContainsKey(key);
            }
        }

        public static void DeleteAll()
        {
            lock (sync)
            {
                Current();
                store = new Store();
                Write();
            }
        }
    }
}
