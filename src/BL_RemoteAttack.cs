/*
 * Ranged-attack phase. After easing to its start position, and while a ray toward the player hits
 * the masked layers, it walks the configured atkActionList. Each action fires (the skill node and
 * the action's bullet, through BulletManager) and then waits its own waitForNext before the next
 * one. Once mTimePass + resetTime reaches the duration, it rolls
 * the next phase. The phase's own AttackTimer drives the sequence, and activation rewinds the
 * action index, drops the timer and starts the run clip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BL_RemoteAttack : BossLogic
{
    protected const string TAG = "BossAtk";
    ///<summary>
    ///数据
    ///</summary>
    protected BL_AttackData mData;

    protected int mCurrentActionIndex;

    /// <summary>
    /// 攻击计时器
    /// </summary>
    protected Timer AttackTimer;

    private List<TrapStabObsBase> mAttackItemList = new List<TrapStabObsBase>();

    public BL_RemoteAttack()
    {
        mLogicType = EBossLogicType.Attack;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mData = CfgCollectorManager.Instance.pBossLogicAttackCfgReader.GetData(mLogicId);
        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;
    }

    protected override void OnActivity()
    {
        base.OnActivity();

        mCurrentActionIndex = 0;
        AttackTimer = null;
        mAttackItemList.Clear();
        PlayRun();
    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        base.OnUpdatePosition(originalPos, deltaTime);

        mResetTimePass += deltaTime;
        if (mResetTimePass < mResetTime)
        {
            mBoss.pMovePos = Vector3.Lerp(mBoss.pMovePos, mStartPos, mResetTimePass / mResetTime);
        }
        else
        {
            Vector3 dir = GameData.Instance.Player.position - mAttachObstacle.transform.position;
            dir.Normalize();

            if (Physics.Raycast(mAttachObstacle.transform.position, dir, out mHit, 50, 0x1000))
            {
                mTimePass += deltaTime;
                if (mTimePass + mResetTime < mDuration)
                {
                    // The first action fires when AttackTimer is created. When the timer
                    // completes, CreateNextAtk advances mCurrentActionIndex, and on a later frame
                    // pIsFinish reloads the timer with the new action's wait and fires that
                    // action. With waits of 1 and 2, actions fire at 0 s and about 1 s, and the
                    // index reaches the end of the list at about 3 s, after which nothing more
                    // fires.
                    if (mData.atkActionList.Count > mCurrentActionIndex)
                    {
                        if (AttackTimer == null)
                        {
                            AttackTimer = Timer.CreateTimer(
                                mData.atkActionList[mCurrentActionIndex].waitForNext, CreateNextAtk, null);

                            CreateAttackItem(mData.atkActionList[mCurrentActionIndex].atkId, mData.atkActionList[mCurrentActionIndex].localPos);
                        }
                        else if (AttackTimer.pIsFinish)
                        {
                            AttackTimer.SetTotalTime(mData.atkActionList[mCurrentActionIndex].waitForNext);
                            AttackTimer.Reset();

                            CreateAttackItem(mData.atkActionList[mCurrentActionIndex].atkId,
                                mData.atkActionList[mCurrentActionIndex].localPos);
                        }
                    }

                    if (AttackTimer != null)
                    {
                        // Updated after the check, so a timer that finishes this frame is acted on
                        // in a later frame; it is not advanced outside the attack window.
                        AttackTimer.Update(deltaTime);
                    }
                }
                else
                {
                    int rand = RandomHelper.GetRandom(RANDOM_RANGE);

                    for (int index = 0; index < mData.logicList.Count; ++index)
                    {
                        if (mData.logicList[index].probabilityStart <= rand && mData.logicList[index].probabilityEnd >= rand)
                        {
                            mBoss.ActivityLogic((EBossLogicType)mData.logicList[index].logicType, mData.logicList[index].logicId);
                            break;
                        }
                    }
                }
            }
        }
    }

    private void CreateNextAtk(ParamTable table)
    {
        mCurrentActionIndex++;
    }

    /// <summary>
    /// Plays the atk2 clip and triggers the boss's skill node with effect name 52001;
    /// PlayRemoteAtk's state guard does not stop the skill call. The action's own bullet
    /// (atkItemId) flies from the boss to localPos from the player.
    /// </summary>
    private void CreateAttackItem(int atkItemId, Vector3 localPos)
    {
        PlayRemoteAtk();
        skill.DoSkill("52001");
        MonoSingleton<BulletManager>.Instance.CreateBullet(atkItemId, mAttachObstacle.transform.position,
            GameData.Instance.Player.position + localPos);

    }
}
