/*
 * A fire hole that fires once. On the first runner contact in the Attack state it plays its
 * animation, hides the "Collider" child and calls FireAllItems on the running role with this
 * obstacle's id. It then stays in End until it is recycled.
 */
using UnityEngine;

public class ML_FireInHole : ObstacleLogic
{
	protected Animation mAnimation;
	protected Transform mColliderObj;
	protected override void OnLogicInit()
	{
		base.OnLogicInit();
		mAnimation = mAttachObstacle.transform.GetComponentInChildren<Animation>();
		mColliderObj = mAttachObstacle.transform.Find("Collider");
		mStabState = EStabState.Attack;
	}
	protected override void NotifyTriggerEnter(GameObject thisGameObject, Collider collider)
	{
		base.NotifyTriggerEnter(thisGameObject, collider);
		Role player = collider.gameObject.GetComponentInParent<Role>();
		
		if (null != player)
		{
			switch (mStabState)
			{
				case EStabState.Attack:
				{
					if (null != mAnimation)
					{
						mAnimation.Play();
					}
					if (null != mColliderObj)
					{
						mColliderObj.gameObject.SetActive(false);
					}

                    // Acts on the role returned by GetRunningRole, not on the Role found on the
                    // collider.
                    SingletonNoMono<RoleService>.Instance.GetRunningRole().FireAllItems(mAttachObstacle.id);

					mStabState = EStabState.End;

				}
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
