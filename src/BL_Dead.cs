/*
 * Runs the boss's death. Activation reports the kill, sends a bar update to PropManager, marks the
 * logic dead, and starts the death animation and sound. Each position update plays the death
 * effect once and advances mTimePass. Once mTimePass reaches mDuration, it starts a delayed
 * recycle one time. Meanwhile it eases Time.timeScale from 1 toward 0.1 over mResetTime and then
 * restores it. All timings and the effect id come from BL_DeadData, looked up by the logic id
 * during init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 死亡
/// </summary>
public class BL_Dead : BossLogic
{
    //======================
    protected BL_DeadData mData;

    /// <summary>
    /// Guards the recycle coroutine so it is started only once after mDuration has passed.
    /// </summary>
    protected bool mRecycleStarted;
    /// <summary>
    /// Cleared on activation, so the death effect and the explosion sound fire on the first update
    /// only.
    /// </summary>
    protected bool mDeadEffectPlayed;
    //======================

    public BL_Dead()
    {
        mLogicType = EBossLogicType.Dead;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        // The config lookup uses mLogicId, so the id must be set before Init runs.
        mData = CfgCollectorManager.Instance.pBossLogicDeadCfgReader.GetData(mLogicId);

        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;
    }

    protected override void OnActivity()
    {
        base.OnActivity();

        // 杀掉怪兽
        GameData.Instance.ReachGoal((int)EnumDataDef.GameInMode.ModeKillBoss);

        PropTotalInfo propInfo = new PropTotalInfo((int)EnumDataDef.GameOtherInfo.BossDead, Vector3.zero, 1, EnumDataDef.GameOtherInfo.ModeBarInfo, EnumDataDef.GameOtherInfo.None);
        MonoSingleton<PropManager>.Instance.PropDetailItem(propInfo);

        mIsDead = true;

        mDeadEffectPlayed = false;

        PlayDead();

        AudioManager.Instance.PlayAudio("boss_dead", SingletonNoMono<RoleService>.Instance.GetRunningRole().transform, false);
    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        base.OnUpdatePosition(originalPos, deltaTime);

        if (!mDeadEffectPlayed)
        {
            MonoSingleton<EffectManager>.Instance.PlayEffect(mAttachObstacle.transform, mData.deadEffectId);
            AudioManager.Instance.PlayAudio("boom", SingletonNoMono<RoleService>.Instance.GetRunningRole().transform, false);

            mDeadEffectPlayed = true;
        }
        
        mTimePass += deltaTime;

        if (mTimePass >= mDuration && !mRecycleStarted)
        {
            if (null != mAttachObstacle)
            {
                mAttachObstacle.StartCoroutine(Recycle());
            }

            mRecycleStarted = true;
        }

        // 时间减速
        if (mTimePass < mResetTime)
        {
            // Slow motion ramp: with resetTime 2 and mTimePass 1 this gives Lerp(1, 0.1, 0.5) =
            // 0.55.
            Time.timeScale = Mathf.Lerp(1.0f, 0.1f, mTimePass / mResetTime);
        }
        else
        {
            // A time scale of exactly 0 is left untouched; any other value is put back to 1 once
            // mResetTime has passed.
            if (Time.timeScale != 0f)
            {
                Time.timeScale = 1f;
            }
        }
    }

    protected override IEnumerator Recycle()
    {
        // WaitForSeconds runs on scaled time, so any slow motion still active stretches this wait.
        yield return new WaitForSeconds(mData.recycleTime);

        if (null != mAttachObstacle)
        {
            mAttachObstacle.Recycle(true);

            // Restores normal speed in case the slow motion is still running when the boss is
            // recycled.
            if (Time.timeScale != 0f)
                Time.timeScale = 1f;
        }
    }
}
