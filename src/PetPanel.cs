/*
 * Drives the pet screen: OnCreate collects the sorted pet IDs and binds every button once, OnShow
 * builds the render unit and one sign item per pet, and RefreshUI then redraws the whole screen
 * for onShowPetID. The previous, next and head-list handlers only change onShowPetID and call
 * RefreshUI. The buy, feed and grow handlers change PetDataHandle or PlayerData and assign them
 * back to DataCenter, and OnPetDataChange, registered with BindingWatcher in OnShow, redraws the
 * screen on data changes. Attribute rows are looked up as pet ID plus level times ten. OnHide
 * clears the item lists, releases the render unit and removes the two subscriptions OnShow added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text;
using UGUI;
using System.Text.RegularExpressions;

/// <summary>
/// The lists of spawned items are cleared in OnHide, and the count checks in SetLevelProgress,
/// SetSkills and InitFoodList decide whether to clone new items or reuse the existing ones.
/// </summary>
public class PetPanel : UIBoxBase
{
    /// <summary>
    /// Pet being displayed, which can differ from the active pet (curPetId); the UsingTag and
    /// OnBoardBtn visibility depend on that difference.
    /// </summary>
    private int onShowPetID;
    /// <summary>
    /// Keys of PetStateDic in ascending order; index i lines up with head item i, sign item i and
    /// EggSilhouette[i].
    /// </summary>
    private List<int> Pets;
    private RenderIdleUnit IdlesUnit;
    private Animator petAni;
    private Coroutine petAniLoop;
    public Sprite[] EggSilhouette;
    private UIText NameTex;
    private UIText LevelTex;
    private Slider ExpNeed;
    private Text ExpValueText;
    private Transform EggHeadList;
    private GameObject UsingTag;
    private GameObject LvStar;
    private GameObject SkillItem;
    private GameObject SignItem;
    private Transform FoodList;
    private GameObject FoodItem;
    private Dictionary<int, PetFood> petFoods;
    private Slider NowStartPower;
    private Slider NextStartPower;
    private Slider NowUseupPower;
    private Slider NextUseupPower;
    private Text StartPowerValue;
    private Text UseupPowerValue;
    /// <summary>
    /// Starting values only; RefreshUI overwrites GrowCostType and GrowCostValue from the
    /// PetAttrData row whenever the grow buttons are shown, and OnClickGrowUp spends whatever they
    /// hold.
    /// </summary>
    private int GrowCostType = (int)EnumDataDef.PropDataName.OwnGold;
    private int GrowCostValue = 300;
    private UIButton GrowUpBtn;
    private UIButton GrowMaxBtn;
    private UIImage GrowUpCostType;
    private UIText GrowUpCostValue;
    private List<UIImage> starsList;
    private List<UIPetSkill> petSkillList;
    private List<PetFood> petFoodList;
    private List<UISignItem> signsList;
    private UIButton BuyPetBtn;
    private UIElement BuyPetCost;
    private UIImage BuyCostType;
    private UIText BuyCostValue;
    private RectTransform BuyImageRect;
    private UIButton OnBoardBtn;
    private UIButton BackBtn;
    private UITweenPosition BoardTween;
    private RawImage PetRawImage;
    private Image Silhouette;
    private UIButton IncreasingBtn;
    private Transform EffectNode1;
    private Transform EffectNode2;
    private Transform EffectNode3;
    private UIButton EggShow;
    /// <summary>
    /// inputpos and NowRoleAngle are captured at press time, so the drag rotation is relative to
    /// where the press began and not cumulative per frame.
    /// </summary>
    float inputpos;
    float NowRoleAngle;
    private UIButton SwitchBtn;

    #region  draging egg

    /// <summary>
    /// Bound to the press event on PetShow; records the model's current yaw and the mouse x, then
    /// starts the drag loop.
    /// </summary>
    public void StartEggRotate(GameObject go)
    {
        NowRoleAngle = IdlesUnit.IdleRoot.eulerAngles.y;
        inputpos = Input.mousePosition.x;
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        // Started by name because StopRoleRotate stops it by the same string; a coroutine started
        // from an IEnumerator cannot be stopped by name.
        StartCoroutine("RoleRotate");
    }

    public void StopRoleRotate()
    {
        StopCoroutine("RoleRotate");
    }

    public IEnumerator RoleRotate()
    {
        while (true)
        {
            if (Input.GetMouseButton(0))
            {
                // Each pixel of drag turns 0.2 degrees, and dragging left increases yaw. Example:
                // a press at x 500 with yaw 10, moved to x 400, gives (500 - 400) * 0.2 + 10 = 30
                // degrees.
                IdlesUnit.IdleRoot.eulerAngles = new Vector3(0, (inputpos - Input.mousePosition.x) * 0.2f + NowRoleAngle, 0);
            }
            else
            {
                // Releasing the button ends the drag loop, so the model keeps the last angle until
                // the next press.
                StopRoleRotate();
            }
            yield return null;
        }
    }

    #endregion

    #region  开始，帮定数据

    /// <summary>
    /// Runs once per panel, so the buttons are bound here rather than in OnShow, where they would
    /// be bound again on every show.
    /// </summary>
    protected override void OnCreate()
    {
        petFoods = new Dictionary<int, PetFood>();

        Pets = new List<int>();
        foreach (var item in DataCenter.Instance.PetDataHandle.PetStateDic)
        {
            Pets.Add(item.Key);
        }

        // Sorting gives a stable order for previous/next cycling and for mapping head items and
        // silhouettes by index.
        Pets.Sort();

        int curPetID = DataCenter.Instance.PetDataHandle.curPetId;
        // With no active pet (ID 0) the lowest pet ID is shown; Pets[0] throws if PetStateDic is
        // empty.
        onShowPetID = curPetID == 0 ? Pets[0] : curPetID;

        starsList = new List<UIImage>();
        petSkillList = new List<UIPetSkill>();
        petFoodList = new List<PetFood>();
        signsList = new List<UISignItem>();

        NameTex = GetElement<UIText>("InforBoard/Name");
        LevelTex = GetElement<UIText>("InforBoard/Level");
        Transform InforBoard = transform.Find("InforBoard");

        NowStartPower = transform.Find("InforBoard/StartPowerAttr/Rate/NowRate").GetComponent<Slider>();
        NextStartPower = transform.Find("InforBoard/StartPowerAttr/Rate/NextRate").GetComponent<Slider>();
        NowUseupPower = transform.Find("InforBoard/UseupPowerAttr/Rate/NowRate").GetComponent<Slider>();
        NextUseupPower = transform.Find("InforBoard/UseupPowerAttr/Rate/NextRate").GetComponent<Slider>();
        StartPowerValue = transform.Find("InforBoard/StartPowerAttr/Value").GetComponent<Text>();
        UseupPowerValue = transform.Find("InforBoard/UseupPowerAttr/Value").GetComponent<Text>();

        BoardTween = InforBoard.GetComponent<UITweenPosition>();
        ExpNeed = InforBoard.Find("ExpNeed").GetComponent<Slider>();
        ExpValueText = InforBoard.Find("ExpNeed/ValueText").GetComponent<Text>();

        UsingTag = transform.Find("UsingTag").gameObject;

        FoodList = transform.Find("FoodList");
        // These children are the templates that AddElement clones for skills, stars, foods and
        // signs.
        SkillItem = InforBoard.Find("SkillsCont/SkillItem0").gameObject;
        LvStar = InforBoard.Find("StarCont/LvStar0").gameObject;
        FoodItem = transform.Find("FoodList/FoodItem0").gameObject;
        SignItem = transform.Find("RedSignList/SignItem0").gameObject;

        BackBtn = GetElement<UIButton>("BackBtn");
        BackBtn.OnBindEventClick((go) => OnClickBack(go));
        GetElement<UIButton>("PreBtn").OnBindEventClick((go) => OnClickPrePet(go));
        GetElement<UIButton>("NextBtn").OnBindEventClick((go) => OnClickNextPet(go));
        BuyPetBtn = GetElement<UIButton>("RightButtonPad/BuyPetBtn");
        BuyPetCost = BuyPetBtn.GetElement<UIElement>("Cost");
        BuyCostType = BuyPetBtn.GetElement<UIImage>("Cost/Type");
        BuyCostValue = BuyPetBtn.GetElement<UIText>("Cost/Value");
        BuyImageRect = BuyPetBtn.transform.FindChild("Image").GetComponent<RectTransform>();
        BuyPetBtn.OnBindEventClick((go) => OnClickBuy(go));
        OnBoardBtn = GetElement<UIButton>("RightButtonPad/OnBoardBtn");
        OnBoardBtn.OnBindEventClick((go) => OnClickOnBoard(go));
        GrowUpBtn = GetElement<UIButton>("RightButtonPad/GrowUpBtn");
        GrowUpCostType = GrowUpBtn.GetElement<UIImage>("CostType");
        GrowUpCostValue = GrowUpBtn.GetElement<UIText>("CostValue");
        GrowUpBtn.OnBindEventClick((go) => OnClickGrowUp(go));
        GrowMaxBtn = GetElement<UIButton>("RightButtonPad/GrowMaxBtn");
        GrowMaxBtn.OnBindEventClick((go) => OnClickGrowMax(go));

        PetRawImage = transform.Find("PetRawImage").GetComponent<RawImage>();
        EffectNode1 = transform.Find("BG/EffectNode1");
        EffectNode2 = transform.Find("BG/EffectNode2");

        EggShow = GetElement<UIButton>("PetShow");
        EggShow.OnBindEventDown((go) => StartEggRotate(go));

        Silhouette = transform.FindChild("Egg_Silhouette").GetComponent<Image>();

        SwitchBtn = GetElement<UIButton>("SwitchBtn");
        SwitchBtn.OnBindEventClick((go) => OnClickSwitch(go));

        EggHeadList = transform.FindChild("HeadList");
        // Head items 0 to 4 map to Pets[0] to Pets[4] in OnClickHeadList, and RefreshUI reads
        // HeadList children by Pets index, so the hierarchy needs one head child per pet.
        for (int i = 0; i < 5; i++)
        {
            GetElement<UIButton>("HeadList/HeadItem" + i).OnBindEventClick((go) => OnClickHeadList(go));
        }

    }

    /// <summary>
    /// Registered for PetDataHandle changes in OnShow and removed in OnHide; it redraws the whole
    /// screen.
    /// </summary>
    private void OnPetDataChange(object data)
    {
        RefreshUI();
    }

    /// <summary>
    /// 面板显示时的初始化UI刷新
    /// </summary>
    protected override void OnShow()
    {
        // base.OnShow runs before anything else so the base panel setup finishes before the
        // refresh below.
        base.OnShow();
        AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        this.ShowPanel<CommonPanel>();

        // A non-zero curPetId pulls the view back to the active pet on every show; with zero, the
        // last pet viewed stays selected.
        if (DataCenter.Instance.PetDataHandle.curPetId != 0) 
        {
            onShowPetID = DataCenter.Instance.PetDataHandle.curPetId;
        }

        // A new render unit is made on every show, and OnHide releases it, so each show must be
        // matched by a hide.
        IdlesUnit = new RenderIdleUnit(PetRawImage);
        IdlesUnit.pRenderTexObj.pCameraOrthographicSize = 0.8f;

        // One sign item per pet, in the same order as Pets; RefreshUI indexes signsList by Pets
        // position, so this loop must finish before the first refresh.
        signsList.Clear();
        for (int i = 0; i < Pets.Count; i++)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SignItem" + i);
            UISignItem sign = AddElement<UISignItem>(SignItem, sb.ToString());
            signsList.Add(sign);
        }

        RefreshUI();
        // The watcher is registered after the first refresh, so that refresh is done directly
        // rather than through OnPetDataChange.
        SingletonNoMono<BindingWatcher>.Instance.Watch(BindingDataBase.ClassType.PetDataHandle, OnPetDataChange);

        //打开宠物界面开启礼包
        if (DataCenter.Instance.PlayerData.IsFirstOpenPetUI)
        {
            // The finish callback is assigned before the gift starts so the gift flow can reach
            // it, and the flag is cleared so this runs only on the first open.
            MonoSingleton<GiftManager>.Instance.GiftOpenOverCallBack = OnGiftFinished;
            MonoSingleton<GiftManager>.Instance.PetUIFirstOpenGift();
            DataCenter.Instance.PlayerData.IsFirstOpenPetUI = false;
        }
        // Subscribed on every show and removed in OnHide; skipping OnHide would leave a second
        // handler attached on the next show.
        SDKHandler.Instance.OnGoodPaySucess += OnBuyGoodsSuceess;
        // CheckGuideStep calls RefreshUI again before it picks a tutorial step.
        CheckGuideStep();
    }

    #endregion

    #region  刷新UI

    /// <summary>
    /// Redraws everything for onShowPetID in this order: model and animation loop, signs, buy
    /// button, using tag, name and experience, grow buttons, ability bars, skills, foods, and head
    /// list.
    /// </summary>
    private void RefreshUI()
    {
        var petData = DataCenter.Instance.PetDataHandle;

        //金蛋动画
        IdlesUnit.ClearIdles(-1.15f);
        petAni  = IdlesUnit.AddIdle(onShowPetID, new Vector3(0f, 0.8f, 0f));

        // The previous loop is stopped first, so only one replay loop exists per shown pet;
        // without this, each refresh would add another loop firing triggers.
        if (petAniLoop != null)
        {
            StopCoroutine(petAniLoop);
            petAniLoop = null;
        }
        if (petAni != null) 
        {
            petAni.SetTrigger("ShowTrigger");
            petAniLoop = StartCoroutine(LoopPetAni());
        }
        

        //红点
        for (int i = 0; i < Pets.Count; i++)
        {
            // Only the displayed pet's sign is on.
            signsList[i].SetSign(Pets[i] == onShowPetID);
        }

        //金蛋状态
        bool isUnlocked = petData.CheckPetUnlock(onShowPetID);
        // The buy button is shown only for locked pets.
        BuyPetBtn.gameObject.SetActive(!isUnlocked);

        StringBuilder sb = new StringBuilder(32);
        int buyType = ConfigDataT<PetData>.dataMap[onShowPetID].costType;
        int buyValue = ConfigDataT<PetData>.dataMap[onShowPetID].costValue;
        // The layout is reset on every refresh because the cost-type 10045 branch moves the image
        // and hides the cost; without the reset, those changes would carry over to the next pet.
        BuyImageRect.anchoredPosition = new Vector2(50, -5);
        BuyCostType.gameObject.SetActive(true);
        BuyCostValue.gameObject.SetActive(true);
        if (ConfigDataT<PetData>.dataMap[onShowPetID].unlock)
        {
            // Any cost type other than 10045 shows an icon loaded from Image/CommonIcon/{type}
            // together with the amount; type 10045 centers the image with no cost shown, and
            // OnClickBuy routes that type to a gift UI.
            if (buyType != 10045)
            {
                BuyPetCost.Show();
                sb.AppendFormat("Image/CommonIcon/{0}", buyType);
                BuyCostType.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(sb.ToString()));
                BuyCostValue.SetText(buyValue.ToString());
            }
            else if (buyType == 10045)
            {
                BuyImageRect.anchoredPosition = new Vector2(0, 0);
                BuyCostType.gameObject.SetActive(false);
                BuyCostValue.gameObject.SetActive(false);
            }
            else
            {
                BuyPetCost.Hide();
            }
        }

        //使用标记
        UsingTag.SetActive(isUnlocked && onShowPetID == DataCenter.Instance.PetDataHandle.curPetId);
        OnBoardBtn.gameObject.SetActive(isUnlocked && onShowPetID != DataCenter.Instance.PetDataHandle.curPetId);

        //等级标志
        StringBuilder textSb = new StringBuilder(64);
        textSb.AppendFormat("{0}", ConfigDataT<PetData>.dataMap[onShowPetID].name);
        NameTex.SetText(textSb.ToString());
        SetLevelProgress();

        //培养
        var lv = petData.CheckOutPetLv(onShowPetID);
        //满级后和未解锁时不显示培养
        if (lv == 4 || !isUnlocked)
        {
            GrowUpBtn.gameObject.SetActive(false);
            GrowMaxBtn.gameObject.SetActive(false);
        }
        else
        {
            //培养消耗
            int id = onShowPetID + lv * 10;
            GrowCostType = ConfigDataT<PetAttrData>.dataMap[id].costID;
            GrowCostValue = ConfigDataT<PetAttrData>.dataMap[id].costValue;
            GrowUpCostType.SetSprit(ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/" + GrowCostType));
            GrowUpCostValue.SetText(GrowCostValue.ToString());

            GrowUpBtn.gameObject.SetActive(true);
            GrowMaxBtn.gameObject.SetActive(true);
            // The guide finger shows when the player holds at least GrowCostValue of OwnGold.
            GrowUpBtn.transform.FindChild("Finger").gameObject.SetActive(DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PropDataName.OwnGold] >= GrowCostValue);
        }
        //能力系数
        SetEggPower(onShowPetID, lv);

        //技能列表
        SetSkills();

        //食物列表
        InitFoodList();

        // For each head item, child 0 marks the displayed pet (and its silhouette is used), child
        // 1 is tinted white when unlocked and grey when locked, child 2 is shown only while
        // locked, and child 3 marks the active pet.
        for (int i = 0; i < Pets.Count; i++)
        {
            Transform headItem = EggHeadList.GetChild(i);
            if (onShowPetID == Pets[i])
            {
                headItem.GetChild(0).gameObject.SetActive(true);
                Silhouette.sprite = EggSilhouette[i];
            }
            else
            {
                headItem.GetChild(0).gameObject.SetActive(false);
            }

            if (petData.CheckPetUnlock(Pets[i]))
            {
                headItem.GetChild(1).GetComponent<Image>().color = Color.white;
                headItem.GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                headItem.GetChild(1).GetComponent<Image>().color = Color.grey;
                headItem.GetChild(2).gameObject.SetActive(true);
            }

            if (DataCenter.Instance.PetDataHandle.curPetId == Pets[i])
            {
                headItem.GetChild(3).gameObject.SetActive(true);
            }
            else
            {
                headItem.GetChild(3).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// RefreshUI fires the first trigger; this loop waits 3 seconds and then 13 more before each
    /// replay, so replays come at 16, 29, 42 … seconds after the refresh.
    /// </summary>
    IEnumerator LoopPetAni()
    {
        yield return new WaitForSeconds(3f);
        while (true)
        {
            yield return new WaitForSeconds(13f);
            if (petAni != null) 
            {
                petAni.SetTrigger("ShowTrigger");
            }
        }
    }

    /// <summary>
    /// The exp list holds cumulative thresholds and exp is total experience, so there are
    /// levels.Count + 1 stars. Example: thresholds [10, 30, 60], lv 2, exp 18 gives preLv 10,
    /// totalExp 20, expNow 8, the text "8/20级" and a slider at 0.4; lv 4 shows full level. lv must
    /// be at least 1, or levels[lv - 1] goes out of range.
    /// </summary>
    void SetLevelProgress()
    {
        List<int> levels = ConfigDataT<PetData>.dataMap[onShowPetID].exp;

        int counts = levels.Count + 1;

        StringBuilder sb = new StringBuilder(16);

        var lv = DataCenter.Instance.PetDataHandle.CheckOutPetLv(onShowPetID);
        int exp = DataCenter.Instance.PetDataHandle.PetExpDic[onShowPetID];

        int totalExp = 0;
        int expNow = 0;

        // Stars are cloned only when the list is empty (first refresh after a show); later
        // refreshes only recolor them.
        if (starsList.Count == 0)
        {
            for (int i = 0; i < counts; i++)
            {
                sb.Length = 0;
                sb.AppendFormat("LvStar" + i);
                UIImage star = AddElement<UIImage>(LvStar, sb.ToString());
                star.IsSample = i == 0;
                // Stars below lv are white and the rest cyan; at lv 2, stars 0 and 1 are white.
                star.SetColor(i < lv ? Color.white : Color.cyan);
                starsList.Add(star);
            }
        }
        else
        {
            for (int i = 0; i < starsList.Count; i++)
            {
                starsList[i].SetColor(i < lv ? Color.white : Color.cyan);
            }
        }

        sb.Length = 0;
        if (lv < counts)
        {
            int preLv = lv > 1 ? levels[lv - 2] : 0;
            totalExp = levels[lv - 1] - preLv;
            expNow = exp - preLv;

            sb.AppendFormat("{0}/{1}级", expNow, totalExp);

            ExpNeed.value = (float)expNow / (float)totalExp;
        }
        else
        {
            sb.Append("满级");
            ExpNeed.value = 1f;
        }
        ExpValueText.text = sb.ToString();
    }

    /// <summary>
    /// 刷新技能列表
    /// </summary>
    private void SetSkills()
    {
        // Skills are read in the dictionary's order; i lines up petSkillList, skillLockGrade and
        // the one-based slot passed to CheckPetSkillUnlock.
        var skillDic = ConfigDataT<PetData>.dataMap[onShowPetID].skill;
        StringBuilder sb = new StringBuilder(32);
        int i = 0;
        foreach (var item in skillDic)
        {
            // New items are cloned only while the list is shorter than this pet's skill count;
            // existing items are reused by position.
            if (petSkillList.Count < skillDic.Count)
            {
                sb.Length = 0;
                sb.AppendFormat("SkillItem" + item.Key);
                UIPetSkill skillItem = AddElement<UIPetSkill>(SkillItem, sb.ToString());
                petSkillList.Add(skillItem);
            }
            bool lockState = DataCenter.Instance.PetDataHandle.CheckPetSkillUnlock(onShowPetID, i+1);
            int countSkillLock = ConfigDataT<PetData>.dataMap[onShowPetID].skillLockGrade[i];

            petSkillList[i].gameObject.SetActive(true);
            petSkillList[i].SetSkill(item.Key, lockState, countSkillLock);

            // Unescape turns escape sequences stored in the config text into real characters; the
            // tips text then takes the unlock grade as {0} and the skill value as {1}.
            string tipsFormat = System.Text.RegularExpressions.Regex.Unescape(ConfigDataT<PetSkillData>.dataMap[item.Key].tips);
            StringBuilder tipsSb = new StringBuilder(32);
            tipsSb.AppendFormat(tipsFormat, countSkillLock, item.Value);
            petSkillList[i].SetDscTex(tipsSb.ToString());

            i++;
        }
        // Items left over from a pet with more skills are hidden.
        for (; i < petSkillList.Count; i++)
        {
            petSkillList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新能力系数
    /// </summary>
    private void SetEggPower(int EggID, int EggLevel)
    {
        int attrId = EggID + EggLevel * 10;
        bool isMaxLevel = EggLevel == 4;

        float nowStart = ConfigDataT<PetAttrData>.dataMap[attrId].startpower;
        float nextStart = isMaxLevel ? nowStart : ConfigDataT<PetAttrData>.dataMap[attrId + 10].startpower;
        StartPowerValue.text = (nowStart * 100f).ToString() + (isMaxLevel ? "%" : "%↑");
        NowStartPower.value = nowStart;
        NextStartPower.value = nextStart;

        float nowUseup = ConfigDataT<PetAttrData>.dataMap[attrId].useuppower;
        float nextUseup = isMaxLevel ? nowUseup : ConfigDataT<PetAttrData>.dataMap[attrId + 10].useuppower;
        UseupPowerValue.text = (nowUseup * 100f).ToString() + (isMaxLevel ? "%" : "%↑");
        // Use-up values are doubled on their sliders, unlike start power, so a use-up of 0.25 sets
        // the bar to 0.5.
        NowUseupPower.value = nowUseup * 2f;
        NextUseupPower.value = nextUseup * 2f;
    }

    /// <summary>
    /// On the first refresh after a show, one PetFood is cloned per entry in PetFoodDic, named
    /// FoodItem{id}, and wired to OnClickFood so it reports its own ID; later calls only refresh
    /// each item's display.
    /// </summary>
    private void InitFoodList()
    {
        var foodDic = DataCenter.Instance.PetDataHandle.PetFoodDic;

        StringBuilder sb = new StringBuilder();

        if (petFoodList.Count == 0)
        {
            foreach (var food in foodDic)
            {
                sb.Length = 0;
                sb.AppendFormat("FoodItem{0}", food.Key);
                PetFood foodItem = AddElement<PetFood>(FoodItem, sb.ToString());
                foodItem.foodID = food.Key;
                petFoodList.Add(foodItem);
                foodItem.SetUI();
                foodItem.gameObject.SetActive(true);

                //食物口哨个数，作为培养按钮
                if (food.Key == 54004)
                {
                    IncreasingBtn = foodItem.FoodBtn;
                }

                foodItem.onClickFood = OnClickFood;
            }
        }
        else
        {
            for (int i = 0; i < petFoodList.Count; i++)
            {
                petFoodList[i].SetUI();
            }
        }


    }

    /// <summary>
    /// Refreshes only foods that have an entry in petFoods and skips the rest.
    /// </summary>
    private void RefreshFood()
    {
        var foodDic = DataCenter.Instance.PetDataHandle.PetFoodDic;

        foreach (var food in foodDic)
        {
            if (petFoods.ContainsKey(food.Key))
            {
                petFoods[food.Key].RefreshUI();
            }
        }
    }

    #endregion

    #region 点击事件

    private void OnClickOnBoard(GameObject go)
    {
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);

        // The handle is assigned back through the DataCenter property after it is changed, as
        // every handler here does.
        PetDataHandle petData = DataCenter.Instance.PetDataHandle;
        petData.curPetId = onShowPetID;
        DataCenter.Instance.PetDataHandle = petData;
    }

    /// <summary>
    /// A feed first uses an owned food item, which can add whole levels (upOneGrade) and then
    /// experience. If none is owned, it pays costValue of costKinds for experience only and counts
    /// one feeding task. If neither works, nothing happens. A pet at max level returns before
    /// anything is spent.
    /// </summary>
    private void OnClickFood(int foodID)
    {
        PlayerData playerData = DataCenter.Instance.PlayerData;
        var petData = DataCenter.Instance.PetDataHandle;

        int costKinds = ConfigDataT<PetFoodData>.dataMap[foodID].costID;
        int costValue = ConfigDataT<PetFoodData>.dataMap[foodID].costValue;

        if (petData.CheckIsLevelMax(onShowPetID))
        {
            return;
        }

        //减少背包内的物品数量并为宠物增加经验
        if (petData.MinusPetFood(foodID, 1))
        {
            //升级
            int upValue = ConfigDataT<PetFoodData>.dataMap[foodID].upOneGrade;
            // An upOneGrade of zero means the food grants experience only.
            if (upValue != 0)
            {
                petData.AddPetLevel(onShowPetID, upValue);
            }

            petData.AddPetExp(onShowPetID, ConfigDataT<PetFoodData>.dataMap[foodID].expAdd);

            DataCenter.Instance.PetDataHandle = petData;

            MiscUIAnimation.EffectStaticPlay(EffectNode1, "Prefabs/Effects/40083", new Vector3(360, 360, 360));
        }
        else if (playerData.MinusProp(costKinds, costValue))
        {
            petData.AddPetExp(onShowPetID, ConfigDataT<PetFoodData>.dataMap[foodID].expAdd);

            DataCenter.Instance.PetDataHandle = petData;
            DataCenter.Instance.PlayerData = playerData;
            MiscUIAnimation.EffectStaticPlay(EffectNode1, "Prefabs/Effects/40083", new Vector3(360, 360, 360));

            new TaskLogic().PetFeedingCount(1);
        }
        else
        {
            return;
        }
        // The eat animation and sound play only after a successful feed, because every failure
        // returns above.
        if (petAni != null) 
        {
            petAni.SetTrigger("EatTrigger");
        }

        AudioManager.Instance.PlayAudio("UI_peteat", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
    }

    /// <summary>
    /// 跳转到礼包界面(加速升级)
    /// </summary>
    /// <param name="go"></param>
    private void OnClickGrowMax(GameObject go)
    {
        // Opens gift 54; OnBuyGoodsSuceess reacts to a completed purchase with that ID.
        this.ShowPanel<SkillGiftPanel>(54);
    }

    /// <summary>
    /// Ignores every pay ID except 54; it grants 20 experience and counts 20 feedings to the
    /// displayed pet, not necessarily the active one, unless that pet is at max level.
    /// </summary>
    private void OnBuyGoodsSuceess(int id)
    {
        if (id != 54)
            return;
        PetDataHandle petData = DataCenter.Instance.PetDataHandle;
        PlayerData playData = DataCenter.Instance.PlayerData;

        if(petData.CheckIsLevelMax(onShowPetID))
        {
            return;
        }
        TaskLogic taskLogic = new TaskLogic();
        taskLogic.PetFeedingCount(20);
        petData.AddPetExp(onShowPetID, 20);
        DataCenter.Instance.PetDataHandle = petData;
        AudioManager.Instance.PlayAudio("UI_levelup", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        MiscUIAnimation.EffectStaticPlay(EffectNode1, "Prefabs/Effects/40080", new Vector3(360, 360, 360));
    }

    /// <summary>
    /// 普通培养方法
    /// </summary>
    /// <param name="go"></param>
    private void OnClickGrowUp(GameObject go)
    {
        // Growing uses GrowCostType and GrowCostValue as last set by RefreshUI. When the player is
        // short and GetGameMode is true, gift 54 opens instead; otherwise the spend is attempted
        // and the method returns if it fails. A successful spend adds 1 experience and one feeding
        // count.
        PetDataHandle petData = DataCenter.Instance.PetDataHandle;
        PlayerData playerData = DataCenter.Instance.PlayerData;

        if (petData.CheckIsLevelMax(onShowPetID))
        {
            return;
        }

        if (DataCenter.Instance.PlayerData.PropDataInfo[GrowCostType] < GrowCostValue
            && DataCenter.Instance.PlayerData.GetGameMode())
        {
            this.ShowPanel<SkillGiftPanel>(54);
            return;
        }
        else if (playerData.MinusProp(GrowCostType, GrowCostValue))
        {
            DataCenter.Instance.PlayerData = playerData;
        }
        else
        {
            return;
        }
        new TaskLogic().PetFeedingCount(1);

        petData.AddPetExp(onShowPetID, 1);

        DataCenter.Instance.PetDataHandle = petData;
        AudioManager.Instance.PlayAudio("UI_levelup", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        MiscUIAnimation.EffectStaticPlay(EffectNode1, "Prefabs/Effects/40080", new Vector3(360, 360, 360));
    }

    private void OnClickPrePet(GameObject go)
    {
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        for (int i = 0, iMax = Pets.Count; i < iMax; i++)
        {
            if (onShowPetID == Pets[i])
            {
                // Wraps around: from the first pet it goes to the last. If onShowPetID is not in
                // Pets it stays unchanged.
                onShowPetID = i == 0 ? Pets[iMax - 1] : Pets[i - 1];
                break;
            }
        }
        RefreshUI();
        PlayTweener(BoardTween);
    }

    private void OnClickNextPet(GameObject go)
    {
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        for (int i = 0, iMax = Pets.Count; i < iMax; i++)
        {
            if (onShowPetID == Pets[i])
            {
                // Wraps around: from the last pet it goes to the first.
                onShowPetID = i == iMax - 1 ? Pets[0] : Pets[i + 1];
                break;
            }
        }
        RefreshUI();
        PlayTweener(BoardTween);
    }

    private void OnClickBuy(GameObject go)
    {
        // Pet 50002 is never bought directly: while it is locked, gift 43 opens, and the method
        // always returns here.
        if (onShowPetID == 50002)
        {
            if (!DataCenter.Instance.PetDataHandle.CheckPetUnlock(50002))
            {
                this.ShowPanel<SkillGiftPanel>(43);
            }
            return;
        }

        PetDataHandle petData = DataCenter.Instance.PetDataHandle;
        PlayerData playerData = DataCenter.Instance.PlayerData;

        int costKinds = ConfigDataT<PetData>.dataMap[onShowPetID].costType;
        int costValue = ConfigDataT<PetData>.dataMap[onShowPetID].costValue;

        // Cost type 10045 opens the single-pet gift UI; any other type spends the prop and unlocks
        // the pet only if MinusProp succeeds, and does nothing otherwise.
        if (costKinds != 10045)
        {
            if (playerData.MinusProp(costKinds, costValue))
            {
                // UnlockPet makes the new pet active and writes PetDataHandle back before
                // PlayerData is written.
                UnlockPet();
                DataCenter.Instance.PlayerData = playerData;
            }
        }
        else
        {
            MonoSingleton<GiftManager>.Instance.OpenSignlePetGiftUI(onShowPetID);
        }
    }

    /// <summary>
    /// Unlocks the displayed pet and makes it active, then shows GetPropPanel for a one-entry
    /// reward of that pet ID with icons from Image/CommonIcon/.
    /// </summary>
    private void UnlockPet()
    {
        PetDataHandle petData = DataCenter.Instance.PetDataHandle;
        petData.UnlockPet(onShowPetID);
        petData.curPetId = onShowPetID;

        DataCenter.Instance.PetDataHandle = petData;

        Dictionary<int, int> rewards = new Dictionary<int, int>();
        rewards.Add(onShowPetID, 1);
        this.ShowPanel<GetPropPanel>(new GetPropContextInfo(rewards, "Image/CommonIcon/", "TitleCongratulationsGet"));
    }

    public void CheckGuideStep()
    {
        RefreshUI();
        PlayerData player = DataCenter.Instance.PlayerData;
        // Runs only while GuideGroup[FirstStart] is non-zero and GuideGroup[Second] is zero; the
        // RefreshUI above still runs either way.
        if (player.GuideGroup[(int)GuideGroup.FirstStart] == 0 ||player.GuideGroup[(int)GuideGroup.Second] != 0) return;

        // After guide 18, the steps go 24 (grow button), then 19 (board button), then 20 (back
        // button), picked by which of those are already finished.
        if(player.FinishedGuides.Contains(18))
        {
            if (player.FinishedGuides.Contains((int)EnumDataDef.FinishedGuides.First_19))
            {
                GuideManager.Instance.StartGuide(new GuidStep20ClosePet(BackBtn));
            }
            else if (player.FinishedGuides.Contains(24))
            {
                GuideManager.Instance.StartGuide(new GuidStep19GrowPet(OnBoardBtn));
            }
            else
            {
                GuideManager.Instance.StartGuide(new GuidStep24GrowPet(GrowUpBtn));
            }
        }
    }

    private void OnClickBack(GameObject go)
    {
        Hide();
    }

    private void OnClickSwitch(GameObject go)
    {
        Hide();
        this.HidePanel<RushModPanel>();
        this.ShowPanel<CharacterPanel>();
    }

    private void OnClickHeadList(GameObject go)
    {
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound, 1f);
        // Maps the head item's name to its Pets index; names other than HeadItem0 to HeadItem4 are
        // ignored.
        switch (go.name)
        {
            case "HeadItem0":
                onShowPetID = Pets[0];
                RefreshUI();
                PlayTweener(BoardTween);
                break;
            case "HeadItem1":
                onShowPetID = Pets[1];
                RefreshUI();
                PlayTweener(BoardTween);
                break;
            case "HeadItem2":
                onShowPetID = Pets[2];
                RefreshUI();
                PlayTweener(BoardTween);
                break;
            case "HeadItem3":
                onShowPetID = Pets[3];
                RefreshUI();
                PlayTweener(BoardTween);
                break;
            case "HeadItem4":
                onShowPetID = Pets[4];
                RefreshUI();
                PlayTweener(BoardTween);
                break;
            default:
                break;

        }
    }

    #endregion

    /// <summary>
    /// 关闭面板 
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        this.HidePanel<CommonPanel>();
        // Clearing these lists makes the next show's refresh clone stars, skills and foods again.
        petFoodList.Clear();
        petSkillList.Clear();
        starsList.Clear();
        // Returns to the panel recorded in prePanel, or to RushModPanel if there is none.
        if (null != prePanel)
        {
            prePanel.Show();
        }
        else
        {
            this.ShowPanel<RushModPanel>();
        }
        IdlesUnit.ReleaseSourse();

        // Removes the pay handler and data watcher that OnShow added, so a hidden panel no longer
        // reacts to purchases or data changes.
        SDKHandler.Instance.OnGoodPaySucess -= OnBuyGoodsSuceess;
        SingletonNoMono<BindingWatcher>.Instance.UnWatch(BindingDataBase.ClassType.PetDataHandle, OnPetDataChange);
    }

    #region 子类
    /// <summary>
    /// One button per pet skill: locked skills show the Lock child and a cyan tint, and the
    /// description is shown while pressed and hidden on release or exit.
    /// </summary>
    class UIPetSkill : UIButton
    {
        private GameObject Lock;
        private UIImage SkillDec;
        private UIText SkillDecTex;
        private UIImage SkillImage;

        public int skillID;



        protected override void OnCreate()
        {
            base.OnCreate();
            Lock = transform.Find("Lock").gameObject;
            SkillDec = GetElement<UIImage>("SkillDec");
            SkillDecTex = GetElement<UIText>("SkillDec/Text");
            SkillImage = GetElement<UIImage>("frame");
        }

        public void SetSkill(int id, bool lockState, int unlockLv)
        {
            skillID = id;
            StringBuilder sb = new StringBuilder(32);
            // The skill icon is loaded from Image/PetPanel/ plus the skill ID.
            sb.AppendFormat("Image/PetPanel/{0}", skillID);
            SkillImage.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(sb.ToString()));
            Lock.SetActive(!lockState);
            SetColor(lockState ? Color.white : Color.cyan);
            OnBindEventClick(OnClickPetSkill);
            gameObject.SetActive(true);
        }

        public void SetDscTex(string dsc)
        {
            SkillDecTex.SetText(dsc);
        }

        protected override void OnButtonDown()
        {
            base.OnButtonDown();
            SkillDec.Show();
        }

        protected override void OnExit()
        {
            base.OnExit();
            SkillDec.Hide();
        }

        protected override void OnButtonUp()
        {
            base.OnButtonUp();
            SkillDec.Hide();
        }

        private void OnClickPetSkill(GameObject go)
        {
            int skillID = int.Parse(go.name.Substring(go.name.Length - 5, 5));
        }
    }

    /// <summary>
    /// Shows or hides the Sign child; RefreshUI turns it on only for the displayed pet.
    /// </summary>
    class UISignItem : UIElement
    {
        private GameObject Sign;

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
