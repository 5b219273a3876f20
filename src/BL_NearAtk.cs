/*
 * Close-attack phase. It follows the same approach as the taunt phase: ease to the start position,
 * close in along x while a ray reaches the player, then roll the next phase when time runs out.
 * Inside tauntDistance it attacks instead of taunting. Activation sets the same stage flag and
 * guide check.
 */
using System;
using UnityEngine;

public class BL_NearAtk : BossLogic
{
    protected BL_TauntData mData;

    public BL_NearAtk()
    {
        mLogicType = EBossLogicType.NearAtk;
    }

    protected override void OnActivity()
    {
        base.OnActivity();

        if (DataCenter.Instance.PassData.curGamePass < 3)
        {
            DataCenter.Instance.IsBossComeUp = true;
        }

        if (DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.FirstStart] == 0)
        {
            SingletonNoMono<MessageCenter>.Instance.Run<object>(BindingDataBase.ClassType.GuideCheck.ToString(), 22);
        }
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        // Reads the taunt table, so duration, resetTime, startPos, tauntDistance and the
        // next-phase list all come from the taunt entry for this mLogicId.
        mData = CfgCollectorManager.Instance.pBossLogicTauntCfgReader.GetData(mLogicId);
        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;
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

            // Range and timing below apply only while the ray of up to 50 units toward the player
            // hits the masked layers.
            if (Physics.Raycast(mAttachObstacle.transform.position, dir, out mHit, 50, 0x1000))
            {
                float distance = Mathf.Abs(GameData.Instance.Player.position.x -
                    mAttachObstacle.transform.position.x);
                if (distance > mData.tauntDistance)
                {
                    Vector3 temp = mBoss.pMovePos;
                    temp.x -= 10 * deltaTime;
                    mBoss.pMovePos = temp;
                }
                else
                {
                    mTimePass += deltaTime;
                    if (mTimePass + mResetTime < mDuration)
                    {
                        // Called every in-range frame. PlayNearAtk ignores calls while the state
                        // is Attack, and AtkFinish resets the state to Stand after 1 s, so attacks
                        // repeat about once a second until mTimePass + resetTime reaches the
                        // duration.
                        PlayNearAtk(null);
                    }
                    else
                    {
                        // An unmatched roll leaves this phase running and rolls again on the next
                        // frame.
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
    }
}
