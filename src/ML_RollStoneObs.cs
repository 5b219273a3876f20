/*
 * A rolling stone trap built on the delayed follow base. A manual stone waits for a runner
 * contact, which hides the "Collider" child, arms it and calls Action; after the delay, StartAnim
 * plays the animation and rolls the stone with TriggerDown. An automatic stone rolls at init and
 * starts armed. While armed, the next contact plays the stone's hit effect and hurts the runner by
 * 1 unless invincible. On death the stone recycles one frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ML_RollStoneObs : ML_TrapStabObsLogic
{
	protected Animation mAnimation;
	protected RollStoneObs mRollStone;
	protected Transform mColliderObj;

	protected override void OnLogicInit()
	{
		base.OnLogicInit();
		mAnimation = mAttachObstacle.transform.GetComponentInChildren<Animation>();
		mRollStone = mAttachObstacle.transform.GetComponentInChildren<RollStoneObs>();
		mColliderObj = mAttachObstacle.transform.Find("Collider");
		// Automatic stones skip the wait: the trigger child is hidden and the stone drops at once,
		// so the first contact already counts as the hit.
		if (mRollStone.TriggerType == EAttackItemTriggerType.Automatic)
		{
			mColliderObj.gameObject.SetActive(false);
			mRollStone.TriggerDown();
			mStabState = EStabState.Attack;
		}
	}

	protected override void StartAnim(ParamTable data)
	{
		base.StartAnim(data);

		if (null != mAnimation)
		{
			mAnimation.Play();
		}
		if (null != mRollStone)
		{
			mRollStone.TriggerDown();
		}
	}

	protected override void NotifyTriggerEnter(GameObject thisGameObject, Collider collider)
	{
		base.NotifyTriggerEnter(thisGameObject, collider);
		Role player = collider.gameObject.GetComponentInParent<Role>();
		if (null != player)
		{
			switch (mStabState)
			{
				case EStabState.None:
					if (null != mColliderObj)
					{
						mColliderObj.gameObject.SetActive(false);
					}

					mStabState = EStabState.Attack;
					Action();

					break;

				case EStabState.Attack:
					// The hit effect plays even when the runner is invincible and takes no damage.
					mRollStone.PlayHittedEffect();
					
					if (!SingletonNoMono<RoleService>.Instance.GetRunningRole().Invincible)
					{
						player.TouchObstacle(true, 1);
					}
					mStabState = EStabState.End;
					break;

				case EStabState.End:
					break;
			}
		}
	}

	protected override void OnDead()
	{
		base.OnDead();

		if (null != mAttachObstacle)
		{
			mAttachObstacle.StartCoroutine(Recycle());
		}
	}

	protected override IEnumerator Recycle()
	{
		// Waits a single frame before calling the obstacle's own Recycle.
		yield return 0;

		if (null != mAttachObstacle)
		{
			mAttachObstacle.Recycle();
		}
	}

	protected override void OnRecycleObject()
	{
		base.OnRecycleObject();

		if (null != mColliderObj)
		{
			mColliderObj.gameObject.SetActive(true);
		}
		mStabState = EStabState.None;
	}
}
