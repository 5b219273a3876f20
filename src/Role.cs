/*
 * Drives the player character: Init wires the Animator, clip start and end events, skill hit
 * boxes, a shadow, the animation state dictionary and the buff table, and after that the Unity
 * callbacks run it. Clip events choose the current animation state, whose Execute runs in
 * FixedUpdate before the CharacterController moves by moveDelta, which is set through
 * SetXMoveDelta and SetYMoveDelta. Update ticks item timers and active buffs and drops buffs whose
 * Execute reports they are finished. Damage flows through TouchObstacle and OutOfRoad, where the
 * shield and the Invincible flag intercept hits, and Win, Lose and Reborn send events to the state
 * machine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class Role : Entity
{
    /// <summary>
    /// Init copies this into Gravity; Gravity can change afterwards, but DefaultGravity always
    /// returns 9.8.
    /// </summary>
    private const float defaultGravity = 9.8f;

    public string DefaultAnimate { get; set; }

    public float DefaultGravity { get { return defaultGravity; } }

    public float Gravity { get; set; }

    public Animator RoleAnimator { get; set; }

    protected RoleAniStates.BaseRoleState curRoleState; // 主角当前状态
    protected Dictionary<string, RoleAniStates.BaseRoleState> roleStatesDic; // 动画状态集合

    /// <summary>
    /// Ids of active buffs in the order they were added; each must be a key of buffsDic, and Update
    /// walks the list backwards to remove finished ones.
    /// </summary>
    private List<int> buffs;
    protected Dictionary<int, RoleBuffStates.IBuffFSM> buffsDic;

    /// <summary>
    /// Length in seconds of the current dash as set by subclasses; DeDash sets it back to 0.
    /// </summary>
    public float dashTime = 0;

    public SkinnedMeshRenderer meshRenderer;//勇士的 

    public List<HitBoxChecker> hitboxCheckerList;//攻击的盒子列表
    List<MagicHitBoxChecker> magicHitboxCheckerList;//技能盒子列表

    Timer FireBoxTimer;//烧盒子计时器
    /// <summary>
    /// True from FireAllItems until its 5-second timer fires FireEndCallBack.
    /// </summary>
    public bool OnFire;//踩着盒子计时器

    bool isShield;//开启护盾
    /// <summary>
    /// When true, TouchObstacle ignores hits and BossBullet skips calling it.
    /// </summary>
    public bool Invincible { get; set; }
    protected RoleData roleData;

    RenderShadow mRenderShadow;

    #region 道具效果
    Transform FirePig;//烧猪效果
    Vector3 moveDelta;
    /// <summary>
    /// magnetTime, biggerTime and conversionTime hold effect lengths in seconds; the matching Over
    /// callbacks reset them to 0.
    /// </summary>
    public float magnetTime = 0;
    public float biggerTime = 0;
    public Timer BiggerTimer;
    Transform ShieldParticle;//护盾特效
    public float conversionTime = 0;
    Timer conversionTimer;

    #endregion

    public CharacterController CharaCont { get; set; }

    /// <summary>
    /// The order matters: base.Init runs first, the Animator must be fetched before clip events are
    /// added, and roleStatesDic and buffsDic are filled before Update or clip events use them.
    /// </summary>
    public override void Init(int roleId)
    {
        base.Init(roleId);
        RoleAnimator = GetComponent<Animator>();
        OnFire = false;
        Invincible = false;

        moveDelta = Vector3.zero;

        DefaultAnimate = AnimNameDefine.Run;
        Gravity = DefaultGravity;

        // 角色数据初始化
        roleData = ConfigDataT<RoleData>.dataMap[roleId];

        // Every role starts at scale 1.5; BiggerOver later tweens the scale to 1.
        transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        Shader shader = Shader.Find("Outlined/Diffuse");
        meshRenderer = transform.Find("Mesh").GetComponent<SkinnedMeshRenderer>();
        meshRenderer.material.shader = shader;
        // Gives every clip of the controller two events carrying its name, OnClipBegin at time 0
        // and OnClipEnd at its length, so a 0.8 s clip fires at 0 and 0.8; DontRequireReceiver
        // means no error is raised when no receiver handles them.
        AnimationEvent tAnimationEvent = new AnimationEvent();
        AnimationClip[] animationClips = RoleAnimator.runtimeAnimatorController.animationClips;
        for (int i = 0; i < animationClips.Length; i++)
        {
            tAnimationEvent.stringParameter = animationClips[i].name;
            tAnimationEvent.time = 0f;
            tAnimationEvent.functionName = "OnClipBegin";
            tAnimationEvent.messageOptions = SendMessageOptions.DontRequireReceiver;
            animationClips[i].AddEvent(tAnimationEvent);
            tAnimationEvent.time = animationClips[i].length;
            tAnimationEvent.functionName = "OnClipEnd";
            animationClips[i].AddEvent(tAnimationEvent);
        }

        // GetComponentInParent also searches this object, so the controller may sit here or on a
        // parent; ConfigMove and the speed getters use it.
        CharaCont = GetComponentInParent<CharacterController>();
        // The skill boxes that MagicBoxMethod and HideMagicHitBox index are the role's MagicHitBoxCheckers.
        magicHitboxCheckerList = new List<MagicHitBoxChecker>(GetComponentsInChildren<MagicHitBoxChecker>(true));

        // The shadow follows this object, is updated in LateUpdate and is destroyed in Exit.
        mRenderShadow = new RenderShadow();
        mRenderShadow.CreateShadow(50f, 0.6f, Camera.main.transform);
        mRenderShadow.SetTargetObject(gameObject);

        //初始化动画状态
        roleStatesDic = new Dictionary<string, RoleAniStates.BaseRoleState>();
        // States are keyed by AniName, so clip names must equal state names for OnClipBegin to
        // find them.
        initAllStates();


        buffs = new List<int>();
        buffsDic = new Dictionary<int, RoleBuffStates.IBuffFSM>();
        initAllBuffs();
    }

    /// <summary>
    /// Switches to the state named after the clip that started unless that state is already
    /// current; with no current state yet, the first clip to start sets one.
    /// </summary>
    public void OnClipBegin(string clipName)
    {
        if (curRoleState == null || (roleStatesDic.ContainsKey(clipName) && curRoleState.AniName != clipName))
        {
            ChangeRoleState(roleStatesDic[clipName]);
        }
    }

    /// <summary>
    /// Requires a current state, so it relies on OnClipBegin having run for an earlier clip.
    /// </summary>
    public void OnClipEnd(string clipName)
    {
        curRoleState.OnAnimateEnd();
    }

    /// <summary>
    /// 角色动画状态机状态切换
    /// </summary>
    /// <param name="state"></param>
    protected void ChangeRoleState(RoleAniStates.BaseRoleState state)
    {
        if (curRoleState != null)
        {
            curRoleState.Exit();
        }
        curRoleState = state;
        curRoleState.Enter();
    }
    //下面是测试方法
    public void SendInputEvent(RoleAniStates.RoleEventType type)
    {
        curRoleState.InputEvent(type);

    }
    public string GetcurRoleState()
    {
        return curRoleState.AniName;
    }
    /// <summary>
    /// 初始化所有动画状态
    /// </summary>
    void initAllStates()
    {
        RoleAniStates.BaseRoleState[] roleAllStates = new RoleAniStates.BaseRoleState[]
        {
            new RoleAniStates.BornState (),//出生
            new RoleAniStates.RunState(),//跑步
			new RoleAniStates.Atk1State(),//攻击1
            new RoleAniStates.Atk2State(),//攻击2
            new RoleAniStates.Atk3State(),//攻击3
            new RoleAniStates.Skill1State(),//大招1
            new RoleAniStates.Skill2State(),//大招2
            new RoleAniStates.Skill3State(),//大招3
			new RoleAniStates.Jump1State(),//跳跃 第一次
            new RoleAniStates.Jump2State(),//跳跃 第二次
            new RoleAniStates.ShowState(),//展示
			new RoleAniStates.LoseState(),//失败
            new RoleAniStates.WinState(),//胜利
            new RoleAniStates.FlipState(),//空中翻滚
			new RoleAniStates.DashState(),//冲刺
        };
        // Registers all fifteen states; two with the same AniName would make Dictionary.Add throw.
        for (int i = 0; i < roleAllStates.Length; i++)
        {
            initRoleState(roleAllStates[i]);
        }
    }
    void initAllBuffs()
    {
        // Buff ids are the BuffEnum values cast to int; AddBuff and RemoveBuff index this table,
        // so an id not registered here throws KeyNotFoundException.
        buffsDic.Add((int)RoleBuffStates.BuffEnum.InjuryBuff, new RoleBuffStates.InjuryBuff());
        buffsDic.Add((int)RoleBuffStates.BuffEnum.CheetaBuff, new RoleBuffStates.CheetaBuff());
        buffsDic.Add((int)RoleBuffStates.BuffEnum.RhinocerosBuff, new RoleBuffStates.RhinocerosBuff());
        buffsDic.Add((int)RoleBuffStates.BuffEnum.EagleBuff, new RoleBuffStates.EagleBuff());
        buffsDic.Add((int)RoleBuffStates.BuffEnum.ArmadilloBuff, new RoleBuffStates.ArmadilloBuff());
        buffsDic.Add((int)RoleBuffStates.BuffEnum.SkunkBuff, new RoleBuffStates.SkunkBuff());
    }
    /// <summary>
    /// 初始化角色状态
    /// </summary>
    /// <param name="state"></param>
    void initRoleState(RoleAniStates.BaseRoleState state)
    {
        roleStatesDic.Add(state.AniName, state);
    }

    /// <summary> 魔法盒子开启
    /// 
    /// </summary>
    /// <param name="atkId"></param>
    public void MagicBoxMethod(int atkId)
    {
        {
            // The box index is the fifth digit of atkId minus 4: 51005 gives '5' and index 1,
            // while 51008 gives '8' and index 4. Ids shorter than five digits make Substring
            // throw, and the result must be a valid index into magicHitboxCheckerList.
            int index = int.Parse(atkId.ToString().Substring(4, 1));
            index -= 4;//加上第一个id之后要减掉；

            magicHitboxCheckerList[index].gameObject.SetActive(true);

            // Every matching config entry sets the box's local position and collider size, so with
            // duplicate ids the last one visited wins, and with no match the box keeps its earlier
            // layout.
            foreach (var item in ConfigDataT<GameAtkVerifyData>.dataMap)
            {
                if (item.Value.id == atkId)
                {
                    //1
                    //进行盒子的配置
                    magicHitboxCheckerList[index].transform.localPosition = new Vector3(item.Value.boxPosX,
                                                                                               item.Value.boxPosY,
                                                                                               item.Value.boxPosZ);
                    //2
                    magicHitboxCheckerList[index].transform.
                  GetComponent<BoxCollider>().size = new Vector3(item.Value.boxSizeX, item.Value.boxSizeY, item.Value.boxSizeZ);

                }
            }
        }


    }
    public void SetYMoveDelta(float yOffset)
    {
        // moveDelta is in units per second; ConfigMove scales it by the frame time.
        moveDelta.y = yOffset;
    }

    public void SetXMoveDelta(float xOffset)
    {
        moveDelta.x = xOffset;
    }
    void Update()
    {
        GameUpdate();


        // Walks backwards so RemoveAt does not skip the next entry; a buff whose Execute returns
        // false gets Exit and leaves the list.
        for (int i = buffs.Count - 1; i > -1; i--)
        {
            bool isRunning = buffsDic[buffs[i]].Execute();
            if (!isRunning)
            {
                buffsDic[buffs[i]].Exit();
                buffs.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Does nothing until a clip has set a state. The state runs before the move so that any change
    /// it makes to moveDelta applies in the same step, and the distance is recorded from the x
    /// after moving.
    /// </summary>
    public void FixedUpdate()
    {
        if (curRoleState == null)
        {
            return;
        }

        curRoleState.Execute();

        ConfigMove();

        GameData.Instance.CalDistance(transform.position.x);
    }




    /// <summary>
    /// CharacterController控制器的移动
    /// </summary>
    public void ConfigMove()
    {
        // Inside FixedUpdate Time.deltaTime equals the fixed step, so a moveDelta of (2, 0, 0)
        // with a 0.02 s step moves 0.04 units.
        CharaCont.Move(moveDelta * Time.deltaTime);
    }

    protected virtual void GameUpdate()
    {
        /////////////暂时放着测试shield
        if (Input.GetKeyDown(KeyCode.B))
        {
            Shield();
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            DoEggSkill((int)RoleBuffStates.BuffEnum.CheetaBuff);
        }
        // Item timers only advance here, so callbacks such as FireEndCallBack and ConversionOver
        // fire only while Update runs.
        if (FireBoxTimer != null)
        {
            FireBoxTimer.Update(Time.deltaTime);
        }
        if (BiggerTimer != null)
        {
            BiggerTimer.Update(Time.deltaTime);
        }
        if (conversionTimer != null)
        {
            conversionTimer.Update(Time.deltaTime);
        }
    }

    public void HideHitBox(int index)//播放攻击动画没有后面的ps和动画播放时由animation改变颜色
    {
        // Deactivates the object of the given entry in hitboxCheckerList; the index must be in
        // range.
        hitboxCheckerList[index].gameObject.SetActive(false);
    }
    /// <summary>
    /// 关闭大招盒子
    /// </summary>
    /// <param name="index"></param>
    public void HideMagicHitBox(int index)//播放攻击动画没有后面的ps和动画播放时由animation改变颜色
    {
        magicHitboxCheckerList[index].gameObject.SetActive(false);
    }
    public void LateUpdate()
    {
        // The shadow is updated after this frame's movement.
        if (mRenderShadow != null)
        {
            mRenderShadow.LateUpdate();
        }
    }


    /// <summary>
    /// 变大 
    /// </summary>
    public virtual void Bigger(int itemId)
    {

    }
    void BiggerOver(ParamTable pt)
    {
        biggerTime = 0;
        // Tweens the uniform scale to 1 over 0.3 s.
        transform.DOScale(1, 0.3f);
    }

    /// <summary>
    /// 磁铁
    /// </summary>
    public virtual void Magnet(int itemId) { }
    public virtual void Dash(int itemId) { }
    public virtual void TimeDash(float time) { }
    /// <summary>
    /// 取消加速
    /// </summary>
    public virtual void DeDash() { }
    public virtual void Behit()
    {
        // Each call appends another InjuryBuff entry and runs its Enter again, even if one is
        // already active.
        AddBuff((int)RoleBuffStates.BuffEnum.InjuryBuff);
    }
    public virtual void Reborn(bool needShield)
    {
        // Sends Reborn to the state machine, then moves the parent to one unit above the nearest
        // safe point for the current game state; in any other state pos stays Vector3.zero and the
        // parent lands at (0, 1, 0).
        SendInputEvent(RoleAniStates.RoleEventType.Reborn);
        Vector3 pos = Vector3.zero;
        switch (GameStateManager.Instance.pCurrentGS.pGameState)
        {
            case EGameState.GSGame:
          
                pos = CreateSectionManager.Instance.GetNearestSafeRebornPointPos(GameData.Instance.Player);
                break;
            case EGameState.GSBattleSpace:
                pos = CreateBattleSpaceManager.Instance.GetNearestSafeRebornPointPos(transform.position);
                break;
            case EGameState.GSEndless:
           
                pos = CreateEndlessSectionManager.Instance.GetNearestSafeRebornPointPos(GameData.Instance.Player);
                break;
        }

        transform.parent.position = pos + Vector3.up;

        // OutOfRoad passes false, so respawning after a fall gives no shield.
        if (needShield)
        {
            Shield();
        }
    }

    public virtual void Win()
    {
     #region  救命下线的bug 

     //关卡完成
       SingletonNoMono<SystemCaller>.Instance.FinishLevel(DataCenter.Instance.PassData.curGamePass.ToString());
        #endregion 








        #region 禁用所有的buff

        // Buffs stop before the Win event is sent to the state machine.
        InterruptAllBuff();
        #endregion

        #region 禁用所有的音乐

        // 暂时用跑步背景音
        AudioManager.Instance.StopAudio("background_run");
        // 暂时用糖果背景音
        AudioManager.Instance.StopAudio("background_candy");
        #endregion


        SendInputEvent(RoleAniStates.RoleEventType.Win);

        #region 增加胜利的音乐
        // 暂时用胜利音乐
        AudioManager.Instance.PlayAudio("win", transform, false, false, EnumDataDef.AudioType.BgMusic, 1f);

        #endregion

        // The victory panel opens 3 s later while the win music plays.
        StartCoroutine(OpenVictoryPanel(3f));
    }

        IEnumerator OpenVictoryPanel(float delay)
    {

        #region Win UI

        // The game HUD is hidden at once, before the delay.
        GamePanel gamePanel = GameStateManager.Instance.pCurrentGS.GetUIPage<GamePanel>();
        if (gamePanel != null)
        {
            gamePanel.Hide();
        }

        #endregion


        // 延时
        yield return new WaitForSeconds(delay);

        #region Victory UI
        //进入结算的时候加金币
        if (PetSkillUtil.IsHasSkill(PetSkillNameDef.SKILL_9))
        {
            // The bonus is current gold times the pet's skill value in thousandths, truncated:
            // 1000 gold with value 50 adds 50.
            int coin = (int)(DataCenter.Instance.PlayerData.GoldNum * ConfigDataT<PetData>.dataMap[DataCenter.Instance.PetDataHandle.curPetId].skill[PetSkillNameDef.SKILL_9] * 0.001f);
            DataCenter.Instance.PlayerData.AddGold(coin);
        }

        UIBoxBase victoryPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<VictoryPanel>(null);
        if (null != victoryPanel)
        {
            victoryPanel.Show();
        }

        #endregion
    }

    public virtual void StartRun()
    { }
    /// <summary>
    /// 护盾打开
    /// </summary>
    public virtual void Shield()
    {
        // The guard keeps a second call from stacking another looping sound and effect; the sound
        // is attached to whichever role RoleService reports as running.
        if (!isShield)
        {
            isShield = true;
            //护盾音效打开
            AudioManager.Instance.PlayAudio("item_shield",
            SingletonNoMono<RoleService>.Instance.GetRunningRole().transform, true, false, EnumDataDef.AudioType.Sound);
            ShieldParticle = MonoSingleton<EffectManager>.Instance.PlayEffect(transform, "40004", true, true);
        }
    }
    /// <summary>
    /// 护盾关闭
    /// </summary>
    public virtual void CancelShield()
    {
        // Does nothing without an open shield; otherwise it stops the loop and effect and plays a
        // one-shot effect.
        if (isShield)
        {
            isShield = false;
            //护盾音效关闭
            AudioManager.Instance.StopAudio("item_shield");
            MonoSingleton<EffectManager>.Instance.StopEffect(ShieldParticle);
            MonoSingleton<EffectManager>.Instance.PlayEffect(transform, "40005", false, true);
        }
    }
    public bool IsOpenShield()
    {
        return isShield;
    }

    /// <summary>
    /// 魔法帽
    /// </summary>
    public virtual void MagicWand(int itemId) { }
    /// <summary>
    /// 重新点亮宝箱的 
    /// </summary>
    public virtual void Conversion(int itemId)
    {
        // basisTime is in milliseconds, so 8000 gives an 8 s timer; each call replaces the timer
        // that GameUpdate ticks.
        conversionTime = ConfigDataT<PropData>.dataMap[itemId].basisTime * 0.001f;
        conversionTimer = Timer.CreateTimer(conversionTime, ConversionOver);
    }

    void ConversionOver(ParamTable pd)
    {
        conversionTime = 0;
    }
    /// <summary>
    /// 烧全部道具
    /// </summary>
    public virtual void FireAllItems(int itemId)
    {
        OnFire = true;
        // A second pickup while burning resets the running 5-second timer instead of creating a
        // new one.
        if (FireBoxTimer == null || FireBoxTimer.pIsFinish)
        {
            FireBoxTimer = Timer.CreateTimer(5, FireEndCallBack);
        }
        else
        {
            FireBoxTimer.Reset();
        }

        // The old effect is stopped before the new one starts, so only one plays.
        if (null != FirePig)
        {
            MonoSingleton<EffectManager>.Instance.StopEffect(FirePig);
            FirePig = null;
        }

        FirePig = MonoSingleton<EffectManager>.Instance.PlayEffect(transform, "40018", false, true);
        AudioManager.Instance.PlayAudio("burn", transform, true, false, EnumDataDef.AudioType.Sound);
    }

    void FireEndCallBack(ParamTable pt)
    {
        AudioManager.Instance.StopAudio("burn");
        if (null != FirePig)
        {
            MonoSingleton<EffectManager>.Instance.StopEffect(FirePig);
            FirePig = null;
        }
        OnFire = false;
    }
    /// <summary>
    /// 角色速度设置
    /// </summary>
    /// <param name="speed"></param>
    public virtual void SetCurSpeed(float speed)
    { }

    public virtual void SetMaxSpeed(float maxSpeed)
    {
        // Delegates to SetCurSpeed, which is empty in Role and left to subclasses.
        SetCurSpeed(maxSpeed);
    }

    public virtual float GetCurSpeed()
    {
        // The x component of the controller velocity.
        return CharaCont.velocity.x;
    }
    public Vector3 Speed()
    {
        return CharaCont.velocity;
    }
    /// <summary>
    /// 碰到障碍的处理
    /// </summary>
    /// <param name="isHit"></param>
    /// <param name="hurt"></param>
    public virtual void TouchObstacle(bool isHit, int hurt)
    {
        // The impact effect and sound play on every contact, even ones that do no damage. Checks
        // then run in order: a non-hit or Invincible stops there, an open shield absorbs the hit
        // and closes, and only then is hurt subtracted from HP and the injury buff added.
        MonoSingleton<EffectManager>.Instance.PlayEffect(transform.parent.position, "40027", false, false);
        AudioManager.Instance.PlayAudio("behit", transform, false, true, EnumDataDef.AudioType.Sound);
        if (!isHit || Invincible)
        {
            return;
        }
        if (isShield)
        {
            CancelShield();
            return;
        }
        GameData.Instance.MinusHp(hurt);
        Behit();
    }

    public virtual void GoonRunning()
    {

    }
    /// <summary>
    /// Role输
    /// </summary>
    public virtual void Lose()
    {

        // The Lose event goes to whatever role RoleService reports as running; buffs stop at once,
        // and UpdateProperty follows half a second later.
        SingletonNoMono<RoleService>.Instance.GetRunningRole().SendInputEvent(RoleAniStates.RoleEventType.Lose);
        #region 禁用所有的buff
        InterruptAllBuff();
        #endregion

        Invoke("UpdateProperty", 0.5f);

    }

    protected virtual void UpdateProperty()
    {
        PropTotalInfo tmpProp = new PropTotalInfo((int)EnumDataDef.GameOtherInfo.RoleDeath, Vector3.zero, 0, EnumDataDef.GameOtherInfo.ModeBarInfo);
        MonoSingleton<PropManager>.Instance.PropDetailItem(tmpProp);
        // CancelInvoke drops any other pending UpdateProperty calls, so several Lose calls within
        // the delay report only once.
        CancelInvoke("UpdateProperty");
    }

    /// <summary>
    /// Always costs 1 HP, even with a shield, which is only closed. Reborn without shield happens
    /// only while HP remains; at 0 the role is left where it fell.
    /// </summary>
    public void OutOfRoad()
    {

        GameData.Instance.MinusHp(1);
        if (isShield)
        {
            CancelShield();
        }
        if (GameData.Instance.CurHp > 0)
        {
            Reborn(false);
        }
    }

    /// <summary>
    /// 播放技能动作1
    /// </summary>
    public virtual void PlayMagic1()
    {
    }

    /// <summary>
    /// 播放技能动作2
    /// </summary>
    public virtual void PlayMagic2()
    {
    }

    /// <summary>
    /// 播放技能动作3,不一定有
    /// </summary>
    public virtual void PlayMagic3()
    {
    }

    public virtual void SetCurAnimState(EnumDataDef.AnimState animState)
    {
    }

    public virtual EnumDataDef.AnimState GetCurAnimState()
    {
        return EnumDataDef.AnimState.Attack;
    }

    #region 角色翻滚控制

    /// <summary>
    /// Moves the parent along a Catmull-Rom curve through pathPoints over time seconds in
    /// FixedUpdate steps, then sends Flip to the current state; GoPathEnd sends FlipEnd and must be
    /// called on its own.
    /// </summary>
    public void GoPath(Vector3[] pathPoints, float time)
    {
        AudioManager.Instance.PlayAudio("flip", transform, false, false, EnumDataDef.AudioType.Sound);
        // 调整角色父物体的位置信息
        transform.parent.DOPath(pathPoints, time, PathType.CatmullRom,
                PathMode.Full3D, 10, Color.red).SetUpdate(UpdateType.Fixed);
        curRoleState.InputEvent(RoleAniStates.RoleEventType.Flip);
    }

    public void GoPathEnd()
    {
        curRoleState.InputEvent(RoleAniStates.RoleEventType.FlipEnd);
    }

    #endregion

    void PlayAudioOnRole(string audioName)
    {
        // Maps a generic sound name to this role's clip from RoleData; names without an entry play
        // nothing.
        if (roleData.audio.ContainsKey(audioName))
        {
            AudioManager.Instance.PlayAudio(roleData.audio[audioName], transform, false, false, EnumDataDef.AudioType.Sound);
        }
    }

    void AddBuff(int buff)
    {
        // Enter runs right after the id is listed; Update calls Execute from the next frame on.
        buffs.Add(buff);
        buffsDic[buff].Enter();
    }

    void RemoveBuff(int buff)
    {
        // Ids that are not active are ignored; List.Remove drops only the first matching entry.
        if (!buffs.Contains(buff))
        {
            return;
        }

        buffsDic[buff].Exit();
        buffs.Remove(buff);
    }

    public void DoEggSkill(int skillID)
    {
        AddBuff(skillID);
    }

    public void StopEggSkill(int skillID)
    {
        RemoveBuff(skillID);
    }

    //立刻停止所有buff
    public void InterruptAllBuff()
    {
        // Each listed buff gets Exit through RemoveBuff, walking backwards so that removal does
        // not disturb the indices still ahead.
        for (int i = buffs.Count - 1; i >= 0; i--)
        {
            RemoveBuff(buffs[i]);
        }

        int[] tmpInts = new int[buffs.Count];
        buffs.CopyTo(tmpInts);
        buffs.Clear();

        for (int i = 0; i < tmpInts.Length; i++)
        {
            buffsDic[tmpInts[i]].Interrupted();
        }
    }

    public bool ContainsBuff(int skillID)
    {
        return buffs.Contains(skillID);
    }

    public override void Exit()
    {
        // The shadow is destroyed, then this transform goes back to the CharaterPool pool rather
        // than being destroyed.
        base.Exit();

        if (mRenderShadow != null)
        {
            mRenderShadow.Destroy();
        }

        MonoSingleton<PoolsManager>.Instance.ReturnPrefabToPool("CharaterPool", transform);
    }

}
