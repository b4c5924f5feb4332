// Stands in for the Unity engine: UnityEngine.PlayerPrefs, kept in the JSON file UnityHost.PrefsFile
// ({"ints":{..},"strings":{..}}), read on first use, written by Save().
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_Store = null;

        static Store Data
        {
            get
            {
                if (s_Store == null)
                {
                    string file = UnityHost.PrefsFile;
                    s_Store = file != null && File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
                }
                return s_Store;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { DeleteKey(key); Data.ints[key] = value; }
        public static void SetString(string key, string value) { DeleteKey(key); Data.strings[key] = value; }

        // A key holds one kind of value.
        static void DeleteKey(string key)
        {
            Data.ints.Remove(key);
            Data.strings.Remove(key);
        }

        public static void DeleteAll() { s_Store = new Store(); }

        /// <summary>
        /// Only this call writes the file, and with no PrefsFile nothing is written, so values last
        /// just for the run; Unity also writes them on quit.
        /// </summary>
        public static void Save()
        {
            if (UnityHost.PrefsFile != null) File.WriteAllText(UnityHost.PrefsFile, JsonSerializer.Serialize(Data));
        }
    }
}
