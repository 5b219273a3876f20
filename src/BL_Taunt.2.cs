/*
 * Makes the boss run alongside the player for a fixed time, then leave. Init turns the role's x
 * move distance plus tauntDistance into a duration at the role's current speed. Activation records
 * the player's start position and calls SpeedChange(true). Each update sets the boss's x offset to
 * half of the player's progress plus tauntDistance, until the time is up and Exit is activated.
 */
using UnityEngine;

//嘲讽类型
public class BL_Taunt : BossLogic
{
    private BL_TauntData mData;

    private float mPlayerMoveTime;
    private float mTauntDistance;

    private Vector3 mCurrentPos;
    private Vector3 mPlayerOriPos;

    public BL_Taunt()
    {
        mLogicType = EBossLogicType.Taunt;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mData = CfgCollectorManager.Instance.pBossLogicTauntCfgReader.GetData(mLogicId);

        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;

        mTauntDistance = mData.tauntDistance;
        // Computed once at init, so later speed changes do not alter it. For example, distance 10,
        // tauntDistance 5 and speed 5 give 3 s.
        mPlayerMoveTime = (SingletonNoMono<RoleService>.Instance.GetRunningRole().pXAxisMoveDistance + mTauntDistance) /
                          SingletonNoMono<RoleService>.Instance.GetRunningRole().pCurMoveSpeed;

        
    }

    /// <summary>
    /// ★Boss随着玩家前进(转身返回)
    /// </summary>
    protected override void OnActivity()
    { 
        base.OnActivity();

        mCurrentPos = Vector3.zero;
        mPlayerOriPos = SingletonNoMono<RoleService>.Instance.GetRunningRole().transform.position;

        GameData.Instance.SpeedChange(true);

        mBoss.pMovePos = mCurrentPos;

        PlayRun();
    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        base.OnUpdatePosition(originalPos, deltaTime);

        // For example, a player who has advanced 4 since activation, with tauntDistance 6, puts
        // the boss at x = 5 ahead of the player.
        mCurrentPos.x = (SingletonNoMono<RoleService>.Instance.GetRunningRole().transform.position.x - mPlayerOriPos.x + mData.tauntDistance) / 2;
        mBoss.pMovePos = mCurrentPos;

        mTimePass = mTimePass + deltaTime;
        if (mTimePass >= mPlayerMoveTime)
        {
            // Undoes the SpeedChange(true) made on activation.
            GameData.Instance.SpeedChange(false);

            // A boss still ahead of the player has its offset reset to zero before Exit starts.
            if (mBoss.pMovePos.x > 0)
            {
                mBoss.pMovePos = new Vector3(0, 0, 0);
            }

            mBoss.ActivityLogic(EBossLogicType.Exit);
        }
    }

}
