// Stand-in for the Unity engine: PlayerPrefs, kept in PlayerPrefs.json in persistentDataPath and
// written on each change, so the values survive a restart.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unity keeps these values in a platform store, not in persistentDataPath, and writes them to
    /// disk on Save or quit rather than on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, object> values;

        // 换了 persistentDataPath 就重读
        static Dictionary<string, object> Values
        {
            get
            {
                string f = Application.persistentDataPath + "/PlayerPrefs.json";
                if (f != file)
                {
                    file = f;
                    values = File.Exists(f) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(f), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) : new Dictionary<string, object>();
                }
                return values;
            }
        }

        // 整数存成 long、小数存成 double，同读回来的一样
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is long l ? (int)l : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is double d ? (float)d : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static void SetInt(string key, int value) { Set(key, (long)value); }
        public static void SetFloat(string key, float value) { Set(key, (double)value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            string json = JsonConvert.SerializeObject(Values);
            File.WriteAllText(file, json);
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }
    }
}
