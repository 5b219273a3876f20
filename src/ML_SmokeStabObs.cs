/*
 * A smoke trap that fires once. On the first runner contact in the Attack state it plays its
 * animation, hides the "Collider" child and raises the Smoke screen effect, then moves to End so later
 * contacts do nothing. It never damages the runner.
 */
using UnityEngine;

public class ML_SmokeStabObs : ObstacleLogic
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
			// Only the Attack state reacts here; None and End fall through the switch.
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

					ScreenEffectManager.Instance.CreateScreenEffect((uint)EScreenEffectType.Smoke);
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
