/*
 * Drives one pooled particle effect. InitEffect hides the object and sets looping on all its
 * particle systems. PlayEffect shows and plays them and, unless the root system loops, waits the
 * effect's play time before handing it back to SpawnManager. ScaleParticleSystem and RecoverBigger
 * scale the systems once and back.
 */
using UnityEngine;
using System.Collections;

public class EffectItem : MonoBehaviour
{
    /// <summary>
    /// -1 means not measured yet; DelayRecycle measures the play time once and reuses it on later
    /// plays.
    /// </summary>
    private float effectTm = -1f;
    private ParticleSystem particle;

    private ParticleSystem[] particles;

    private string EffectId;
    private bool mIsAsChild;
    private bool isplayOnAwake;
    private Vector3 TargetPos;

    private bool IsBigger;
    private float bigger;

	public void InitEffect(string effectId, Vector3 pos, bool loop = false, bool isAsChild = true)
    {
        gameObject.SetActive(false);
        EffectId = effectId;
        TargetPos = pos;
        mIsAsChild = isAsChild;

        if (null == particle)
        {
            particle = gameObject.GetComponent<ParticleSystem>();
        }

        if (particles == null)
        {
            // Includes inactive children, and is fetched once so later InitEffect calls reuse the
            // same array.
            particles = gameObject.GetComponentsInChildren<ParticleSystem>(true);
        }
        foreach (ParticleSystem ps in particles)
        {
            ps.loop = loop;
        }
    }

    public void PlayEffect()
    {
        gameObject.SetActive(true);
        if (particles != null)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].Play();
            }
        }

        // Effects not attached as children are moved to the position given in InitEffect.
        if (!mIsAsChild)
        {
            this.transform.position = TargetPos;
        }

        if (null == particle || !particle.loop)
        {
            StartCoroutine(DelayRecycle());
        }
    }

    private IEnumerator DelayRecycle()
    {
        if (effectTm == -1f)
        {
            effectTm = ParticleUtil.GetPSPlayTime(transform);
        }

        yield return new WaitForSeconds(effectTm);

        SpawnManager.Instance.DespawnEffect(transform);
    }

    public void ScaleParticleSystem(float scale)
    {
        // Only one scale applies at a time, so repeated calls do not compound until RecoverBigger
        // runs.
        if (IsBigger)
        {
            return;
        }

        IsBigger = true;
        bigger = scale;

        if (particles != null)
        {
            foreach(ParticleSystem ps in particles)
            {
                ps.startSize *= scale;
                ps.startSpeed *= scale;
                ps.startRotation *= scale;

                ps.transform.localScale *= scale;
            }
        }
    }

    public float Bigger
    {
        get
        {
            return bigger;
        }
        set
        {
            bigger = value;
        }
    }

    public void RecoverBigger()
    {
        if (!IsBigger)
        {
            return;
        }

        // Cleared before scaling back because ScaleParticleSystem returns early while it is set;
        // with scale 2, sizes, speeds, rotations and local scales are multiplied by 0.5.
        IsBigger = false;
        if (bigger != 1f)
        {
            ScaleParticleSystem(1f / bigger);
            bigger = 1f;
            // The scale back sets IsBigger again; the effect is back at its own size.
            IsBigger = false;
        }
    }

    public ParticleSystem GetParticle()
    {
        return particle;
    }

    public string GetEffectId()
    {
        return EffectId;
    }

    public bool GetIsChild()
    {
        return mIsAsChild;
    }
}
