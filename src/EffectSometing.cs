/*
 * Handle of a UI effect played by MiscUIAnimationManager: its id, used to stop it, and its
 * particle system, if it has one.
 */
using UnityEngine;

public class EffectSometing
{
    public int EffectID { get; set; }
    public ParticleSystem pSystem { get; set; }
}
