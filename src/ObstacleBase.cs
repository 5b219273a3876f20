/*
 * Base for obstacles and enemies. It forwards Unity's frame, physics, late-frame, collision and
 * trigger callbacks to an optional ObstacleLogic, then calls matching virtual hooks for
 * subclasses. Init marks the obstacle active, reactivates its children and lets OnInit build the
 * logic, and BeAttack, Dead and recycling route through the same logic. Subclasses override
 * GetItem for touch effects and OnInit to attach behaviour.
 */
using UnityEngine;

public class ObstacleBase : ItemBase
{
    /// <summary>
    /// 是否可以被攻击标志位
    /// </summary>
    [SerializeField]
    public bool isCanBeAttack = true;

    /// <summary>
    /// 怪物是否可以攻击
    /// </summary>
	[HideInInspector]
    public bool isCanAttack = false;


    /// <summary>
    /// 怪物是否可以运动的
    /// </summary>
	[HideInInspector]
    public bool isMovingObstacle = false;


    /// <summary>
    /// True only if the last OnInit reported success; the base OnInit returns false.
    /// </summary>
    protected bool mIsInit = false;
    protected MonsterData mMonsterData;
    protected ObstacleLogic mLogic;

    /// <summary>
    /// 当前是否处于活跃状态
    /// </summary>
	[HideInInspector]
    public bool isActive = true;


    /// <summary>
    /// 当前怪物设置的数据
    /// </summary>
    public MonsterData pMonsterData
    {
        get
        {
            return mMonsterData;
        }
    }


    /// <summary>
    /// 绑定设置的数据
    /// </summary>
    /// <param name="data"></param>
    public void SetData(MonsterData data)
    {
        mMonsterData = data;
    }
    
    /// <summary>
    /// 当前的怪物逻辑
    /// </summary>
    public ObstacleLogic pLogic
    {
        get
        {
            return mLogic;
        }

    }

    /// <summary>
    /// 绑定怪物逻辑
    /// </summary>
    /// <param name="logic"></param>
    public void AttachMonsterLogic(ObstacleLogic logic)
    {
        // Null is accepted and clears the logic, after which the callback forwarders do nothing.
        mLogic = logic;
        if (mLogic != null)
        {
            mLogic.AttachMonster(this);
        }
    }


    public override void Init()
    {
        base.Init();
        isActive = true;
        int count = transform.childCount;

        for (int i = 0; i < count; ++i)
        {
            // Every direct child is activated again, so each Init starts with all children active.
            transform.GetChild(i).gameObject.SetActive(true);
        }
        // Subclasses create and attach their logic here.
        mIsInit  = OnInit();
    }

    public virtual void PlayReadyItemAnimation()
    {
    }

    public virtual void ItemBeAttack()
    {
    }

    public virtual void GetOutsideCollider()
    {
    }

    public virtual void GetPerfectCollider()
    {
    }

    public virtual void GetGreatCollider()
    {
    }

	public override void GetItem()
	{
		base.GetItem();
	}

	/// <summary>
	/// 播放被攻击效果
	/// </summary>
	public virtual void PlayHittedEffect()
	{
		
	}
	
    void DestroySelf()
    {
    }
    
    protected virtual void Update()
    {
        // Subclasses overriding Update must call base to keep the logic running.
        float deltaTime = Time.deltaTime; 
        if (mLogic != null)
        {
            // The logic runs before the subclass hook each frame.
            mLogic.Update(deltaTime);
        }

        OnUpdate(deltaTime);
    }
    

    protected virtual void FixedUpdate()
    {
        // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed time step.
        float deltaTime = Time.deltaTime;
        if (mLogic != null)
        {
            mLogic.FixedUpdate(deltaTime);
        }
        
        OnFixUpdate(deltaTime);
    }

    public void LateUpdate()
    {
        float deltaTime = Time.deltaTime;
        if (mLogic != null)
        {
            mLogic.LateUpdate(deltaTime);
        }

        OnLateUpdate(deltaTime);
    }

    
    public void OnDestroy()
    {
        if (mLogic != null)
        {
            mLogic.Destroy();
        }
        // Dropping the reference makes later callbacks skip the logic.
        mLogic = null;
    }

