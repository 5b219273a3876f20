// Stands in for Unity's UI graphics (Graphic, MaskableGraphic, Text, Image, RawImage, Mask, Shadow,
// BaseMeshEffect, VertexHelper, UIVertex). Shell: they keep the values they are given.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }

    public struct UIVertex
    {
        public Vector3 position, normal;
        public Color32 color;
        public Vector2 uv0, uv1;
        public Vector4 tangent;
        public static UIVertex simpleVert => new UIVertex { color = Color.white, normal = Vector3.back, tangent = new Vector4(1, 0, 0, -1) };
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public virtual Texture mainTexture => null;
        public virtual void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetLayoutDirty() { }
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { var c = color; c.a = alpha; color = c; }
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => color = targetColor;
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        public virtual float preferredWidth => text.Length * fontSize * 0.6f;
        public virtual float preferredHeight => fontSize * 1.2f;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => m_Override ?? sprite; set => m_Override = value; }
        Sprite m_Override;
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; }
        public float fillAmount { get => m_Fill; set => m_Fill = Mathf.Clamp01(value); }
        float m_Fill = 1f;
        public int fillOrigin { get; set; }
        public bool fillClockwise { get; set; } = true;
        public bool fillCenter { get; set; } = true;
        public bool preserveAspect { get; set; }
        public override Texture mainTexture => sprite?.texture;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
        public override Texture mainTexture => texture;
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
        public Graphic graphic => GetComponent<Graphic>();
    }

    public interface IMeshModifier
    {
        void ModifyMesh(Mesh mesh);
        void ModifyMesh(VertexHelper verts);
    }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected Graphic graphic => GetComponent<Graphic>();
        public virtual void ModifyMesh(Mesh mesh) { }
        public virtual void ModifyMesh(VertexHelper vh) { }
    }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
        public bool useGraphicAlpha { get; set; } = true;
    }

    // Vertices of a UI mesh as a list of quads' triangles.
    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();
        public VertexHelper() { }
        public VertexHelper(Mesh m)
        {
            var pos = m.vertices; var col = m.colors32; var uv = m.uv;
            for (int i = 0; i < pos.Length; i++)
                m_Verts.Add(new UIVertex { position = pos[i], color = i < col.Length ? col[i] : (Color32)Color.white, uv0 = i < uv.Length ? uv[i] : Vector2.zero });
            m_Indices.AddRange(m.triangles);
        }
        public int currentVertCount => m_Verts.Count;
        public int currentIndexCount => m_Indices.Count;
        public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = m_Verts[i];
        public void SetUIVertex(UIVertex vertex, int i) => m_Verts[i] = vertex;
        public void AddVert(UIVertex v) => m_Verts.Add(v);
        public void AddTriangle(int a, int b, int c) { m_Indices.Add(a); m_Indices.Add(b); m_Indices.Add(c); }
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); foreach (var i in m_Indices) stream.Add(m_Verts[i]); }
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            foreach (var v in verts) { m_Indices.Add(m_Verts.Count); m_Verts.Add(v); }
        }
        public void FillMesh(Mesh mesh)
        {
            mesh.Clear();
            mesh.vertices = m_Verts.ConvertAll(v => v.position).ToArray();
            mesh.colors32 = m_Verts.ConvertAll(v => v.color).ToArray();
            mesh.uv = m_Verts.ConvertAll(v => v.uv0).ToArray();
            mesh.triangles = m_Indices.ToArray();
        }
        public void Dispose() { }
    }
}
