/*
 * Adds extra horizontal space between the letters of a UI Text. ModifyMesh reads the generated
 * mesh into a triangle vertex stream, and ModifyVertices moves each character's six vertices right
 * by its index in the line times the spacing. The changed stream is then written back into the
 * mesh. Changing the spacing property marks the graphic's vertices dirty so the mesh is rebuilt.
 * Centered and right-aligned lines are shifted back by part of their added width to keep their
 * alignment.
 */
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Letter spacing.
    /// </summary>
    [AddComponentMenu("UI/Effects/Letter Spacing", 14)] 
    public class LetterSpacing : BaseMeshEffect
    {
        /// <summary>
        /// Spacing in hundredths of the font size, so 100 adds one full font size between letters
        /// and 0 leaves the text unchanged.
        /// </summary>
        [SerializeField]
        private float m_spacing = 0f;

        protected LetterSpacing()
        {}
        public float spacing
        {
            get { return m_spacing; }
            set {
                // Returning on an equal value avoids a needless mesh rebuild.
                if (m_spacing == value)
                    return;
                m_spacing = value;
				if (graphic != null) 
				{	
					graphic.SetVerticesDirty();
				}
            }
        }

        public void ModifyVertices(List<UIVertex> verts)
        {
            if (!IsActive())
                return;
            Text text = this.GetComponent<Text>();
            if (text == null)
            {
                Debug.LogWarning("LetterSpacing: Missing Text component");
                return;
            }
            string[] strings = text.text.Split('\n');
            Vector3 letterSpacing;
            // Set spacing to px
            float spacing = this.spacing * text.fontSize / 100;
            // Add alignment due to letter spacing
            float textAlign = 0f;
            // Counts character quads across all lines, because the stream holds six vertices (two
            // triangles) per character.
            int counter = 0;
            // Get the correct alignment if horizontal alignment is set
            switch (text.alignment)
            {
                case TextAnchor.UpperLeft:
                case TextAnchor.MiddleLeft:
                case TextAnchor.LowerLeft:
                    textAlign = 0f;
                    break;
                case TextAnchor.UpperCenter:
                case TextAnchor.MiddleCenter:
                case TextAnchor.LowerCenter:
                    textAlign = 0.5f;
                    break;
                case TextAnchor.UpperRight:
                case TextAnchor.MiddleRight:
                case TextAnchor.LowerRight:
                    textAlign = 1f;
                    break;
            }
            for (int i = 0; i < strings.Length; i++)
            {
                string line = strings[i];
                // Each line is pulled left by its alignment factor times its added width. With a 2
                // px spacing, the centered line "abc" gets lineOffset (3 - 1) * 2 * 0.5 = 2, so
                // its letters move by -2, 0 and +2 and stay centered.
                float lineOffset = ((line.Length - 1) * spacing) * textAlign;
                for (int j = 0; j < line.Length; j++)
                {
                    // Modify verts
                    var index0 = counter * 6;
                    var index1 = counter * 6 + 1;
                    var index2 = counter * 6 + 2;
                    var index3 = counter * 6 + 3;
                    var index4 = counter * 6 + 4;
                    var index5 = counter * 6 + 5;
                    // Stops as soon as the stream has no vertices left for this character.
                    if (index3 > verts.Count - 1)
                    {
                        return;
                    }
                    else
                    {
                        UIVertex UIVertex0 = verts[index0];
                        UIVertex UIVertex1 = verts[index1];
                        UIVertex UIVertex2 = verts[index2];
                        UIVertex UIVertex3 = verts[index3];
                        UIVertex UIVertex4 = verts[index4];
                        UIVertex UIVertex5 = verts[index5];

                        // Move the positions
                        letterSpacing = Vector3.right * (spacing * j - lineOffset);
                        UIVertex0.position += letterSpacing;
                        UIVertex1.position += letterSpacing;
                        UIVertex2.position += letterSpacing;
                        UIVertex3.position += letterSpacing;
                        UIVertex4.position += letterSpacing;
                        UIVertex5.position += letterSpacing;

                        // Apply changes
                        verts[index0] = UIVertex0;
                        verts[index1] = UIVertex1;
                        verts[index2] = UIVertex2;
                        verts[index3] = UIVertex3;
                        verts[index4] = UIVertex4;
                        verts[index5] = UIVertex5;
                        
                        counter++;
                    }
                }
                // Steps counter past the newline character that Split removed, one slot for each
                // line break.
                counter++;
            }
        }
        public override void ModifyMesh(Mesh mesh)
        {
            if (!IsActive())
                return;

            List<UIVertex> verts = new List<UIVertex>();
            using(var vh = new VertexHelper(mesh))
            {
                vh.GetUIVertexStream(verts);
            }
            
            ModifyVertices(verts);

            // A fresh VertexHelper rebuilds the mesh from the changed triangle stream, replacing
            // its old contents.
            using (var vh2 = new VertexHelper()) 
            {
				vh2.AddUIVertexTriangleStream(verts);
                vh2.FillMesh(mesh);
            }
        }
    }
}
