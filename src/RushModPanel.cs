/*
 * Drives the lobby panel shown before a run. It lists roles in ascending id order and renders the
 * shown role through a RenderIdleUnit into two RawImages. The player steps through roles with the
 * arrow buttons or by dragging the render, then buys, equips or upgrades the shown role and starts
 * a run. OnCreate binds the buttons to the single ButtonClick dispatcher, which branches on the
 * clicked GameObject's name. OnShow runs the daily reset and badge checks and then builds the role
 * display, and OnHide tears it down, so the two must pair. OnshowRoleID is the shared state: each
 * role change writes it, then calls UIImageDotListRefresh and RoleRefresh to redraw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Text;
using System.Linq;

public class RushModPanel : UIBoxBase, IProp {

    /// <summary>
    /// Holds one dot per entry in RoleStateDic. RoleDisplayInit fills it, UIImageDotListRefresh
    /// indexes it in dictionary enumeration order, and RoleDisplayRelease clears it.
    /// </summary>
    private List<UIImageDot> roleList = new List<UIImageDot>();

    /// <summary>
    /// Renders the idle model of the shown role. RoleDisplayInit creates a new one on each show,
    /// and RoleDisplayRelease frees it on hide.
    /// </summary>
    private RenderIdleUnit IdlesUnit;

    private Animator charaAni;
    private Animator changerAni;
    private Animator petAni;
    /// <summary>
    /// Parent under which RoleDisplayInit adds the role dots; it is the Dlg0 child of the role
    /// list.
    /// </summary>
    private GameObject roleDlg;

    private UIImage usingImg;

    private UIButtonDot UPRoleBtn;
    private UIImage UPRoleImg;
    private UIButton RoleBtn;

    /// <summary>
    /// Role ids sorted ascending in OnCreate. Stepping left or right walks this list and wraps at
    /// both ends.
    /// </summary>
    private List<int> RoleIdList;
    /// <summary>
    /// Id of the role on display, which can differ from the equipped role until a button commits
    /// it. OnHide resets it to 0, and RefreshOnShowRole reloads it from curRoleID.
    /// </summary>
    private int OnshowRoleID=0;

    private RawImage rawImage;
    private RawImage ShadowRawImg;
    private UIButton BeginBtn;
    private UIButton EndlessModeBtn;
    private UIButton RightBtn;
    private UIButton LeftBtn;
    private UIButton PetBtn;
    private UIButton RoleShow;

    private GameObject thisexclamation;

    /// <summary>
    /// Mouse x when a drag on the role render began; StopRoleRotate compares it with the x at
    /// release.
    /// </summary>
    private float inputpos;
    /// <summary>
    /// Model yaw read from IdleRoot when a drag begins.
    /// </summary>
    private float NowRoleAngle;
    /// <summary>
    /// Cost type of the last role offered for purchase. NoEnough2Pay runs later through Invoke and
    /// reads this field to know which currency ran short.
    /// </summary>
    private int costTypeID;

    /// <summary>
    /// Delay in seconds between automatic role changes. OnCreate overwrites this default with the
    /// value from GameGlobalData.
    /// </summary>
    private float ChangeRoleTime = 3f;
    private bool autoChangingRole;
    /// <summary>
    /// Index in RoleIdList of the role being left by the last right step or drag. ChangeRole stops
    /// once this index reaches the last one.
    /// </summary>
    private int GameRoleCurNum = 1;

    #region UI display and Hide

    /// <summary>
    /// Runs once. LeftBtn, RightBtn and UpRolebtn share ButtonClick with the other buttons, while
    /// RoleShow reacts on press so a drag can begin.
    /// </summary>
    protected override void OnCreate() {
        RoleIdList = new List<int>();

        rawImage = transform.Find("RoleChoose/RoleRawImg").GetComponent<RawImage>();
        ShadowRawImg = transform.Find("RoleChoose/ShadowRawImg").GetComponent<RawImage>();
        BeginBtn = GetElement<UIButton>("BeginBtn");
        BeginBtn.OnBindEventClick(ButtonClick);
        EndlessModeBtn = GetElement<UIButton>("EndlessModeBtn");
        EndlessModeBtn.OnBindEventClick(ButtonClick);
        GetElement<UIButton>("BarInfo/BackBtn").OnBindEventClick(ButtonClick);
        PetBtn = GetElement<UIButton>("ListInfo/PetBtn");
        PetBtn.OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/RoleBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/AchieveBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/DutyBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/ShopBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/SignUpBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/SystemBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/ServiceBtn").OnBindEventClick(ButtonClick);
        GetElement<UIButton>("ListInfo/MiniGameBtn").OnBindEventClick(ButtonClick);


        LeftBtn = GetElement<UIButton>("RoleChoose/LeftBtn");
        RightBtn = GetElement<UIButton>("RoleChoose/RightBtn");
        LeftBtn.OnBindEventClick(ButtonClick);
        RightBtn.OnBindEventClick(ButtonClick);
        RoleShow = GetElement<UIButton>("RoleChoose/RoleShow");
        RoleShow.OnBindEventDown(StartRoleRotate);
        UPRoleBtn = GetElement<UIButtonDot>("RoleChoose/UpRolebtn");
        UPRoleBtn.OnBindEventClick(ButtonClick);
        RoleBtn = GetElement<UIButton>("ListInfo/RoleBtn");
        UPRoleImg = GetElement<UIImage>("RoleChoose/UpRolebtn/Img");
        usingImg = GetElement<UIImage>("RoleChoose/useImg");

        roleDlg = transform.Find("RoleChoose/RoleList/Dlg0").gameObject;

        ChangeRoleTime = SingletonNoMono<GameGlobalData>.Instance.roleSelectChangeTimeUI;

        //显示顺序固定，归类
        foreach (var item in DataCenter.Instance.RoleDataHandle.RoleStateDic) {
            RoleIdList.Add(item.Key);
        }
        // Sorting keeps the left and right order ascending by id, whatever order the dictionary
        // enumerates in.
        RoleIdList.Sort();

    }


    //点击投诉按钮
    private void TouShuBtnClick(GameObject go) {
        // Reacts only to a GameObject named TouShuBtn.
        if(go.name.Equals("TouShuBtn")) {
            this.ShowPanel<TouShuPanel>(null,null);
        }
    }

    public override void PlayShowAnimation() {

    }

    /// <summary>
    /// The order of steps matters. Guides are checked first, then an invalid daily task set is
    /// regenerated, then the new-day reset and badges run. The role display is built last, and
    /// player data is saved at the end.
    /// </summary>
    protected override void OnShow() {
        base.OnShow();
        //新手引导的判断
        CheckGuideStep();
        AudioManager.Instance.PlayAudio("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1);

        RandomLogic rl = new RandomLogic();
        // Keeps the stored daily task ids if RandomArrayEffect accepts them; otherwise it draws
        // DailyTaskNum new ids between the two bounds.
        if (!rl.RandomArrayEffect(DataCenter.Instance.PlayerData.DailyNum)) {
            DataCenter.Instance.PlayerData.DailyNum = rl.RandomArray(52101, 52122, (int)EnumDataDef.DailyNum.DailyTaskNum);
        }

        this.ShowPanel<CommonPanel>(null,null);
        // Registering makes PropDetailInfo run while the panel is shown; OnHide unregisters.
        MonoSingleton<PropManager>.Instance.RegisterNotify(this);
        // Clearing the flag after granting the gift keeps it from being granted again on the next
        // show.
        if (DataCenter.Instance.PlayerData.IsThirdPassFirstWin) {
            MonoSingleton<GiftManager>.Instance.GetThirdPassFirstWinGift();
            DataCenter.Instance.PlayerData.IsThirdPassFirstWin = false;
        }

        // A new day means the day of year passed the stored day, or the year increased. Example:
        // stored day 365 of last year and now day 1; the day test fails, but the year test passes,
        // so the reset still runs.
        if (System.DateTime.Now.DayOfYear > DataCenter.Instance.PlayerData.LandGameDay || System.DateTime.Now.Year > DataCenter.Instance.PlayerData.LandGameYear) {
            DataCenter.Instance.PlayerData.DailyTasksClean();

            DataCenter.Instance.PlayerData.DailyNum = new RandomLogic().RandomArray(52101, 52122, (int)EnumDataDef.DailyNum.DailyTaskNum);

            this.ShowPanel<DailyPanel>(null,null);
            // Storing today's day and year makes this reset run once per day.
            DataCenter.Instance.PlayerData.LandGameDay = System.DateTime.Now.DayOfYear;
            DataCenter.Instance.PlayerData.LandGameYear = System.DateTime.Now.Year;

            GameStateManager.Instance.pCurrentGS.
                          CreateAndGetUIPage<ActivityGamePanel>(null, null).SetResettingChallenge();

            thisexclamation = transform.FindChild("ListInfo/MiniGameBtn/exclamation").gameObject;
            thisexclamation.SetActive(true);
        }

        // The duty badge starts hidden and turns on if any day, grow or record mission has
        // TaskState 1. Each loop stops at its first hit. TaskState is indexed by mission id, so
        // every configured id must exist in it.
        thisexclamation = transform.FindChild("ListInfo/DutyBtn/exclamation").gameObject;
        thisexclamation.SetActive(false);

        foreach (var item in ConfigDataT<DayMissionData>.dataMap) {
            if (DataCenter.Instance.PlayerData.TaskState[item.Key] == 1) {
                thisexclamation.SetActive(true);
                break;
            }
        }
        foreach (var item in ConfigDataT<GrowMissionData>.dataMap) {
            if (DataCenter.Instance.PlayerData.TaskState[item.Key] == 1) {
                thisexclamation.SetActive(true);
                break;
            }
        }
        foreach (var item in ConfigDataT<RecordMissionData>.dataMap) {
            if (DataCenter.Instance.PlayerData.TaskState[item.Key] == 1) {
                thisexclamation.SetActive(true);
                break;
            }
        }

        // The pet badge shows when a current pet exists, its level is not PetOpen, and the emerald
        // count reaches the costValue of the matching PetAttrData row.
        thisexclamation = transform.FindChild("ListInfo/PetBtn/exclamation").gameObject;
        PetDataHandle pdh = DataCenter.Instance.PetDataHandle;
        int pid = pdh.curPetId;
        if (pid != 0 && pdh.CheckOutPetLv(pid) != (int)EnumDataDef.PetLvEnum.PetOpen) {
            // The attribute row id is the pet id plus the level times ten. For pet 3 at level 2
            // that is 3 + 20 = 23.
            int petAttrId = pid + pdh.CheckOutPetLv(pid) * 10;
            thisexclamation.SetActive(DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PlayerPrefsMode.EmeraldNum]
                                      >= ConfigDataT<PetAttrData>.dataMap[petAttrId].costValue);
        } else {
            thisexclamation.SetActive(false);
        }

        RefreshOnShowRole();
        DataCenter.Instance.PlayerData.SaveConfigData();
    }

    /// <summary>
    /// Shows the equipped role, then builds the dots and the render.
    /// </summary>
    public void RefreshOnShowRole() {
        OnshowRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        RoleDisplayInit();
    }

    /// <summary>
    /// Starts at most one new-player guide. Guide 11 runs if First_11 is unfinished and the
    /// HighScore group is nonzero. Otherwise, when FirstStart is nonzero, HighScore is zero and
    /// First_10 is done, guide 14 runs if First_19 is finished; if not, pet guide 18 runs.
    /// </summary>
    public void CheckGuideStep() {
        PlayerData playerData = DataCenter.Instance.PlayerData;
        if (!playerData.FinishedGuides.Contains((int)EnumDataDef.FinishedGuides.First_11) && playerData.GuideGroup[(int)EnumDataDef.GuideGroup.HighScore] != 0) {
            GuideManager.Instance.StartGuide(new GuidStep11StartCharacter(RoleBtn));
            return;
        }
        if (playerData.GuideGroup[(int)EnumDataDef.GuideGroup.FirstStart] != 0 && playerData.GuideGroup[(int)EnumDataDef.GuideGroup.HighScore] == 0
            && playerData.FinishedGuides.Contains((int)EnumDataDef.FinishedGuides.First_10)) {
            if (playerData.FinishedGuides.Contains((int)EnumDataDef.FinishedGuides.First_19)) {
                GuideManager.Instance.StartGuide(new GuidStep14StartCharacter(RightBtn, UPRoleBtn, BeginBtn, 0));
            } else {
                GuideManager.Instance.StartGuide(new GuidStep18StartPet(PetBtn));
            }
        }
    }

    /// <summary>
    /// When FirstPass is nonzero, shows skill gift panel 41 after 0.8 s for i = 1, or panel 42
    /// after 0.5 s for i = 2. Other values do nothing. Invoke looks the methods up by name, so the
    /// two popups must keep these names.
    /// </summary>
    public void CheckGuideStepUsually(int i) {
        PlayerData playerData = DataCenter.Instance.PlayerData;
        if (playerData.GuideGroup[(int)EnumDataDef.GuideGroup.FirstPass] != 0) {
            if (i == 1) {
                Invoke("PopSkillGiftPanel01", 0.8f);
            } else if (i == 2) {
                Invoke("PopSkillGiftPanel02", 0.5f);
            }
        }
    }
    private void PopSkillGiftPanel01() {
        this.ShowPanel<SkillGiftPanel>(41, null);
    }
    private void PopSkillGiftPanel02() {
        this.ShowPanel<SkillGiftPanel>(42, null);
    }

    #endregion

    #region Role Control

    /// <summary>
    /// Adds one dot per role under roleDlg, named Dlg0, Dlg1 and so on, and marks the shown one. It
    /// then creates a fresh render unit, whose texture also feeds the shadow image, and draws the
    /// role.
    /// </summary>
    private void RoleDisplayInit() {
        GameRoleCurNum = 0;
        for (int i = 0; i < DataCenter.Instance.RoleDataHandle.RoleStateDic.Count; i++) {
            roleList.Add(AddElement<UIImageDot>(roleDlg, "Dlg" + i));
        }
        UIImageDotListRefresh();

        IdlesUnit = new RenderIdleUnit(rawImage);
        ShadowRawImg.texture = IdlesUnit.pTexture;

        RoleRefresh();
    }

    /// <summary>
    /// Automatic carousel: after one delay it steps right every ChangeRoleTime seconds. Any arrow
    /// click clears autoChangingRole and ends it, and it also ends after stepping away from the
    /// last sorted index.
    /// </summary>
    private IEnumerator ChangeRole() {
        autoChangingRole = true;
        yield return new WaitForSeconds(ChangeRoleTime);
        while (autoChangingRole) {
            OnSelectRoleClick_Right();

            // Example: with 4 roles, the loop ends once a step leaves index 3.
            if (GameRoleCurNum == DataCenter.Instance.RoleDataHandle.RoleStateDic.Count - 1) {
                autoChangingRole = false;
            }
            yield return new WaitForSeconds(ChangeRoleTime);
        }
    }

    /// <summary>
    /// Commits the shown role as current and lights the dot at the role's dictionary position. It
    /// then picks the UpRolebtn mode: Stronger for an unlocked role that is current, Using for any
    /// other unlocked role, and Get for a locked one.
    /// </summary>
    public void UIImageDotListRefresh() {
        DataCenter.Instance.RoleDataHandle.curRoleID = OnshowRoleID;

        int i = 0;
        // Dots are matched by the enumeration order of RoleStateDic, not by the sorted RoleIdList.
        // roleList must therefore hold at least as many dots as the dictionary has entries.
        foreach (var item in DataCenter.Instance.RoleDataHandle.RoleStateDic) {
            if (item.Key == OnshowRoleID) {
                roleList[i].ShowAndHide(true);
            } else {
                roleList[i].ShowAndHide(false);
            }
            i++;
        }

        if (OnshowRoleID == DataCenter.Instance.RoleDataHandle.curRoleID 
            && DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(OnshowRoleID)) {
            usingImg.gameObject.SetActive(false);
            UPRoleBtn.Refresh("Image/RushModPanel/Strong", UIButtonDotMode.Stronger);
        } else if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(OnshowRoleID)) {
            usingImg.gameObject.SetActive(false);
            UPRoleBtn.Refresh("Image/RushModPanel/Use", UIButtonDotMode.Using);
        } else {
            usingImg.gameObject.SetActive(false);
            UPRoleBtn.Refresh("Image/RushModPanel/Get", UIButtonDotMode.Get);
        }

        // At max level the button switches to Using mode, and it is hidden while the using image
        // is active.
        if (OnshowRoleID == DataCenter.Instance.RoleDataHandle.curRoleID
             && DataCenter.Instance.RoleDataHandle.CheckIsLevelMax(OnshowRoleID,0)) {
            
            UPRoleBtn.Refresh("Image/RushModPanel/Use", UIButtonDotMode.Using);

            if (usingImg.gameObject.activeSelf) {
                UPRoleBtn.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Finds the shown id in RoleIdList and moves one place in the direction named by the button,
    /// wrapping at the ends. Example with ids 1, 2, 5: LeftBtn from 1 gives 5, and RightBtn from 5
    /// gives 1. An id missing from the list stays unchanged.
    /// </summary>
    private void OnSelectRoleClick(GameObject go) {
        GameCommand.StopBuyInforVoice();
        autoChangingRole = false;
        for (int i = 0, length = RoleIdList.Count; i < length; i++) {
            if (OnshowRoleID == RoleIdList[i]) {
                if (go.name.Equals("LeftBtn")) {
                    OnshowRoleID =  i>0? RoleIdList[i - 1]: RoleIdList[length-1];
                }
                if (go.name.Equals("RightBtn")) {
                    OnshowRoleID = i<length-1? RoleIdList[i + 1]: RoleIdList[0];
                }
                break;
            }
        }
        UIImageDotListRefresh();
        RoleRefresh();
    }

    /// <summary>
    /// Right step used by the carousel. It records the index being left in GameRoleCurNum before
    /// moving.
    /// </summary>
    private void OnSelectRoleClick_Right() {
        for (int i = 0, length = RoleIdList.Count; i < length; i++) {
            if (OnshowRoleID == RoleIdList[i]) {
                GameRoleCurNum = i;
                OnshowRoleID = i < length - 1 ? RoleIdList[i + 1] : RoleIdList[0];
                break;
            }
        }
        UIImageDotListRefresh();
        RoleRefresh();
    }

    private IEnumerator SetAni() {
        yield return new WaitForSeconds(0f);
    }

    /// <summary>
    /// Replaces the rendered model and triggers its Show animation, then updates the role and
    /// achievement badges.
    /// </summary>
    private void RoleRefresh() {
  
        GameCommand.PlayBuyInfoVoice(OnshowRoleID);

        IdlesUnit.ClearIdles(-1.15f);
        charaAni = IdlesUnit.AddIdle(OnshowRoleID, new UnityEngine.Vector3(0f, 0.53f, 0f));

        // AddIdle can return null, so the trigger is set only when an Animator comes back.
        if (charaAni != null) {
            charaAni.SetTrigger(AnimNameDefine.GetTrigger(AnimNameDefine.Show));
        }

        RoleDataHandle RC=DataCenter.Instance.RoleDataHandle;
        thisexclamation = transform.FindChild("ListInfo/RoleBtn/exclamation").gameObject;
        // The role badge lights when the player holds enough of the currency named by costID in
        // the RoleAttrData row for the role's current level. For any other costID the badge keeps
        // its previous state.
        int RoleLevelTemp = RC.BindIdWithLevel(OnshowRoleID);
        if (ConfigDataT<RoleAttrData>.dataMap[RoleLevelTemp].costID == (int)EnumDataDef.PlayerPrefsMode.EmeraldNum) {
            thisexclamation.SetActive(DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PlayerPrefsMode.EmeraldNum]
                                  >= ConfigDataT<RoleAttrData>.dataMap[RoleLevelTemp].costValue);
        } else if (ConfigDataT<RoleAttrData>.dataMap[RoleLevelTemp].costID == (int)EnumDataDef.PlayerPrefsMode.RedDiamondNum) {
            thisexclamation.SetActive(DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PlayerPrefsMode.RedDiamondNum]
                                  >= ConfigDataT<RoleAttrData>.dataMap[RoleLevelTemp].costValue);
        }

        // The achievement badge follows GetMaxResettingTime of the activity page fetched through
        // CreateAndGetUIPage.
        thisexclamation = transform.FindChild("ListInfo/AchieveBtn/exclamation").gameObject;
        thisexclamation.SetActive(GameStateManager.Instance.pCurrentGS.
                          CreateAndGetUIPage<ActivityGamePanel>(null, null).GetMaxResettingTime());
    }

    #endregion

    /// <summary>
    /// Clears the shown role, stops the voice, releases the dots and render, and stops prop
    /// notifications. OnShow rebuilds all of this.
    /// </summary>
    protected override void OnHide() {
        base.OnHide();

        OnshowRoleID = 0;
        GameCommand.StopBuyInforVoice();
        RoleDisplayRelease();
        MonoSingleton<PropManager>.Instance.UnRegisterNotify(this);
    }

    #region BtnClick
    /// <summary>
    /// A single handler serves every bound button and dispatches on the GameObject name. An object
    /// whose name matches no branch does nothing when clicked.
    /// </summary>
    private void ButtonClick(GameObject go) {

        if (go.name.Equals("BeginBtn")) {
            // Only an unlocked role can start a run. It becomes the current role, the panel
            // animation plays, and GameStart runs by name after 0.3 s. A locked role instead gets
            // a confirm tip, whose confirm opens the character panel through JumpShopPanel.
            if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(OnshowRoleID)) {
                RoleDataHandle rc = DataCenter.Instance.RoleDataHandle;
                rc.curRoleID = OnshowRoleID;
                DataCenter.Instance.RoleDataHandle = rc;
                ShowAnimationPlay(true);
                WaitMethod("GameStart", 0.3f);
            } else {
                TipData tip = new TipData(EnumDataDef.TipType.Confirm, "请先购买该角色", null);
                TipPanel Temp = this.ShowPanel<TipPanel>(tip, null);
                Temp.OnTipConfirm = JumpShopPanel;
            }
        } else if (go.name.Equals("EndlessModeBtn")) {//2016-3-9更新
            // Follows the same rule as BeginBtn, with the branches swapped, and leads to
            // EndlessStart.
            if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(OnshowRoleID)) {
                TipData tip = new TipData(EnumDataDef.TipType.Confirm, "请先购买该角色", null);
                TipPanel Temp = this.ShowPanel<TipPanel>(tip, null);
                Temp.OnTipConfirm = JumpShopPanel;
            } else {
                RoleDataHandle rc = DataCenter.Instance.RoleDataHandle;
                rc.curRoleID = OnshowRoleID;
                DataCenter.Instance.RoleDataHandle = rc;
                ShowAnimationPlay(true);
                WaitMethod("EndlessStart", 0.3f);
            }
        } else if (go.name.Equals("BackBtn")) {
            PauseGame();

        } else if (go.name.Equals("PetBtn")) {
            // The pet and role buttons commit the shown role before leaving, even when that role
            // is locked.
            RoleDataHandle rc = DataCenter.Instance.RoleDataHandle;
            rc.curRoleID = OnshowRoleID;
            DataCenter.Instance.RoleDataHandle = rc;
            Hide();
            this.ShowPanel<PetPanel>();

        } else if (go.name.Equals("RoleBtn")) {
            RoleDataHandle rc = DataCenter.Instance.RoleDataHandle;
            rc.curRoleID = OnshowRoleID;
            DataCenter.Instance.RoleDataHandle = rc;
            Hide();
            this.ShowPanel<CharacterPanel>();

        } else if (go.name.Equals("AchieveBtn")) {     //横版成就界面 -- 直接进入横版界面
            // AchieveBtn lights the mini game badge and MiniGameBtn clears it, each before its
            // delayed transition.
            thisexclamation = transform.FindChild("ListInfo/MiniGameBtn/exclamation").gameObject;
            thisexclamation.SetActive(true);
            ShowAnimationPlay(true);
            WaitMethod("AchieveStart", 0.3f);
        } else if (go.name.Equals("MiniGameBtn")) {    //小游戏界面界面 -- 直接进入小游戏界面
            thisexclamation = transform.FindChild("ListInfo/MiniGameBtn/exclamation").gameObject;
            thisexclamation.SetActive(false);
            ShowAnimationPlay(true);
            WaitMethod("MiniGameStart", 0.3f);
        } else if (go.name.Equals("DutyBtn")) {
            // The task page is checked before use and opened on state page 0.
            Hide();
            TaskPanel taskPanel = GameStateManager.Instance.pCurrentGS.
                            CreateAndGetUIPage<TaskPanel>(null, null);
            if (taskPanel) {
                taskPanel.SetStateData(0);
                taskPanel.Show();
            }

        } else if (go.name.Equals("ShopBtn")) {     //竖版商店界面 -- 直接进入商店界面
            this.ShowPanel<ShopPanel>(EnumDataDef.ShopPage.Diamond);
        } else if (go.name.Equals("SignUpBtn")) {   //每日签到//目前累计登陆
            this.ShowPanel<DailyPanel>();
        } else if (go.name.Equals("SystemBtn")) {   //系统设置  --直接进入系统设置界面
            this.ShowPanel<SettingPanel>();
        } else if (go.name.Equals("ServiceBtn")) {  //投诉与建议
            this.ShowPanel<TouShuPanel>();
        }
        //滚动翻转议案 按钮控制管理
        else if (go.name.Equals("LeftBtn")) {
            OnSelectRoleClick(go);
        } else if (go.name.Equals("RightBtn")) {
            OnSelectRoleClick(go);
        } else if (go.name.Equals("UpRolebtn")) {
            // Acts on the mode UIImageDotListRefresh last set. Stronger opens the character panel,
            // Get starts a purchase, and Using commits the shown role and redraws.
            if (UPRoleBtn.ButtonMode == UIButtonDotMode.Stronger) {
                Hide();
                this.ShowPanel<CharacterPanel>();
            } else if (UPRoleBtn.ButtonMode == UIButtonDotMode.Get) {
                OnClickBuyRole();
            } else if (UPRoleBtn.ButtonMode == UIButtonDotMode.Using) {
                RoleDataHandle rc = DataCenter.Instance.RoleDataHandle;
                rc.curRoleID = OnshowRoleID;
                DataCenter.Instance.RoleDataHandle = rc;
                UIImageDotListRefresh();
            }
        } 
    }
    #endregion

    #region public void BeginGameCtl()
    /// <summary>
    /// Opens stage selection when the current role is unlocked; otherwise shows the RoleUnlock tip.
    /// </summary>
    public void BeginGameCtl() {
        if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(DataCenter.Instance.RoleDataHandle.curRoleID)) {
            this.ShowPanel<PassSelectPanel>();
        } else {
            TipData tip = new TipData(EnumDataDef.TipType.Confirm, UILanguage.RoleUnlock, null);
            this.ShowPanel<TipPanel>(tip);
        }
    }
    #endregion

    #region IProp 接口实现
    /// <summary>
    /// PropDetailInfo通知的回调函数
    /// </summary>
    public void PropDetailInfo(PropTotalInfo val) {
        // Only the SixthRoleGet prop with the RoleAppear sub mode redraws the dots and button;
        // other notifications are ignored.
        if (val.ID == (int)EnumDataDef.PlayerPrefsMode.SixthRoleGet && val.SubMode == EnumDataDef.GameOtherInfo.RoleAppear) {
            UIImageDotListRefresh();
        }
    }

    private void PauseGame() {
        Hide();
        this.ShowPanel<MainPanel>();
    }
    #endregion

    /// <summary>
    /// 点击确认跳转角色界面
    /// </summary>
    /// <param name="go"></param>
    private void JumpShopPanel(GameObject go) {
        // Commits the shown role before opening the character panel.
        RoleDataHandle rc = DataCenter.Instance.RoleDataHandle;
        rc.curRoleID = OnshowRoleID;
        DataCenter.Instance.RoleDataHandle = rc;
        Hide();
        this.ShowPanel<CharacterPanel>();
    }

    /// <summary>
    /// 其他地方触发的自动购买角色
    /// </summary>
    /// <param name="charId"></param>
    /// <returns></returns>
    bool RemindPurchaseChar(int charId) {
        // Returns true when charId is locked, after opening either a priced confirm tip or, for
        // the NoOwn cost type, the single role gift UI. The cost itself is read from the row of
        // OnshowRoleID.
        if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(charId)) {
            costTypeID = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costType;
            if (costTypeID != (int)EnumDataDef.PlayerPrefsMode.NoOwn) {
                int costValue = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costValue;
                StringBuilder tipStr = new StringBuilder();
                tipStr.AppendFormat("是否花费<color=#3A5FCD>{0}{1}</color>购买该角色？",
                    ConfigDataT<PropData>.dataMap[costTypeID].tips, costValue.ToString());

                TipData tip = new TipData(EnumDataDef.TipType.ConfirmCancle, tipStr.ToString(), null);
                TipPanel Temp = this.ShowPanel<TipPanel>(tip, null);
                Temp.OnTipConfirm = OnConfirmBuyRole;
            } else {
                MonoSingleton<GiftManager>.Instance.OpenSignleCharaGiftUI(OnshowRoleID);
            }
            return true;
        } else {
            return false;
        }
    }

    #region  OnClickBuyRole();
    /// <summary>
    /// Builds a confirm tip from the cost name and amount in the shown role's RoleData row, and
    /// records costTypeID for NoEnough2Pay. A role with the NoOwn cost type opens the gift UI
    /// instead.
    /// </summary>
    void OnClickBuyRole() {
        costTypeID = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costType;
        if (costTypeID != (int)EnumDataDef.PlayerPrefsMode.NoOwn) {
            int costValue = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costValue;
            StringBuilder tipStr = new StringBuilder();
            tipStr.AppendFormat("是否花费<color=#3A5FCD>{0}{1}</color>购买该角色？",
                ConfigDataT<PropData>.dataMap[costTypeID].tips, costValue.ToString());

            TipData tip = new TipData(EnumDataDef.TipType.ConfirmCancle, tipStr.ToString(), null);
            TipPanel Temp = this.ShowPanel<TipPanel>(tip, null);
            Temp.OnTipConfirm = OnConfirmBuyRole;
        } else {
            //打开单个角色礼包界面
            MonoSingleton<GiftManager>.Instance.OpenSignleCharaGiftUI(OnshowRoleID);
        }
    }

    /// <summary>
    /// Reads the cost again at confirm time. If MinusProp reports success, the role is added at
    /// Level01, the dots redraw, and a reward panel shows the role with count 1. Otherwise
    /// NoEnough2Pay runs through Invoke.
    /// </summary>
    void OnConfirmBuyRole(GameObject go) {
        PlayerData pd = DataCenter.Instance.PlayerData;

        // This local shadows the field, so NoEnough2Pay still reads the field value set by
        // OnClickBuyRole or RemindPurchaseChar.
        int costTypeID = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costType;
        int costValue = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costValue;

        if (pd.MinusProp(costTypeID, costValue)) {
            RoleDataHandle rc = DataCenter.Instance.RoleDataHandle;
            pd.AllAdd(OnshowRoleID,(int)EnumDataDef.RoleLv.Level01);
            DataCenter.Instance.RoleDataHandle = rc;
            DataCenter.Instance.PlayerData = pd;

            UIImageDotListRefresh();

            Dictionary<int, int> upgradeData = new Dictionary<int, int>();
            upgradeData.Add(OnshowRoleID, 1);
            GetPropContextInfo gic = new GetPropContextInfo(upgradeData,
                                           "Image/CommonIcon/", "TitleCongratulationsGet");

            this.ShowPanel<GetPropPanel>(gic);
        } else {
            Invoke("NoEnough2Pay", 0f);
        }
    }

    #endregion

    #region 货币不足的提示
    /// <summary>
    /// A red diamond shortfall goes to the gift manager's offer; any other currency shows a tip
    /// naming it from PropData.
    /// </summary>
    private void NoEnough2Pay() {
        if (costTypeID == (int)EnumDataDef.PlayerPrefsMode.RedDiamondNum) {
            MonoSingleton<GiftManager>.Instance.DiamondAndGiftUnEnough();
        } else {
            StringBuilder str = new StringBuilder();
            str.AppendFormat("{0}不足！", ConfigDataT<PropData>.dataMap[costTypeID].name);
            TipData tip = new TipData(EnumDataDef.TipType.Confirm, str.ToString(), null);
            this.ShowPanel<TipPanel>(tip);
        }
    }
    #endregion

    /// <summary>
    /// Needs IdlesUnit, which RoleDisplayInit creates, so this must run only after a show.
    /// </summary>
    private void RoleDisplayRelease() {
        roleList.Clear();
        this.HidePanel<CommonPanel>();
        IdlesUnit.ReleaseSourse();
    }

    /// <summary>
    /// Delayed target of BeginBtn through WaitMethod; the method name must match the string there.
    /// </summary>
    private void GameStart() {
        Hide();
        this.ShowPanel<PassSelectPanel>();

    }

    public void EndlessStart() {
        Hide();
        this.ShowPanel<EndlessPanel>();

    }

    private void AchieveStart() {
        Hide();
        this.ShowPanel<ActivityGamePanel>();
    }

    /// <summary>
    /// Delayed target of MiniGameBtn.
    /// </summary>
    private void MiniGameStart() {
        Hide();
        this.ShowPanel<UnusePanel>();
    }



    #region 角色拖动
    /// <summary>
    /// Stores the starting model yaw and mouse x, plays a click sound, and starts RoleRotate by
    /// name so StopCoroutine with the same name can end it.
    /// </summary>
    public void StartRoleRotate(GameObject go) {
        NowRoleAngle = IdlesUnit.IdleRoot.eulerAngles.y;
        inputpos = Input.mousePosition.x;
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1);
        StartCoroutine("RoleRotate");
    }


    /// <summary>
    /// 播放人物Show 动画
    /// </summary>
    void ShowRoleAnimation() {
        //判断是否在idle状态
        if (IdlesUnit.IdleRoot.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("stand")) {
            for (int i = 0; i < IdlesUnit.IdleRoot.childCount; i++) {
                IdlesUnit.IdleRoot.GetChild(i).GetComponent<Animator>().SetTrigger("showT");
            }
        } 
    }

    /// <summary>
    /// 判断左右拖动
    /// </summary>
    public void StopRoleRotate() {

        //如果拖动范围小的话就播放动作  误差值100
        if (Mathf.Abs(inputpos - Input.mousePosition.x) < 100) {
            ShowRoleAnimation();
        } else {
            for (int i = 0, length = RoleIdList.Count; i < length; i++) {
                if (OnshowRoleID == RoleIdList[i]) {
                    GameRoleCurNum = i;

                    if (inputpos - Input.mousePosition.x < 0) {
                        OnshowRoleID = i < length - 1 ? RoleIdList[i + 1] : RoleIdList[0];
                        break;
                    } else {
                        OnshowRoleID = i > 0 ? RoleIdList[i - 1] : RoleIdList[length - 1];
                        break;
                    }
                }
            }

            // An unlocked role is committed and the dots redraw. A locked one only sets the button
            // to Get, so the dots and the current role stay as they were.
            if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(OnshowRoleID)) {
                UIImageDotListRefresh();
            } else {
                UPRoleBtn.Refresh("Image/RushModPanel/Get", UIButtonDotMode.Get);
            }

            RoleRefresh();
        }
        StopCoroutine("RoleRotate");
    }

    /// <summary>
    /// Polls every frame while the left mouse button is held. On release it calls StopRoleRotate,
    /// which ends this coroutine by name.
    /// </summary>
    public IEnumerator RoleRotate() {
        while (true) {
            if (Input.GetMouseButton(0)) {
            } else {
                StopRoleRotate();
            }
            yield return null;
        }
    }
    #endregion

    public void Update() {

       
    }
}
