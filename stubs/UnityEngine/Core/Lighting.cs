// Stand-ins for UnityEngine's Light and ReflectionProbe (with UnityEngine.Rendering.ReflectionProbeMode): they
// keep the values a script sets, as the engine's documentation lists them; nothing is lit or rendered.
namespace UnityEngine
{
    public enum LightType { Spot, Directional, Point }
    public enum LightShadows { None, Hard, Soft }

    public sealed class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public LightShadows shadows { get; set; } = LightShadows.None;
        public float shadowStrength { get; set; } = 1f;
        public float shadowBias { get; set; } = 0.05f;
        public float shadowNormalBias { get; set; } = 0.4f;
    }

    public sealed class ReflectionProbe : Behaviour
    {
        public Rendering.ReflectionProbeMode mode { get; set; } = Rendering.ReflectionProbeMode.Baked;
        public Vector3 size { get; set; } = new Vector3(10, 10, 10);
        /// <summary>Renders the probe: nothing is drawn here, and the id returned is that of the request.</summary>
        public int RenderProbe() { return ++m_renders; }
        int m_renders;
    }
}

namespace UnityEngine.Rendering
{
    public enum ReflectionProbeMode { Baked, Realtime }
}
