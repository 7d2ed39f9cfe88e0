// Stand-in for the Unity engine: Debug (the console), WWW on local files, JsonUtility over
// Newtonsoft.Json with Unity's rules, and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    /// <summary>
    /// Reads a local path or a file:// URL at once: done from the start, error set when the file
    /// is missing.
    /// </summary>
    public class WWW
    {
        public string text { get; } = "";
        public string error { get; }
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path))
            {
                text = File.ReadAllText(path);
            }
            else
            {
                error = "Couldn't open file " + path;
            }
        }
    }

    /// <summary>
    /// Unity's rules: public fields and [SerializeField] private ones, not readonly, no properties.
    /// </summary>
    public static class JsonUtility
    {
        static JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsResolver() };

        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }
        public static object FromJson(string json, Type type) { return JsonConvert.DeserializeObject(json, type, settings); }
        public static string ToJson(object obj, bool prettyPrint = false) { return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings); }

        class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                // Field types are not checked for [Serializable] here, so a field holding an
                // unmarked class is written and read. Unity's JsonUtility leaves such a field out.
                return objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    .Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        /// <summary>
        /// The stub has only the one-type constructor. Unity's attribute also takes two or three
        /// types.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
