/*
 * Shared base for boss behaviour phases built on ObstacleLogic. OnLogicInit binds the attached
 * MonsterBoss, its Idle/atk2 skill node and the Animation. Each OnLogicUpdate first hands the
 * player's position to the phase's OnUpdatePosition, then advances the attack, injury and taunt
 * timers. Subclasses set mLogicType in their constructor, load config in OnLogicInit, and drive
 * movement, clips and the choice of the next phase from OnUpdatePosition. mCurrentState and
 * mAnimation are static, so all phases share them, and a clip already in progress is not restarted
 * when the phase changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BossLogic : ObstacleLogic
{
    /// <summary>
    /// Upper bound for the roll that picks the next phase; each logicList entry owns an inclusive
    /// probabilityStart..probabilityEnd slice of it.
    /// </summary>
    protected const int RANDOM_RANGE = 1000000;
    ///<summary>
    ///逻辑Id
    ///</summary>
    protected int mLogicId;

    ///<summary>
    ///目标怪物
    ///</summary>
    protected MonsterBoss mBoss;

    /// <summary>
    /// 射线碰撞结果
    /// </summary>
    protected RaycastHit mHit;

    /// <summary>
    /// Names of the boss Animation clips used by the helpers below.
    /// </summary>
    private class AnimationCfg
    {
        public const string Attack = "atk";
        public const string Attack2 = "atk2";
        public const string BeHit = "beHit";
        public const string Dead = "dead";
        public const string Hitdown = "hitdown";
        public const string Run = "run";
        public const string Stand = "stand";
        public const string PreAtk = "preAtk";
    }

    /// <summary>
    /// 动作组件
    /// </summary>
    protected static Animation mAnimation;

    /// <summary>
    /// 技能节点
    /// </summary>
    protected Transform skillNode;

    /// <summary>
    /// 技能接口
    /// </summary>
    protected SkillInterface skill;
    
    /// <summary>
    /// 当前状态
    /// </summary>
    protected static EMonsterState mCurrentState;

    /// <summary>
    /// 逻辑类型
    /// </summary>
    protected EBossLogicType mLogicType;

    ///<summary>
    ///持续时间
    ///</summary>
    protected float mDuration;

    ///<summary>
    ///累计时间
    ///</summary>
    protected float mTimePass;

    ///<summary>
    ///复位时间
    ///</summary>
    protected float mResetTime;

    ///<summary>
    ///复位时间累计
    ///</summary>
    protected float mResetTimePass;

    ///<summary>
    ///起始点
    ///</summary>
    protected Vector3 mStartPos;

    /// <summary>
    /// 攻击计时器
    /// </summary>
    protected Timer mAttackTimer;

    /// <summary>
    /// 受伤计时器
    /// </summary>
    protected Timer mInjuryTimer;

    /// <summary>
    /// 嘲讽计时器
    /// </summary>
    protected Timer mTauntTimer;

    ///<summary>
    ///逻辑Id
    ///</summary>
    public int pLogicId
    {
        get
        {
            return mLogicId;
        }
    }

    public EBossLogicType pLogicType
    {
        get
        {
            return mLogicType;
        }
    }

    /// <summary>
    /// Subclasses read mLogicId in OnLogicInit to load their config, so the id has to be set before
    /// that runs.
    /// </summary>
    public void SetLogicId(int id)
    {
        mLogicId = id;
    }

    #region 占位函数
    /// <summary>
    /// The skill node is initialised with the boss data's atk2effect id. The Animation is fetched
    /// only while the shared static is null, which OnRecycleObject arranges.
    /// </summary>
    protected override void OnLogicInit()
    {
        base.OnLogicInit();

        mBoss = mAttachObstacle as MonsterBoss;
        
        skillNode = mBoss.transform.FindChild("Idle/atk2");
        skill = skillNode.GetComponent<SkillInterface>();
        skill.Init(mBoss.pBossData.atk2effect, mBoss.transform);

        if (null == mBoss)
        {
            Logger.Error("Define Error Boss Object");
        }

        if (null == mAnimation)
        {
            mAnimation = mAttachObstacle.GetComponentInChildren<Animation>();
        }
    }

    protected override void OnLogicUpdate(float deltaTime)
    {
        base.OnLogicUpdate(deltaTime);

        UpdatePosition(deltaTime);

        if (mAttackTimer != null)
        {
            mAttackTimer.Update(deltaTime);
        }

        if (mInjuryTimer != null)
        {
            mInjuryTimer.Update(deltaTime);
        }

        if (mTauntTimer != null)
        {
            mTauntTimer.Update(deltaTime);
        }
    }

    #endregion

    #region 动作函数

    /// <summary>
    /// Returns early when already standing, so BL_Stand can call this every update without
    /// restarting the clip.
    /// </summary>
    protected void PlayStand()
    {
        if (mCurrentState == EMonsterState.Stand)
        {
            return;
        }

        mCurrentState = EMonsterState.Stand;

        var queue = QueueMode.PlayNow;
        if (mCurrentState == EMonsterState.Run)
        {
            mAnimation.PlayQueued(AnimationCfg.Stand, QueueMode.PlayNow);
            queue = QueueMode.CompleteOthers;
        }

        mAnimation.PlayQueued(AnimationCfg.Stand, queue);
    }

    protected void PlayRun()
    {
        if (mCurrentState == EMonsterState.Run)
        {
            return;
        }

        mCurrentState = EMonsterState.Run;
        
        mAnimation.PlayQueued(AnimationCfg.Run, QueueMode.PlayNow);
    }

    /// <summary>
    /// Stops all clips and plays atk, then AtkFinish returns the boss to stand after one second.
    /// While the state stays Attack, further calls do nothing, so a caller that calls this every
    /// frame gets one attack about each second.
    /// </summary>
    protected void PlayNearAtk(ParamTable pt)
    {
        Debug.LogError("PlayNearAtk");
        if (mCurrentState == EMonsterState.Attack)
        {
            return;
        }

        mCurrentState = EMonsterState.Attack;
        
        mAnimation.PlayQueued(AnimationCfg.Attack, QueueMode.PlayNow, PlayMode.StopAll);
        mAttackTimer = Timer.CreateTimer(1f, AtkFinish, null);
    }

    /// <summary>
    /// Same flow as PlayNearAtk but with the atk2 clip; the new one-second timer replaces any
    /// pending mAttackTimer.
    /// </summary>
    protected void PlayRemoteAtk()
    {
        if (mCurrentState == EMonsterState.Attack)
        {
            return;
        }

        mCurrentState = EMonsterState.Attack;

        mAnimation.PlayQueued(AnimationCfg.Attack2, QueueMode.PlayNow, PlayMode.StopAll);
        mAttackTimer = Timer.CreateTimer(1f, AtkFinish, null);
    }

    /// <summary>
    /// Acts only if the state is still Attack after the second. It returns to stand and arms
    /// mStabState, which NotifyTriggerEnter spends on the next player contact.
    /// </summary>
    protected void AtkFinish(ParamTable table)
    {
        if (mCurrentState == EMonsterState.Attack)
        {
            PlayStand();
            mStabState = EStabState.Attack;
        }
    }

    /// <summary>
    /// Queues preAtk twice, then atk, then stand, each waiting for the previous clip to finish. The
    /// state stays Taunt afterwards, so repeated calls during a taunt phase do not restart the
    /// chain.
    /// </summary>
    protected void PlayTaunt()
    {
        if (mCurrentState == EMonsterState.Taunt)
        {
            return;
        }

        mCurrentState = EMonsterState.Taunt;

        mAnimation.PlayQueued(AnimationCfg.PreAtk, QueueMode.PlayNow, PlayMode.StopAll);
        mAnimation.PlayQueued(AnimationCfg.PreAtk, QueueMode.CompleteOthers, PlayMode.StopAll);
        mAnimation.PlayQueued(AnimationCfg.Attack, QueueMode.CompleteOthers, PlayMode.StopAll);
        mAnimation.PlayQueued(AnimationCfg.Stand, QueueMode.CompleteOthers, PlayMode.StopAll);
    }

    protected void PlayHitDown()
    {
    }

    protected void HitDownFinish(ParamTable table)
    {
    }

    protected void PlayDead()
    {
        if (mCurrentState == EMonsterState.Dead)
        {
            return;
        }

        mCurrentState = EMonsterState.Dead;

        mAnimation.PlayQueued(AnimationCfg.Dead, QueueMode.PlayNow, PlayMode.StopAll);
    }

    #endregion

    #region 受伤
    /// <summary>
    /// Ignores the knock-back argument and reports true for every hit; the visible reaction comes
    /// from OnInjury.
    /// </summary>
    public override bool Injury(int hpDecrease,float hitBack)
    {
        OnInjury(hpDecrease);
        return true;
    }

    /// <summary>
    /// Plays the hit sound at the running role and spawns effect 40022 at a random 0–3 unit offset
    /// in x and y from the boss, dropping z through Vector2. It sets mStabState to None, cancelling
    /// any armed contact attack, then plays beHit with stand queued after it.
    /// </summary>
    protected override void OnInjury(int hpDecrease)
    {
        AudioManager.Instance.PlayAudio("action_behit_monster", SingletonNoMono<RoleService>.Instance.GetRunningRole().transform);
        Vector2 EffectPos = new Vector2(mAttachObstacle.transform.position.x + UnityEngine.Random.Range(0f, 3f), mAttachObstacle.transform.position.y + UnityEngine.Random.Range(0f, 3f));
        MonoSingleton<EffectManager>.Instance.PlayEffect(EffectPos, "40022", false);
        mStabState = EStabState.None;
        mAnimation.PlayQueued(AnimationCfg.BeHit, QueueMode.PlayNow, PlayMode.StopSameLayer);
        mAnimation.PlayQueued( AnimationCfg.Stand, QueueMode.CompleteOthers );

    }

    /// <summary>
    /// Hands control to the Dead phase and sets mStabState to End, so later player contacts in
    /// NotifyTriggerEnter do nothing.
    /// </summary>
    protected override void OnDead()
    {
        mBoss.ActivityLogic(EBossLogicType.Dead);
        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
        {
        }

        mStabState = EStabState.End;
    }

    protected override void OnLogicDestroy()
    {
        base.OnLogicDestroy();
    }

    /// <summary>
    /// Waits 0.8 s, then returns the obstacle to the pool with its section link cleared; it does
    /// nothing if the obstacle is already gone.
    /// </summary>
    protected override IEnumerator Recycle()
    {
        yield return new WaitForSeconds(0.8f);
        if (null != mAttachObstacle)
        {
            mAttachObstacle.Recycle(true);
        }
    }
    #endregion

    #region 占位函数

    /// <summary>
    /// A player contact only counts while mStabState is Attack and then moves it to End, so each
    /// armed attack is spent on at most one contact.
    /// </summary>
    protected override void NotifyTriggerEnter(GameObject thisGameObject, Collider collider)
    {
        base.NotifyTriggerEnter(thisGameObject, collider);

        var player = collider.gameObject.GetComponentInChildren<Role>();
        if (null != player && mStabState == EStabState.Attack)
        {
            if (!SingletonNoMono<RoleService>.Instance.GetRunningRole().Invincible)
            {
            }

            mStabState = EStabState.End;
        }
    }

    /// <summary>
    /// Resets the shared state for the next boss: clearing mAnimation makes the next OnLogicInit
    /// look the component up again, and mCurrentState returns to Stand.
    /// </summary>
    protected override void OnRecycleObject()
    {
        base.OnRecycleObject();
        mStabState = EStabState.Attack;
        mAnimation = null;
        mCurrentState = EMonsterState.Stand;
    }

    #endregion

    /// <summary>
    /// Entry point when a phase takes over: it clears both clocks and the base timers so durations
    /// count from now, then runs the subclass's OnActivity.
    /// </summary>
    public void Activity()
    {
        mTimePass = 0;
        mResetTimePass = 0;

        mAttackTimer = null;
        mInjuryTimer = null;
        mTauntTimer = null;

        OnActivity();
    }

    public void Deactivity()
    {
        OnDeactivity();
    }

    /// <summary>
    /// Passes the player's current world position to the phase's movement hook on every update.
    /// </summary>
    protected void UpdatePosition(float deltaTime)
    {
        OnUpdatePosition(GameData.Instance.Player.position, deltaTime);
    }

    protected virtual void OnUpdatePosition(Vector3 originalPos, float deltaTime)
    { }

    protected virtual void OnActivity()
    { }

    protected virtual void OnDeactivity()
    { }
}