    /// <summary>
    /// The default knock-back of 8 applies only when called through an ObstacleBase reference,
    /// because C# binds defaults by static type; a WoodenBoxObs reference supplies 0.
    /// </summary>
    public virtual bool BeAttack(int hpDecrease, float hitBack = 8)
    {
        PopUpHurtNum(base.transform, hpDecrease);
        // Without logic the hit always succeeds, and OnBeAttack runs either way.
        bool ret = true;
        if (mLogic != null)
        {
            ret = mLogic.Injury(hpDecrease, hitBack);
        }
        OnBeAttack();
        return ret;
    }

    public void Attack()
    {
        OnAttack();
    }

    /// <summary>
    /// Returns the obstacle to its pool and takes it out of its section.
    /// </summary>
    public void Recycle()
    {
        Recycle(true);
    }

    /// <summary>
    /// Makes the obstacle's physics body kinematic (moved only by its logic) or not.
    /// </summary>
    public void SetKinematic(bool isKinematic)
    {
        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null)
        {
            body.isKinematic = isKinematic;
        }
    }

    public void Dead()
    {
        OnDead();

        // After the obstacle dies, an invincible runner is flagged to move past it.
        if (SingletonNoMono<RoleService>.Instance.GetRunningRole().Invincible)
        {
            GameData.Instance.StuckState = (int)KGameStuckCheck.MoveOutSideObs;
        }
    }
    
    void OnCollisionEnter(Collision collision)
    {
        NotifyOnCollisionEnter(gameObject, collision);
    }
    
    void OnCollisionStay(Collision collision)
    {
        NotifyOnCollisionStay(gameObject, collision);
    }
    
    void OnCollisionExit(Collision collision)
    {
        NotifyOnCollisionExit(gameObject, collision);
    }
    
    void OnTriggerEnter(Collider other)
    {
        NotifyOnTriggerEnter(gameObject, other);
    }
    
    void OnTriggerStay(Collider other)
    {
        // Only role-layer colliders reach the stay and exit handlers; enter and collision events
        // are forwarded for any object.
        if (other.gameObject.layer == (int)LayerMaskDef.RoleLayer)
        {
            NotifyOnTriggerStay(gameObject, other);
        }
    }
    
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == (int)LayerMaskDef.RoleLayer)
        {
            NotifyOnTriggerExit(gameObject, other);
        }
    }

    protected virtual bool OnInit()
    {
        return false;
    }

    protected virtual void OnUpdate(float deltaTime)
    {
    }

    protected virtual void OnLateUpdate(float deltaTime)
    {
    }

    protected virtual void OnFixUpdate(float deltaTime)
    {
    }

    protected virtual void OnBeAttack()
    {
    }

    protected virtual void OnAttack()
    {
    }

    protected virtual void OnDead()
    {
        // Subclasses that override OnDead must call base to keep the kill count.
        ++GameData.Instance.KillObstacle;
    }

    protected virtual void NotifyOnCollisionEnter(GameObject thisGameObject, Collision collision)
    {
        if (mLogic != null)
        {
            mLogic.OnCollisionEnter(thisGameObject, collision);
        }
    }

    protected virtual void NotifyOnCollisionStay(GameObject thisGameObject, Collision collision)
    {
        if (mLogic != null)
        {
            mLogic.OnCollisionStay(thisGameObject, collision);
        }
    }

    protected virtual void NotifyOnCollisionExit(GameObject thisGameObject, Collision collision)
    {
        if (mLogic != null)
        {
            mLogic.OnCollisionExit(thisGameObject, collision);
        }
    }

    protected virtual void NotifyOnTriggerEnter(GameObject thisGameObject, Collider other)
    {
        if (mLogic != null)
        {
            mLogic.OnTriggerEnter(thisGameObject, other);
        }
    }

    protected virtual void NotifyOnTriggerStay(GameObject thisGameObject, Collider other)
    {
        if (mLogic != null)
        {
            mLogic.OnTriggerStay(thisGameObject, other);
        }
    }

    protected virtual void NotifyOnTriggerExit(GameObject thisGameObject, Collider other)
    {
        if (mLogic != null)
        {
            mLogic.OnTriggerExit(thisGameObject, other);
        }
    }

    protected override void OnRecycle()
    {
        // Base recycling runs before the logic resets itself.
        base.OnRecycle();
        if (mLogic != null)
        {
            mLogic.RecycleObject();
        }
    }

    public virtual void PlayRunAnimation()
    {
        
    }

    public virtual void PlayStopRunAnimation()
    {

    }

    public virtual void PlayDeadAnimation()
    {

    }

    public virtual void PlayAttackOtherAnimation()
    {

    }
}
