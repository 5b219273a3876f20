/*
 * Base logic for enemies, holding HP, a dead flag and the stab state. Injury subtracts HP, runs
 * the subclass hook, plays a hit effect, and calls Dead at zero. Dead runs OnDead once; by default
 * OnDead flings the object with a tween, then Dead notifies the attached object. Collision and
 * trigger events arrive through the public On methods and are forwarded to protected Notify hooks
 * that subclasses override. AttachMonster must run before the logic is initialised, because the
 * hooks read mAttachObstacle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class ObstacleLogic : LogicBase
{
    //=============
    protected EStabState mStabState = EStabState.None;

    protected ObstacleBase mAttachObstacle;

    //血量
    protected int mCurrentHP = 10;

    protected bool mIsInjury;
    /// <summary>
    /// Set once Dead has run; Injury ignores hits after that, and OnLogicInit clears it for reuse.
    /// </summary>
    public bool mIsDead = false;
    //=============

    public int pCurrentHP
    {
        get { return mCurrentHP; }
    }

    public void AttachMonster(ObstacleBase obstacle)
    {
        mAttachObstacle = obstacle;
    }

    public void Attack()
    {
        OnAttack();
    }

    public virtual void Reset()
    {
    }

    public virtual bool Injury(int hpDecrease, float hitBack)
    {
        // A dead logic returns true without taking damage or playing the effect.
        if (mIsDead)
        {
            return true;
        }

        mCurrentHP -= hpDecrease;

        // Dispatches to the two-argument OnInjury overload.
        OnInjury(hpDecrease, hitBack);

        MonoSingleton<EffectManager>.Instance.PlayEffect(mAttachObstacle.transform.position, "40022");
        
        // Returns false only on the hit that brings HP to 0 or below; for example, 10 HP and a hit
        // of 12 calls Dead.
        if (0 >= mCurrentHP)
        {
            Dead();
            return false;
        }

        return true;
    }

    public void Dead()
    {
        // OnDead runs once per life, while the attached object's Dead is called on every call.
        // mIsDead is set last, so OnDead still sees false.
        if (!mIsDead)
        {
            OnDead();
        }

        if (null != mAttachObstacle)
        {
            mAttachObstacle.Dead();
        }

        mIsDead = true;
    }

    public void RecycleObject()
    {
        OnRecycleObject();
    }

    /// <summary>
    /// Public entry points; the Notify hooks below do nothing unless a subclass overrides them.
    /// </summary>
    public void OnCollisionEnter(GameObject thisGameObject, Collision collision)
    {
        NotifyCollisionEnter(thisGameObject, collision);
    }

    public void OnCollisionStay(GameObject thisGameObject, Collision collision)
    {
        NotifyCollisionStay(thisGameObject, collision);
    }

    public void OnCollisionExit(GameObject thisGameObject, Collision collision)
    {
        NotifyCollisionExit(thisGameObject, collision);
    }

    public void OnTriggerEnter(GameObject thisGameObject, Collider other)
    {
        NotifyTriggerEnter(thisGameObject, other);
    }

    public void OnTriggerStay(GameObject thisGameObject, Collider other)
    {
        NotifyTriggerStay(thisGameObject, other);
    }

    public void OnTriggerExit(GameObject thisGameObject, Collider other)
    {
        NotifyTriggerExit(thisGameObject, other);
    }

    protected virtual void NotifyCollisionEnter(GameObject thisGameObject, Collision collision)
    {
    }

    protected virtual void NotifyCollisionStay(GameObject thisGameObject, Collision collision)
    {
    }

    protected virtual void NotifyCollisionExit(GameObject thisGameObject, Collision collision)
    {
    }

    protected virtual void NotifyTriggerEnter(GameObject thisGameObject, Collider collider)
    {
    }

    protected virtual void NotifyTriggerStay(GameObject thisGameObject, Collider collider)
    {
    }

    protected virtual void NotifyTriggerExit(GameObject thisGameObject, Collider collider)
    {
    }

    protected virtual IEnumerator Recycle()
    {
        // The default recycle waits one frame and does nothing else.
        yield return 0;
    }

    protected virtual void OnAttack()
    {
    }

    protected virtual void OnInjury(int hpDecrease)
    {
    }

    protected virtual void OnInjury(int hpDecrease, float hitBack)
    {
    }

    protected virtual void OnDead()
    {
        // Flings the object over 0.6 s. The integer Range calls give x 5 to 14, y 8 or 9, and z -3
        // to 3 units.
        mAttachObstacle.transform
            .DOMove(mAttachObstacle.transform.position + new Vector3(UnityEngine.Random.Range(5, 15),
                UnityEngine.Random.Range(8, 10), UnityEngine.Random.Range(-3, 4)), 0.6f);
    }

    protected virtual void OnRecycleObject()
    {
        
    }

    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        // Clears the dead flag so a pooled logic can die again after re-init.
        mIsDead = false;
    }

    protected override void OnLogicUpdate(float deltaTime)
    {
    }

    protected override void OnLogicFixedUpdate(float deltaTime)
    {
    } 

    protected override void OnLogicDestroy()
    {
        base.OnLogicDestroy();
        mAttachObstacle = null;
    }

    /// <summary>
    /// Contact state: subclasses start in Attack and move to End after the first contact with a
    /// role.
    /// </summary>
    protected enum EStabState
    {
        None = 0,
        Attack = 1,
        End = 2
    }
}
