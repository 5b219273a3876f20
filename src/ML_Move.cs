/*
 * Drives a walking enemy. It moves along its local x at the configured speed while the attached
 * object is active, swaps between normal and injury materials, and recycles itself 0.8 s after
 * dying. The first role contact moves mStabState from Attack to End. Recycling restores the normal
 * material and the Attack state, so a pooled enemy starts fresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

//普通的敌人逻辑

public class ML_Move : ObstacleLogic
{
    //======================
    protected MeshRenderer mRenderer;
    //材质
    protected ResMaterial NormalMaterial = null;

    protected ResMaterial InjuryMaterial = null;

    protected float mSpeed;

    //==========//
    //=逻辑函数=//
    //==========//
    protected override void OnLogicInit()
    {
        //获取自己的组件

        if (null == mRenderer)
        {
            // The renderer is cached across re-initialisation and fetched only while still null.
            mRenderer = mAttachObstacle.gameObject.GetComponentInChildren<MeshRenderer>();
        }

        mSpeed = mAttachObstacle.pMonsterData.moveSpeed;

        MonsterMaterial material = new MonsterMaterial(mAttachObstacle.pMonsterData.material);

        // Both materials come from paths in the monster's material config; the normal one is
        // applied now, the injury one only preloaded.
        NormalMaterial = ObjectLoader.LoadMaterial(material.NormalPath);
        if (NormalMaterial != null && null != mRenderer)
        {
            mRenderer.sharedMaterial = NormalMaterial.pMaterial;
        }

        InjuryMaterial = ObjectLoader.LoadMaterial(material.InjuryPath);

        mStabState = EStabState.Attack;
    }

    protected override void OnInjury(int hpDecrease, float hitBack)
    {
        base.OnInjury(hpDecrease, hitBack);

        // Clearing isActive stops the walk in OnLogicUpdate.
        mAttachObstacle.isActive = false;

        //材质改变
        if (InjuryMaterial != null)
        {
            mRenderer.sharedMaterial = InjuryMaterial.pMaterial;
        }
    }

    protected override void OnDead()
    {
        base.OnDead();

        // 回收
        if (null != mAttachObstacle)
        {
            // Recycling runs as a coroutine on the attached object.
            mAttachObstacle.StartCoroutine(Recycle());
        }
    }

    protected override void OnLogicUpdate(float deltaTime)
    {
        base.OnLogicUpdate(deltaTime);
        
        if (null != mAttachObstacle && mAttachObstacle.isActive)
        {
            // Translate works in local space by default; for example, speed 3 and a 0.02 s frame
            // move 0.06 units along the enemy's own x.
            mAttachObstacle.transform.Translate(mSpeed*deltaTime, 0, 0);
        }
    }

    protected override void OnLogicDestroy()
    {
        base.OnLogicDestroy();

        if (NormalMaterial != null)
        {
            // The loaded materials are released and the fields nulled, so a later init loads them
            // again.
            NormalMaterial.Destroy();
        }

        if (InjuryMaterial != null)
        {
            InjuryMaterial.Destroy();
        }

        NormalMaterial = null;
        InjuryMaterial = null;
    }

    protected override IEnumerator Recycle()
    {
        // 0.8 s outlasts the 0.6 s death tween in the base OnDead, so the fly-off completes before
        // recycling.
        yield return new WaitForSeconds(0.8f);

        if (null != mAttachObstacle)
        {
            mAttachObstacle.Recycle(true);
        }
    }

    protected override void NotifyTriggerEnter(GameObject thisGameObject, Collider collider)
    {
        base.NotifyTriggerEnter(thisGameObject, collider);

        Role role = collider.gameObject.GetComponentInParent<Role>();
        // Only the first role contact per life counts; later ones see End.
        if (null != role && mStabState == EStabState.Attack)
        {
            if (!(SingletonNoMono<RoleService>.Instance.GetRunningRole().Invincible))
            {
                
            }

            mStabState = EStabState.End;
        }
    }

    protected override void OnRecycleObject()
    {
        base.OnRecycleObject();

        if (NormalMaterial != null)
        {
            // Restores the normal look after an injury material swap.
            mRenderer.sharedMaterial = NormalMaterial.pMaterial;
        }

        mStabState = EStabState.Attack;
    }
}
