// A small working replacement for PreviewLabs' PlayerPrefs: values live in memory and Flush writes them
// to a file in Application.persistentDataPath (GAME_DATA_PATH points it elsewhere); a new process reads them back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        const string kFileName = "PlayerPrefs.txt";

        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, kFileName); } }

        // One line a key: escaped key, type letter (i, f, s), escaped value.
        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) { return values; }
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) { return values; }
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) { continue; }
                    string key = Uri.UnescapeDataString(parts[0]);
                    string text = Uri.UnescapeDataString(parts[2]);
                    if (parts[1] == "i") { values[key] = int.Parse(text, CultureInfo.InvariantCulture); }
                    else if (parts[1] == "f") { values[key] = float.Parse(text, CultureInfo.InvariantCulture); }
                    else { values[key] = text; }
                }
                return values;
            }
        }

        public static void Flush()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + type + "\t" + Uri.EscapeDataString(text));
            }
            File.WriteAllLines(FilePath, lines, Encoding.UTF8);
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
    }
}
