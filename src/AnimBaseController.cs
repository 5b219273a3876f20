/*
 * MonoBehaviour base for the running character that implements IFSM with mostly empty virtual
 * hooks (attack, jump, dash, path moves and the state-machine calls) for subclasses to fill.
 * Update runs the subclass GameUpdate and then ticks the injury timer. FixedUpdate runs
 * FixUpdateHandler until Win sets mIsWin. That handler can lift the player onto layer-13 ground
 * found above it, and it pins the running role's local position to GameData.Instance.RolePos.
 * TouchObstacle is the hit path: the hit is ignored while the running role is invincible or
 * absorbed by a shield; otherwise it takes HP, calls Behit, shakes the camera and starts a
 * red/white skin flash driven by the timer callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色动作控制器基类
/// </summary>
public class AnimBaseController : MonoBehaviour, IFSM
{
    /// <summary>
    /// 当前动作
    /// </summary>
    public AnimationBase CurAnimation;

    /// <summary>
    /// 当前移动的距离和方向
    /// </summary>
    [HideInInspector]
    public Vector3 moveDelta = Vector3.zero;
    
    /// <summary>
    /// 当前动作状态
    /// </summary>
    [HideInInspector]
    public EnumDataDef.AnimState curAnimState = EnumDataDef.AnimState.Running;
    
    public CharacterController CharacterCon { get; set; }

    public EnumDataDef.AnimState CurAnimState
    {
        get { return curAnimState; }
        set
        {
            curAnimState = value;
            // Every assignment through the property is logged; writing the public field
            // curAnimState directly skips the log.
            Logger.Log("curAnimState = " + curAnimState);
        }
    }

    /// <summary>
    /// Lifts the raycast origin 0.2 above the transform so the upward ground probe in
    /// FixUpdateHandler starts just above the feet.
    /// </summary>
    protected Vector3 rayCastOffset = new Vector3(0, 0.2f, 0);
    /// <summary>
    /// 镜头跳动
    /// </summary>
    private SmoothFollow SmoothCamera;

    [HideInInspector]
    public int JumpAtkCount;
    [HideInInspector]
    public int  GroundAtkCount;
    [HideInInspector]
    public int JumpCount;
	[HideInInspector]
	public bool IsGrounded = false;

    /// <summary>
    /// 是否正在移动到指定位置
    /// </summary>
    public bool isGotoTarget = false;
	
	/// <summary>
	/// 超出道路范围bug检测标记点
	/// </summary>
	public bool IsOutOfRoadDead;
	
	/// <summary>
	/// 射线碰撞到检测
	/// </summary>
	protected RaycastHit GroundHit;

    /// <summary>
    /// 跳动的高度集合
    /// </summary>
    protected Dictionary<int, float> JumpValueYDic;

    protected bool IsPlayBornEffect = false;
    
    /// <summary>
    /// 当前角色数据
    /// </summary>
    protected RoleData roleData;

    private SkinnedMeshRenderer mCharacterRenderer;

    /// <summary>
    /// Created on the first unshielded hit and reused afterwards through Reset; it is advanced by
    /// hand in Update with Time.deltaTime.
    /// </summary>
    private Timer mInjuryTimer;

    /// <summary>
    /// A 0/1 toggle that FlashSkin writes into the green and blue channels of the tint.
    /// </summary>
    private int mColorSwitch;

    private Color mSkinColor = Color.white;

    /// <summary>
    /// 角色刚体变换身体
    /// </summary>
    public Transform Stick;

    /// <summary>
    /// 角色是否拥有护盾
    /// </summary>
    [HideInInspector]
    public bool IsShield = false;
    /// <summary>
    /// 跑酷是否胜利
    /// </summary>
    [HideInInspector]
    protected bool mIsWin = false;
    [HideInInspector]
    public int AnimStatePile;
    protected int RoleId;

    protected bool IsDownGround = false;
    protected RaycastHit DownGroundHit;
	
	public virtual void Enter()
	{
					
	}

	/// <summary>
	/// 动作字典
	/// </summary>
	protected Dictionary<string,AnimationBase> AnimationDic;

    public float CurSpeed;
    public float MaxSpeed;
    public float LerpSpeed;
	public void ChangeStateAnim(AnimationBase animation)
	{
	}
	
	public void AnimStateAdd(int id)
	{
		
	}
	
	public bool AnimStateCheck(int id)
	{
		return false;
	}
	
	public void AnimStateMin(int id)
	{
		
	}
	
	public virtual void Execute()
	{
		
	}

    /// <summary>
    /// 继续撞碎物体或无敌时继续跑步
    /// </summary>
    public virtual void GoonRunning()
    {
    }
	
    /// <summary>
    /// 被攻击
    /// </summary>
    /// <param name="beHit">是否掉血</param>
    public virtual void TouchObstacle(bool beHit, int hp = 0)
    {
        // Checked before anything else, so an invincible role loses neither its shield nor HP.
        if (SingletonNoMono<RoleService>.Instance.GetRunningRole().Invincible)
            return;

        if (beHit)
        {
            // The shield takes the hit instead of HP, and this path has no flash, shake or screen
            // effect.
            if (IsShield)
            {
                SingletonNoMono<RoleService>.Instance.GetRunningRole().CancelShield();
            }
            else
            {
                GameData.Instance.MinusHp(hp);
                Behit();
                if (SmoothCamera != null)
                {
                    SmoothCamera.Shake();
                }

                // Scaled by 0.001, so a setting of 1500 gives a 1.5 second timer.
                float injureCD = SingletonNoMono<GameGlobalData>.Instance.roleInvincibleTime * 0.001f;

                // On later hits the existing timer is reset rather than recreated; injureCD is
                // passed only when it is first created.
                if (mInjuryTimer != null)
                {
                    mInjuryTimer.Reset();
                }
                else
                {
                    mInjuryTimer = Timer.CreateTimer(injureCD, BeHitFlash, null);
                    // Every 0.1 s FlashSkin toggles the tint; when the timer ends, BeHitFlash
                    // restores white.
                    mInjuryTimer.SetIntervalCallback(0.1f, FlashSkin);
                }

                // The tint and screen effect need a renderer; without one the timer still runs but
                // its callbacks do nothing.
                if (null != mCharacterRenderer)
                {
                    // Starting at 0 with red (1,0,0): the first FlashSkin tick sets the switch to
                    // 1 and gives white (1,1,1), the next gives red again, so the skin alternates
                    // every 0.1 s.
                    mColorSwitch = 0;
                    mSkinColor = Color.red;
                    mCharacterRenderer.material.SetColor("_Color", mSkinColor);
                    ScreenEffectManager.Instance.CreateScreenEffect((uint)EScreenEffectType.Injury);
                }
            }
        }
    }

    /// <summary>
    /// 受伤弱化效果回复回调
    /// </summary>
    /// <param name="table"></param>
    private void BeHitFlash(ParamTable table)
    {
        if (null != mCharacterRenderer)
        {
            // Setting the switch to 1 keeps it consistent with the white colour restored here.
            mColorSwitch = 1;
            mSkinColor = Color.white;
            mCharacterRenderer.material.SetColor("_Color", mSkinColor);
        }
    }

    /// <summary>
    /// 受伤弱化效果闪烁回调
    /// </summary>
    /// <param name="table"></param>
    private void FlashSkin(ParamTable table)
    {
        if (null != mCharacterRenderer)
        {
            // The switch alternates 0,1,0,1; with red as the base colour, 1 gives white and 0
            // gives red.
            mColorSwitch = (mColorSwitch + 1) % 2;
            mSkinColor.g = mColorSwitch;
            mSkinColor.b = mColorSwitch;
            mCharacterRenderer.material.SetColor("_Color", mSkinColor);
        }
    }

    void FixedUpdate()
    {
        // After Win this skips the fixed-step handler, so the role is no longer pinned to RolePos.
        if (mIsWin)
        {
            return;
        }
        
		FixUpdateHandler();
    }

	/// <summary>
	/// 固定帧率的刷新
	/// </summary>
	protected virtual void FixUpdateHandler()
	{	
		if (SingletonNoMono<RoleService>.Instance.GetRunningRole() == null)
		{
			return;
		}
		
		// The probe runs only while the last ground hit is closer than 0.1; a RaycastHit that was
		// never filled has distance 0, so the probe also runs before any ground cast.
		if(GroundHit.distance < 0.1f)
		{
			// Casts straight up with no length limit against layer 13 only; if it finds a surface,
			// only the player's y is moved to the hit point and x and z are kept.
			IsDownGround = Physics.Raycast(transform.position + rayCastOffset, Vector3.up, out DownGroundHit, float.MaxValue, 1 << 13);
			if(IsDownGround)
			{
				GameData.Instance.Player.position = new Vector3(GameData.Instance.Player.position.x, DownGroundHit.point.y,GameData.Instance.Player.position.z);
			}
		}

		// Runs every fixed step whatever the probe found, overwriting any other change to the
		// running role's local position.
		SingletonNoMono<RoleService>.Instance.GetRunningRole().transform.localPosition = GameData.Instance.RolePos;
	}

    protected bool IsCreateDeadItem;
    public List<Transform> AtkEffectList;

    public virtual void CreateDeadItems()
    {

    }
	
    /// <summary>
    /// 逻辑刷新
    /// </summary>
    void Update()
    {
        float dt = Time.deltaTime;
        GameUpdate();
        // The timer is ticked after GameUpdate, so its flash callbacks fire from Update on the
        // main thread.
        if(mInjuryTimer != null)
        {
            mInjuryTimer.Update(dt);
        }
    }

    /// <summary>
    /// 游戏逻辑刷新为子类重载
    /// </summary>
    protected virtual void GameUpdate()
    {

    }

    /// <summary>
    /// 攻击
    /// </summary>
    public virtual void Attack()
    {
    }

	bool VerifyJumpAttack()
	{
		return false;
	}

    /// <summary>
    /// 跳跃
    /// </summary>
    public virtual void Jump()
    {
    }
    /// <summary>
    /// 冲刺
    /// </summary>
    public virtual void Dash() { }
    /// <summary>取消冲刺</summary>
    public virtual void DeDash() { }
    /// <summary>被击</summary>
    public virtual void Behit()
    {
    }

	/// <summary>
	/// 再来一次
	/// </summary>
	public virtual void Reborn()
	{
        // Both lose-related flags are cleared before StartRun so the new run does not begin in a
        // lost state.
        IsCreateDeadItem = false;
        GameData.Instance.IsLose = false;
		/** 切换状态 */
        StartRun();
	}

	/// <summary>
	/// 跑酷胜利
	/// </summary>
	public virtual void Win()
	{
		/** 状态切换 */
        mIsWin = true;
		// Only the horizontal part of moveDelta is zeroed; setting mIsWin also stops FixedUpdate.
		moveDelta.x = 0;
	}

    /// <summary>
    /// 重新开始跑步
    /// </summary>
    public virtual void StartRun()
    {

    }

	/// <summary>
	/// 跑酷失败
	/// </summary>
	public virtual void Lose()
	{
        // The lose clip plays only when role data exists and its audio table has a lose entry;
        // otherwise Lose is silent.
        if (roleData != null && roleData.audio.ContainsKey(AudioNameDef.lose))
        {
            AudioManager.Instance.PlayAudio(roleData.audio[AudioNameDef.lose], this.transform);
        }
	}
    
    public virtual void GoPath(Vector3[] pathPoints, float time)
    {
    }

    public virtual void StopGoPath()
    { 
    }
	
	public virtual void Exit()
	{
				
	}
   
}
