// Stand-in for UnityEngine's RenderSettings (the scene's skybox and fog color are kept).
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);

        internal static void Reset() { skybox = null; fogColor = new Color(0.5f, 0.5f, 0.5f, 1f); }
    }
}
