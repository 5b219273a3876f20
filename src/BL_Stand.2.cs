/*
 * Keeps the boss standing in place for mDuration seconds, then switches to Taunt. Init clears
 * mIsShoot and sets mIsStand; activation sets mIsShoot before playing the stand animation.
 */
using UnityEngine;
/// <summary>
/// Boss停留
/// </summary>
public class BL_Stand : BossLogic
{
    private BL_StandData mData;

    public BL_Stand()
    {
        mLogicType = EBossLogicType.Stand;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        // BL_StandData adds nothing to the base config, so only the shared timing fields are used.
        mData = CfgCollectorManager.Instance.pBossLogicStandCfgReader.GetData(mLogicId);

        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;

        mIsShoot = false;
        mIsStand = true;
    }

    protected override void OnActivity()
    {
        base.OnActivity();

        mIsShoot = true;

        PlayStand();
    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        base.OnUpdatePosition(originalPos, deltaTime);

        mTimePass += deltaTime;

        if (mTimePass >= mDuration)
        {
            mBoss.ActivityLogic(EBossLogicType.Taunt);
        }
    }
}
