/*
 * Layers of the run's objects: the role's colliders are on layer 12.
 */
public enum LayerMaskDef
{
    RoleLayer = 12,
}
