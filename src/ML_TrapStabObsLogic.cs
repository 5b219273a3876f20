/*
 * The base class for delayed traps that follow the runner horizontally once started. Action stores
 * the trap's offset from the runner and creates a timer from DelayShow, with StartAnim as its
 * callback and UpdatePos as a 0.1 interval callback. OnLogicUpdate advances that timer. Subclasses
 * override StartAnim to launch their own effect.
 */
using UnityEngine;

public class ML_TrapStabObsLogic : ObstacleLogic
{
	protected const float UPDATE_INTERVAL = 0.1f;

	protected TrapStabObsBase mTrapStabObsBase;
	protected float mDelayTimePass;
	protected bool mAction;
	protected Timer mDelayTimer;

	protected Vector3 mCharOffset = Vector3.zero;

	protected override void OnLogicInit()
	{
		base.OnLogicInit();
		mTrapStabObsBase = mAttachObstacle as TrapStabObsBase;
		if (null == mTrapStabObsBase)
		{
			Logger.Error("Error Behaviour attach at " + mAttachObstacle.gameObject.name);
			return;
		}
		mDelayTimePass = 0;
		mAction = false;
		mDelayTimer = null;
		mCharOffset = Vector3.zero;
	}

	protected override void OnLogicUpdate(float deltaTime)
	{
		base.OnLogicUpdate(deltaTime);

		if(mDelayTimer != null)
		{
			mDelayTimer.Update(deltaTime);
		}
	}

	protected void Action()
	{
		// Ensures a trap starts at most once, until OnLogicInit clears mAction again.
		if (mAction)
		{
			return;
		}

		mAction = true;
		mDelayTimer = Timer.CreateTimer(mTrapStabObsBase.DelayShow, StartAnim);
		mDelayTimer.SetIntervalCallback(UPDATE_INTERVAL, UpdatePos);

		mCharOffset = mAttachObstacle.gameObject.transform.position - SingletonNoMono<RoleService>.Instance.GetRunningRole().transform.position;
	}

	protected virtual void StartAnim(ParamTable data){}

	protected virtual void UpdatePos(ParamTable data)
	{
		Vector3 rolePos = SingletonNoMono<RoleService>.Instance.GetRunningRole().transform.position;
		// Keeps the x offset taken when Action ran. For example, a trap at x 20 with the runner at
		// x 5 gives an offset of 15, so when the runner reaches x 8 the trap moves to x 23. Only x
		// changes.
		float needPosX = rolePos.x + mCharOffset.x;

		Vector3 pos = mAttachObstacle.gameObject.transform.position;
		pos.x = needPosX;
		mAttachObstacle.gameObject.transform.position = pos;
	}
}
