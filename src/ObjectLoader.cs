/*
 * Loads prefabs, materials and sprites from the Resources folder by path. A path that is empty
 * or loads nothing gives null.
 */
using UnityEngine;

public static class ObjectLoader
{
    /// <summary>
    /// The second argument is taken in the callers' form; every load here is synchronous and
    /// uncached, so it changes nothing.
    /// </summary>
    public static ResGameObject LoadGameObject(string path, bool flag = false)
    {
        GameObject prefab = string.IsNullOrEmpty(path) ? null : Resources.Load<GameObject>(path);
        return prefab == null ? null : new ResGameObject(prefab);
    }

    public static ResMaterial LoadMaterial(string path)
    {
        Material material = string.IsNullOrEmpty(path) ? null : Resources.Load<Material>(path);
        return material == null ? null : new ResMaterial(material);
    }

    public static Sprite GetSpriteBySpriteHolder(string path)
    {
        return string.IsNullOrEmpty(path) ? null : Resources.Load<Sprite>(path);
    }
}
