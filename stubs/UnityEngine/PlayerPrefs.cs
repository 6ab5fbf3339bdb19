// Stand-in for UnityEngine.PlayerPrefs (Unity engine): the settings are kept in a JSON file under the player's data folder.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Values are read from the file once, on first use, and written back only by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                    s_Values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, object>();
                return s_Values;
            }
        }
        static T Get<T>(string key, T defaultValue)
        {
            // Non-string values convert to the asked type, so GetInt of a stored 2.7 gives 3;
            // Unity returns the default instead.
            return Values.TryGetValue(key, out object v) && (v is T || (typeof(T) != typeof(string) && !(v is string))) ? (T)System.Convert.ChangeType(v, typeof(T)) : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }
        /// <summary>Forgets what is in memory, so that the next read comes from the file (a new start of the player).</summary>
        internal static void Reload() { s_Values = null; }
    }
}
