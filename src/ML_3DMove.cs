/*
 * Moves an enemy left every frame while it runs and plays its attack once, when the runner is
 * within attack range along a leftward ray. A standing enemy is switched to running on its first
 * update, and an injury plays the hit-down animation.
 */
using DG.Tweening;
using UnityEngine;

public class ML_3DMove : ML_3DMonsterLogic
{
    private Tweener mInjuryTweener;

    protected override void OnLogicInit()
    {
        base.OnLogicInit();
    }

    protected override void OnLogicUpdate(float deltaTime)
    {
        base.OnLogicUpdate(deltaTime);
        if (mCurrentState == EMonsterState.Run && mAttachObstacle.isActive)
        {
            // Moves along local negative x at mMoveSpeed units per second, scaled by mTimeScale,
            // only while running and active.
            mAttachObstacle.transform.Translate(-mMoveSpeed * deltaTime * mTimeScale, 0, 0);
        }

        switch (mCurrentState)
        {
            case EMonsterState.Stand:
                // Returning here skips the attack check for the frame in which running starts.
                PlayRun();
                return;
            default:
                break;
        }

        if (mStabState == ObstacleLogic.EStabState.Attack)
        {
			if (Physics.Raycast(mAttachObstacle.transform.position, Vector3.left, out mHit,mAtkDistance, 1 << LayerMask.NameToLayer("Role")))
            {
                PlayAttack();
                // End stops the ray, so the attack plays only once.
                mStabState = ObstacleLogic.EStabState.End;
            }
        }
    }

    protected override void OnInjury(int hpDecrease, float hitBack)
    {
        base.OnInjury(hpDecrease, hitBack);
        PlayHitDown();
        mInjuryTimer = Timer.CreateTimer(mAnimationState.length, HitDownFinish);
    }

    protected override void NotifyTriggerEnter(GameObject thisGameObject, Collider collider)
    {
        base.NotifyTriggerEnter(thisGameObject, collider);
    }

    protected override void OnDead()
    {
        base.OnDead();
        PlayDead();
    }

    private void StandShow()
    {
        PlayStand();
        mInjuryTweener = null;
    }
}
