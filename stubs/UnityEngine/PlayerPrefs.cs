// Stand-in for the Unity engine's PlayerPrefs: kept in memory; when the environment variable
// PLAYERPREFS names a file, loaded from it at first use and written back by Save, one key=value a
// line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> _values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, int>();
                    string file = Environment.GetEnvironmentVariable("PLAYERPREFS");
                    if (!string.IsNullOrEmpty(file) && File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0)
                            {
                                _values[line.Substring(0, eq).Trim()] = int.Parse(line.Substring(eq + 1).Trim());
                            }
                        }
                    }
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            string file = Environment.GetEnvironmentVariable("PLAYERPREFS");
            // Without PLAYERPREFS, Save writes nothing and values last only as long as the
            // process, unlike Unity, which keeps them on disk.
            if (!string.IsNullOrEmpty(file))
            {
                File.WriteAllLines(file, Values.Select(kv => kv.Key + "=" + kv.Value));
            }
        }
    }
}
