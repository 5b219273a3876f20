/*
 * Plays pooled effects from SpawnManager, either at a target transform's origin or at a world
 * position under this manager, and returns them to SpawnManager when stopped. Each played
 * transform gets an EffectItem, added on first use, which receives the id, position and loop flag
 * and then plays; scaling and restoring go through that same component. Spawning depends on the
 * QualityHelper value, so callers must handle a null result. Per-id timing records live in a list
 * that is emptied on every level load.
 */
using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

public class EffectManager : MonoSingleton<EffectManager>
{
    /// <summary>
    /// Per-id timestamp record: CanCreateNew is true only when more than one real-time second has
    /// passed since UpdateCreateTime, e.g. stamped at 10.0, false at 10.5, true at 11.2.
    /// </summary>
    class EffectUnit
    {
        public string mEffectId;
        public float mCreateTime;

        public EffectUnit()
        {
        }

        public void Init(string effectId)
        {
            mEffectId = effectId;
            // Zero lets the first check pass once the app has run for more than one second.
            mCreateTime = 0;
        }

        public bool CanCreateNew()
        {
            return (Time.realtimeSinceStartup - mCreateTime) > 1f;
        }

        public void UpdateCreateTime()
        {
            mCreateTime = Time.realtimeSinceStartup;
        }
    }

    private List<EffectUnit> mEffectList = new List<EffectUnit>();

    public void OnLevelWasLoaded(int levelId)
    {
        mEffectList.Clear();
    }

    public void PreloadEffect()
    {
        // Every public field of EffectNameDef is read statically with GetValue(null) as an effect
        // id, and one instance of each is spawned and immediately despawned.
        FieldInfo[] fields = typeof(EffectNameDef).GetFields();

        if (null != fields)
        {
            for (int i = 0; i < fields.Length; i++)
            {
                Transform particle = SpawnManager.Instance.SpawnEffect(fields[i].GetValue(null).ToString(), 1);
                SpawnManager.Instance.DespawnEffect(particle);
            }
        }
    }

    public Transform PlayEffect(Transform target, string effectId, bool isLoop = false, bool isAsChild = true)
    {
        Transform particle = GetEffect(effectId);
        if (null == particle)
        {
            return null;
        }

        if (isAsChild)
        {
            // The world position kept here is then replaced by the zero local position below,
            // which puts the effect at the target's origin.
            particle.SetParent(target, true);
        }

        // Without isAsChild this is relative to whatever parent the spawned transform already has.
        particle.localPosition = Vector3.zero;
        particle.localRotation = Quaternion.identity;

		particle.localScale = Vector3.one;

        EffectItem effectItem = particle.GetComponent<EffectItem>();
        if (effectItem == null)
        {
            effectItem = particle.gameObject.AddComponent<EffectItem>();
        }
        effectItem.InitEffect(effectId, target.position, isLoop, isAsChild);
        effectItem.PlayEffect();

        return particle;
    }

    public Transform PlayEffect(Vector3 position, string effectId, bool isLoop = false, bool isAsChild = false)
    {
        Transform particle = GetEffect(effectId);
        if (null == particle)
        {
            return null;
        }

        particle.SetParent(this.transform);
        particle.position = position;
        particle.localScale = Vector3.one;

        EffectItem effectItem = particle.GetComponent<EffectItem>();
        if (effectItem == null)
        {
            effectItem = particle.gameObject.AddComponent<EffectItem>();
        }
        effectItem.InitEffect(effectId, position, isLoop, isAsChild);
        effectItem.PlayEffect();

        return particle;
    }

    public void StopEffect(Transform particle)
    {
        if (null != particle)
        {
            // Size is restored before despawning, so a later spawn of the same pooled instance
            // starts unscaled.
            particle.GetComponent<EffectItem>().RecoverBigger();
            SpawnManager.Instance.DespawnEffect(particle);
        }
    }
    public void SetBiggerEffect(Transform particleTrans, float bigger)
    {
        particleTrans.GetComponent<EffectItem>().ScaleParticleSystem(bigger);
    }
    public void RecoverBigger(Transform particleTrans)
    {
        particleTrans.GetComponent<EffectItem>().RecoverBigger();
    }

    public void ClearAllEffect()
    {

    }

    private Transform GetEffect(string effectId)
    {
        // Above this value nothing is spawned, and both PlayEffect overloads return null.
        if (QualityHelper.Instance.pCurrentQuality <= 4)
        {
            return SpawnManager.Instance.SpawnEffect(effectId, 1);
        }

        return null;
    }

    private EffectUnit GetEffectUnit(string effectId)
    {
        // A linear search by id; a missing id gets a new unit appended, so the list holds one unit
        // per id until the next level load clears it.
        for (int i = 0; i < mEffectList.Count; i++)
        {
            if (mEffectList[i].mEffectId == effectId)
            {
                return mEffectList[i];
            }
        }

        EffectUnit unit = new EffectUnit();
        unit.Init(effectId);
        mEffectList.Add(unit);

        return unit;
    }
}
