/*
 * Drives the boss. It owns a list of BossLogic states, switches between them, and positions itself
 * relative to the player every update. OnInit rebuilds the Enter, Dead and Exit logics from
 * pBossData, which SetBossData must supply first, then starts Enter and sets HP. Other logics are
 * created the first time they are activated by type and id. BeAttack lowers HP, updates the bar
 * and switches to Dead at zero. Logics move the boss only through pMovePos, an offset that
 * OnUpdate applies to the player position and grounds with a raycast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 怪兽Boss
/// </summary>
public class MonsterBoss : ObstacleBase
{
    //===========
    protected BossLogic mCurrentLogic;

    protected Canvas hpCanvas;
    protected Image hpImage;

    protected List<BossLogic> mLogicList = new List<BossLogic>();

    /// <summary>
    /// An offset from the player's position, not a world position; OnUpdate adds it to
    /// GameData.Instance.Player.position every update.
    /// </summary>
    protected Vector3 mMovePos = Vector3.zero;

    public int mMaxHP;
    protected int mCurrentHP;
    //===========

    public Vector3 pMovePos
    {
        get { return mMovePos; }
        set { mMovePos = value; }
    }

    public BossData pBossData { get; set; }

    public void SetBossData(BossData data)
    {
        pBossData = data;
    }

    protected override bool OnInit()
    {
        // Destroys logics left from a previous use, so a reused boss starts with a fresh set.
        if (mLogicList.Count > 0)
        {
            for (int i = 0; i < mLogicList.Count; i++)
            {
                mLogicList[i].Destroy();
            }

            mLogicList.Clear();
        }

        BL_Enter logicEnter = new BL_Enter();
        logicEnter.SetLogicId(pBossData.enterLogic);
        logicEnter.AttachMonster(this);
        logicEnter.Init();
        mLogicList.Add(logicEnter);
        
        BL_Dead logicDead = new BL_Dead();
        logicDead.SetLogicId(pBossData.deadLogic);
        logicDead.AttachMonster(this);
        logicDead.Init();
        mLogicList.Add(logicDead);

        BL_Exit logicExit = new BL_Exit();
        // Exit is built from the enter logic id because BL_Exit reads the enter config.
        logicExit.SetLogicId(pBossData.enterLogic);
        logicExit.AttachMonster(this);
        logicExit.Init();
        mLogicList.Add(logicExit);

        ActivityLogic(EBossLogicType.Enter);

        // Starts the boss 15 units ahead of the player on x.
        mMovePos = new Vector3(15.0f, 0.0f, 0.0f);

        // 为了3d sound等接口用2d的位置计算
        transform.position = GameData.Instance.Player.position + mMovePos;

        //HP
        // HP scales with the current pass; for example, hp 500 on pass 3 gives 650.
        mMaxHP = mCurrentHP = pBossData.hp + DataCenter.Instance.PassData.curGamePass * 50;

        // Requires a child named Canvas that holds a child named Hp with an Image.
        hpCanvas = transform.FindChild("Canvas").GetComponent<Canvas>();
        hpImage = hpCanvas.transform.FindChild("Hp").GetComponent<Image>();

        return true;
    }

    public override bool BeAttack(int hpDecrease, float hitBack = 0)
    {
        PopUpHurtNum(transform, hpDecrease);

        // 其他 受到惨杀
        int hpTemp = Mathf.Clamp(mCurrentHP - hpDecrease, 0, mMaxHP);

        // HP is clamped to [0, mMaxHP], so a negative hpDecrease heals up to the maximum. For
        // example, max 650, HP 100 and a hit of 150 give 0. This block is skipped when HP does not
        // change, such as a hit on a boss already at 0.
        if (mCurrentHP != hpTemp)
        {
            mCurrentHP = hpTemp;

            if (0 >= mCurrentHP)
            {
                // Clearing isActive also hides the HP canvas below.
                isActive = false;

                ActivityLogic(EBossLogicType.Dead);
            }
            else
            {
                if (mLogic != null)
                {
                    // Non-lethal hits are forwarded to the current logic's Injury.
                    mLogic.Injury(hpDecrease, hitBack);
                }
            }
        }

        mCurrentHP = hpTemp;

        // Float division makes the bar proportional; for example, 325 of 650 gives 0.5.
        hpImage.fillAmount = mCurrentHP / (float)mMaxHP;

        hpCanvas.enabled = isActive;
        
        // The remaining HP is reported to PropManager on every hit, including hits that change
        // nothing.
        PropTotalInfo TProInfo = new PropTotalInfo((int)EnumDataDef.GameOtherInfo.BossHd, Vector3.zero,
            mCurrentHP, EnumDataDef.GameOtherInfo.ModeBarInfo, EnumDataDef.GameOtherInfo.None);

        MonoSingleton<PropManager>.Instance.PropDetailItem(TProInfo);

        return true;
    }

    public void ActivityLogic(EBossLogicType logic)
    {
        // The old logic is deactivated even when the lookup below finds nothing.
        if (mCurrentLogic != null)
        {
            mCurrentLogic.Deactivity();
        }

        // Only finds logics already in mLogicList: Enter, Dead and Exit from OnInit, plus any
        // created by the two-argument overload.
        BossLogic temp = GetLogic(logic);
        if (temp != null)
        {
            temp.Activity();
            mCurrentLogic = temp;

            // mLogic is kept in step so BeAttack forwards injuries to the active logic.
            mLogic = mCurrentLogic;
        }
    }

    public void ActivityLogic(EBossLogicType logic, int logicId)
    {
        if (mCurrentLogic != null)
        {
            mCurrentLogic.Deactivity();
        }

        BossLogic temp = GetLogic(logic, logicId);
        if (temp == null)
        {
            // Init reads the config by logic id, so SetLogicId must come before it.
            switch (logic)
            {
            case EBossLogicType.Stand:
            {
                temp = new BL_Stand();
                temp.AttachMonster(this);
                temp.SetLogicId(logicId);
                temp.Init();
            }
                break;
            case EBossLogicType.Taunt:
            {
                temp = new BL_Taunt();
                temp.AttachMonster(this);
                temp.SetLogicId(logicId);
                temp.Init();
            }
                break;
            case EBossLogicType.Attack:
            {
                temp = new BL_RemoteAttack();
                temp.AttachMonster(this);
                temp.SetLogicId(logicId);
                temp.Init();
            }
                break;
            default:
            {
                // Enter, Dead and Exit are not created here. Any other unlisted type logs an error
                // and returns, with the previous logic already deactivated.
                Logger.Error("Logic Type Error!!!!!!!!!!!!!!!!!! type=" + logic);
                    
                return;
            }
               
            }

            // Cached so later activations with the same type and id reuse this instance.
            mLogicList.Add(temp);
        }

        if (temp != null)
        {
            temp.Activity();
            mCurrentLogic = temp;

            mLogic = mCurrentLogic;
        }
    }

    protected BossLogic GetLogic(EBossLogicType logic)
    {
        for (int i = 0; i < mLogicList.Count; i++)
        {
            if (mLogicList[i].pLogicType == logic)
            {
                // The first registered logic of the type wins.
                return mLogicList[i];
            }
        }

        return null;
    }

    protected BossLogic GetLogic(EBossLogicType logic, int logicId)
    {
        for (int i = 0; i < mLogicList.Count; i++)
        {
            if (mLogicList[i].pLogicType == logic && mLogicList[i].pLogicId == logicId)
            {
                return mLogicList[i];
            }
        }

        return null;
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);

        Vector3 pos = GameData.Instance.Player.position;
        pos = pos + mMovePos;

        RaycastHit hitInfo;
        // The raycast only hits colliders on layer 13.
        int layermask = 1 << 13;
        if (Physics.Raycast(pos, Vector3.down, out hitInfo, float.MaxValue, layermask))
        {
            // On ground, y is the hit point plus the logic's y offset plus the boss height. For
            // example, ground at 2, offset 1 and height 0.5 give 3.5.
            pos.y = hitInfo.point.y + mMovePos.y+ pBossData.height;
        }
        else
        {
            // With no ground below, mMovePos.y is used as an absolute height rather than an
            // offset.
            pos.y = mMovePos.y;
        }

        transform.position = pos;
    }

}
