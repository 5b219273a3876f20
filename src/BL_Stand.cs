/*
 * Idle phase: it stands from activation, eases to its configured start position, then stands
 * until its time runs out and rolls which phase follows. Config comes from the stand table by
 * mLogicId.
 */
using UnityEngine;

public class BL_Stand : BossLogic
{
    protected BL_StandData mData;

    public BL_Stand()
    {
        mLogicType = EBossLogicType.Stand;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mData = CfgCollectorManager.Instance.pBossLogicStandCfgReader.GetData(mLogicId);
        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;

        // The run clip starts at init, before activation; PlayStand takes over once the reset
        // phase ends.
        PlayRun();
    }

    protected override void OnActivity()
    {
        base.OnActivity();

        PlayStand();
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
            PlayStand();
            mTimePass += deltaTime;
            // mTimePass counts from the end of the reset phase, so with duration 3 and resetTime 1
            // the boss stands for 4 s (5 s after activation) before rolling.
            if (mTimePass - mResetTime >= mDuration)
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
