// Stands in for Unity's UI graphics (Graphic, MaskableGraphic, Text, Image, RawImage, Mask,
// BaseMeshEffect, VertexHelper, UIVertex). Shell: they keep the values they are given.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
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
        /// <summary>
        /// Does nothing in this stub; in Unity it marks the graphic so its mesh is rebuilt before
        /// the next render.
        /// </summary>
        public virtual void SetVerticesDirty() { }
        /// <summary>
        /// Image does not override this here, so it leaves its size alone; Unity's Image resizes
        /// its RectTransform to its sprite.
        /// </summary>
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => m_Override ?? sprite; set => m_Override = value; }
        Sprite m_Override;
        public float fillAmount { get => m_Fill; set => m_Fill = Mathf.Clamp01(value); }
        float m_Fill = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Mask : UIBehaviour
    {
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        protected Graphic graphic => GetComponent<Graphic>();
        public virtual void ModifyMesh(Mesh mesh) { }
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
                m_Verts.Add(new UIVertex { position = pos[i], color = i < col.Length ? col[i] : Color.white, uv0 = i < uv.Length ? uv[i] : Vector2.zero });
            m_Indices.AddRange(m.triangles);
        }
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
