/*
 * Drives a charging enemy each physics step from its state: it stands until the runner is within
 * detect range on the x axis, runs toward negative x, strikes once the runner is close, and slides
 * back after a hit. The Play* calls and OnInjury change mCurrentState and mStabState, which
 * OnLogicFixedUpdate reads. spacetime counts physics steps to space out attacks. OnInjury seeds
 * nowspeed with the knock-back that the BeHit state then bleeds off. Its body is kinematic only
 * once a role has touched it.
 */
using DG.Tweening;
using UnityEngine;


public class ML_3DTriggerMove : ML_3DMonsterLogic
{
    private Tweener mInjuryTweener;
    public float hitDownDistance = 6f;
    float hitDownSpeed;
    int spacetime;

    CharacterController controller;

    public float nowspeed = 0;
    float eulerTan;

    protected override void OnLogicInit()
    {
        base.OnLogicInit();
        // Twice the distance over one second, so a hitDownDistance of 6 gives 12.
        hitDownSpeed = 2 * hitDownDistance;
        PlayStand();

        controller = mAttachObstacle.GetComponent<CharacterController>();

        mAttachObstacle.SetKinematic(false);
    }

    protected override void OnLogicFixedUpdate(float deltaTime)
    {
        base.OnLogicFixedUpdate(deltaTime);
        if (!mAttachObstacle.isActive)
            return;

        if (controller != null)
            Debug.LogError(controller.isGrounded);

        switch (mCurrentState)
        {
            case EMonsterState.Stand:
                if (SingletonNoMono<RoleService>.Instance.GetRunningRole() == null)
                {
                    return;
                }
                // Only the x gap counts, so height and depth never delay the charge.
                float curDistance = Mathf.Abs(SingletonNoMono<RoleService>.Instance.GetRunningRole().Pos.x - mAttachObstacle.transform.position.x);
                if (curDistance < mDetectDistance)
                {
                    PlayRun();
                    mStabState = ObstacleLogic.EStabState.Attack;
                }
                break;
            case EMonsterState.Leave:
                break;
            case EMonsterState.Run:
                // A negative speed moves along local negative x, toward the runner, at 2 units per
                // second before time scaling.
                MoveBackward(-2f, deltaTime);
                break;
            case EMonsterState.Attack:
                // Counts physics steps since the attack began, and the 0.2-unit contact ray is
                // tried only after 30 of them.
                spacetime++;
                if (spacetime > 30 && Physics.Raycast(mAttachObstacle.transform.position, Vector3.left, out mHit, 0.2f, 1 << LayerMask.NameToLayer("Role")))
                {

                    Role role = mHit.transform.GetComponentInParent<Role>();
                    // mIsAttacked keeps one attack from hurting the runner twice, and resetting
                    // spacetime restarts the 30-step wait.
                    if (null != role && !mIsAttacked)
                    {
                        if (!SingletonNoMono<RoleService>.Instance.GetRunningRole().Invincible)
                        {
                            role.TouchObstacle(true, mAttachObstacle.pMonsterData.Hurt);
                        }
                        mIsAttacked = true;
                        spacetime = 0;
                    }
                }

                break;
            case EMonsterState.HitDown:
                // With the default 6 this is 12 - 3 = 9 units per second toward positive x, away
                // from the runner.
                MoveBackward(hitDownSpeed - hitDownDistance / 2, deltaTime);
                break;
            case EMonsterState.BeHit:

                // Knock-back drops by 0.15 every physics step, so a hitBack of 8 reaches zero or
                // below after about 54 steps.
                nowspeed -= 0.15f;
                if (nowspeed <= 0)
                {
                    mInjuryTimer = Timer.CreateTimer(0, HitDownFinish, null);
                }
                MoveBackward(nowspeed, deltaTime);
                break;
            case EMonsterState.Dead:
                break;
            default:
                break;
        }

        // Set in the Stand branch. The 6-unit ray starts the attack once, End stops further
        // checks, and spacetime restarts so the contact check waits 30 steps.
        if (mStabState == ObstacleLogic.EStabState.Attack)
        {
            Debug.DrawLine(mAttachObstacle.transform.position, mAttachObstacle.transform.position + Vector3.left * 2, Color.red);
            if (Physics.Raycast(mAttachObstacle.transform.position, Vector3.left, out mHit, 6f, 1 << LayerMask.NameToLayer("Role")))
            {
                PlayAttack();
                mStabState = ObstacleLogic.EStabState.End;
                spacetime = 0;
            }
        }
    }

    void MoveBackward(float speed, float deltaTime)
    {
        // Translate defaults to local space, so speed acts along the obstacle's own x axis, scaled
        // by frame time and mTimeScale.
        mAttachObstacle.transform.Translate(speed * deltaTime * mTimeScale, 0, 0);
    }

    protected override void OnInjury(int hpDecrease, float hitBack)
    {
        base.OnInjury(hpDecrease, hitBack);

        PlayHitDown();
        // Kept for the BeHit branch, which reduces it each step.
        nowspeed = hitBack;
    }

    protected override void NotifyTriggerEnter(GameObject thisGameObject, Collider collider)
    {
        base.NotifyTriggerEnter(thisGameObject, collider);

        if (null != collider.gameObject.GetComponentInParent<Role>())
        {
            mAttachObstacle.SetKinematic(true);
        }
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
