/*
 * Drives a standing enemy. It shows the normal material, and its injury hook switches to the
 * injury material and plays a hit sound. On death it counts the kill, reports it to PropManager
 * and the endless task manager, then recycles 0.8 s later. Like ML_Move, it records the first role
 * contact in mStabState and resets that on recycle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//普通的敌人逻辑

public class ML_Noob : ObstacleLogic
{
    //======================
    protected MeshRenderer mRenderer;
    //材质
    protected ResMaterial NormalMaterial = null;

    protected ResMaterial InjuryMaterial = null;
    //======================

    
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

        MonsterMaterial material = new MonsterMaterial(mAttachObstacle.pMonsterData.material);

        // The normal material is applied at once; the injury material is only preloaded for the
        // injury hook.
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

        //材质改变
        if (InjuryMaterial != null && null != mRenderer)
        {
            mRenderer.sharedMaterial = InjuryMaterial.pMaterial;
        }
        // 敌人受伤音效、
        AudioManager.Instance.PlayAudio("action_behit_monster", SingletonNoMono<RoleService>.Instance.GetRunningRole().transform, false);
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

        //Add KillMasterNum
        GameData.Instance.KillMasterNum++;

        // Battle-space mode also counts the kill in a separate tally and sends a mode bar update.
        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
        {
            GameData.Instance.BattleSpaceKillMasterNum++;
            PropTotalInfo TProInfo = new PropTotalInfo((int)EnumDataDef.GameOtherInfo.KillMaster, Vector3.zero, 0
                , EnumDataDef.GameOtherInfo.ModeBarInfo, EnumDataDef.GameOtherInfo.KillMasterOb);

            MonoSingleton<PropManager>.Instance.PropDetailItem(TProInfo);
        }

        // 猫无限模式任务，杀死怪物
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.MonsterKill);

        // Sent in every mode, in addition to the battle-space report above.
        PropTotalInfo TProInfo1 = new PropTotalInfo((int)EnumDataDef.GameOtherInfo.KillMaster, Vector3.zero, 0
            ,EnumDataDef.GameOtherInfo.BarInfo, EnumDataDef.GameOtherInfo.KillMasterOb);

        MonoSingleton<PropManager>.Instance.PropDetailItem(TProInfo1);
         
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

        
        // Only the contact state is reset here; the renderer keeps whatever material it had.
        mStabState = EStabState.Attack;
    }
}
