/*
 * GameObject helpers: AddMissingComponent returns the object's component of type T, adding one
 * when it has none. Callable as an extension or as Tools.AddMissingComponent<T>(go).
 */
using UnityEngine;

public static class Tools
{
    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }
}
