// Stand-in for UnityEngine.PlayerPrefs: kept in memory, loaded from and saved to one file in the
// working folder, so the game remembers between runs.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        /// <summary>The file the values live in; null keeps them in memory only.</summary>
        public static string path;

        public static void Load(string file)
        {
            path = file;
            values.Clear();
            if (file == null || !File.Exists(file))
                return;
            foreach (var line in File.ReadAllLines(file))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = Unescape(parts[0]), value = Unescape(parts[2]);
                values[key] = parts[1] == "int" ? int.Parse(value, CultureInfo.InvariantCulture)
                    : parts[1] == "float" ? (object)float.Parse(value, CultureInfo.InvariantCulture) : value;
            }
        }

        /// <summary>
        /// Nothing is written until Load has set a path, and then the values go to that one
        /// tab-separated file, where Unity writes them to the platform's own preference store.
        /// </summary>
        public static void Save()
        {
            if (path == null)
                return;
            File.WriteAllLines(path, values.Select(p => Escape(p.Key) + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string")
                + "\t" + Escape(System.Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        /// <summary>Every key with its value, for the player's listing.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All() { return values; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void DeleteAll() { values.Clear(); }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static void SetFloat(string key, float value) { values[key] = value; }

        public static void SetString(string key, string value) { values[key] = value; }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }

        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }

        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
    }
}
