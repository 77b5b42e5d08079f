// Stand-in for Unity's PlayerPrefs (runs the game's code here; not the engine).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // Kept in a text file under persistentDataPath, one "key value" a line (both escaped);
    // ints are stored as "i:" values, strings as "s:".
    public static class PlayerPrefs
    {
        static Dictionary<string, string> _prefs;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (_prefs == null)
                {
                    _prefs = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            var parts = line.Split(' ');
                            if (parts.Length == 2)
                            {
                                _prefs[Uri.UnescapeDataString(parts[0])] = Uri.UnescapeDataString(parts[1]);
                            }
                        }
                    }
                }
                return _prefs;
            }
        }

        static string Get(string key, string kind)
        {
            string value;
            return Prefs.TryGetValue(key, out value) && value.StartsWith(kind) ? value.Substring(2) : null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            var value = Get(key, "i:");
            return value != null ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = "i:" + value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, "s:") ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = "s:" + value;
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        /// <summary>
        /// Only this call, or DeleteAll, writes the file, unlike Unity, which also saves by itself
        /// when the application quits.
        /// </summary>
        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Prefs)
            {
                lines.Add(Uri.EscapeDataString(pair.Key) + " " + Uri.EscapeDataString(pair.Value));
            }
            File.WriteAllLines(FilePath, lines);
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }
    }
}
