/*
 * Taunt phase. After easing back to its configured start position, the boss closes in along x
 * until the player is within tauntDistance. It then plays the taunt chain for the rest of its
 * duration and rolls which phase follows. Activation also sets IsBossComeUp below stage 3 and may
 * start a guide check. Config comes from the taunt table by mLogicId.
 */
using System;
using UnityEngine;

public class BL_Taunt : BossLogic
{
    protected BL_TauntData mData;

    public BL_Taunt()
    {
        mLogicType = EBossLogicType.Taunt;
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

        mData = CfgCollectorManager.Instance.pBossLogicTauntCfgReader.GetData(mLogicId);
        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;
    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        base.OnUpdatePosition(originalPos, deltaTime);

        // Reset phase: Lerp starts from the current position with a growing fraction. With
        // resetTime 2, for example, the boss covers half the remaining gap at 1 s, and the gap is
        // close to zero by the last frames.
        mResetTimePass += deltaTime;
        if (mResetTimePass < mResetTime)
        {
            mBoss.pMovePos = Vector3.Lerp(mBoss.pMovePos, mStartPos, mResetTimePass / mResetTime);
        }
        else
        {
            Vector3 dir = GameData.Instance.Player.position - mAttachObstacle.transform.position;
            dir.Normalize();

            // Everything below runs only while a ray of up to 50 units toward the player hits the
            // masked layers; otherwise the boss holds still and its clock does not advance.
            if (Physics.Raycast(mAttachObstacle.transform.position, dir, out mHit, 50, 0x1000))
            {
                float distance = Mathf.Abs(GameData.Instance.Player.position.x -
                    mAttachObstacle.transform.position.x);
                if (distance > mData.tauntDistance)
                {
                    Vector3 temp = mBoss.pMovePos;
                    // Moves toward negative x at 10 units per second.
                    temp.x -= 10 * deltaTime;
                    mBoss.pMovePos = temp;
                }
                else
                {
                    // mTimePass grows only while in range; with duration 5 and resetTime 1, the
                    // boss taunts for 4 s of in-range time before choosing the next phase.
                    mTimePass += deltaTime;
                    if (mTimePass + mResetTime < mDuration)
                    {
                        PlayTaunt();
                    }
                    else
                    {
                        // Rolls once per frame; if no entry's range contains the roll, the phase
                        // stays and rolls again on the next frame.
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
