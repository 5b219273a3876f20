// Stands in for Unity's asset types (Shader, Material, Texture, RenderTexture, Sprite, AudioClip,
// Mesh): they keep the values they are given; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, even one that doesn't exist; Unity returns null for a
        /// shader it can't find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; m_Name = shader?.name ?? ""; }
        public Material(Material source)
        {
            shader = source.shader; m_Name = source.m_Name;
            foreach (var kv in source.m_Values) m_Values[kv.Key] = kv.Value;
        }
        internal Material() { }
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        /// <summary>
        /// One pass, and SetPass always returns true with nothing drawn; Unity reports the shader's
        /// own pass count.
        /// </summary>
        public int passCount => 1;
        public bool SetPass(int pass) => true;
        public void SetColor(string name, Color value) => m_Values[name] = value;
        public Color GetColor(string name) => m_Values.TryGetValue(name, out var v) ? (Color)v : Color.white;
        public void SetTexture(string name, Texture value) => m_Values[name] = value;
    }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
        public bool Create() => true;
        public void Release() { }
    }

    public class Sprite : Object
    {
        internal Sprite() { }
    }

    public class AudioClip : Object
    {
        internal AudioClip() { }
        // A placeholder clip lasts one second.
        public float length { get; internal set; } = 1f;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int[] triangles { get; set; } = new int[0];
        public int vertexCount => vertices.Length;
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors32 = new Color32[0]; triangles = new int[0]; }
        public void SetColors(List<Color32> c) => colors32 = c.ToArray();
    }
}
