/*
 * A prefab loaded from Resources by ObjectLoader. pPrefab is the loaded prefab, which callers
 * instantiate or hand to a pool; ReleaseGameObject lets go of the prefab once a pool holds it,
 * and Destroy lets go of the whole handle.
 */
using UnityEngine;

public class ResGameObject : ResObject
{
    public ResGameObject(GameObject prefab)
    {
        pPrefab = prefab;
    }

    public GameObject pPrefab { get; private set; }

    public void ReleaseGameObject()
    {
        pPrefab = null;
    }

    public override void Destroy()
    {
        pPrefab = null;
    }
}
