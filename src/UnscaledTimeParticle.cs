/*
 * Collects the particle systems on this object and its children when awoken.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour
{
    ParticleSystem[] mParticleSys;

    public void Awake()
    {
        this.mParticleSys = this.GetComponentsInChildren<ParticleSystem>();
    }

    void Update()
    {
    }
}
