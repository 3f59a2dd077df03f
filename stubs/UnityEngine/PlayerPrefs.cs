// Stands in for the Unity engine's PlayerPrefs: values kept in memory, which the host loads from
// and saves to a plain text file (one key<TAB>value line each) on pause and on quit, as Unity does.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>Reads the host's file, if it exists, and keeps its path for Save.</summary>
        public static void Load(string path)
        {
            file = path;
            values.Clear();
            foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                var pair = line.Split('\t', 2);
                if (pair.Length == 2)
                {
                    values[pair[0]] = pair[1];
                }
            }
        }

        public static void Save()
        {
            if (file != null)
            {
                File.WriteAllLines(file, values.Select(v => v.Key + "\t" + v.Value));
            }
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        public static float GetFloat(string key)
        {
            return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        public static int GetInt(string key)
        {
            return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }
}
