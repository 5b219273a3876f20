/*
 * Runs a character selection screen. It lists every role key from the role state dictionary in
 * ascending id order and lets the player step through them with arrows or head icons. For the
 * viewed role it shows level, hearts, attack, score and gold bonuses, skills and a 3D idle model
 * the player can drag to rotate. OnCreate caches UI references, OnShow subscribes to role data
 * changes and to payment success and then fills the view, and OnHide removes both subscriptions
 * and clears the pooled item lists. Buy, grow and on-board actions change the role and player data
 * and write them back to DataCenter, while view changes call RefreshRoleShow and then RefreshUI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UGUI;
using DG.Tweening;

public class CharacterPanel : UIBoxBase
{
    private int MaxCharaNum = 3;
    /// <summary>
    /// Path format for sprites under the character panel folder; {0} is replaced by a sprite name
    /// such as the two heart names used in OnCreate.
    /// </summary>
    const string SpPath = "Image/CharacterPanel/{0}";
    /// <summary>
    /// Full and empty heart sprites, loaded once in OnCreate; RefreshUI picks one of them for each
    /// heart slot.
    /// </summary>
    Sprite RedHeart;
    Sprite AlphaHeart;
    /// <summary>
    /// Role ids sorted ascending. This order drives arrow navigation, and signsList and headList
    /// are indexed in parallel with it.
    /// </summary>
    List<int> RoleIdList;
    /// <summary>
    /// True shows the role's own model; false makes RefreshRoleShow load the role's changerId model
    /// and skip the voice line.
    /// </summary>
    private bool isRoleOnShow;
    RenderIdleUnit IdlesUnit;
    Animator charaAni;
    Animator changerAni;
    RawImage CharaRawImage;
    UIText CharaName;
    UIText Level;
    UIText HpAttr;
    UIText AtkAttr;
    UIText ScorIncAttr;
    UIText GoldIncAttr;
    GameObject HpItem;
    GameObject HeadItem;
    GameObject SkillItem;
    List<UIHeadItem> headList;
    List<UIImage> hpList;
    List<UISkillItem> skillItemList;
    List<UISignItem> signsList;

    UITweenPosition BoardTween;
    int costTypeID;
    GameObject UsingTag;
    UIButton OnBoardBtn;
    GameObject SignItem;
    UIButton BackBtn;
    UIButton GrowUpBtn;
    UIImage GrowUpCostType;
    UIText GrowUpCostValue;
    UIButton GrowMaxBtn;
    UIImage GrowMaxCostType;
    UIText GrowMaxCostValue;
    UIButton BuyBtn;
    UIImage BuyCostType;
    UIText BuyCostValue;
    RectTransform BuyImageRect;

    private Slider AtkSlider, ScorIncSlider, GoldIncSlider;
    private Slider AtkNextSlider, ScorIncNextSlider, GoldIncNextSlider;
    /// <summary>
    /// Multipliers from a stat value to a slider value. With 0.02, an attack of 25 sets the slider
    /// to 0.5 and an attack of 50 sets it to 1.
    /// </summary>
    private float AtkMax, ScorIncMax, GoldIncMax;

    Transform EffectNode1, EffectNode2, EffectNode3;

    UIButton RoleShow;
    /// <summary>
    /// Mouse x at the moment of the press; RoleRotate measures the drag from here.
    /// </summary>
    private float inputpos;
    /// <summary>
    /// Model yaw at the moment of the press, so each drag adds to the angle the model already had.
    /// </summary>
    private float NowRoleAngle;

    /// <summary>
    /// The role being displayed. It starts as curRoleID in OnShow and changes on arrow or head
    /// clicks without changing the role in use.
    /// </summary>
    private int OnshowRoleID{ get; set; }
    protected override void OnCreate()
    {
        // One builder is reused for both heart paths; setting Length to 0 empties it between
        // formats.
        var sb = new StringBuilder();
        signsList = new List<UISignItem>();
        sb.AppendFormat(SpPath, "HPFullBlood");
        RedHeart = ObjectLoader.GetSpriteBySpriteHolder(sb.ToString());
        sb.Length = 0;
        sb.AppendFormat(SpPath, "HPEmplyBlood");
        AlphaHeart = ObjectLoader.GetSpriteBySpriteHolder(sb.ToString());
        RoleIdList = new List<int>();
        // Only the keys are kept. The list is built here in OnCreate, not in OnShow, so the sign
        // and head counts follow the dictionary as it was at creation.
        foreach (KeyValuePair<int, int> kvp in DataCenter.Instance.RoleDataHandle.RoleStateDic)
        {
            RoleIdList.Add(kvp.Key);
        }
        RoleIdList.Sort();
        headList = new List<UIHeadItem>();
        hpList = new List<UIImage>();
        skillItemList = new List<UISkillItem>();

        Transform panelBg = transform.Find("ScoreBoard");
        SignItem = transform.Find("RedSignList/SignItem0").gameObject;
        HpItem = panelBg.Find("HpGrid/HpItem0").gameObject;
        HeadItem = transform.Find("HeadList/HeadItem0").gameObject;
        SkillItem = panelBg.Find("SkillPad/SkillItem0").gameObject;
        CharaRawImage = transform.Find("CharaRawImage").GetComponent<RawImage>();

        BoardTween = panelBg.GetComponent<UITweenPosition>();

        BackBtn = this.GetElement<UIButton>("BackBtn");
        BackBtn.OnBindEventClick(OnClickBack);

        var leftBtn = this.GetElement<UIButton>("LeftBtn");
        var rightBtn = this.GetElement<UIButton>("RightBtn");
        // With one role or none the arrows have nothing to cycle to, so they are hidden.
        var isActive = DataCenter.Instance.RoleDataHandle.RoleStateDic.Count > 1;
        leftBtn.gameObject.SetActive(isActive);
        rightBtn.gameObject.SetActive(isActive);
        leftBtn.OnBindEventClick(OnClickLeft);
        rightBtn.OnBindEventClick(OnClickRight);

        var switchBtn = this.GetElement<UIButton>("SwitchBtn");
        switchBtn.OnBindEventClick(OnClickSwitch);

        CharaName = this.GetElement<UIText>("ScoreBoard/CharaName");
        Level = this.GetElement<UIText>("ScoreBoard/Level");
        HpAttr = this.GetElement<UIText>("ScoreBoard/HpAttr/Value");
        AtkAttr = this.GetElement<UIText>("ScoreBoard/AtkAttr/Value");
        ScorIncAttr = this.GetElement<UIText>("ScoreBoard/ScorIncAttr/Value");
        GoldIncAttr = this.GetElement<UIText>("ScoreBoard/GoldIncAttr/Value");

        UsingTag = transform.Find("UsingTag").gameObject;

        OnBoardBtn = this.GetElement<UIButton>("RightButtonPad/OnBoardBtn");
        OnBoardBtn.OnBindEventClick(OnClickOnBoard);
       

        GrowUpBtn = this.GetElement<UIButton>("RightButtonPad/GrowUpBtn");
        GrowUpCostType = GrowUpBtn.GetElement<UIImage>("CostType");
        GrowUpCostValue = GrowUpBtn.GetElement<UIText>("CostValue");
        GrowUpBtn.OnBindEventClick(OnClickGrowUp);

        GrowMaxBtn = this.GetElement<UIButton>("RightButtonPad/GrowMaxBtn");
        GrowMaxBtn.OnBindEventClick(OnClickGrowMax);

        BuyBtn = this.GetElement<UIButton>("RightButtonPad/BuyBtn");
        BuyBtn.OnBindEventClick(OnClickBuyRole);
        BuyImageRect = BuyBtn.transform.FindChild("Image").GetComponent<RectTransform>();
        BuyCostType = BuyBtn.GetElement<UIImage>("CostType");
        BuyCostValue = BuyBtn.GetElement<UIText>("CostValue");

        EffectNode1 = transform.Find("BG/EffectNode1");

        RoleShow = this.GetElement<UIButton>("RoleShow");
        RoleShow.OnBindEventDown(StartRoleRotate);

        // Each stat has two sliders: NowRate shows the current level's value and NextRate shows
        // the next level's value behind it.
        AtkSlider = transform.FindChild("ScoreBoard/AtkAttr/Rate/NowRate").GetComponent<Slider>();
        ScorIncSlider = transform.FindChild("ScoreBoard/ScorIncAttr/Rate/NowRate").GetComponent<Slider>();
        GoldIncSlider = transform.FindChild("ScoreBoard/GoldIncAttr/Rate/NowRate").GetComponent<Slider>();

        AtkNextSlider = transform.FindChild("ScoreBoard/AtkAttr/Rate/NextRate").GetComponent<Slider>();
        ScorIncNextSlider = transform.FindChild("ScoreBoard/ScorIncAttr/Rate/NextRate").GetComponent<Slider>();
        GoldIncNextSlider = transform.FindChild("ScoreBoard/GoldIncAttr/Rate/NextRate").GetComponent<Slider>();

        AtkMax    = 0.02f;
        ScorIncMax = 0.02f;
        GoldIncMax = 0.02f;
    }

    protected override void OnShow()
    {
        // Opens the shared CommonPanel alongside this one; OnHide hides it again.
        base.OnShow();
        this.ShowPanel<CommonPanel>();
        AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
        // Registers OnRoleDataChange so the view is rebuilt after role data is written back;
        // OnHide calls UnWatch with the same callback.
        SingletonNoMono<BindingWatcher>.Instance.Watch(BindingDataBase.ClassType.RoleDataHandle, OnRoleDataChange);

        // Each show starts on the role currently in use.
        OnshowRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        isRoleOnShow = true;
        // A new idle renderer is made on every show, and OnHide releases it. RefreshRoleShow needs
        // it, so this line must come first.
        IdlesUnit = new RenderIdleUnit(CharaRawImage);
        RefreshRoleShow();

        // One sign marker per entry in RoleIdList; RefreshUI indexes signsList by the same
        // positions, so the two must stay the same length.
        signsList.Clear();
        for (int i = 0; i < RoleIdList.Count; i++)
        {
            var sb = new StringBuilder();
            sb.AppendFormat("SignItem{0}", i);
            signsList.Add(AddElement<UISignItem>(SignItem, sb.ToString()));
        }
        RefreshUI();

        // The first-open gift is requested at most once, because the flag is cleared right after
        // the request.
        if (DataCenter.Instance.PlayerData.isFirstOpenCharacterUI)
        {
            MonoSingleton<GiftManager>.Instance.GiftOpenOverCallBack = OnGiftFinished;
            MonoSingleton<GiftManager>.Instance.GetDailyOrCharaUIFirstOpenGift(EnumDataDef.GiftState.CharacterUIFirstOpenGfit);
            DataCenter.Instance.PlayerData.isFirstOpenCharacterUI = false;
        }

        // Paired with the removal in OnHide; a second subscription without a removal would run
        // OnBuyGoodsSuceess twice for one payment.
        SDKHandler.Instance.OnGoodPaySucess += OnBuyGoodsSuceess;
        CheckGuideStep();
    }

    void OnRoleDataChange(System.Object Parameter)
    {
        RefreshUI();
    }
    /// <summary>
    /// Rebuilds every widget for OnshowRoleID from the level tables. It runs on show, after each
    /// view change, and whenever role data is reported as changed.
    /// </summary>
    void RefreshUI()
    {
        var roleHandle = DataCenter.Instance.RoleDataHandle;
        var viewRoleLv = roleHandle.RoleLevelDic[OnshowRoleID];
        var viewMaxLv = ConfigDataT<RoleData>.dataMap[OnshowRoleID].maxGrde;
        // viewLvId keys the per-level attribute table. The next level's row is viewLvId + 1,
        // except at max level where it stays the same row. Then no up arrow appears and each
        // NextRate slider equals its NowRate slider.
        var viewLvId = roleHandle.BindIdWithLevel(OnshowRoleID);
        var nextLvId = viewLvId + 1;
        if (viewRoleLv + 1 > viewMaxLv)
            nextLvId = viewLvId;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < RoleIdList.Count; i++)
        {
            signsList[i].SetSign(RoleIdList[i] == OnshowRoleID);
        }
        sb.AppendFormat("{0}", ConfigDataT<RoleData>.dataMap[OnshowRoleID].name);
        CharaName.SetText(sb.ToString());

        sb.Length = 0;
        sb.AppendFormat("{0}/{1}", viewRoleLv, viewMaxLv);
        Level.SetText(sb.ToString());

        // roleHp is the number of filled hearts and maxcell is the number of heart slots for the
        // role.
        var roleHp = ConfigDataT<RoleAttrData>.dataMap[viewLvId].initialHp;
        var maxcell = ConfigDataT<RoleData>.dataMap[OnshowRoleID].maxHP;

        // The heart pool only grows. Surplus slots from a role with more hearts are hidden below
        // rather than removed.
        if (hpList.Count < maxcell)
        {
            for (int j = 0, jmax = maxcell - hpList.Count; j < jmax; j++)
            {
                sb.Length = 0;
                sb.AppendFormat("HpItem{0}", hpList.Count);
                hpList.Add(AddElement<UIImage>(HpItem, sb.ToString()));
            }
        }
        // Each item is moved to the front in turn, which reverses the sibling order. With maxcell
        // 5 and roleHp 3, items 2, 3 and 4 get the red heart and are laid out first, followed by
        // the two empty hearts.
        for (int j = 0; j < hpList.Count; j++)
        {
            hpList[j].SetSprit(j >= maxcell - roleHp ? RedHeart : AlphaHeart);
            hpList[j].gameObject.SetActive(j < maxcell);//数量设置
            hpList[j].transform.SetAsFirstSibling();
        }
        hpList[0].IsSample = true;
        HpAttr.SetText(roleHp.ToString());

        sb.Length = 0;
        // The up arrow appears only when the next level's attack is higher. The score and gold
        // blocks below follow the same pattern with a percent sign.
        var nowAtk = ConfigDataT<RoleAttrData>.dataMap[viewLvId].atk;
        sb.Append(nowAtk);
        if (ConfigDataT<RoleAttrData>.dataMap[nextLvId].atk > nowAtk)
        {
            sb.Append("↑");
        }
        AtkAttr.SetText(sb.ToString());
        AtkSlider.value = nowAtk * AtkMax;
        AtkNextSlider.value = ConfigDataT<RoleAttrData>.dataMap[nextLvId].atk * AtkMax;

        sb.Length = 0;
        var nowScoreRate = ConfigDataT<RoleAttrData>.dataMap[viewLvId].scoreAdd;
        sb.AppendFormat("{0}%", nowScoreRate);
        if (ConfigDataT<RoleAttrData>.dataMap[nextLvId].scoreAdd > nowScoreRate)
        {
            sb.Append("↑");
        }
        ScorIncAttr.SetText(sb.ToString());
        ScorIncSlider.value = nowScoreRate * ScorIncMax;
        ScorIncNextSlider.value = ConfigDataT<RoleAttrData>.dataMap[nextLvId].scoreAdd * ScorIncMax;

        sb.Length = 0;
        var nowGoldRate = ConfigDataT<RoleAttrData>.dataMap[viewLvId].goldAdd;
        sb.AppendFormat("{0}%", nowGoldRate);
        if (ConfigDataT<RoleAttrData>.dataMap[nextLvId].goldAdd > nowGoldRate)
        {
            sb.Append("↑");
        }
        GoldIncAttr.SetText(sb.ToString());
        GoldIncSlider.value = nowGoldRate * GoldIncMax;
        GoldIncNextSlider.value = ConfigDataT<RoleAttrData>.dataMap[nextLvId].goldAdd * GoldIncMax;

        // Skill items are pooled. While the pool is shorter than the skill list, one item is added
        // per pass; index j then reuses the pooled item, and items past the skill count are
        // hidden.
        var skillList = ConfigDataT<RoleData>.dataMap[OnshowRoleID].skillList;
        for (int j = 0; j < skillList.Count; j++)
        {
            UISkillItem skillItem;
            if (skillItemList.Count < skillList.Count)
            {
                sb.Length = 0;
                sb.AppendFormat("SkillItem{0}", j);
                skillItem = AddElement<UISkillItem>(SkillItem, sb.ToString());
                skillItem.IsSample = j == 0;
                skillItemList.Add(skillItem);
            }
            skillItem = skillItemList[j];
            skillItem.gameObject.SetActive(true);
            // Skill unlock checks use 1-based positions, so the first skill is checked as 1.
            skillItem.SetColor(roleHandle.CheckRoleSkillUnlock(OnshowRoleID, j + 1) ? Color.white : Color.cyan);
            skillItem.SetLock(!roleHandle.CheckRoleSkillUnlock(OnshowRoleID, j + 1));
            // SetSkill runs last because it may hide the item again when no icon sprite exists for
            // the skill id.
            skillItem.SetSkill(skillList[j]);
        }
        for (int j = skillList.Count; j < skillItemList.Count; j++)
        {
            skillItemList[j].gameObject.SetActive(false);
        }

        // Head icons are pooled the same way as skills, one per role in RoleIdList.
        for (int j = 0, jmax = RoleIdList.Count; j < jmax; j++)
        {
            UIHeadItem head;
            if (headList.Count < jmax)
            {
                sb.Length = 0;
                sb.AppendFormat("HeadItem{0}", RoleIdList[j]);
                head = AddElement<UIHeadItem>(HeadItem, sb.ToString());
                headList.Add(head);
            }
            head = headList[j];
            head.SetHead(RoleIdList[j]);
            head.onClickHead = OnClickHead;
            head.SetSize(RoleIdList[j] == OnshowRoleID);
            head.gameObject.SetActive(true);
            // ShowOnselectTag must follow SetHead, because SetHead turns the tag off on every
            // refresh.
            if (RoleIdList[j] == roleHandle.curRoleID)
            {
                headList[j].ShowOnselectTag();
            }
            if (RoleIdList[j] == OnshowRoleID)
            {
                headList[j].SetRoleFrameActive(true);
            }
            else
            {
                headList[j].SetRoleFrameActive(false);
            }
        }

        // Buy shows only for locked roles. On Board shows for unlocked roles that are not in use.
        // Grow Up and Grow Max show for unlocked roles below max level.
        var isUnlock = roleHandle.CheckRoleUnlock(OnshowRoleID);
        var GrowUpBtncostType = ConfigDataT<RoleAttrData>.dataMap[viewLvId].costID;
        var GrowUpBtncost = ConfigDataT<RoleAttrData>.dataMap[viewLvId].costValue;

        BuyBtn.gameObject.SetActive(!isUnlock);
        OnBoardBtn.gameObject.SetActive(OnshowRoleID != roleHandle.curRoleID && isUnlock);
        GrowUpBtn.gameObject.SetActive(!roleHandle.CheckIsLevelMax(OnshowRoleID, 0) && isUnlock);



        // A buy cost of 0 hides the cost icon and value and moves the button image to x 0.
        // Otherwise the image sits at x 48 beside the cost.
        var buyCost = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costValue;
        if (buyCost != 0)
        {
            BuyCostValue.SetText(buyCost.ToString());
            BuyCostValue.gameObject.SetActive(true);
            BuyCostType.gameObject.SetActive(true);
            BuyImageRect.anchoredPosition = new Vector2(48, -1);
        }
        else
        {
            BuyCostValue.gameObject.SetActive(false);
            BuyCostType.gameObject.SetActive(false);
            BuyImageRect.anchoredPosition = new Vector2(0, -1);
        }

        sb.Length = 0;
        // The grow cost icon is loaded by cost id from the common icon folder.
        sb.AppendFormat("Image/CommonIcon/{0}", GrowUpBtncostType);
        GrowUpCostType.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(sb.ToString()));
        GrowUpCostValue.SetText(GrowUpBtncost.ToString());

        GrowMaxBtn.gameObject.SetActive(!roleHandle.CheckIsLevelMax(OnshowRoleID, 0) && isUnlock);
        UsingTag.SetActive(OnshowRoleID == roleHandle.curRoleID && isUnlock);

        // The Finger hint shows only when the player holds at least the grow cost in gold or
        // diamonds. Other cost types leave it as it was.
        if (GrowUpBtncostType == (int)EnumDataDef.PropDataName.OwnGold)
        {
            GrowUpBtn.transform.FindChild("Finger").gameObject.SetActive(DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PropDataName.OwnGold] >= GrowUpBtncost);
        }
        else if (GrowUpBtncostType == (int)EnumDataDef.PropDataName.OwnDiamond)
        {
            GrowUpBtn.transform.FindChild("Finger").gameObject.SetActive(DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PropDataName.OwnDiamond] >= GrowUpBtncost);
        }
    }

    /// <summary>
    /// Replaces the displayed 3D model. It stops any playing voice line, clears the old idles and
    /// adds the model for the chosen id, then plays the show trigger and voice when the role itself
    /// is shown.
    /// </summary>
    void RefreshRoleShow()
    {
        GameCommand.StopBuyInforVoice();
        var idleID = isRoleOnShow ? OnshowRoleID : ConfigDataT<RoleData>.dataMap[OnshowRoleID].changerId;
        IdlesUnit.ClearIdles(-1.15f);
        changerAni = IdlesUnit.AddIdle(idleID, new Vector3(0, 0.62f, 0f));
        if (changerAni != null)
        {
            changerAni.SetTrigger("showT");
        }

        if (isRoleOnShow)
        {
            GameCommand.PlayBuyInfoVoice(OnshowRoleID);
        }
    }

    /// <summary>
    /// Paid purchase. When the role has a cost type, MinusProp must succeed before AllAdd grants
    /// the role and the reward popup opens.
    /// </summary>
    void OnClickBuyRole(GameObject go)
    {
        var player = DataCenter.Instance.PlayerData;
        costTypeID = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costType;
        var cost = ConfigDataT<RoleData>.dataMap[OnshowRoleID].costValue;
        // A cost type of 0 means the role is not bought with currency; instead the gift panel
        // opens with argument 45, but only while role 2101 is still locked.
        if (costTypeID != 0)
        {
            if (player.MinusProp(costTypeID, cost))
            {
                var role = DataCenter.Instance.RoleDataHandle;
                player.AllAdd(OnshowRoleID);
                DataCenter.Instance.RoleDataHandle = role;
                DataCenter.Instance.PlayerData = player;
                Dictionary<int, int> rewards = new Dictionary<int, int>();
                rewards.Add(OnshowRoleID, 1);
                GetPropContextInfo getpanelContext = new GetPropContextInfo(rewards, "Image/CommonIcon/", "TitleCongratulationsGet");
                this.ShowPanel<GetPropPanel>(getpanelContext);
            }
        }
        else
        {
            if (!DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(2101))
            {
                this.ShowPanel<SkillGiftPanel>(45);
            }
        }
    }

    /// <summary>
    /// Opens the gift panel with argument 54; OnBuyGoodsSuceess reacts to the same id 54.
    /// </summary>
    void OnClickGrowMax(GameObject go)
    {
        this.ShowPanel<SkillGiftPanel>(54);
    }

    /// <summary>
    /// Payment callback. It ignores every id except 54; for 54 it adds 20 levels to the viewed
    /// role, counts 20 role updates for tasks, and plays the level-up sound and effect.
    /// </summary>
    void OnBuyGoodsSuceess(int id)
    {
        if (id != 54) return;

        RoleDataHandle role = DataCenter.Instance.RoleDataHandle;
        PlayerData player = DataCenter.Instance.PlayerData;
        int curRoleId = role.BindIdWithLevel(OnshowRoleID);
        role.AddRoleLevel(OnshowRoleID, 20);
        DataCenter.Instance.RoleDataHandle = role;
        DataCenter.Instance.PlayerData = player;
        TaskLogic _taskLogic = new TaskLogic();
        _taskLogic.RoleUpdateCount(20);
        AudioManager.Instance.PlayAudio("UI_levelup", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
        MiscUIAnimation.EffectStaticPlay(EffectNode1, "Prefabs/Effects/40080", new Vector3(360, 360, 360));
    }

    /// <summary>
    /// Grows the viewed role by one level using the current level's cost row.
    /// </summary>
    void OnClickGrowUp(GameObject go)
    {
        RoleDataHandle role = DataCenter.Instance.RoleDataHandle;
        PlayerData player = DataCenter.Instance.PlayerData;
        int curRoleId = role.BindIdWithLevel(OnshowRoleID);
        int growUpbtncostType = ConfigDataT<RoleAttrData>.dataMap[curRoleId].costID;
        int growUpBtncost = ConfigDataT<RoleAttrData>.dataMap[curRoleId].costValue;
        // When the player is short of the cost and GetGameMode returns true, the gift panel opens
        // instead of an upgrade.
        if (DataCenter.Instance.PlayerData.PropDataInfo[growUpbtncostType] < growUpBtncost && DataCenter.Instance.PlayerData.GetGameMode())
        {
            this.ShowPanel<SkillGiftPanel>(54);
            return;
        }
        // The currency is deducted before the level is added, and a failed deduction stops
        // everything, including the sound and task count.
        if (!player.MinusProp(growUpbtncostType, growUpBtncost))
        {
            return;
        }
        AudioManager.Instance.PlayAudio("UI_levelup", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
        MiscUIAnimation.EffectStaticPlay(EffectNode1, "Prefabs/Effects/40080", new Vector3(360, 360, 360));
        new TaskLogic().RoleUpdateCount(1);
        role.AddRoleLevel(OnshowRoleID,1);
        // Writes the changed role and player objects back to DataCenter after the level change.
        DataCenter.Instance.RoleDataHandle = role;
        DataCenter.Instance.PlayerData = player;
    }

    /// <summary>
    /// Makes the viewed role the role in use; RefreshUI then hides On Board and shows the using
    /// tag.
    /// </summary>
    void OnClickOnBoard(GameObject go)
    {
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
        var role = DataCenter.Instance.RoleDataHandle;
        role.curRoleID = OnshowRoleID;
        DataCenter.Instance.RoleDataHandle = role;
    }

    /// <summary>
    /// Switching by head icon keeps isRoleOnShow as it was, unlike the arrow buttons, which set it
    /// to true.
    /// </summary>
    void OnClickHead(UIHeadItem head)
    {
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
        OnshowRoleID = head.charaId;
        RefreshRoleShow();
        RefreshUI();
        PlayChangeCharaAni();
    }

    /// <summary>
    /// Moves one place left in RoleIdList and wraps around. With ids [a, b, c] and a shown, i is 0,
    /// so c is shown next. An id missing from the list leaves the view unchanged.
    /// </summary>
    void OnClickLeft(GameObject go)
    {
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
        for (int i = 0, imax = RoleIdList.Count; i < imax; i++)
        {
            if (OnshowRoleID == RoleIdList[i])
            {
                OnshowRoleID = i > 0 ? RoleIdList[i - 1] : RoleIdList[imax - 1];
                break;
            }
        }
        isRoleOnShow = true;
        RefreshRoleShow();
        RefreshUI();
        PlayChangeCharaAni();
    }

    void OnClickRight(GameObject go)
    {
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
        for (int i = 0, imax = RoleIdList.Count; i < imax; i++)
        {
            if (OnshowRoleID == RoleIdList[i])
            {
                // Mirror of OnClickLeft: the last id wraps to the first one.
                OnshowRoleID = i < imax - 1 ? RoleIdList[i + 1] : RoleIdList[0];
                break;
            }
        }
        isRoleOnShow = true;
        RefreshRoleShow();
        RefreshUI();
        PlayChangeCharaAni();
    }

    /// <summary>
    /// Hides this panel and RushModPanel, then opens PetPanel.
    /// </summary>
    void OnClickSwitch(GameObject go)
    {
        Hide();
        this.HidePanel<RushModPanel>();
        this.ShowPanel<PetPanel>();
    }

    void PlayChangeCharaAni()
    {
        PlayTweener(BoardTween);
    }
    /// <summary>
    /// Clears all three pools so the next show builds new items. It restores the previous panel, or
    /// RushModPanel when there is none, and undoes the subscriptions made in OnShow.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        hpList.Clear();
        skillItemList.Clear();
        headList.Clear();
        GameCommand.StopBuyInforVoice();
        this.HidePanel<CommonPanel>();
        if (PrePanel != null)
            PrePanel.Show();
        else
            this.ShowPanel<RushModPanel>();
        IdlesUnit.ReleaseSourse();
        SDKHandler.Instance.OnGoodPaySucess -= OnBuyGoodsSuceess;
        SingletonNoMono<BindingWatcher>.Instance.UnWatch(BindingDataBase.ClassType.RoleDataHandle, OnRoleDataChange);
    }

    /// <summary>
    /// Leaving is allowed at max level, or when DropB_Function returns 0. Otherwise the panel stays
    /// open, the gift panel opens with 54, and the gift state is set to the max level-up gift.
    /// </summary>
    void OnClickBack(GameObject go)
    {
        RoleDataHandle role = DataCenter.Instance.RoleDataHandle;
        var viewRoleLv = role.RoleLevelDic[OnshowRoleID];
        var viewMaxLv = ConfigDataT<RoleData>.dataMap[OnshowRoleID].maxGrde;
        if (viewRoleLv >= viewMaxLv || SingletonNoMono<SystemCaller>.Instance.DropB_Function() == 0)
        {
            Hide();
            return;
        }

        this.ShowPanel<SkillGiftPanel>(54);
        MonoSingleton<GiftManager>.Instance.giftState = EnumDataDef.GiftState.MaxLevelUpGift;
    }

    /// <summary>
    /// Starts guide 12 on the grow button, or guide 13 on the back button once 12 is done. It does
    /// nothing once 13 is done or while the second guide group entry is 0.
    /// </summary>
    public void CheckGuideStep()
    {
        if (!DataCenter.Instance.PlayerData.FinishedGuides.Contains(13)
        && DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.Second] != 0)
        {
            if (DataCenter.Instance.PlayerData.FinishedGuides.Contains(12))
            {
                GuideManager.Instance.StartGuide(new GuidStep13CloseThirdPass(BackBtn));
            }
            else
            {
                GuideManager.Instance.StartGuide(new GuidStep12GrowCharacter(GrowUpBtn));
            }
        }
    }

    #region 点击人物拖动
    /*
	 * 拖动人物模型的UI响应方法，包括 按下，放开，拖动
	 */
    public void StartRoleRotate(GameObject go)
    {
        // Saves the yaw and mouse x at the press, then starts the polling coroutine by name so
        // StopRoleRotate can stop it by the same name.
        NowRoleAngle = IdlesUnit.IdleRoot.eulerAngles.y;
        inputpos = Input.mousePosition.x;
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
        StartCoroutine("RoleRotate");
    }
    /// <summary>
    /// Fires the show trigger on every child model, but only while the first child's base layer is
    /// in its stand state, so a running show is not restarted.
    /// </summary>
    void ShowRoleAnimation()
    {

        if (IdlesUnit.IdleRoot.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("stand"))
        {
            for (int i = 0; i < IdlesUnit.IdleRoot.childCount; ++i)
            {
                IdlesUnit.IdleRoot.GetChild(i).GetComponent<Animator>().SetTrigger("showT");
            }
        }

    }
    /// <summary>
    /// A release less than 1 pixel from the press counts as a tap and plays the show animation; a
    /// longer drag only rotates.
    /// </summary>
    public void StopRoleRotate()
    {
        if (Mathf.Abs(inputpos - Input.mousePosition.x) < 1)
        {
            ShowRoleAnimation();
        }
        StopCoroutine("RoleRotate");
    }

    /// <summary>
    /// Polls once per frame while the left mouse button is held. Dragging 100 pixels left sets the
    /// yaw to the start angle plus 20 degrees; releasing the button calls StopRoleRotate, which
    /// ends this loop.
    /// </summary>
    public IEnumerator RoleRotate()
    {
        while (true)
        {
            if (Input.GetMouseButton(0))
            {
                IdlesUnit.IdleRoot.eulerAngles = new Vector3(0, (inputpos - Input.mousePosition.x) * 0.20f + NowRoleAngle, 0);
            }
            else
            {
                StopRoleRotate();
            }
            yield return null;
        }
    }
    #endregion
    #region Inner
    /// <summary>
    /// Head icon for one role in the selector. It forwards clicks to onClickHead with itself, so
    /// the panel can read charaId.
    /// </summary>
    class UIHeadItem : UIButton
    {
        public delegate void HeadDelegate(UIHeadItem head);

        public UnityEngine.UI.LayoutElement layoutElement { get; set; }

        public HeadDelegate onClickHead;

        UITweenRotation lockTween;

        public int charaId;

        GameObject Lock, OnselectTag, Frame;

        protected override void OnCreate()
        {
            base.OnCreate();
            Lock = transform.Find("Lock").gameObject;
            lockTween = Lock.GetComponent<UITweenRotation>();
            OnselectTag = transform.Find("OnselectTag").gameObject;
            Frame = transform.Find("frame").gameObject;
            layoutElement = transform.GetComponent<UnityEngine.UI.LayoutElement>();
            OnBindEventClick(BindHeadClick);
        }

        public void BindHeadClick(GameObject go)
        {
            if (onClickHead != null)
            {
                onClickHead(this);
            }
        }

        /// <summary>
        /// Loads the head sprite for the role id, shows the lock for roles not unlocked and resets
        /// the selection tag; the panel shows that tag again if needed.
        /// </summary>
        public void SetHead(int id)
        {
            charaId = id;
            var sb = new StringBuilder();
            sb.AppendFormat("Image/Head/{0}", id);
            var img = GetElement<UIImage>("Image");
            img.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(sb.ToString()));
            var roleHandle = DataCenter.Instance.RoleDataHandle;
            Lock.SetActive(!roleHandle.CheckRoleUnlock(id));
            OnselectTag.SetActive(false);
        }

        public void ShowOnselectTag()
        {
            OnselectTag.SetActive(true);
        }

        public void SetRoleFrameActive(bool isActive)
        {
            Frame.SetActive(isActive);
        }

        /// <summary>
        /// The selected head grows to 150 by 144 and plays the lock tween; the others use 116 by
        /// 111. Nothing changes when there is no LayoutElement.
        /// </summary>
        public void SetSize(bool isSelected)
        {
            if (layoutElement == null)
                return;
            if (isSelected)
            {

                layoutElement.minWidth = 150;
                layoutElement.minHeight = 144;
                PlayTweener(lockTween);
            }
            else
            {
                layoutElement.minWidth = 116;
                layoutElement.minHeight = 111;
            }

        }
    }

    /// <summary>
    /// Skill icon that shows its description only while pressed and hides it on release, on pointer
    /// exit and on show.
    /// </summary>
    class UISkillItem : UIButton
    {

        public int skillId;
        UIImage Icon;
        GameObject Lock;
        UIImage DecBoard;
        UIText SkillDec;

        protected override void OnCreate()
        {
            base.OnCreate();
            Icon = this.GetElement<UIImage>("Icon");
            Lock = this.GetElement<UIImage>("Lock").gameObject;
            DecBoard = this.GetElement<UIImage>("SkillDec");
            SkillDec = this.GetElement<UIText>("SkillDec/Text");
            OnBindEventClick(OnClickSkill);
        }

        /// <summary>
        /// Stores the id for the description lookup and hides the whole item when no icon sprite
        /// exists for the id.
        /// </summary>
        public void SetSkill(int id)
        {
            skillId = id;
            var sb = new StringBuilder();
            sb.AppendFormat("Image/BattleSpacePanel/{0}", id);
            Sprite sp = ObjectLoader.GetSpriteBySpriteHolder(sb.ToString());
            if (sp == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                Icon.SetSprit(sp);
                gameObject.SetActive(true);
            }
        }

        protected override void OnShow()
        {
            base.OnShow();
            DecBoard.Hide();
        }

        protected override void OnButtonDown()
        {
            base.OnButtonDown();
            AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
            var sb = new StringBuilder();
            // The skill tip has its escape sequences decoded and is then used as a format string,
            // with the skill's lock level as {0}.
            sb.AppendFormat(System.Text.RegularExpressions.Regex.Unescape(ConfigDataT<RoleSkill>.dataMap[skillId].tips), ConfigDataT<RoleSkill>.dataMap[skillId].lockLevel);
            SkillDec.SetText(sb.ToString());
            DecBoard.Show();
        }

        protected override void OnButtonUp()
        {
            base.OnButtonUp();
            DecBoard.Hide();
        }

        protected override void OnExit()
        {
            base.OnExit();
            DecBoard.Hide();
        }

        public override void SetColor(Color color)
        {
        }

        public void SetLock(bool flag)
        {
            Lock.SetActive(flag);
        }

        void OnClickSkill(GameObject go)
        {

        }
    }


    /// <summary>
    /// Position marker for one role; SetSign shows its Sign child only for the role being viewed.
    /// </summary>
    class UISignItem : UIElement
    {
        GameObject Sign;

        protected override void OnCreate()
        {
            base.OnCreate();
            Sign = transform.Find("Sign").gameObject;
        }

        public void SetSign(bool flag)
        {
            Sign.SetActive(flag);
        }
    }
    #endregion
}
