/*
 * Tints a UI element with a vertical gradient. One pass finds the lowest and highest vertex y, and
 * a second pass sets each vertex color by its height between them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// A simple vertical gradient, modifying the color of each vertex
[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect {
    /// <summary>
    /// Color at the top of the element.
    /// </summary>
	[SerializeField]
	private Color32 topColor      = Color.white;

    [SerializeField]
    private Color32 bottomColor   = Color.black;

    /// <summary>
    /// Modifies the mesh.
    /// </summary>
    public override void ModifyVertices(List<UIVertex> vertexList) {
        if (!IsActive() || vertexList.Count == 0) {
            return;
        }

        int count = vertexList.Count;

		float bottomY = vertexList[0].position.y;
		float topY    = vertexList[0].position.y;

        for (int i = 1; i < count; i++)
        {
            float y = vertexList[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }

		float uiElementHeight = topY - bottomY;


		for (int i = 0; i < count; i++) {
			UIVertex uiVertex = vertexList[i];
			// The blend fraction is the vertex's height above bottomY divided by the full height.
			// With bottomY 0 and topY 100, a vertex at y 25 gets a color a quarter of the way from
			// bottomColor to topColor.
			uiVertex.color = Color32.Lerp (bottomColor, topColor, 
                (uiVertex.position.y - bottomY) / uiElementHeight);
			vertexList[i] = uiVertex;
		}
	}
}
