/*
 * A material loaded from Resources by ObjectLoader; Destroy lets go of it.
 */
using UnityEngine;

public class ResMaterial : ResObject
{
    public ResMaterial(Material material)
    {
        pMaterial = material;
    }

    public Material pMaterial { get; private set; }

    public override void Destroy()
    {
        pMaterial = null;
    }
}
