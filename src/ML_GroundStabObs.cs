/*
 * A spike trap that needs two runner contacts. The first contact plays the animation and the stab
 * sound, hides the "Collider" child and arms the trap. The next contact hurts the runner by 1
 * unless the runner is invincible. After that the trap ignores contacts until OnRecycleObject
 * disarms it and shows the child again.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ML_GroundStabObs : ObstacleLogic
{
	protected Animation mAnimation;
	protected Transform mColliderObj;
	protected override void OnLogicInit()
	{
		base.OnLogicInit();
		mAnimation = mAttachObstacle.transform.GetComponentInChildren<Animation>();
		mColliderObj = mAttachObstacle.transform.Find("Collider");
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
					if (null != mAnimation)
					{
                        mAnimation.Play();
                        AudioManager.Instance.PlayAudio("item_stab", Camera.main.transform, false, true, EnumDataDef.AudioType.Sound, 1);
                    }
					if (null != mColliderObj)
					{
						mColliderObj.gameObject.SetActive(false);
					}
					mStabState = EStabState.Attack;
					break;

				case EStabState.Attack:
					if (!SingletonNoMono<RoleService>.Instance.GetRunningRole().Invincible)
					{
						// Damage is skipped while the running role is invincible, but the state
						// still moves to End, so the trap cannot hit later.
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
