/*
 * Runs the in-game HUD: score bars or the endless-task counter, HP dots, the jump, attack and
 * skill buttons, a boss banner and the egg-skill power gauge. OnCreate resolves child widgets and
 * binds button handlers, so it must run before OnShow. OnShow picks the pet's egg skill, adds
 * message listeners and calls GameInfoShow, which registers the panel with PropManager so game
 * events arrive through PropDetailInfo. Update sends held attack input, ticks the boss timer and
 * advances the egg gauge through EggPowerState. OnHide removes the listeners and unregisters, and
 * GameInfoRelease clears HPList so the next show rebuilds it from index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using EnumDataDef;

/// <summary>
/// Implements IProp so PropManager can push game events into PropDetailInfo while the panel is
/// registered.
/// </summary>
public class GamePanel : UIBoxBase, IProp
{
    #region ==========变量==========
    GameBarElement FirstBar = null;
    GameBarElement SecondBar = null;
    UITaskElement EndlessScore = null;

    UIButton JumpBtn = null;
    UIButton FightBtn = null;
    UIButton PauseBtn = null;
    SkillElement ShieldSkill = null;
    SkillElement MagentSkill = null;
    Text DistanceTxt = null;
    Slider DistanceSlider = null;
    GameObject DistanceGo = null;
    Transform Exclamation = null;
    GameObject HPobject = null;
    GameObject BounsShow = null;
    Vector3 JumpV3 = Vector3.zero;
    Vector3 AttackV3 = Vector3.zero;
    Text NowScoreText = null;

    RoleSkillElement Magic1Btn = null;
    RoleSkillElement Magic2Btn = null;
    Image PowerImage = null;
    Image EggImage = null;
    UIButton EggButton = null;
    GameObject Using = null;
    GameObject EggLock = null;
    int LastScore = 0;
    int SkillPower = 0;
    /// <summary>
    /// Power drained per frame while the egg skill is active (state 2); OnCreate derives it from
    /// GameData.UseupPower.
    /// </summary>
    int UseupPower = 0;
    /// <summary>
    /// Full gauge; PowerToFill turns SkillPower into an Image fill, so 2500 of 5000 gives
    /// fillAmount 0.5.
    /// </summary>
    int MaxPower = 5000;
    float PowerToFill = 0;
    /// <summary>
    /// Update also handles a value of 3, which waits for Time.timeScale to exceed 0.25 before
    /// entering state 2.
    /// </summary>
    int EggPowerState = 0;     //0 不能用    1 能用         2  正在用

    int skillID = 0;
    UGUI.UITweenScale thisTweenScale;

    List<UIImageDot> HPList = new List<UIImageDot>();
    int DistanceDigit = 5;
    int HpMax = 6;       //默认英雄的血量为6点
    int HpMaxMax = 10;   //最大值为10点
    /// <summary>
    /// Gates the egg gauge in Update; OnShow sets it true and OnHide false.
    /// </summary>
    bool iscontinue = true;
    /// <summary>
    /// False while the countdown digits fly in; jump, attack and click handlers ignore input until
    /// CancleNumFlash sets it back.
    /// </summary>
    bool FlashFlag = true;
    Image BossAppearImg;
    Timer bossAppearTimer;
    int DistanceNum = 0;
    int DistanceNumLast = 0;
    #endregion

    /// <summary>
    /// Widget paths are fixed child paths, so renaming a child in the prefab breaks the lookup.
    /// Skill buttons read the current role's config: skillList needs at least two entries, and each
    /// skill is unlocked only when the role level reaches the matching skillLockGrade.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();
        FirstBar = GetElement<GameBarElement>("InfoList/GoalScore");
        SecondBar = GetElement<GameBarElement>("InfoList/StarScore");
        EndlessScore = GetElement<UITaskElement>("InfoList/EndlessScore");

        JumpBtn = GetElement<UIButton>("PlayerCtr/JumpBtn");
        FightBtn = GetElement<UIButton>("PlayerCtr/FightBtn");
        Magic1Btn = GetElement<RoleSkillElement>("PlayerCtr/Magic1Btn");
        Magic2Btn = GetElement<RoleSkillElement>("PlayerCtr/Magic2Btn");
        BossAppearImg = transform.FindChild("BossAppearImg").GetComponent<Image>();

        JumpBtn.OnBindEventDown(ButtonJumpDown);
        FightBtn.OnBindEventDown(ButtonFightDown);
        FightBtn.OnBindEventUp(ButtonFightUp);
       
        Exclamation = transform.FindChild("Exclamation");
        
        List<int> skillsId = ConfigDataT<RoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].skillList;
        var roleDH = DataCenter.Instance.RoleDataHandle;
        int RoleLevel = roleDH.RoleLevelDic[DataCenter.Instance.RoleDataHandle.curRoleID];

        Magic1Btn.ShowInfo(1, skillsId[0], RoleLevel >= ConfigDataT<RoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].skillLockGrade[0]);
        Magic2Btn.ShowInfo(2, skillsId[1], RoleLevel >= ConfigDataT<RoleData>.dataMap[DataCenter.Instance.RoleDataHandle.curRoleID].skillLockGrade[1]);
        Magic1Btn.OnBindEventClick(Magic1Btn.OnSkillClick);
        Magic2Btn.OnBindEventClick(Magic2Btn.OnSkillClick);

        // Default jump and attack positions are cached so RoleControlInit can swap them and still
        // restore them.
        JumpV3 = JumpBtn.transform.localPosition;
        AttackV3 = FightBtn.transform.localPosition;

        ShieldSkill = GetElement<SkillElement>("PlayerCtr/ShieldBtn");
        MagentSkill = GetElement<SkillElement>("PlayerCtr/MagentBtn");
        // Shield, magnet and pause all route to ButtonClick, which tells them apart by GameObject
        // name.
        GetElement<UIButton>("PlayerCtr/ShieldBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("PlayerCtr/MagentBtn").OnBindEventClick(ButtonClick);
       


        Transform EggRoot = transform.FindChild("PlayerCtr/EggSkill");
        PowerImage = EggRoot.FindChild("SkillFrame").GetComponent<Image>();
        EggImage = EggRoot.FindChild("SkillImage").GetComponent<Image>();
        EggLock = EggRoot.FindChild("Unlock").gameObject;
        Using = EggRoot.FindChild("SkillImage/Using").gameObject;

        EggButton = this.GetElement<UIButton>("PlayerCtr/EggSkill");
        EggButton.OnBindEventClick(EngineOnEggSkill);
        Using.SetActive(false);

        isfight = false;
        LastScore = 0;
        // With MaxPower 5000 this is 0.0002, so 5000 power maps to a fill of 1.
        PowerToFill = 1f / MaxPower;
        EggPowerState = 0;

        // StartPower is a fraction of the gauge, for example 0.4 gives SkillPower 2000 and a fill
        // of 0.4.
        SkillPower = (int)(GameData.Instance.StartPower * MaxPower);
        // For example GameData.UseupPower 0.2 gives 20 per frame, so a full gauge drains in 250
        // frames.
        UseupPower = (int)((1f - GameData.Instance.UseupPower) * 25f);
        PowerImage.fillAmount = GameData.Instance.StartPower;
        // White marks a ready egg and grey (0.3) a charging one; a full starting gauge is ready at
        // once.
        if(PowerImage.fillAmount >= 1f )
        {
            EggPowerState = 1;
            EggImage.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            EggImage.color = new Color(0.3f, 0.3f, 0.3f, 1f);
        }

        DistanceGo = transform.Find("PlayerCtr/DistanceInfo").gameObject;
        DistanceTxt = GetElement<UIText>("PlayerCtr/DistanceInfo/Distance_Txt").GetComponent<Text>();
        DistanceSlider = transform.Find("PlayerCtr/DistanceInfo/DistanceSlider").GetComponent<Slider>();
        HPobject = transform.Find("HPList/HPChild0").gameObject;
        BounsShow = transform.Find("BounsShow").gameObject;
        PauseBtn = this.GetElement<UIButton>("PlayerCtr/PauseBtn");
        PauseBtn.OnBindEventClick(ButtonClick);
        iscontinue = true;
        NowScoreText = transform.FindChild("NowScore").GetComponent<Text>();
    }



    void TouShuBtnClick(GameObject go)
    {
        if (go.name.Equals("TouShuBtn"))
        {
            this.ShowPanel<TouShuPanel>();
        }
    }
    /// <summary>
    /// Counts only in endless mode, and only when the event's type matches the mission type of the
    /// player's current endless task.
    /// </summary>
    void OnEndlessTaskUpdate(EndlessTaskData tData)
    {
        if (!(GameStateManager.Instance.pCurrentGS is GSEndless))
            return;

        int taskId = DataCenter.Instance.PlayerData.curEndlessTaskID;
        int missionId = ConfigDataT<MissionNoEndData>.dataMap[taskId].missionTypeId;
        if ((int)tData.typeId == missionId)
        {
            EndlessScore.UpdateCount();
        }
    }

    /// <summary>
    /// Starts guide step 23 on the egg button once the first-start guide group is done, the second
    /// group is not, and step 23 has not been finished.
    /// </summary>
    void CheckGuideStep()
    {
        PlayerData playerDH = DataCenter.Instance.PlayerData;
        if(playerDH.GuideGroup[(int)GuideGroup.FirstStart] == 1 && playerDH.GuideGroup[(int)GuideGroup.Second] == 0 && !playerDH.FinishedGuides.Contains(23))
        {
          
            GuideManager.Instance.StartGuide(new GuidStep23EggSkill(EggButton));
        }

    }

    /// <summary>
    /// The payload is cast to int, so any other payload type throws; ids 3, 4 and 5 start their
    /// guide steps and all others are ignored.
    /// </summary>
    void OnGuideCheck(object ob)
    {
        int id = (int)ob;
        switch (id)
        {
            case 3:
                GuideManager.Instance.StartGuide(new GuidStep3Attack(FightBtn));
                break;
            case 4:
                GuideManager.Instance.StartGuide(new GuidStep4ClickSkill(Magic1Btn));
                break;
            case 5:
                GuideManager.Instance.StartGuide(new GuidStep5DoubleJump(JumpBtn));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shield and magnet stay hidden until the first-start guide group is marked 1.
    /// </summary>
    void ControlUIByGuide()
    {
        PlayerData playerDH = DataCenter.Instance.PlayerData;
        bool canShow = playerDH.GuideGroup[(int)GuideGroup.FirstStart] == 1;
        if (canShow)
        {
            ShieldSkill.Show();
            MagentSkill.Show();
        }
        else
        {
            ShieldSkill.Hide();
            MagentSkill.Hide();
        }

    }
    /// <summary>
    /// GameInfoShow runs first so the HP dots and bars exist before any guide or event refers to
    /// them.
    /// </summary>
    protected override void  OnShow()
    {
        GameInfoShow();
        ControlUIByGuide();
        //设置大招
        System.Text.StringBuilder StrBuild = new System.Text.StringBuilder(32);
        var petDH = DataCenter.Instance.PetDataHandle;
        skillID = 0;
        // Only the first key in the pet's skill table is used; with no pet skillID stays 0, which
        // turns off the DoEggSkill and StopEggSkill calls.
        if (petDH.curPetId != 0)
        {
            foreach (var item in ConfigDataT<PetData>.dataMap[petDH.curPetId].skill)
            {
                skillID = item.Key;
                break;
                
            }
            // The builder is reset before formatting so the sprite path holds only this skill id.
            StrBuild.Length = 0;
            StrBuild.AppendFormat("Image/PetPanel/{0}", skillID);
            EggImage.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(StrBuild.ToString());

            EggLock.SetActive(false);
        }
        else
        {
            // Without a pet the gauge shows full but the lock is active, and EngineOnEggSkill
            // returns early while the lock is shown.
            PowerImage.fillAmount = 1f;
            SkillPower = MaxPower;
            EggLock.SetActive(true);
        }
       
        //事件绑定
        SingletonNoMono<MessageCenter>.Instance.AddListener<object>(BindingDataBase.ClassType.GuideCheck.ToString(), OnGuideCheck);
        // Listeners added here are removed in OnHide with the same keys and handlers, so shows and
        // hides must stay paired.
        SingletonNoMono<MessageCenter>.Instance.AddListener<EndlessTaskData>(BindingDataBase.ClassType.EndlessTaskUpdate.ToString(), OnEndlessTaskUpdate);
      

        // Runs after EggButton and the lock state are set up, since the guide step targets that
        // button.
        CheckGuideStep();
        iscontinue = true;
    }

    /// <summary>
    /// Stopping iscontinue first freezes the gauge before listeners and PropManager registration
    /// are dropped.
    /// </summary>
    protected override void  OnHide()
    {
        base.OnHide();
        iscontinue = false;
        SingletonNoMono<MessageCenter>.Instance.RemoveListener<object>(BindingDataBase.ClassType.GuideCheck.ToString(), OnGuideCheck);
        SingletonNoMono<MessageCenter>.Instance.RemoveListener<EndlessTaskData>(BindingDataBase.ClassType.EndlessTaskUpdate.ToString(), OnEndlessTaskUpdate);
        GameInfoRelease();
    }

    /// <summary>
    /// The press animation plays even when input is blocked; only the jump event is gated by
    /// FlashFlag and IsLose.
    /// </summary>
    void ButtonJumpDown(GameObject go)
    {
        MiscUIDOAnimation.BtnDownAnimation(go);
        if (!FlashFlag || GameData.Instance.IsLose)
            return;
        if (go.name.Equals("JumpBtn"))
        {
          
                SingletonNoMono<RoleService>.Instance.GetRunningRole().SendInputEvent(RoleAniStates.RoleEventType.Jump);
        }
    }

    /// <summary>
    /// Update sends an Attack event every frame while this is true, so holding the button repeats
    /// the attack each frame.
    /// </summary>
    bool isfight = false; //是否按攻击按键
    void ButtonFightDown(GameObject go)
    {
        MiscUIDOAnimation.BtnDownAnimation(go);
        if (!FlashFlag || GameData.Instance.IsLose)
            return;
        if (go.name.Equals("FightBtn"))
        {
            
            isfight = true;
        }
    }
    /// <summary>
    /// Release is not gated by FlashFlag or IsLose, so a button released during the countdown or
    /// after losing still clears the held state.
    /// </summary>
    void ButtonFightUp(GameObject go)
    {
        if (go.name.Equals("FightBtn"))
        {
            isfight = false;
           
            
        }
    }

    void ButtonClick(GameObject go)
    {
        if (!FlashFlag || GameData.Instance.IsLose)
            return;
        if (go.name.Equals("PauseBtn"))
        {
            PauseGame();
        }
        else if (go.name.Equals("ShieldBtn"))
        {
            ShieldSkill.ButtonClick();
        }
        else if (go.name.Equals("MagentBtn"))
        {
            MagentSkill.ButtonClick();
        }
    }
    /// <summary>
    /// Pausing hides this panel, which runs OnHide and unregisters it, before PausePanel is shown.
    /// </summary>
    private void PauseGame()
    {
        GameData.Instance.normalFsm.SetTimeStart();
        Hide();
        ShowPanel<PausePanel>();
        SoldaTroInterface.Instance.OnGamePause();
    }

    #region ===========信息初始============
    /// <summary>
    /// FlashFlag is reset so input works at once; registration with PropManager is what makes
    /// PropDetailInfo start receiving events.
    /// </summary>
    public void GameInfoShow()
    {
        FlashFlag = true;
        BarInit();
        SkillInit();
        HpInit();
        RoleControlInit();
        MonoSingleton<PropManager>.Instance.RegisterNotify(this);

    }
    /// <summary>
    /// Clearing HPList matters because HpInit indexes dots from 0; stale entries would shift every
    /// index on the next show.
    /// </summary>
    public void GameInfoRelease()
    {
        HPList.Clear();
        MonoSingleton<PropManager>.Instance.UnRegisterNotify(this);
    }
    #endregion

    #region ========IProp实现=============

    /// <summary>
    /// Dispatches on SubMode and then on ID. Whatever the event, it ends by refreshing the score
    /// text and feeding the score change into the egg gauge.
    /// </summary>
    public void PropDetailInfo(PropTotalInfo val)
    {
        if(val.ID == (int)GameOtherInfo.BossDead)
        {
            Debug.LogError(val.SubMode);
        }
            
        switch (val.SubMode)
        {
            case GameOtherInfo.ModeBarInfo:
                switch (val.ID)
                {
                    case (int)PropDataName.HeartInGame:
                        AddHp(val.vpos);
                        break;
                    case (int)GameOtherInfo.LessBlood:
                        MinusHp();
                        break;
                    case (int)GameOtherInfo.BounsGroup:
                        BounsDisappear(BounsShow.transform, val.count);
                        break;
                    case (int)GameOtherInfo.RunDistance:
                        Distance();
                        break;
                    case (int)GameOtherInfo.RoleDeath:
                        onRoleDeathEvent();
                        break;
                    case (int)GameOtherInfo.BossAppear:
                        OnBossAppear();
                        break;
                    default:
                        break;
                }
                break;

            case GameOtherInfo.BarInfo:
                if (val.ID == (int)GameOtherInfo.FirstBarInfo)
                {
                    FirstBar.UpdateShowInfo();
                }
                else if (val.ID == (int)GameOtherInfo.SecondBarInfo)
                {
                    SecondBar.UpdateShowInfo();
                }
                break;
            case GameOtherInfo.PropInfo:
                 // Reacts only when the ID is also PropInfo; other IDs under this SubMode do
                 // nothing.
                 if(val.ID == (int)GameOtherInfo.PropInfo)
                {
                    ShieldSkill.ShowInfo();
                    MagentSkill.ShowInfo();
                }
                break;
            default:
                break;
        }

        NowScoreText.text = GameData.Instance.CurScore.ToString();
        SetEggPower();
    }

    /// <summary>
    /// Shows the boss banner for 5 seconds; the timer advances only through Update, which calls
    /// bossAppearTimer.Update each frame.
    /// </summary>
    void OnBossAppear()
    {
        bossAppearTimer = Timer.CreateTimer(5f,OnBossAppearFinish);
        bossAppearTimer.SetIntervalCallback(Time.deltaTime, OnBossAppearUpdate);
        BossAppearImg.gameObject.SetActive(true);
     }
    void OnBossAppearUpdate(ParamTable pt)
    {
    
    }
    void OnBossAppearFinish(ParamTable pt)
    {
        BossAppearImg.gameObject.SetActive(false);
    }

        /// <summary>
        /// Adds the score gained since the last call while the gauge is below max. For example
        /// LastScore 100, CurScore 130 and SkillPower 4990 give 5020 and a fill of 1.004, which
        /// makes the egg ready. LastScore moves on even when full, so score earned at max is not
        /// stored.
        /// </summary>
        void SetEggPower()
            {

                if (LastScore != GameData.Instance.CurScore)
                {
                    if (SkillPower < MaxPower)
                    {
                        SkillPower += GameData.Instance.CurScore - LastScore;
                        PowerImage.fillAmount = SkillPower * PowerToFill;

                    }
                    LastScore = GameData.Instance.CurScore;
                }
                if (PowerImage.fillAmount >= 1f && EggPowerState == 0)
                {
                    EggPowerState = 1;
                    EggImage.color = new Color(1f, 1f, 1f, 1f);
                }
            }

            /// <summary>
            /// The revive panel opens in the Free state when the player holds a positive count of
            /// prop 10043, and in its default state otherwise; either way the egg skill is closed.
            /// </summary>
            void onRoleDeathEvent()
            {
            PlayerData playerDH = DataCenter.Instance.PlayerData;
            if (playerDH.PropDataInfo[10043] > 0)
            {
                Hide();
                UIBoxBase pPanel = ShowPanel<ReBornPackPanel>();
                pPanel.SetStateData(ReBornState.Free, null);
            }
            else
            {
                Hide();
                ShowPanel<ReBornPackPanel>();
            }
            CloseEggPowerState();

            }

            /// <summary>
            /// Ignored while locked (no pet) or while the role is in the born state. In state 1 it
            /// plays the effect and sound, bumps the usage counters, enters state 2 and applies the
            /// pet skill; in state 2 a press cancels early; in state 0 it only hides the Using
            /// marker.
            /// </summary>
            public void EngineOnEggSkill(GameObject go)
            {
                if (EggLock.activeSelf)
                    return;
            if (SingletonNoMono<RoleService>.Instance.GetRunningRole().GetcurRoleState() == AniStates.AnimatorState.born.ToString())
                return;
                if (EggPowerState == 1)
                {
                     MonoSingleton<EffectManager>.Instance.PlayEffect(GameData.Instance.Player, "40018", false, true);
                    AudioManager.Instance.PlayAudio("eggskill_open", GameData.Instance.Player.transform, false, true, EnumDataDef.AudioType.Sound);
                    GameData.Instance.HugeUseNum++;
                     EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.GrowBigCnt, 1);
                    EggPowerState = 2;
                    Using.SetActive(true);
                    if(skillID != 0)
                        SingletonNoMono<RoleService>.Instance.GetRunningRole().DoEggSkill(skillID);

                    
        }
        else if (EggPowerState == 2)
        {
            CloseEggPowerState();
        }
        else
        {
            Using.SetActive(false);
        }

            }
            #endregion

    #region ==========信息显示=============
    /// <summary>
    /// In endless mode the two goal bars give way to the endless task counter.
    /// </summary>
    public void BarInit()
    {

        FirstBar.ShowInfo(GameData.Instance.FirstBarGameID, GameData.Instance.FirstBarGameScore);
        SecondBar.ShowInfo(GameData.Instance.SecondBarGameID,GameData.Instance.SecondBarGameScore);

        FirstBar.UpdateShowInfo();
        SecondBar.UpdateShowInfo();

        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSEndless)
        {
            int taskId = DataCenter.Instance.PlayerData.curEndlessTaskID;
            FirstBar.Hide();
            SecondBar.Hide();
            EndlessScore.SetInfo(taskId);
            EndlessScore.Show();
        }
        else
        {
            FirstBar.Show();
            SecondBar.Show();
            EndlessScore.Hide();
        }
      
    }
    public void SkillInit()
    {

    }
    /// <summary>
    /// Each RunDistance event counts as 1 toward the endless Distance task; other modes ignore it.
    /// </summary>
    public void Distance()
    {
        if (GameStateManager.Instance.pCurrentGS.pGameState != EGameState.GSEndless)
        {
        }
        else
        {
            EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.Distance, 1);
        }
    }
    /// <summary>
    /// Creates one hidden dot per point of GameData.MaxHp, then shows the first CurHp of them;
    /// CurHp above MaxHp would index past the list.
    /// </summary>
    public void HpInit()
    {
        HpMaxMax = GameData.Instance.MaxHp;


        for (int i = 0; i < HpMaxMax; i++)
        {
            HPList.Add(AddElement<UIImageDot>(HPobject, string.Format("HPChild{0}", i)));
            HPList[i].ShowAndHide(false);
        }

        for (int i = 0; i < GameData.Instance.CurHp; i++)
        {
            HPList[i].ShowAndHide(true);
        }
    }
    /// <summary>
    /// When control state 2 is off, jump and attack trade places using the cached positions.
    /// </summary>
    public void RoleControlInit()
    {
        bool canShow = DataCenter.Instance.PlayerData.GameCtlStateCheck(2);
        if (!canShow)
        {
            JumpBtn.transform.localPosition = AttackV3;
            FightBtn.transform.localPosition = JumpV3;
        }
        else
        {
            JumpBtn.transform.localPosition = JumpV3;
            FightBtn.transform.localPosition = AttackV3;
        }

    }

    /// <summary>
    /// CurHp already includes the new point, so dot CurHp-1 is lit, for example CurHp 4 lights dot
    /// 3 and animates it from vpos.
    /// </summary>
    public void AddHp(Vector3 vpos)
    {
        if (GameData.Instance.CurHp <= HpMaxMax)
        {
            HPList[GameData.Instance.CurHp - 1].ShowAndHide(true);
            MiscUIAnimation.HPAnimationShow(HPList[GameData.Instance.CurHp - 1].ChildImg.gameObject, vpos);
            MiscUIAnimation.DowndateScoreShow(GameData.Instance.Player.transform, false,"Prefabs/Base/UpScore");
        }

    }
    /// <summary>
    /// Redraws every dot so the first CurHp are visible, for example CurHp 2 with 6 dots shows dots
    /// 0 and 1 and hides 2 to 5.
    /// </summary>
    public void MinusHp()
    {
        if (GameData.Instance.CurHp < HpMaxMax)
        {
            int count = 0;
            foreach (UIImageDot item in HPList)
            {
                if (GameData.Instance.CurHp > count)
                    item.ShowAndHide(true);
                else
                    item.ShowAndHide(false);
                ++count;
            }
        }
    }
    #endregion


    #region========附加动画===========
    /// <summary>
    /// Besides the floating bonus text, each call adds 1 to BoundCount and 1 to the endless Bouns
    /// task.
    /// </summary>
    public void BounsDisappear(Transform parent, int score = 5)
    {
        MiscUIAnimation.BounsFontShow(parent, score,"Prefabs/Base/BounsFlag");
        GameData.Instance.BoundCount += 1;
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.Bouns, 1);
    }
    #endregion

    #region========场景数字的闪烁==========
    /// <summary>
    /// Blocks input, resets and plays every countdown digit's tween, and watches the third child to
    /// know when the run is over.
    /// </summary>
    public override void StartNumFlash()
    {
        base.StartNumFlash();
        FlashFlag = false;
         m_Num = transform.FindChild("CountTimeNum");
         m_Num_03 = m_Num.GetChild(2).GetComponent<RectTransform>();
        for (int i = 0; i < m_Num.childCount; i++)
        {
            m_Num.GetChild(i).gameObject.SetActive(true);
            m_Num.GetChild(i).GetComponent<UGUI.UITweenPosition>().ResetToBeginning();
            m_Num.GetChild(i).GetComponent<UGUI.UITweenPosition>().PlayForward();
        }
        StartCoroutine(CancleNumFlash());
    }

    /// <summary>
    /// Waits frame by frame until the third digit passes x 750, then hides the digits, parks them
    /// at x -800 for the next run, resumes the game and unblocks input. If that tween never reaches
    /// 750 the loop keeps waiting.
    /// </summary>
    IEnumerator CancleNumFlash()
    {
        while (m_Num_03.anchoredPosition.x < 750)
        {
            yield return 0;
        }
        for (int i = 0; i < m_Num.childCount; i++)
        {
            m_Num.GetChild(i).gameObject.SetActive(false);
            m_Num.GetChild(i).GetComponent<UGUI.UITweenPosition>().enabled = true;
            m_Num.GetChild(i).GetComponent<RectTransform>().anchoredPosition = new Vector2(-800, 0);
        }

        GameSceneManager.Instance.GameContinue();
        FlashFlag = true;

    }
    #endregion

    

    #region 点击任意处加加速==========
    float m_time;
    /// <summary>
    /// Escape pauses unless a popup is open. Attack input and the boss timer run before the
    /// timeScale check, but the egg gauge stops whenever timeScale is 0.
    /// </summary>
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.LogError("quit game called!");
            if (UIManager.Instance.HasPopUps())
                return;
            PauseGame();
        }

        if (isfight)
        {
            SingletonNoMono<RoleService>.Instance.GetRunningRole().SendInputEvent(RoleAniStates.RoleEventType.Attack);
        }

        if (bossAppearTimer != null)
            bossAppearTimer.Update( Time.deltaTime);

        if (iscontinue)
        {
            if (Time.timeScale == 0)
                return;

            switch (EggPowerState)
            {

                case 0:
                    // Charging adds 5 per frame, so an empty gauge fills in 1000 frames and the
                    // rate depends on frame rate.
                    SkillPower += 5;
                    PowerImage.fillAmount = SkillPower * PowerToFill;
                    if (SkillPower >= MaxPower)
                    {
                        SkillPower = MaxPower;
                        PowerImage.fillAmount = 1f;
                        EggPowerState = 1;
                        EggImage.color = new Color(1f, 1f, 1f, 1f);
                    }
                    break;
                case 2:
                    // Draining reaches 0 and closes the skill; CloseEggPowerState then finds the
                    // fill below 1 and returns the egg to state 0.
                    SkillPower -= UseupPower;
                    PowerImage.fillAmount = SkillPower * PowerToFill;
                    if (SkillPower <= 0)
                    {

                        SkillPower = 0;
                        PowerImage.fillAmount = 0f;
                        CloseEggPowerState();
                    }
                    break;
                case 3:
                    // Enters the active state only once time runs faster than 0.25, then restores
                    // normal speed.
                    if (Time.timeScale > 0.25f)
                    {
                        GameData.Instance.HugeUseNum++;
                        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.GrowBigCnt, 1);
                        EggPowerState = 2;
                        Using.SetActive(true);
                        if (skillID != 0)
                            SingletonNoMono<RoleService>.Instance.GetRunningRole().DoEggSkill(skillID);
                        Time.timeScale = 1f;
                    }
                    break;
            }
        }
    }
    #endregion

    #region====惊叹号动画===========
    /// <summary>
    /// The exclamation mark takes x 0 and the screen-space y of the world position, lives 3
    /// seconds, and nothing is created if the prefab fails to load.
    /// </summary>
    public void CreateExclamation(Vector3 pos)
    {
        AudioManager.Instance.PlayAudio("exclamation", GameData.Instance.Player.transform, false, true, EnumDataDef.AudioType.Sound);
        ResGameObject res = ObjectLoader.LoadGameObject("Prefabs/Base/Exclamation", false);

        if (res != null)
        {
            GameObject go = GameObject.Instantiate(res.pPrefab);
            go.transform.SetParent(Exclamation, false);
            Vector2 screenPos = Camera.main.WorldToScreenPoint(pos);
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, screenPos.y);
           GameObject.Destroy(go, 3);
        }

    }
    #endregion

    #region==========鸡蛋技能的代码============
    /// <summary>
    /// Shows the current endless task as name, progress and a done flag; SetInfo stores the task id
    /// and UpdateCount re-reads progress from GameData.
    /// </summary>
    class UITaskElement : UIElement
    {

        Text Name;
        UIText Score;
        GameObject Flag;

        int taskID;
        int taskCnt;

        protected override void OnCreate()
        {
            base.OnCreate();
            Name = transform.FindChild("Name").GetComponent<Text>();
            Score = GetElement<UIText>("Score");
            Flag = transform.Find("Flag/Img").gameObject;
        }

        public void SetInfo(int taskID)
        {
            this.taskID = taskID;
            RefreshUI();
        }

        public void UpdateCount()
        {
            RefreshUI();
        }

        /// <summary>
        /// Progress is CurEndlessTaskCnt over the task's parameter, for example 3/10 in orange and
        /// yellow; the flag shows once the count reaches the target.
        /// </summary>
        void RefreshUI()
        {
            int missionId = ConfigDataT<MissionNoEndData>.dataMap[taskID].missionTypeId;

            int iconId = ConfigDataT<NoendMissionType>.dataMap[missionId].missionIcon;

            System.Text.StringBuilder strB = new System.Text.StringBuilder();
            strB.Append("Image/TaskPanel/");
            strB.Append(iconId);
            Name.text = ConfigDataT<NoendMissionType>.dataMap[missionId].name;
            strB.Length = 0;
            int needCount = ConfigDataT<MissionNoEndData>.dataMap[taskID].parameter;
            int nowCount = GameData.Instance.CurEndlessTaskCnt;
            strB.AppendFormat("<color=orange>{0}/</color><color=yellow>{1}</color>", nowCount, needCount);
            Score.SetText(strB.ToString());

            Flag.SetActive(nowCount >= needCount);
        }
    }
    Transform m_Num;
    RectTransform m_Num_03;
    #endregion

    /// <summary>
    /// Stops the pet buff only if the role still has it, then picks ready (1) if the gauge is still
    /// full and charging (0) otherwise.
    /// </summary>
    public void CloseEggPowerState()
    {
        Using.SetActive(false);
        if (skillID != 0 && SingletonNoMono<RoleService>.Instance.GetRunningRole().ContainsBuff(skillID))
        {
            SingletonNoMono<RoleService>.Instance.GetRunningRole().StopEggSkill(skillID);
        }

        if (PowerImage.fillAmount >= 1f)
        {
            EggPowerState = 1;
            EggImage.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            EggPowerState = 0;
            EggImage.color = new Color(0.3f, 0.3f, 0.3f, 1f);
        }
    }

    public int GetEggPowerState()
    {
        return EggPowerState;
    }
    /// <summary>
    /// Sets the gauge full and the state to 1 whatever the current state is.
    /// </summary>
    public void FillEggPower()
    {
        SkillPower = MaxPower;
        PowerImage.fillAmount = 1f;
        if (PowerImage.fillAmount >= 1f)
        {
            EggPowerState = 1;
            EggImage.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            EggImage.color = new Color(0.3f, 0.3f, 0.3f, 1f);
        }
    }
}
