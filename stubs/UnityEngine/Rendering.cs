// Stand-in for the Unity engine: UnityEngine.Rendering, which PlayerControll names in a using alone.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
