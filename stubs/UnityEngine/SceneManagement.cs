// Stand-in for the Unity engine: UnityEngine.SceneManagement. A load takes effect at the end of
// the frame: the root objects not kept by DontDestroyOnLoad go, then sceneLoaded lets the host
// build the new scene.
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string active = "";
        static string pending;
        static AsyncOperation pendingOperation;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        /// <summary>
        /// Any scene name is queued here. Unity does not load a scene that is missing from the
        /// build settings, and logs an error instead.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
            pendingOperation = null;
        }

        // allowSceneActivation 为 false 时停在 0.9
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return pendingOperation = new AsyncOperation();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            if (pendingOperation != null && !pendingOperation.allowSceneActivation)
            {
                // Progress jumps straight to 0.9 at the end of the frame, whereas in Unity it
                // climbs there over the frames of the load.
                pendingOperation.progress = 0.9f;
                return;
            }
            foreach (GameObject g in Host.objects.ToArray())
            {
                if (g && g.transform.parent == null && !g.keep) Object.DestroyNow(g);
            }
            active = pending;
            pending = null;
            if (pendingOperation != null)
            {
                pendingOperation.progress = 1f;
                pendingOperation.isDone = true;
            }
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = "";
            pending = null;
            pendingOperation = null;
            sceneLoaded = null;
        }
    }
}
