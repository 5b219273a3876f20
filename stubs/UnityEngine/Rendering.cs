// Stands in for Unity's immediate-mode drawing (GL) and scene render settings (RenderSettings):
// nothing is drawn; settings keep their values.
namespace UnityEngine
{
    public static class GL
    {
        public const int QUADS = 7;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void TexCoord2(float x, float y) { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }
}
