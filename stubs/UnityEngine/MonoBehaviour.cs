// Stand-in for the Unity engine: MonoBehaviour (lifecycle calls by name, Invoke, coroutines,
// print) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour
    {
        [NonSerialized] internal bool awoken, started;
        [NonSerialized] internal List<Coroutine> routines = new List<Coroutine>();
        [NonSerialized] internal List<Invocation> invokes = new List<Invocation>();

        // 按名字调用（私有的也行），没有这个方法就什么也不做；异常只记日志，同 Unity
        internal object Call(string methodName, object value = null)
        {
            MethodInfo m = Host.Method(GetType(), methodName);
            if (m == null) return null;
            try
            {
                return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled) Call("OnEnable");
        }

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Invocation { name = methodName, due = Host.time + time, rate = repeatRate }); }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.name == methodName); }

        internal void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Host.time + 1e-5 < i.due) continue;
                if (i.rate < 0)
                {
                    invokes.Remove(i);
                }
                else
                {
                    i.due += i.rate;
                }
                // A name with no matching method is skipped silently here, while Unity logs an
                // error that the method couldn't be called.
                Call(i.name);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Run(routine, null); }
        public Coroutine StartCoroutine(string methodName, object value = null) { return Run((IEnumerator)Call(methodName, value), methodName); }

        public void StopCoroutine(string methodName) { routines.RemoveAll(c => c.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { routines.RemoveAll(c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { routines.Remove(routine); }
        public void StopAllCoroutines() { routines.Clear(); }

        Coroutine Run(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine, methodName = methodName };
            routines.Add(c);
            Resume(c);
            return c;
        }

        // 走到下一个 yield，记下等的是什么
        void Resume(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more || !routines.Contains(c))
            {
                c.done = true;
                routines.Remove(c);
                return;
            }
            c.wait = c.routine.Current;
            c.frame = Host.frame;
            if (c.wait is WaitForSeconds w) c.until = Host.time + w.seconds;
            if (c.wait is IEnumerator nested) c.wait = StartCoroutine(nested);
        }

        // null 等下一帧，WaitForSeconds 等够时间，Coroutine 等它结束，AsyncOperation 等 isDone（WWW 一开始就好了）
        internal void RunCoroutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (!routines.Contains(c) || Host.frame <= c.frame) continue;
                bool ready = c.wait is WaitForSeconds ? Host.time + 1e-5 >= c.until
                    : c.wait is Coroutine k ? k.done
                    : !(c.wait is AsyncOperation a) || a.isDone;
                if (ready) Resume(c);
            }
        }
    }

    internal sealed class Invocation
    {
        internal string name;
        internal double due;
        internal float rate;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal int frame;
        internal double until;
        internal bool done;
    }
}
