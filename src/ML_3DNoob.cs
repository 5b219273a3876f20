/*
 * Drives a standing 3D enemy. It shows the normal material and swaps to the injury material in its
 * injury hook. On death it counts the kill, reports battle-space kills to PropManager, and
 * recycles 0.8 s later. The first role contact moves mStabState from Attack to End, and recycling
 * resets it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//普通的敌人逻辑

public class ML_3DNoob : ObstacleLogic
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
            // Fetched only while null; OnLogicDestroy clears it so the next init fetches it again.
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

    protected override void OnInjury(int hpDecrease)
    {
        base.OnInjury(hpDecrease);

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

        //Add KillMasterNum
        GameData.Instance.KillMasterNum++;

        // Battle-space mode also counts the kill in a separate tally and sends a mode bar update;
        // no other mode reports here.
        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
        {
            GameData.Instance.BattleSpaceKillMasterNum++;
            PropTotalInfo TProInfo = new PropTotalInfo((int)EnumDataDef.BtnState.ToolBtn, Vector3.zero, 0
                , EnumDataDef.GameOtherInfo.ModeBarInfo, EnumDataDef.GameOtherInfo.KillMasterOb);

            MonoSingleton<PropManager>.Instance.PropDetailItem(TProInfo);
        }
    }

    protected override void OnLogicDestroy()
    {
        base.OnLogicDestroy();
        mRenderer = null;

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
