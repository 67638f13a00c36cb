// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in EngineHost.PrefsFolder/prefs.txt (one "type<TAB>key<TAB>value" a line, escaped)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static string FilePath => string.IsNullOrEmpty(EngineHost.PrefsFolder) ? null : Path.Combine(EngineHost.PrefsFolder, "prefs.txt");

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                string path = FilePath;
                if (path == null || !File.Exists(path)) return prefs;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), val = Unescape(p[2]);
                    var inv = CultureInfo.InvariantCulture;
                    prefs[key] = p[0] == "i" ? int.Parse(val, inv) : p[0] == "f" ? float.Parse(val, inv) : (object)val;
                }
                return prefs;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        public static void Save()
        {
            string path = FilePath;
            if (path == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, Prefs.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t" +
                Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }

        internal static void Unload() => prefs = null;

        /// <summary>
        /// This stub writes the whole file on every Set and on every successful Delete. Unity keeps
        /// changes in memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Prefs[key] = value; Save(); }
        static T Get<T>(string key, T defaultValue) => Prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
    }
}
