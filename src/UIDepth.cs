/*
 * Sets draw order once in Start. UI objects get an overriding Canvas, added if missing, with
 * sortingOrder set to order; for other objects, order goes on every child Renderer.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public int order = 0;

    public bool isUI = true;

    void Start()
    {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }

            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer render in renderers)
            {
                render.sortingOrder = order;
            }
        }
    }
}
