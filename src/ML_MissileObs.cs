/*
 * A missile trap on the delayed follow base. A manual missile is armed by a runner contact, which
 * hides the "Collider" child and calls Action, and after the delay StartAnim launches it with
 * TriggerDown. An automatic missile launches at init. While armed, the next contact plays an
 * explosion effect at the runner and hurts the runner by 1 unless invincible.
 */
using UnityEngine;

public class ML_MissileObs : ML_TrapStabObsLogic
{
	protected MissileStabObs mMissile;
	protected Transform mColliderObj;

	protected override void OnLogicInit()
	{
		base.OnLogicInit();
		mMissile = mAttachObstacle.transform.GetComponentInChildren<MissileStabObs>();
		mColliderObj = mAttachObstacle.transform.Find("Collider");
		if (mMissile.TriggerType == EAttackItemTriggerType.Automatic)
		{
			mColliderObj.gameObject.SetActive(false);
			mMissile.TriggerDown();
			mStabState = EStabState.Attack;
		}
	}

	protected override void StartAnim(ParamTable data)
	{
		base.StartAnim(data);

		if (null != mMissile)
		{
			mMissile.TriggerDown();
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
					// The effect plays at the runner's position whether or not the runner is
					// invincible.
					MonoSingleton<EffectManager>.Instance.PlayEffect(player.transform.position, "guaiwu_baozha", false, false);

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
