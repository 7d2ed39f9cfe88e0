// Stand-in for the Unity engine: GameObject, Component and Behaviour (components, activation,
// tags, SendMessage / SendMessageUpwards / BroadcastMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed partial class GameObject
    {
        internal List<Component> components = new List<Component>();
        internal bool m_Active = true;
        // 在场景中（预制体、Resources 的占位物体不在）
        internal bool inScene;
        // DontDestroyOnLoad
        internal bool keep;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Transform())
        {
            Enter();
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = transform;
            Attach(transform);
        }

        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && inScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            m_Active = value;
            if (activeInHierarchy != was) Activate(!was);
        }

        // 层级中激活：Awake（第一次）和 OnEnable；失活：OnDisable，协程停止
        internal void Activate(bool on)
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                if (on)
                {
                    b.Wake();
                }
                else
                {
                    if (b.enabled) b.Call("OnDisable");
                    b.StopAllCoroutines();
                }
            }
            foreach (Transform child in transform.m_Children.ToArray())
            {
                if (child.gameObject.m_Active) child.gameObject.Activate(on);
            }
        }

        // 自己和所有子孙
        internal List<GameObject> Tree(List<GameObject> list = null)
        {
            list = list ?? new List<GameObject>();
            list.Add(this);
            foreach (Transform child in transform.m_Children) child.gameObject.Tree(list);
            return list;
        }

        // 放进场景，激活的就 Awake / OnEnable
        internal void Enter()
        {
            foreach (GameObject g in Tree())
            {
                g.inScene = true;
                Host.objects.Add(g);
            }
            if (activeInHierarchy) Activate(true);
        }

        // 移出场景（成为预制体），不发回调
        internal void Leave()
        {
            foreach (GameObject g in Tree())
            {
                g.inScene = false;
                Host.objects.Remove(g);
            }
        }

        internal Component Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            // Only each attribute's first required type is added here, while Unity's
            // RequireComponent adds every type it names, up to three.
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            if (c is Transform t)
            {
                // RectTransform 代替原来的 Transform
                components[components.IndexOf(transform)] = t;
                t.m_GameObject = this;
                transform.ReplaceBy(t);
                transform = t;
                return t;
            }
            Attach(c);
            if (c is MonoBehaviour b && activeInHierarchy) b.Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Any tag string is accepted here, and a tag that no active object carries gives null,
        /// whereas Unity throws for a tag not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Host.objects.Find(g => g.tag == tag && g.activeInHierarchy); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Send(new List<GameObject> { this }, methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var list = new List<GameObject>();
            for (Transform t = transform; t != null; t = t.parent) list.Add(t.gameObject);
            Send(list, methodName, value, options);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Send(Tree(), methodName, value, options); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        // 每个激活物体上的每个 MonoBehaviour 都收（私有方法也算，未启用的组件也收）
        static void Send(List<GameObject> targets, string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject g in targets)
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour b && Host.Method(b.GetType(), methodName) != null)
                    {
                        received = true;
                        b.Call(methodName, value);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public partial class Component
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessageUpwards(methodName, value, options); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { m_GameObject.SendMessageUpwards(methodName, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.BroadcastMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
    }

    public partial class Behaviour
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour b && gameObject.activeInHierarchy) b.Call(value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
    }
}
