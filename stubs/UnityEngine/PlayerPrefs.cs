// Stand-in for the game engine's PlayerPrefs (UnityEngine): integers kept in a plain file, so that they
// survive a restart. The file is playerprefs.txt in the working folder, or the one PLAYERPREFS_FILE names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string File { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }
        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
                return values;
            }
        }
        static void Save() { System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value)); }

        internal static void Unload() { values = null; }
        public static int GetInt(string key, int defaultValue = 0) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }
}
