// Stand-in for the Unity engine: assets and data-only components. Nothing is rendered, simulated
// or heard; each component holds its data and records what it was asked to do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2,
        MotionVectors = 4
    }

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class Font : Object { }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second unless set, whereas Unity's length is read-only and comes
        /// from the clip's audio data.
        /// </summary>
        public float length = 1f;
    }

    public class Material : Object
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        internal Renderer owner;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            properties = new Dictionary<string, object>(source.properties);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        T Get<T>(string name) { return properties.TryGetValue(name, out object v) ? (T)v : default(T); }

        public float GetFloat(string name) { return Get<float>(name); }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public Color GetColor(string name) { return Get<Color>(name); }
        public void SetColor(string name, Color value) { properties[name] = value; }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
    }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;

        // 标签为 MainCamera 的相机
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] m_Materials = new Material[0];

        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); } }
        public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = new[] { value }; } }

        /// <summary>
        /// As Unity: the first read swaps in this renderer's own copies of the shared materials
        /// (named "... (Instance)"); later reads hand out the same copies.
        /// </summary>
        public Material[] materials
        {
            get
            {
                m_Materials = Array.ConvertAll(m_Materials, m => m == null || m.owner == this ? m : new Material(m) { name = m.name + " (Instance)", owner = this });
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
        }

        public Material material
        {
            get { Material[] all = materials; return all.Length > 0 ? all[0] : null; }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class Canvas : Behaviour { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;

        // 位置、朝向即物体 Transform 的
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        /// <summary>
        /// Sets the rotation at once, where Unity moves the body there during the next physics
        /// step.
        /// </summary>
        public void MoveRotation(Quaternion rot) { rotation = rot; }

        /// <summary>
        /// Changes the velocity at once, as one physics step (Unity's default 0.02 s) of the force would.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float k = mode == ForceMode.Force || mode == ForceMode.Acceleration ? 0.02f : 1f;
            if (mode == ForceMode.Force || mode == ForceMode.Impulse)
            {
                k /= mass;
            }
            velocity += force * k;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    /// <summary>
    /// What the host sends with OnCollisionEnter / OnCollisionExit.
    /// </summary>
    public class Collision
    {
        /// <summary>
        /// Settable so the host can fill it in, whereas Unity's Collision properties are read-only.
        /// </summary>
        public Collider collider { get; set; }
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        // 最后播放的状态
        public string LastPlayed;
        // GetCurrentAnimatorStateInfo 给出的状态长度（秒）
        public float StateLength = 1f;

        /// <summary>
        /// Only records the state name and ignores layer and time, where Unity would start playing
        /// that state.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { LastPlayed = stateName; }
        public void CrossFade(string stateName, float normalizedTransitionDuration) { LastPlayed = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { length = StateLength }; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        /// <summary>
        /// Stored only: nothing plays on wake, unlike Unity.
        /// </summary>
        public bool playOnAwake = true;
        /// <summary>
        /// Stays true after Play until Stop, even once a clip that doesn't loop would have ended,
        /// whereas in Unity it turns false then.
        /// </summary>
        public bool isPlaying;
        // 最后播放的声音
        public AudioClip LastPlayed;

        public void Play()
        {
            LastPlayed = clip;
            isPlaying = true;
        }

        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { LastPlayed = clip; }
    }
}
