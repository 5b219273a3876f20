/*
 * Fires one pass of bullets from the boss's attack config, then switches to Taunt. Each entry of
 * atkActionList fires once mTimePass passes the running total of waitForNext values. It aims at
 * the entry's localPos, scaled by atkOffsets and the lossy scale, minus an offset derived from the
 * boss's world position. The list must hold at least one entry.
 */
using UnityEngine;
using System;

//远程攻击
public class BL_RemoteAttack : BossLogic
{
    private BL_AttackData mData;

    private int mCurrentAttackId;
    private int mCurrentIndex;

    private float mShootTime;

    public BL_RemoteAttack()
    {
        mLogicType = EBossLogicType.Attack;
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mData = CfgCollectorManager.Instance.pBossAttackCfgReader.GetData(mLogicId);

        mDuration = mData.duration;
        mResetTime = mData.resetTime;
        mStartPos = mData.startPos;

        mIsRemote = true;
    }

    protected override void OnActivity()
    {
        base.OnActivity();

        mCurrentAttackId = 0;
        mCurrentIndex = 0;
        // The first entry's waitForNext is its own delay, and each later delay is added after the
        // previous shot. For example, waits 0.5, 1.0 and 0.3 fire at 0.5, 1.5 and 1.8 s.
        mShootTime = mData.atkActionList[0].waitForNext;

        mTimePass = 0.0f;

        PlayRun();
    }

    protected override void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    {
        base.OnUpdatePosition(originalPos, deltaTime);

        mTimePass += deltaTime;

        if (mShootTime < mTimePass)
        {
            float startPosX = 0.0f;
            // The bullet starts 0.1 to one side of the boss, scaled by mLossyScale; the side
            // depends on mIsRight.
            if (mIsRight)
            {
                startPosX = 0.1f;
            }
            else
                startPosX = -0.1f;

            // 公式偏移 mAtkOffset
            Vector3 targetPos = mData.atkActionList[mCurrentAttackId].localPos;

            targetPos.x *= pBossData.atkOffsets * mLossyScale;
            Vector3 offsetVec = new Vector3(pBossData.atkOffsets, 0, 0);

            // For example, a lossy scale of 2 and a boss world origin of (4, 6, 0) give an offset
            // of (-6, 4, 0).
            Vector3 bombPosOffset =
                new Vector3(mAttachObstacle.transform.TransformPoint(Vector3.zero).x * (1 / mLossyScale) * (-3f),
                    mAttachObstacle.transform.TransformPoint(Vector3.zero).y * (1 / mLossyScale) + 1,
                    mAttachObstacle.transform.TransformPoint(Vector3.zero).z * (1 / mLossyScale));
            
            AudioManager.Instance.PlayPosAudio("boss_guns", offsetVec);
            MonoSingleton<BulletManager>.Instance.CreateBullet(mData.atkActionList[mCurrentAttackId].atkId,
                new Vector3(startPosX * mLossyScale, 0, 0), targetPos - bombPosOffset);

            mCurrentAttackId++;

            // mCurrentAttackId and mCurrentIndex reach Count on the same shot, so this wrap
            // happens on the shot that triggers Taunt below.
            if (mCurrentAttackId >= mData.atkActionList.Count)
            {
                mTimePass = 0.0f;
                mCurrentAttackId = 0;
            }

            mCurrentIndex++;
            if (mCurrentIndex >= mData.atkActionList.Count)
            {
                // After the last entry the boss switches to its Taunt logic, and this update stops
                // here.
                mAttachObstacle.ActivityLogic(EBossLogicType.Taunt);

                return;
            }
            else
            {
                mShootTime += mData.atkActionList[mCurrentAttackId].waitForNext;
            }
        }
    }
}
