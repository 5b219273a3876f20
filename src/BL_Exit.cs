/*
 * Moves the boss off toward x = 20 relative to the player using SmoothDamp. It reads the
 * enter-path config for its shared timing fields and keeps the damping velocity in mVelocity between
 * updates.
 */
using UnityEngine;

//Boss退出
public class BL_Exit : BossLogic
{
    private BL_EnterData mData;

    private int mCurrentIndex;

    public BL_Exit()
    {
        mLogicType = EBossLogicType.Exit;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mData = CfgCollectorManager.Instance.pBossLogicEnterCfgReader.GetData(mLogicId);

        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;

        pos = Vector3.zero;
    }

    protected override void OnActivity()
    {
        base.OnActivity();

        mCurrentIndex = mData.enterActionList.Count - 1;
        PlayRun();
    }

    Vector3 mVelocity;
    Vector3 pos;

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        base.OnUpdatePosition(originalPos, deltaTime);

        pos = mBoss.pMovePos;
        // Smooth time is 1.5 s; y and z are damped toward 0 too, because the target is
        // Vector3.right * 20.
        pos = Vector3.SmoothDamp(pos, Vector3.right * 20, ref mVelocity, 1.5f);

        mBoss.pMovePos = pos;
    }
}
