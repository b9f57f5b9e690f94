// Stand-in for Unity's PlayerPrefs: kept in memory, Save writes them to a file under persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        // Values are kept as "i:", "f:" or "s:" and the text.
        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return prefs;
            }
        }
        static string Get(string key, string kind)
        {
            string v;
            return Prefs.TryGetValue(key, out v) && v.StartsWith(kind) ? v.Substring(2) : null;
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { Prefs.Remove(key); }
        public static void DeleteAll() { Prefs.Clear(); }
        public static void SetInt(string key, int value) { Prefs[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Prefs[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Prefs[key] = "s:" + value; }
        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, "i:");
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }
        public static float GetFloat(string key, float defaultValue = 0)
        {
            string v = Get(key, "f:");
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }
        public static string GetString(string key, string defaultValue = "") { return Get(key, "s:") ?? defaultValue; }

        /// <summary>
        /// Only Save writes the prefs to disk, as a JSON file; Unity keeps them in a platform store
        /// and also saves them on quit.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }

        /// <summary>
        /// Unity has no Reset: it forgets the cached values, so the next access reads the saved
        /// file again.
        /// </summary>
        internal static void Reset() { prefs = null; }
    }
}
