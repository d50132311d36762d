// Stand-in for the Unity 4 engine's PlayerPrefs (UnityEngine): the saved values, kept in a file per
// user that is read on first use and written by Save and when the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>The saved-values file; the player log lies beside it. Tests point it at their own.</summary>
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify),
            "runner-game", "PlayerPrefs.txt");

        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        // Each line holds a key, a type and a value separated by tabs, as Save
                        // writes them; Unity itself keeps these values in the registry on Windows
                        // and in a plist on macOS, not in such a file.
                        string[] parts = line.Split('\t');
                        values[parts[0]] = parts[1] == "float"
                            ? (object)float.Parse(parts[2], CultureInfo.InvariantCulture)
                            : int.Parse(parts[2], CultureInfo.InvariantCulture);
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static void SetFloat(string key, float value) { Values[key] = value; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
                lines.Add(pair.Key + "\t" + (pair.Value is float ? "float\t" : "int\t")
                    + ((IFormattable)pair.Value).ToString(null, CultureInfo.InvariantCulture));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, lines);
        }
    }
}
