/*
 * Tints a UI graphic with a vertical gradient: ModifyMesh finds the lowest and highest vertex y,
 * then colors each vertex by its height between them, from bottomColor at the bottom to topColor
 * at the top.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
 
[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    [SerializeField] private Color32 topColor = Color.white;
    [SerializeField] private Color32 bottomColor = Color.black;

    public override void ModifyMesh(Mesh mesh)
    {
        if (!IsActive())
            return;

        var vertices = mesh.vertices;
		var vertexCount = mesh.vertexCount;
        if (vertexCount > 0)
        {
            float bottomY = vertices[0].y;
            float topY = vertices[0].y;

            for (int i = 1; i < vertexCount; i++)
            {
                float y = vertices[i].y;
                if (y > topY)
                {
                    topY = y;
                }
                else if (y < bottomY)
                {
                    bottomY = y;
                }
            }

            var colors = new List<Color32>();

            float uiElementHeight = topY - bottomY;

            for (int i = 0; i < vertexCount; i++)
            {
                // The blend factor is the vertex's relative height: for a mesh spanning y -10 to
                // 30, a vertex at y 10 gets 20 / 40 = 0.5, the midpoint color.
                colors.Add(Color32.Lerp(bottomColor, topColor, (vertices[i].y - bottomY) / uiElementHeight));
            }

            mesh.SetColors(colors);
        }
    }
}
