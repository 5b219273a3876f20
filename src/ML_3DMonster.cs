/*
 * Runs a melee monster with state-driven animation clips. ML_3DMonsterLogic scales HP with the
 * stage, plays the stand, run, attack, hit and dead clips, and hurts the runner once a life on
 * trigger stay. On death it counts the kill, reports it to the prop and endless task systems, and recycles
 * after 0.8 seconds. mStabState gates attacks: Attack allows a new one, End blocks it, and injury
 * sets None until the hit clip is over. ML_3DNoob stands at start and attacks when a leftward raycast finds a target within
 * hurt distance.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ML_3DMonsterLogic : ObstacleLogic
{
	protected RaycastHit mHit;
	protected float mDetectDistance;
	protected float mAtkDistance;
	protected float mMoveSpeed;
	protected int mScore;
	protected Animation mAnimation;
	protected EMonsterState mCurrentState;
	protected bool mIsAttacked;

	protected Timer mAttackTimer;
	protected Timer mInjuryTimer;

	protected AnimationState mAnimationState;

	protected float mTimeScale = 1;

	/// <summary>
	/// Clip names that must exist on the child Animation component for the Play methods to find
	/// them.
	/// </summary>
	private class AnimationCfg
	{
		public const string Attack = "atk";
		public const string PreAtk = "preAtk";
		public const string Dead = "dead";
		public const string HitDown = "hitdown";
		public const string Run = "run";
		public const string Stand = "stand";
		public const string Attack2 = "atk2";
		public const string Behit = "beHit";
	}

    /// <summary>
    /// Tracked separately from mStabState; AtkFinish and HitDownFinish act only if the state is
    /// still the one they expect.
    /// </summary>
    protected enum EMonsterState
    {
        Stand,
        Run,
        Leave,
        Attack,
        Attack2,
        HitDown,
        Dead,
        BeHit,
    }

	protected override void OnLogicInit()
	{
		mStabState = EStabState.Attack;
		mAnimation = mAttachObstacle.gameObject.GetComponentInChildren<Animation>();
		
		mMoveSpeed = mAttachObstacle.pMonsterData.moveSpeed;
		mAtkDistance = mAttachObstacle.pMonsterData.hurtDist;
		mScore = mAttachObstacle.pMonsterData.killScore;
		mDetectDistance = mAttachObstacle.pMonsterData.attackPlayerDist;


        int passId = 0;
        //无尽模式狗腿怪难度特殊处理
        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
        {
            passId = 30;
        }
        else 
        {
            passId = DataCenter.Instance.PassData.curGamePass;
        }
        
        // HP grows by 10 per pass. A base of 50 at pass 4 gives 90, and endless mode always uses
        // pass 30, giving the base plus 300.
        mCurrentHP = mAttachObstacle.pMonsterData.Hp + 10 * passId;

        
	}

	protected override void OnLogicFixedUpdate(float deltaTime)
	{
		base.OnLogicFixedUpdate(deltaTime);


		if (null != mAnimationState)
		{
			// Reapplied on every fixed step so that whichever clip mAnimationState currently holds
			// runs at mTimeScale.
			mAnimationState.speed = mTimeScale;
		}
			

		if(mAttackTimer != null)
		{
			mAttackTimer.Update(deltaTime);
		}

		if(mInjuryTimer != null)
		{
			mInjuryTimer.Update(deltaTime);
		}
	}

	#region Stand
	protected void PlayStand()
	{
        QueueMode qm = QueueMode.PlayNow;
        if (mCurrentState == EMonsterState.Run)
        {
            qm =  QueueMode.CompleteOthers;
        }
		mCurrentState = EMonsterState.Stand;
        
        // PlayQueued returns the state of the queued clip; it is stored so that fixed update can
        // set its speed.
        mAnimationState = mAnimation.PlayQueued(AnimationCfg.Stand, qm);
	}
	#endregion

    #region Leave
    protected void PlayLeave()
    {
        mCurrentState = EMonsterState.Leave;
        mAnimationState = mAnimation.PlayQueued(AnimationCfg.Run, QueueMode.PlayNow);
    }
    #endregion

	#region Run
	protected void PlayRun()
	{
		mCurrentState = EMonsterState.Run;

		mAnimationState = mAnimation.PlayQueued(AnimationCfg.Run, QueueMode.PlayNow);
	}
	#endregion

	#region Attack
	protected void PlayAttack()
	{
		mCurrentState = EMonsterState.Attack;
		// preAtk starts at once and stops all other clips, and atk is queued to play after it
		// completes, so the wind-up always runs first.
		mAnimation.PlayQueued(AnimationCfg.PreAtk, QueueMode.PlayNow, PlayMode.StopAll);
		mAnimationState = mAnimation.PlayQueued(AnimationCfg.Attack, QueueMode.CompleteOthers);

		// The timer length is the atk clip length plus 1, so a 0.5 clip gives 1.5. AtkFinish then
		// switches to the run clip only if the state is still Attack.
		mAttackTimer = Timer.CreateTimer(mAnimation.GetClip(AnimationCfg.Attack).length + 1, AtkFinish);
	}

	protected void AtkFinish(ParamTable table)
	{
		if (mCurrentState == EMonsterState.Attack)
		{
			PlayLeave();
			// End keeps ML_3DNoob from starting another attack.
			mStabState = EStabState.End;
		}
	}
	#endregion

    #region Leave
	protected void LeaveComplete()
    {
        PlayStand();
	}
    #endregion

	#region HitDown
	protected void PlayHitDown()
	{
		mCurrentState = EMonsterState.BeHit;

		mAnimationState = mAnimation.PlayQueued(AnimationCfg.Behit, QueueMode.PlayNow);

		AudioManager.Instance.PlayAudio("action_behit_monster", SingletonNoMono<RoleService>.Instance.GetRunningRole().transform, false, true, EnumDataDef.AudioType.Sound, 1);
	}

	protected void HitDownFinish(ParamTable table)
	{
		if (mCurrentState == EMonsterState.BeHit)
		{
			PlayLeave();
			// Re-arms attacks after the hit reaction.
			mStabState = EStabState.Attack;
		}
	}
	#endregion

	#region Dead
	protected void PlayDead()
	{
		mCurrentState = EMonsterState.Dead;
		mAnimationState = mAnimation.PlayQueued(AnimationCfg.Dead, QueueMode.PlayNow, PlayMode.StopAll);

	}
	#endregion

	protected override void OnInjury(int hpDecrease)
	{
		base.OnInjury(hpDecrease);
		// None also blocks ML_3DNoob's attack check until something sets Attack again.
		mStabState = EStabState.None;
	}

	protected override void OnInjury(int hpDecrease, float hitBack)
	{
		base.OnInjury(hpDecrease, hitBack);
		mStabState = EStabState.None;
	}

	protected override void OnDead()
	{
		base.OnDead();

		if (null != mAttachObstacle)
		{
			mAttachObstacle.StartCoroutine(Recycle());
		}

		// The kill count rises in every mode; the battle space counter and the ModeBarInfo prop
		// change only in GSBattleSpace.
		GameData.Instance.KillMasterNum++;

		if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
		{
			GameData.Instance.BattleSpaceKillMasterNum++;

			PropTotalInfo l_param = new PropTotalInfo((int)EnumDataDef.GameOtherInfo.KillMaster,
                Vector3.zero, 0, EnumDataDef.GameOtherInfo.ModeBarInfo , EnumDataDef.GameOtherInfo.KillMasterOb);
            MonoSingleton<PropManager>.Instance.PropDetailItem(l_param);
		}

		//无尽模式任务：击杀怪物
		EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.MonsterKill, 1);

        // Sent in every mode, after the optional battle space message.
        PropTotalInfo param = new PropTotalInfo((int)EnumDataDef.GameOtherInfo.KillMaster, Vector3.zero, 0,
            EnumDataDef.GameOtherInfo.BarInfo, EnumDataDef.GameOtherInfo.KillMasterOb);
        MonoSingleton<PropManager>.Instance.PropDetailItem(param);
        mStabState = EStabState.End;

    }

	protected override void OnLogicDestroy()
	{
		base.OnLogicDestroy();
	}

	protected override IEnumerator Recycle()
	{
		yield return new WaitForSeconds(0.8f);
		if (null != mAttachObstacle)
		{
			mAttachObstacle.Recycle();
		}
	}

	protected override void NotifyTriggerStay(GameObject thisGameObject, Collider collider)
	{
		base.NotifyTriggerStay(thisGameObject, collider);
        
        var role = collider.gameObject.GetComponentInParent<Role>();
        // mIsAttacked is cleared only on recycle, so damage is dealt at most once a life. It is set
        // even when damage was skipped, so a contact while invincible or while canAtk is false uses up
        // the attack.
        if (null != role && !mIsAttacked)
        {
            if (!SingletonNoMono<RoleService>.Instance.GetRunningRole().Invincible &&
                  thisGameObject.transform.GetChild(0).GetComponent<atk>().canAtk
               )
            {
                role.TouchObstacle(true, mAttachObstacle.pMonsterData.Hurt);
            }
            mIsAttacked = true;
        }
        
	}

	protected override void OnRecycleObject()
	{
		base.OnRecycleObject();
		// Re-arms the monster when it is reused.
		mStabState = EStabState.Attack;
		mIsAttacked = false;
	}
}


public class ML_3DNoob : ML_3DMonsterLogic
{
	private Tweener mInjuryTweener;

	protected override void OnLogicInit()
	{
		base.OnLogicInit();
		PlayStand();
	}

	protected override void OnLogicUpdate(float deltaTime)
	{
		base.OnLogicUpdate(deltaTime);

		// The ray goes left from the monster, up to mAtkDistance, against the role layer.
		if (mCurrentState != EMonsterState.Attack && mStabState == EStabState.Attack &&
			Physics.Raycast(mAttachObstacle.transform.position, Vector3.left, out mHit, mAtkDistance, 1 << (int)LayerMaskDef.RoleLayer))
		{
			PlayAttack();
            // Setting End right away stops the check from restarting the attack on the next frame.
            mStabState = EStabState.End;
		}
	}

	protected override void OnInjury(int hpDecrease, float hitBack)
	{
		base.OnInjury(hpDecrease, hitBack);

		// The base override has already set mStabState to None before the hit clip plays; the
		// attack is re-armed once the clip is over.
		PlayHitDown();
		mInjuryTimer = Timer.CreateTimer(mAnimationState.length, HitDownFinish);
	}

	protected override void OnDead()
	{
		base.OnDead();
		// The dead clip plays after the base has started the 0.8 second recycle and counted the
		// kill.
		PlayDead();
	}
		
	private void StandShow()
	{
		PlayStand();
		mInjuryTweener = null;
	}
}
