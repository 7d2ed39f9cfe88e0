// Stand-in for the Unity engine: Time, and the host's entry (not Unity API) that runs the frames
// Unity would run: step a frame, reset the world, register a prefab, set keys and Event.current.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float time { get; internal set; }
    }

    public static class Host
    {
        // 场景中的物体，按创建次序
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, double due)> destroys = new List<(Object obj, double due)>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static double time;
        internal static int frame;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// One frame: Start for new components, FixedUpdate, Update, the enabled navigation agents'
        /// moves, coroutines, due invokes, LateUpdate, OnGUI (with the host's event, else a
        /// Repaint), then the destroys due and a pending scene load.
        /// </summary>
        public static void Step(float deltaTime = 0.02f)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)time;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started || !b.isActiveAndEnabled) continue;
                b.started = true;
                if (b.Call("Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
            Each("FixedUpdate");
            Each("Update");
            foreach (AI.NavMeshAgent a in objects.SelectMany(g => g.components).OfType<AI.NavMeshAgent>().ToList())
            {
                if (a.isActiveAndEnabled) a.Move(deltaTime);
            }
            foreach (MonoBehaviour b in Behaviours()) b.RunCoroutines();
            foreach (MonoBehaviour b in Behaviours()) b.RunInvokes();
            Each("LateUpdate");
            Event.current = Event.current ?? new Event { type = EventType.Repaint };
            Each("OnGUI");
            var due = destroys.FindAll(d => d.due <= time + 1e-5);
            destroys.RemoveAll(d => d.due <= time + 1e-5);
            foreach (var d in due)
            {
                if (d.obj) Object.DestroyNow(d.obj);
            }
            SceneManager.LoadPending();
            Input.keys = new KeyCode[0];
            Event.current = null;
        }

        static List<MonoBehaviour> Behaviours() { return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }

        static void Each(string methodName)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && b.isActiveAndEnabled) b.Call(methodName);
            }
        }

        // 实例方法，含私有的和基类的，零或一个参数
        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        /// <summary>
        /// A fresh world: no objects, no prefabs, empty PlayerPrefs, Time 0, no active scene, no
        /// pending load and no sceneLoaded handlers.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            destroys.Clear();
            prefabs.Clear();
            Resources.loaded.Clear();
            time = 0;
            frame = 0;
            Time.time = Time.deltaTime = 0;
            PlayerPrefs.DeleteAll();
            SceneManager.Reset();
            Input.keys = new KeyCode[0];
            Event.current = null;
        }

        // Resources.Load(resourcesPath) 返回它；它离开场景
        public static void RegisterPrefab(string resourcesPath, GameObject prefab)
        {
            prefabs[resourcesPath] = prefab;
            prefab.Leave();
        }

        // 这些键在下一帧按下（到那一帧结束）
        public static void SetKeys(params KeyCode[] keys) { Input.keys = keys; }

        // 下一帧（到那一帧结束）的 Event.current
        public static void SetEvent(Event e) { Event.current = e; }
    }
}
