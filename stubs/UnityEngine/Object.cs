// Stand-in for the Unity engine: UnityEngine.Object (name, a destroyed object equals null,
// Instantiate, Destroy at the end of the frame, DontDestroyOnLoad, FindObjectOfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        string m_Name;
        internal bool destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        // 已销毁的物体等于 null，作 bool 时为 false
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null, Quaternion.identity); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, null, Quaternion.identity); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, position, rotation); }

        /// <summary>
        /// Clones the whole GameObject (children and components, every field copied, references into
        /// the cloned hierarchy pointed at the clones), puts it in the scene and returns the clone
        /// matching original.
        /// </summary>
        static Object Clone(Object original, Transform parent, Vector3? position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            root.name = source.name + "(Clone)";
            if (position != null)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation;
            }
            root.transform.Link(parent);
            root.Enter();
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, (Transform)Activator.CreateInstance(source.transform.GetType(), true)) { tag = source.tag, m_Active = source.m_Active };
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform)) map[c] = clone.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in source.transform.m_Children)
            {
                CloneTree(child.gameObject, map).transform.Link(clone.transform);
            }
            return clone;
        }

        // 拷贝整条类链上的实例字段（[NonSerialized] 的除外）
        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied, including private ones without
                    // [SerializeField]. Unity's Instantiate copies only serialized fields and
                    // leaves the rest at their initial values.
                    if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(target, Remap(f.GetValue(source), map));
                }
            }
        }

        // 指向克隆层级内的引用换成克隆；数组和 List 复制一份，元素也换
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object c) ? c : value;
            if (value is Array array && array.Rank == 1)
            {
                array = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    if (array.GetValue(i) is Object e && map.TryGetValue(e, out Object c2)) array.SetValue(c2, i);
                }
                return array;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in list)
                {
                    copy.Add(e is Object x && map.TryGetValue(x, out Object c3) ? c3 : e);
                }
                return copy;
            }
            // Any other reference, such as an instance of a plain class, is shared by original and
            // clone here. Unity's Instantiate gives the clone its own copy of each serialized one.
            return value;
        }

        public static void Destroy(Object obj, float t = 0f) { Host.destroys.Add((obj, Host.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy) g.Activate(false);
                foreach (GameObject x in g.Tree())
                {
                    foreach (Component c in x.components)
                    {
                        if (c is MonoBehaviour b && b.awoken) b.Call("OnDestroy");
                        c.destroyed = true;
                    }
                    Host.objects.Remove(x);
                    x.inScene = false;
                    x.destroyed = true;
                }
                g.transform.Link(null);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b)
                {
                    if (b.isActiveAndEnabled) b.Call("OnDisable");
                    if (b.awoken) b.Call("OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                // A Transform reaches this branch and is only marked destroyed, so it equals null
                // while its GameObject stays. Unity refuses to destroy a Transform and logs an
                // error.
                obj.destroyed = true;
            }
        }

        /// <summary>
        /// The stub flags any GameObject, child or root. Unity applies DontDestroyOnLoad only to
        /// root GameObjects and warns for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { (target as GameObject ?? ((Component)target).gameObject).keep = true; }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in FindAll(type)) return o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return new List<Object>(FindAll(typeof(T))).ConvertAll(o => (T)o).ToArray(); }

        // 场景中激活的物体及其组件
        static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject g in Host.objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.components)
                {
                    if (type.IsInstanceOfType(c)) yield return c;
                }
            }
        }
    }
}
