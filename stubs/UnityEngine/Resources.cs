// Stand-in for the Unity engine: Resources. A prefab the host registered under the path; else,
// where a file of that name stands under dataPath/Resources, a blank placeholder of the asked
// type named after it (the same one on each load); else null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (Host.prefabs.TryGetValue(path, out GameObject prefab))
            {
                return systemTypeInstance.IsInstanceOfType(prefab) ? prefab : prefab.GetComponent(systemTypeInstance);
            }
            string full = Application.dataPath + "/Resources/" + path;
            string name = Path.GetFileName(full);
            string file = Directory.Exists(Path.GetDirectoryName(full)) ? Directory.GetFiles(Path.GetDirectoryName(full), name + ".*").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
            if (file == null) return null;
            string key = path + ":" + systemTypeInstance.Name;
            if (!loaded.TryGetValue(key, out Object asset))
            {
                // 不指定类型时，.prefab 是 GameObject
                Type type = systemTypeInstance == typeof(Object) && file.EndsWith(".prefab") ? typeof(GameObject) : systemTypeInstance;
                asset = type == typeof(GameObject) ? new GameObject(name, new Transform()) : (Object)Activator.CreateInstance(type);
                asset.name = name;
                loaded[key] = asset;
            }
            return asset;
        }

        // 文件夹里每个文件一个，按名字排
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Application.dataPath + "/Resources/" + path;
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).Select(Path.GetFileNameWithoutExtension).Distinct().OrderBy(n => n, StringComparer.Ordinal).Select(n => Load<T>(path + "/" + n)).ToArray();
        }
    }
}
