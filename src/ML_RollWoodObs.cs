/*
 * A rolling log trap with the same flow as the rolling stone. A manual log is armed by a runner
 * contact that hides the "Collider" child and calls Action, and after the delay StartAnim plays
 * the animation and drops the log with TriggerDown. An automatic log drops at init. While armed,
 * the next contact hurts the runner by 1 unless invincible. On death it recycles one frame later.
 */
using System.Collections;
using UnityEngine;

public class ML_RollWoodObs : ML_TrapStabObsLogic
{
	protected Animation mAnimation;
	protected RollWoodObs mRollWood;
	protected Transform mColliderObj;

	protected override void OnLogicInit()
	{
		base.OnLogicInit();
		mAnimation = mAttachObstacle.transform.GetComponentInChildren<Animation>();
		mRollWood = mAttachObstacle.transform.GetComponentInChildren<RollWoodObs>();
		mColliderObj = mAttachObstacle.transform.Find("Collider");
		// An automatic log hides its trigger child and drops immediately, starting in Attack so
		// the first contact deals damage.
		if (mRollWood.TriggerType == EAttackItemTriggerType.Automatic)
		{
			mColliderObj.gameObject.SetActive(false);
			mRollWood.TriggerDown();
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
		if (null != mRollWood)
		{
			mRollWood.TriggerDown();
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
					if (!SingletonNoMono<RoleService>.Instance.GetRunningRole().Invincible)
					{
						player.TouchObstacle(true, 1);
					}
					// End is reached whether or not damage was applied, so each log hits at most
					// once until it is recycled.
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
