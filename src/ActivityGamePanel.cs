/*
 * Runs an activity panel that pairs a tap-to-defeat boss challenge with five tabbed reward pages:
 * online days, a spinning wheel, a ten-cell cube lottery, code exchange and online time. The boss
 * challenge is a state machine keyed on the player's CurGoldCarbonCount. Odd values mean a fight
 * is live, even values mean a MaxResettingTime-minute cooldown, and values above 7 show the
 * challenge-cap message. ButtonClick, SetResettingTime and SetResettingMonster advance that count
 * and write the player data back to DataCenter. Tab pages are built lazily by SelectTab behind
 * per-tab flags that HideFlag resets, and InActionPlay locks the panel buttons, the wheel and the
 * cube while an animation or request is in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UGUI;
using System.IO;
/// <summary>
/// Derives from UIBoxBase, whose GetElement, AddElement, ShowPanel and HidePanel helpers supply the
/// UI lookups and child panels used below; OnCreate must have run before OnShow, since OnShow uses
/// the fields it fills.
/// </summary>
public class ActivityGamePanel : UIBoxBase
{
    /// <summary>
    /// 页签按钮组
    /// </summary>
    private List<Transform> TabHandleTF = new List<Transform>();
    /// <summary>
    /// Parallel to TabHandleTF: index i in both lists is the same tab, in the order of the five
    /// names in OnCreate, and SelectTab relies on that match.
    /// </summary>
    private List<UIButtonDot2> TabHandleBtn = new List<UIButtonDot2>();
    /// <summary>
    /// Selected and unselected tab sprites; they are loaded in Show_Init, so they are null until
    /// ActivityOnlineCtl has called back.
    /// </summary>
    private Sprite ChooseTrue;
    private Sprite ChooseFalse;

    /// <summary>
    /// 活动页签的游戏时间
    /// </summary>
    private int GameDayLong;
    private Transform TabOnlineDayChild;
    /// <summary>
    /// 在线天数
    /// </summary>
    private UIText TimeTxtDay;
    /// <summary>
    /// Rows built for the online-day page, indexed in the order of FirstActivityData entries;
    /// OnHide clears it so the next build starts again at index 0.
    /// </summary>
    private List<UITaskDot> TabOnlineDayContext = new List<UITaskDot>();

    /// <summary>
    /// 圆盘活动代码
    /// </summary>
    Transform ActivitySecondTurntableChoose = null;
    /// <summary>
    /// Tween on the wheel pointer; SecondActivityBtnClick sets its end angle, and
    /// SecondActivityUIInit rewinds it to the start.
    /// </summary>
    UITweenRotation RotationTurntableChoose = null;
    /// <summary>
    /// 圆盘摇奖
    /// </summary>
    private UIButton SecondBtn;
    /// <summary>
    /// 圆盘摇奖按键
    /// </summary>
    private List<UIImageBoxDot> TurntableTf = new List<UIImageBoxDot>();

    /// <summary>
    /// 魔方活动代码
    /// </summary>
    /// <summary>
    /// 魔方消费图腾数
    /// </summary>
    private int CubeConsume = 3;
    private UIButton ActivityCubeChooseBtn;
    private UIImage ActivityCubeChooseImg;
    private UITweenAlpha CubeColorImg;
    /// <summary>
    /// Winning slot from ThirdActivityRandom (0 to 7, or -1); the server callback inside
    /// ThirdCubeAction reads it after the animation ends.
    /// </summary>
    private int ThirdIndex;
    /// <summary>
    /// 拥有的图腾数
    /// </summary>
    private UIText OwnTotem;
    /// <summary>
    /// 魔方
    /// </summary>
    private List<UIImageBoxDot> CubeTf = new List<UIImageBoxDot>();
    /// <summary>
    /// 魔方总数目,动态调
    /// </summary>
    private readonly int CubeNum = 10;

    private UIButton AExchangeBtn;
    private Text AExchangeTxt;
    private InputField AExchangeInputField;

    /// <summary>
    /// 活动页签的游戏时间
    /// </summary>
    private float GameTimeLong;
    private Transform TabOnlineTimeChild;
    /// <summary>
    /// 在线时长,显示在游戏中的时间
    /// </summary>
    private UIText TimeTxt;
    /// <summary>
    /// Rows built for the online-time page; indexed and cleared the same way as
    /// TabOnlineDayContext.
    /// </summary>
    private List<UITaskDot> TabOnlineTimeContext = new List<UITaskDot>();

    //有些是不需要固定日期的
    //三天中的每页签 第一次加载的Flag
    private bool AOnlineDayFlag = false;
    private bool ARoundZhuanPanFlag = false;
    private bool ACubeZhuanPanFlag = false;
    private bool AExchangeFlag = false;
    private bool AOnlineTimeFlag = false;
    //动作正在播放时不能再次点击
    private bool InActionPlay;
    /// <summary>
    /// True while the panel is showing and under the daily cap; SetResettingTime does nothing while
    /// it is false, and SetResettingMonster clears it once CurGoldCarbonCount passes 7.
    /// </summary>
    private bool isopen;
    /// <summary>
    /// Binds the controls once. The hit buttons use press-down events so each tap registers at
    /// once, and only HitBtnR advances the gift counter. The tab loop binds each button to
    /// SelectTab with its position in TabHandleBtn, which matches TabHandleTF because both lists
    /// are filled in the same pass.
    /// </summary>
    protected override void OnCreate()
    {
        GetElement<UIButton>("ClockBtn").OnBindEventClick(ButtonClick);//点击退出
        GetElement<UIButton>("GiftPack").OnBindEventClick(ButtonClick);
        HitBtnL = GetElement<UIButton>("HitBtnL");
        HitBtnL.OnBindEventDown(ButtonClick);
        HitBtnR = GetElement<UIButton>("HitBtnR");
        HitBtnR.OnBindEventDown(ButtonClick);

        HitEffect = transform.FindChild("MonsterList/HitEffect");
        MiscUIAnimation.EffectStaticPlay(HitEffect, "Prefabs/Effects/40023", new Vector3(360, 360, 360));
        HitNum = transform.FindChild("MonsterList/HitNum");
        MonsterRawImage = transform.FindChild("MonsterList/MonsterRawImage").GetComponent<RawImage>();
        HPImage = transform.FindChild("MonsterList/MonsterHP/NowHP").GetComponent<Image>();
        HPText = transform.FindChild("MonsterList/MonsterHP/Text").GetComponent<Text>();
        ComboText = transform.FindChild("Combo/count");
        UIScale = ComboText.GetComponent<UITweenScale>();
        GameExplain = transform.FindChild("ExplainTips").gameObject;
        ExplainBtn = GetElement<UIButton>("Explain");
        ExplainBtn.OnBindEventDown(ButtonClick);
        ExplainCloseBtn = GetElement<UIButton>("ExplainTips/ExplainClose");
        ExplainCloseBtn.OnBindEventDown(ButtonClick);
        GiftPack = transform.FindChild("GiftPack").gameObject;
        iswin = false;
        ChallengeTime = transform.FindChild("MonsterReady/Text").GetComponent<Text>();
        // Player data is captured once here; each change below is written back by assigning pd to
        // DataCenter.Instance.PlayerData.
        pd = DataCenter.Instance.PlayerData;
        foreach (string tab in new string[] { "ActivityOnlineDay", "ActivityRoundZhuanPan", "ActivityCubeZhuanPan", "ActivityExchange", "ActivityOnlineTime" })
        {
            TabHandleTF.Add(transform.Find("Tab/ImageList/" + tab));
            TabHandleBtn.Add(GetElement<UIButtonDot2>("Tab/BtnList/" + tab));
            TabHandleBtn[TabHandleBtn.Count - 1].OnBindEventClick(go => SelectTab(TabHandleBtn.IndexOf(go.GetComponent<UIButtonDot2>())));
        }
        // These helpers only cache and bind each page's controls; the page content is filled later
        // by SelectTab.
        AOnlineDayOnCreate();
        ARoundZhuanPanOnCreate();
        ACubeZhuanPanOnCreate();
        AExchangeOnCreate();
        AOnlineTimeOnCreate();
    }

    protected override void OnShow()
    {
        base.OnShow();
        ShowPanel<CommonPanel>();

        isopen = true;
        GameExplain.SetActive(false);
        // A new RenderIdleUnit is made on every show and released in OnHide, so the monster model
        // is rebuilt each time.
        IdlesUnit = new RenderIdleUnit(MonsterRawImage);
        IdlesUnit.ClearIdles(-1.15f);
        // The round is ceil((count + 1) / 2): counts 0 and 1 give 60001, 2 and 3 give 60002, 4 and
        // 5 give 60003. Count 6 would give 60004, which is above 60003, so an int Random.Range(1,
        // 4) picks 60001 to 60003 instead.
        int monsterID = 60000 + Mathf.CeilToInt((pd.CurGoldCarbonCount + 1) * 0.5f);
        if (monsterID > 60003) monsterID = 60000 + UnityEngine.Random.Range(1, 4);
        IdlesUnit.AddIdle(monsterID, new Vector3(0, 0.55f, 0.5f));
        MonsterAni = IdlesUnit.IdleRoot.GetChild(0).GetComponent<Animation>();

        RoleDataHandle rdHandle = DataCenter.Instance.RoleDataHandle;
        int atk = 1;
        // Checks the four role IDs 1101, 2101, 3101 and 4101. MaxATK becomes the highest atk among
        // the unlocked roles at their bound level, or 1 if none is higher.
        for (int i = 1101; i < 5101; i += 1000)
        {
            if (rdHandle.CheckRoleUnlock(i)) //已解锁
            {
                int roleId = rdHandle.BindIdWithLevel(i);
                if (atk < ConfigDataT<RoleAttrData>.dataMap[roleId].atk)
                    atk = ConfigDataT<RoleAttrData>.dataMap[roleId].atk;
            }
        }
        MaxATK = atk;
        HitCount = 0;
        TimeSpan PassTimeSpan = DateTime.Now - pd.GoldCarbonTime;
        // Catches up on a cooldown that ran out while the panel was closed: an even count with at
        // least MaxResettingTime minutes since GoldCarbonTime turns odd, so SetResettingMonster
        // below starts a fight. E.g. count 2 with 45 minutes passed gives 45 / 30 = 1 > 0, so the
        // count becomes 3.
        if (pd.CurGoldCarbonCount % 2 != 1 && (int)(PassTimeSpan.TotalMinutes / MaxResettingTime) > 0)
        {
            pd.CurGoldCarbonCount++;
            DataCenter.Instance.PlayerData = pd;
        }
        // Integer Random.Range(-4, 4) returns -4 to 3, so the skill gift check fires on the 7th to
        // 14th right-hand press.
        GiftClick = 11 + UnityEngine.Random.Range(-4, 4);
        ComboText.parent.gameObject.SetActive(false);
        SetResettingMonster();
        RefreshUI();
        // Tab setup waits for ActivityOnlineCtl to check the activity state; Show_Init runs as its
        // callback.
        MonoSingleton<ActivityOnlineCtl>.Instance.CheckActivityState(Show_Init);
    }
    protected override void OnHide()
    {
        OpenAudioMusic(3);
        RemoveDynamicElements(true);
        // The row lists are cleared only if they were filled during this show, so the next build's
        // Add and [i] indexing line up again from 0.
        if (AOnlineDayFlag && TabOnlineDayContext != null)
            TabOnlineDayContext.Clear();
            
        if (AOnlineTimeFlag && TabOnlineTimeContext != null)
            TabOnlineTimeContext.Clear();

        // Resets the once-per-show flags and InActionPlay so the next show rebuilds the pages and
        // starts unlocked.
        HideFlag();
        IdlesUnit.ReleaseSourse();
        StopCoroutine(ThirdCubeAction());

        PropTotalInfo pti = new PropTotalInfo(3041, Vector3.zero, 0, EnumDataDef.GameOtherInfo.RoleAppear, EnumDataDef.GameOtherInfo.Normal);
        MonoSingleton<PropManager>.Instance.PropDetailItem(pti);

        HidePanel<CommonPanel>();
        ShowPanel<RushModPanel>();
        isopen = false;
    }
    private Transform HitEffect;
    private Transform HitNum;
    private RawImage MonsterRawImage;
    private RenderIdleUnit IdlesUnit;
    private Animation MonsterAni;
    private Image HPImage;
    private Text HPText;
    /// <summary>
    /// MonsterHP is the full HP for the current round, 1000 per round; NowMonsterHP drops with each
    /// hit and is clamped to 0 on the kill.
    /// </summary>
    private int MonsterHP;
    private int NowMonsterHP;
    /// <summary>
    /// Holds 1 / MonsterHP, so RefreshUI can turn remaining HP into a 0–1 bar fill with one
    /// multiply.
    /// </summary>
    private float HPProportion;
    private int MaxATK;
    private GameObject GiftPack;
    /// <summary>
    /// Set on a kill; while true, FixedUpdate eases Time.timeScale back from 0.02 toward 1.
    /// </summary>
    private bool iswin;
    private int goldvalue;
    /// <summary>
    /// Hits landed this show; it drives the combo number and is subtracted from the gold reward in
    /// ShowGift.
    /// </summary>
    private int HitCount;
    /// <summary>
    /// Right-button presses since the last monster reset; SetResettingMonster sets it back to 0.
    /// </summary>
    private int ClickGift;
    private int NowSec;
    /// <summary>
    /// Last second drawn by the countdown, so SetResettingTime rebuilds the text only when the
    /// second changes.
    /// </summary>
    private int ShownSec;
    private int NowMin;
    private Text ChallengeTime;

    /// <summary>
    /// Cooldown length in minutes between one fight ending and the next becoming available.
    /// </summary>
    private int MaxResettingTime = 30;
    /// <summary>
    /// Overwritten in OnShow with a random value before any press is counted.
    /// </summary>
    private int GiftClick = 8;
    /// <summary>
    /// True when CurGoldCarbonCount is odd, that is, a fight is live; hits are refused and the
    /// countdown runs only while it is false.
    /// </summary>
    private bool isstart;
    private Transform ComboText;
    private UITweenScale UIScale;
    private GameObject GameExplain;
    /// <summary>
    /// FixedUpdate runs on scaled time, so it is called much less often right after BattleFinish
    /// sets timeScale to 0.02.
    /// </summary>
    private void FixedUpdate()
    {
        if (iswin)
        {
            // The lerp factor is timeScale * 0.4, so recovery starts slowly and speeds up: 0.02
            // becomes about 0.028, then about 0.039, and so on until it reaches 0.95 and iswin
            // clears.
            Time.timeScale = Mathf.Lerp(Time.timeScale, 1, Time.timeScale * 0.4f);
            if (Time.timeScale >= 0.95f)
            {
                iswin = false;
            }
        }
        // Called every fixed step; SetResettingTime returns at once unless the panel is open and
        // waiting out a cooldown.
        SetResettingTime();
    }

    private UIButton HitBtnL;
    private UIButton HitBtnR;
    /// <summary>
    /// Shared handler for the panel buttons, dispatched by GameObject name, so renaming a button in
    /// the prefab silently disconnects its branch.
    /// </summary>
    private void ButtonClick(GameObject go)
    {
        if (InActionPlay)
            return;
        if (go.name.Equals("ClockBtn"))
        {
            ShowAnimationPlay(true);
            WaitMethod("Hide", 0.3f);
        }
        else if (go.name.Equals("GiftPack"))
        {
            // Claiming the gift pays goldvalue, stamps GoldCarbonTime and makes the count even,
            // which starts the cooldown; SetResettingMonster then dims the monster and sets HP for
            // the next round.
            GiftPack.SetActive(false);
            GetGift();
            
            pd.GoldCarbonTime = DateTime.Now;
            pd.CurGoldCarbonCount++;
            DataCenter.Instance.PlayerData = pd;
            SetResettingMonster();
        }
        else if (go.name.Equals("HitBtnR"))
        {
            ClickHitMonster();
            ClickGift++;
            // This can match only once per monster, because SetResettingMonster resets ClickGift
            // to 0; the skill gift panel also needs a live fight and GetGameMode() to return true.
            if (ClickGift == GiftClick)
            {
                if (isstart && DataCenter.Instance.PlayerData.GetGameMode())
                {
                    SkillGiftPanel giftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<SkillGiftPanel>();
                    giftPanel.ShowPanel<SkillGiftPanel>(42);
                }
            }
            else if (ClickGift==2 && isstart)
            {
                ComboText.parent.gameObject.SetActive(true);
                ChallengeTime.transform.parent.gameObject.SetActive(false);
            }
        }
        else if (go.name.Equals("HitBtnL"))
        {
            ClickHitMonster();
        }
        else if (go.name.Equals("Explain"))
        {
            if (GameExplain.activeSelf)
            {
                AudioManager.Instance.PlayAudio("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
                GameExplain.SetActive(false);
            }
            else
            {
                // The explanation cannot open over the gift pack; ShowGift also closes it when the
                // pack appears.
                if (GiftPack.activeSelf)
                {
                    return;
                }
                AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
                GameExplain.SetActive(true);
            }
        }
        else if (go.name.Equals("ExplainClose"))
        {
            AudioManager.Instance.PlayAudio("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
            GameExplain.SetActive(false);
        }
    }

    private UIButton ExplainBtn;
    private UIButton ExplainCloseBtn;

    /// <summary>
    /// Damage is MaxATK scaled by a random 0.9–1.1 and truncated, so MaxATK 500 gives 450 to 550.
    /// Range(0, 10) returns 0 to 9, giving a 90% chance of normal damage and a 10% chance of double
    /// damage with the hitdown animation, which a normal hit won't interrupt.
    /// </summary>
    private void ClickHitMonster()
    {
        if (!isstart)
        {
            AudioManager.Instance.PlayAudio("UI_common_close", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
            return;
        }
        var ATK = (int)(MaxATK * UnityEngine.Random.Range(0.9f,1.1f));
        if (NowMonsterHP > 0)
        {
            HitCount++;
            ComboText.GetComponent<Text>().text = HitCount.ToString();
            UIScale.ResetToBeginning();
            UIScale.PlayForward();
            if (UnityEngine.Random.Range(0, 10) < 9)
            {
                SpawnManager.Instance.SpawnPopUpNum01("ActivityNum", HitEffect, -ATK);

                if (!MonsterAni.IsPlaying("hitdown"))
                {
                    MonsterAni.PlayQueued("beHit", QueueMode.PlayNow);
                }
            }
            else
            {
                ATK = ATK*2;
                SpawnManager.Instance.SpawnPopUpNum01("ActivityNum", HitEffect, -ATK, true);
                MonsterAni.PlayQueued("hitdown", QueueMode.PlayNow);
            }
            NowMonsterHP -= ATK;
            // BattleFinish runs only on the hit that takes HP to 0 or below, before the clamp;
            // later presses fall into the else branch and just hold HP at 0.
            if (NowMonsterHP <= 0)
            {
                BattleFinish();
                NowMonsterHP = 0;
                MonsterAni.PlayQueued("dead", QueueMode.PlayNow);
            }
            else
            {
                MonsterAni.PlayQueued("stand");
            }
        }
        else
        {
            NowMonsterHP = 0;
            if (!iswin)
            {
                MonsterAni.PlayQueued("dead", QueueMode.PlayNow);
            }
        }
        // Sound, effect and the HP bar refresh run on every accepted press, including presses
        // after the kill.
        AudioManager.Instance.PlayAudio("action_behit_monster", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
        MiscUIAnimation.EffectStaticPlay(HitEffect, "Prefabs/Effects/40023", new Vector3(360, 360, 360));
        RefreshUI();
    }

    private void RefreshUI()
    {
        // E.g. MonsterHP 2000 with 1500 left gives 0.0005 * 1500 = 0.75 fill.
        HPImage.fillAmount = HPProportion*NowMonsterHP;
        HPText.text = NowMonsterHP + "/" + MonsterHP;
    }
    private void BattleFinish()
    {
        // Invoke counts scaled time, so with timeScale at 0.02 the 1.2 s delay to ShowGift
        // stretches in real time until FixedUpdate eases the scale back.
        Invoke("ShowGift", 1.2f);
        OpenAudioMusic(2);
        iswin = true;
        Time.timeScale = 0.02f;
    }
    private void ShowGift()
    {
        // Same round formula as SetResettingMonster. Count 3 gives round 2, and 25 hits give 200 +
        // 340 - 25 = 515 gold.
        int round = Mathf.CeilToInt((pd.CurGoldCarbonCount + 1) * 0.5f);
        goldvalue = 200 + 170*round - HitCount;
        if (GameExplain.activeSelf)
        {
            GameExplain.SetActive(false);
        }
        GiftPack.SetActive(true);
        GiftPack.GetComponent<UITweenScale>().ResetToBeginning();
        GiftPack.GetComponent<UITweenScale>().PlayForward();
        GiftPack.transform.FindChild("Value").GetComponent<Text>().text = goldvalue.ToString();
    }

    private void GetGift()
    {
        // Pays goldvalue as OwnGold through AllAdd, writes PlayerData back, then shows the
        // GetPropPanel summary; PetDataHandle is read and assigned back with no change in between.
        Dictionary<int, int> bounsProp = new Dictionary<int, int>();
        bounsProp.Add((int)EnumDataDef.PropDataName.OwnGold, goldvalue);
        PetDataHandle petHandle = DataCenter.Instance.PetDataHandle;
        PlayerData data = DataCenter.Instance.PlayerData;
        foreach (KeyValuePair<int, int> item in bounsProp)
        {
            data.AllAdd(item.Key, item.Value);
        }
        DataCenter.Instance.PlayerData = data;
        DataCenter.Instance.PetDataHandle = petHandle;

        GetPropContextInfo tp = new GetPropContextInfo(bounsProp, "Image/CommonIcon/", "TitleCongratulationsGet");
        ShowPanel<GetPropPanel>(tp);
    }

    private PlayerData pd;
    private void SetResettingTime()
    {
        if (!isopen || isstart)
            return;

        // Countdown example: 12 min 20 s since GoldCarbonTime gives NowSec 59 - 20 = 39 and NowMin
        // 30 - 12 - 1 = 17, shown as 17分39秒.
        TimeSpan PassTimeSpan = DateTime.Now - pd.GoldCarbonTime;
        NowSec = 59 - PassTimeSpan.Seconds;
        if (ShownSec != NowSec)
        {
            NowMin = MaxResettingTime - PassTimeSpan.Minutes % MaxResettingTime - 1;
            ShownSec = NowSec;
            ChallengeTime.text = NowMin + "分" + NowSec + "秒后可再次挑战";
            // Once a full cooldown has passed, the count turns odd and SetResettingMonster starts
            // the next fight; that sets isstart, which stops this method from running until the
            // fight ends.
            if ((int)(PassTimeSpan.TotalMinutes / MaxResettingTime) > 0)
            {
                pd.CurGoldCarbonCount++;
                DataCenter.Instance.PlayerData = pd;
                SetResettingMonster();
            }
        }
    }
    private void SetResettingMonster()
    {
        // Above 7 the challenge ends: the monster is dimmed, the cap text is shown, and isopen is
        // cleared so the countdown stops.
        if (pd.CurGoldCarbonCount > 7)
        {
            isopen = false;
            MonsterRawImage.color = new Color(0.2f,0.2f,0.2f);
            ChallengeTime.transform.parent.gameObject.SetActive(true);
            ChallengeTime.text = "每日挑战已经达到上限";
            return;
        }
        goldvalue = 0;
        ClickGift = 0;
        // Count 3 gives round ceil(2) = 2, 2000 HP and a live fight; count 4 keeps 2000 HP but is
        // even, so the panel waits for the cooldown.
        MonsterHP = 1000 * Mathf.CeilToInt((pd.CurGoldCarbonCount + 1) * 0.5f);
        NowMonsterHP = MonsterHP;
        HPProportion = 1.0f/MonsterHP;
        isstart = pd.CurGoldCarbonCount%2 == 1;
        if (isstart)
        {
            MonsterRawImage.color = new Color(1f, 1f, 1f);
            ChallengeTime.transform.parent.gameObject.SetActive(true);
            ChallengeTime.text = "快速点击击退领主";
            OpenAudioMusic(1);
        }
        else
        {
            MonsterRawImage.color = new Color(0.2f, 0.2f, 0.2f);
            ChallengeTime.transform.parent.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Reports whether a fight is available now: not past the cap, and either already live or past
    /// a full cooldown. It also overwrites isstart from the count's parity, and reads
    /// GoldCarbonTime from DataCenter rather than pd.
    /// </summary>
    public bool GetMaxResettingTime()
    {
        isstart = pd.CurGoldCarbonCount % 2 == 1;
        if (pd.CurGoldCarbonCount > 7)
            return false;

        if (isstart)
            return true;

        if ((int)((DateTime.Now - DataCenter.Instance.PlayerData.GoldCarbonTime).TotalMinutes / MaxResettingTime) > 0)
            return true;

        return false;
    }

    public void SetResettingChallenge()
    {
        // isopen is set first because SetResettingMonster only ever clears it; count 1 then gives
        // round 1, 1000 HP and a live fight.
        isopen = true;
        pd.CurGoldCarbonCount = 1;
        DataCenter.Instance.PlayerData = pd;
        SetResettingMonster();
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="num"></param>
    private void OpenAudioMusic(int num)
    {
        // 1 starts a fight: it plays the open sound and swaps UI_main for background_candy only if
        // UI_main was playing. 2 stops the fight music and plays the boss-dead sound and the win
        // music. 3, used on hide, stops both and restarts UI_main if it is not already on. Other
        // values do nothing.
        switch (num)
        {
            case 1:
                AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
                if (AudioManager.Instance.IsAudioPlaying("UI_main"))
                {
                    AudioManager.Instance.StopAudio("UI_main");
                    AudioManager.Instance.PlayAudio("background_candy", DataCenter.Instance.PlayerData.UICameraTrans, true, false, EnumDataDef.AudioType.BgMusic);
                }
                break;
            case 2:
                if (AudioManager.Instance.IsAudioPlaying("background_candy"))
                {
                    AudioManager.Instance.StopAudio("background_candy");
                }
                AudioManager.Instance.PlayAudio("boss_dead", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.Sound);
                AudioManager.Instance.PlayAudio("win", DataCenter.Instance.PlayerData.UICameraTrans, false, true, EnumDataDef.AudioType.BgMusic);
                break;
            case 3:
                if (AudioManager.Instance.IsAudioPlaying("background_candy"))
                {
                    AudioManager.Instance.StopAudio("background_candy");
                }
                if (AudioManager.Instance.IsAudioPlaying("win"))
                {
                    AudioManager.Instance.StopAudio("win");
                }
                if (!AudioManager.Instance.IsAudioPlaying("UI_main"))
                {
                    AudioManager.Instance.PlayAudio("UI_main", DataCenter.Instance.PlayerData.UICameraTrans, true, false, EnumDataDef.AudioType.BgMusic);
                }
                break;
        }

    }


    /// <summary>
    /// 活动页签初始化
    /// </summary>
    void Show_Init()
    {
        // Loaded here rather than in OnCreate, so SelectTab calls before this callback have null
        // sprites to set.
        ChooseTrue = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/OnlineActivityTrue");
        ChooseFalse = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/OnlineActivityFalse");

        //先看是第几天的活动 总活动是三天的
        //根据已开放超过活动开启时间的 判断该显示几个活动页面
        HideFlag();
        // Tab index 5 sets a bit outside the five tabs, so every TabOnlyCheck is false: all tab
        // sprites go to ChooseFalse and all pages hide before the real choice.
        SelectTab(5);

        for (int i = 0; i < TabHandleBtn.Count; i++)
            TabHandleBtn[i].gameObject.SetActive(DataCenter.Instance.PlayerData.ActivityIndexControl(i));
        TabHandleBtn[1].gameObject.SetActive(false);//七日活动要去除
        foreach (Transform trans in TabHandleTF)
            trans.gameObject.SetActive(false);

        // Opens the first tab whose ActivityIndexControl is true; if none is, no tab stays
        // selected.
        for (int i = 0; i < TabHandleBtn.Count; i++)
            if (DataCenter.Instance.PlayerData.ActivityIndexControl(i))
            {
                SelectTab(i);
                break;
            }
    }

    #region 自动UI调整
    /// <summary>
    /// UI在线天数初始化
    /// </summary>
    void AOnlineDayOnCreate()
    {
        TabOnlineDayChild = transform.Find("Tab/ImageList/ActivityOnlineDay/FirstScroll/Viewport/Content/Child1Info");
        TimeTxtDay = GetElement<UIText>("Tab/ImageList/ActivityOnlineDay/TimeTxtDay");
    }
    /// <summary>
    /// UI在线天数刷新
    /// </summary>
    void AOnlineDayUIInit()
    {
        // The flag stops a second selection of this tab in the same show from adding a duplicate
        // set of rows.
        if (AOnlineDayFlag)
            return;

        AOnlineDayFlag = true;
        //登陆这个游戏多少天 天数记录/没天记录一次
        TimeSpan PassTimeSpan = DateTime.Now - DataCenter.Instance.PlayerData.LandFirstActivtyGameTimeStart;
        // Whole days since LandFirstActivtyGameTimeStart plus one: 36 hours gives 1 + 1 = day 2.
        GameDayLong = (int)PassTimeSpan.TotalDays + 1;

        TimeTxtDay.SetText("在 线 天 数 :" + GameDayLong);
        TaskLogic task = new TaskLogic();
        // TaskLogic.ActivityFirstTime_Init gets the day count before the rows are built; each
        // row's button state then comes from FirstActivityStateDic, keyed by ActivityTimeID.
        task.ActivityFirstTime_Init(GameDayLong);
        int i = 0;
        foreach (KeyValuePair<int, FirstActivityData> kvp in ConfigDataT<FirstActivityData>.dataMap)
        {
            // Each row is added and then indexed by the same counter, so index i is always the row
            // just added.
            TabOnlineDayContext.Add(AddElement<UITaskDot>(TabOnlineDayChild.gameObject, string.Format("OnlineDay{0}", i)));
            TabOnlineDayContext[i].gameObject.SetActive(true);
            KeyValuePair<int, int> tp_RewardTips = new KeyValuePair<int, int>();
            // Only the first reward pair is shown; an empty Reward leaves the default key 0 and
            // value 0.
            foreach (KeyValuePair<int, int> ss in ConfigDataT<FirstActivityData>.dataMap[kvp.Key].Reward)
            {
                tp_RewardTips = ss;
                break;
            }

            TaskDotStruct tds = new TaskDotStruct();
            tds.Path = "Image/CommonIcon/";
            tds.TaskTip = ConfigDataT<FirstActivityData>.dataMap[kvp.Key].Tip;
            tds.GetProp = tp_RewardTips.Key.ToString();
            tds.GetPropCount = tp_RewardTips.Value.ToString();
            tds.ButtonState = (BtnState)DataCenter.Instance.PlayerData.FirstActivityStateDic[kvp.Value.ActivityTimeID];
            tds.Index = kvp.Value.ActivityTimeID;
            TabOnlineDayContext[i].Refresh(tds, 1);
            i++;
        }
    }

    /// <summary>
    /// UI兑换初始化
    /// </summary>
    void AExchangeOnCreate()
    {
        AExchangeBtn= GetElement<UIButton>("Tab/ImageList/ActivityExchange/SureBtn");
        AExchangeBtn.OnBindEventClick(BtnExchangeClick);
        AExchangeInputField= transform.Find("Tab/ImageList/ActivityExchange/InputField").GetComponent<InputField>();
    }

    void BtnExchangeClick(GameObject go)
    {
        // An empty code only shows a prompt; nothing is sent.
        if (AExchangeInputField.text.Equals(string.Empty))
        {
            TipData tipData = new TipData(EnumDataDef.TipType.Confirm, "请输入兑换码!");
            TipPanel tp = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData);
            tp.Show();
        }
        else
        {
            // InActionPlay stays set until ActivityOnlineCtl runs the callback; both outcomes
            // clear the input field and release the lock.
            InActionPlay = true;
            // The code is handed to ExchangeContextInfo before ExchangeAction starts the request;
            // the callback reads s_status and s_code from the same controller.
            MonoSingleton<ActivityOnlineCtl>.Instance.ExchangeContextInfo(AExchangeInputField.text);
            MonoSingleton<ActivityOnlineCtl>.Instance.ExchangeAction(()=> 
            {
                // On status "1", s_code holds the reward list that ActivityGift parses and pays.
                if (MonoSingleton<ActivityOnlineCtl>.Instance.s_status.Equals("1"))
                {
                    AExchangeInputField.text = string.Empty;
                    ActivityGift(MonoSingleton<ActivityOnlineCtl>.Instance.s_code);
                    InActionPlay = false;
                }
                else
                {
                    AExchangeInputField.text = string.Empty;
                    TipData tipData = new TipData(EnumDataDef.TipType.Confirm, "兑换无效!");
                    TipPanel tp = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData);
                    tp.Show();
                    InActionPlay = false;
                }
            });
        }
    }

    /// <summary>
    /// 兑换领取物品
    /// </summary>
    /// <param name="str"></param>
    public void ActivityGift(string str)
    {
        Debug.LogError("ActivityGift=" + str);
        Dictionary<int, int> bounsProp = new Dictionary<int, int>();
        // Expects "id,count" pairs joined by '|': "1001,50|1002,3" becomes {1001: 50, 1002: 3}.
        // Pieces without exactly two fields are skipped; a non-numeric field makes int.Parse
        // throw, and a repeated id makes Dictionary.Add throw.
        string[] entries = str.Split('|');
        foreach (string s in entries)
        {
            string[] fields = s.Split(',');
            if (fields.Length == 2)
            {
                bounsProp.Add(int.Parse(fields[0]), int.Parse(fields[1]));
            }
        }

        // Same write-back pattern as GetGift: each pair goes through AllAdd, then PlayerData is
        // assigned back before the summary panel opens.
        PetDataHandle petHandle = DataCenter.Instance.PetDataHandle;
        PlayerData data = DataCenter.Instance.PlayerData;
        foreach (KeyValuePair<int, int> item in bounsProp)
        {
            data.AllAdd(item.Key, item.Value);
        }
        DataCenter.Instance.PlayerData = data;
        DataCenter.Instance.PetDataHandle = petHandle;

        GetPropContextInfo tp = new GetPropContextInfo(bounsProp, "Image/CommonIcon/", "TitleCongratulationsGet");
        ShowPanel<GetPropPanel>(tp);
    }


    /// <summary>
    /// 在线时长初始化
    /// </summary>
    void AOnlineTimeOnCreate()
    {
        TabOnlineTimeChild = transform.Find("Tab/ImageList/ActivityOnlineTime/FifthScroll/Viewport/Content/Child1Info");
        TimeTxt = GetElement<UIText>("Tab/ImageList/ActivityOnlineTime/TimeTxt");
    }

    /// <summary>
    /// 在线时长的页面显示
    /// </summary>
    void AOnlineTimeUIInit()
    {
        // Runs once per show, for the same reason as AOnlineDayUIInit.
        if (AOnlineTimeFlag)
            return;

        AOnlineTimeFlag = true;
        //记录游戏的时间
        GameTimeLong = DataCenter.Instance.PlayerData.LandFifthActivtyGameTime + Time.realtimeSinceStartup;

        // GameTimeLong is stored seconds plus seconds since startup, shown as minutes:seconds;
        // 3725 s gives "62:05".
        TimeTxt.SetText("在 线 时 长 :" + (int)(GameTimeLong / 60f) + ":" + ((int)(GameTimeLong % 60)).ToString().PadLeft(2, '0'));
        FifUIReflash();
    }

    /// <summary>
    /// Mirrors the online-day build: TaskLogic.ActivityFifthTime_Init gets the total time, then one
    /// row per FifthActivityData entry shows its first reward and its state from
    /// FifthActivityStateDic.
    /// </summary>
    private void FifUIReflash()
    {
        TaskLogic task = new TaskLogic();
        task.ActivityFifthTime_Init(GameTimeLong);
        int j = 0;
        foreach (KeyValuePair<int, FifthActivityData> kvp in ConfigDataT<FifthActivityData>.dataMap)
        {
            TabOnlineTimeContext.Add(AddElement<UITaskDot>(TabOnlineTimeChild.gameObject, string.Format("OnlineTime{0}", j)));
            TabOnlineTimeContext[j].gameObject.SetActive(true);
            KeyValuePair<int, int> tp_RewardTips = new KeyValuePair<int, int>();
            foreach (KeyValuePair<int, int> ss in ConfigDataT<FifthActivityData>.dataMap[kvp.Key].Reward)
            {
                tp_RewardTips = ss;
                break;
            }

            TaskDotStruct tds = new TaskDotStruct();
            tds.Path = "Image/CommonIcon/";
            tds.TaskTip = ConfigDataT<FifthActivityData>.dataMap[kvp.Key].Tip;
            tds.GetProp = tp_RewardTips.Key.ToString();
            tds.GetPropCount = tp_RewardTips.Value.ToString();
            tds.ButtonState = (BtnState)DataCenter.Instance.PlayerData.FifthActivityStateDic[kvp.Value.ActivityTimeID];
            tds.Index = kvp.Value.ActivityTimeID;
            TabOnlineTimeContext[j].Refresh(tds, 1);
            j++;
        }
    }

    /// <summary>
    /// 圆盘转动 显示
    /// </summary>
    void ARoundZhuanPanOnCreate()
    {
        ActivitySecondTurntableChoose = transform.Find("Tab/ImageList/ActivityRoundZhuanPan/TurntableChoose");
        RotationTurntableChoose = ActivitySecondTurntableChoose.GetComponent<UITweenRotation>();
        SecondBtn = GetElement<UIButton>("Tab/ImageList/ActivityRoundZhuanPan/SecondBtn");
        SecondBtn.OnBindEventClick(SecondActivityBtnClick);

        // Eight DailyItem slots, matching the eight-slot angle math in SecondActivityBtnClick.
        for (int i = 0; i < 8; i++)
        {
            TurntableTf.Add(GetElement<UIImageBoxDot>("Tab/ImageList/ActivityRoundZhuanPan/DailyItem" + i));
        }
    }
    void SecondActivityUIInit()
    {
        // Rewinds the pointer to its start angle each time the tab is selected.
        RotationTurntableChoose.ResetToBeginning();
        PlayerData pd = DataCenter.Instance.PlayerData;
        // The spin button is shown only when SecondActivityStata() returns 1.
        if (pd.SecondActivityStata() != 1)
            SecondBtn.gameObject.SetActive(false);
        else
            SecondBtn.gameObject.SetActive(true);
        // Slot j shows the first reward of SecondActivityData id j + 1, with its tip text from
        // PropData, so the config needs ids 1 to 8.
        for (int j=0; j < TurntableTf.Count; j++)
        {
            Dictionary<int, int> tp_Reward = ConfigDataT<SecondActivityData>.dataMap[j+1].Reward;
            TurntableTf[j].InitInfo(FirstEntry(tp_Reward).Value, "Image/CommonIcon/" + FirstEntry(tp_Reward).Key.ToString(), false, j, ConfigDataT<PropData>.dataMap[FirstEntry(tp_Reward).Key].tips, false);
        }

    }

    /// <summary>
    /// 自定义的函数
    /// </summary>
    /// <param name="rewards"></param>
    /// <returns></returns>
    KeyValuePair<int,int> FirstEntry(Dictionary<int,int> rewards)
    {
        // Returns the first pair the dictionary enumerates, or default (key 0, value 0) when it is
        // empty.
        KeyValuePair<int, int> tp_RewardTips = new KeyValuePair<int, int>();
        foreach (KeyValuePair<int, int> ss in rewards)
        {
            tp_RewardTips = ss;
            break;
        }
        return tp_RewardTips;
    }
    void SecondActivityBtnClick(GameObject go)
    {
        PlayerData pd = DataCenter.Instance.PlayerData;
        if (InActionPlay)
            return;
        // A state of 2 ignores the click.
        if (pd.SecondActivityStata()==2)
        {
            return;
        }
        if (RotationTurntableChoose != null)
        {
            int count = 8;
            var slotAngle = 360 / count;
            InActionPlay = true;
            // Each slot spans 360 / 8 = 45 degrees; the target is five full turns back plus the
            // target slot, so PlateHopeToGetIndex 3 gives -1800 - 135 = -1935 over 5 seconds.
            RotationTurntableChoose.to = new Vector3(0, 0, (-1800 - slotAngle * pd.PlateHopeToGetIndex));
            RotationTurntableChoose.duration = 5f;
            RotationTurntableChoose.PlayForward();
            // SecondBtnFinish runs when the tween ends and is the only place a spin releases
            // InActionPlay, apart from HideFlag.
            RotationTurntableChoose.AddOnFinished(SecondBtnFinish);
        }
    }
    void SecondBtnFinish(UITweenerBase tween)
    {
        // Marks the wheel prize as taken and saves before anything is shown. The panel then shows
        // the first reward of SecondActivityData id PlateHopeToGetIndex + 1, the same slot the
        // spin aimed at.
        PlayerData pd = DataCenter.Instance.PlayerData;
        pd.SecondActivityHadGet();
        pd.SaveConfigData();

        //弹出领取物品的界面
        Dictionary<int, int> bounsProp = new Dictionary<int, int>();
        bounsProp.Add(FirstEntry(ConfigDataT<SecondActivityData>.dataMap[DataCenter.Instance.PlayerData.PlateHopeToGetIndex + 1].Reward).Key,FirstEntry(ConfigDataT<SecondActivityData>.dataMap[DataCenter.Instance.PlayerData.PlateHopeToGetIndex + 1].Reward).Value);
        GetPropContextInfo tp = new GetPropContextInfo(bounsProp, "Image/CommonIcon/", "TitleCongratulationsGet");
        ShowPanel<GetPropPanel>(tp);
        InActionPlay = false;
    }

    void ACubeZhuanPanOnCreate()
    {
        ActivityCubeChooseBtn = GetElement<UIButton>("Tab/ImageList/ActivityCubeZhuanPan/CubeChooseBtn");
        ActivityCubeChooseBtn.OnBindEventClick(ThirdActivityBtnClick);
        ActivityCubeChooseImg = GetElement<UIImage>("Tab/ImageList/ActivityCubeZhuanPan/CubeChooseImg");
        CubeColorImg = ActivityCubeChooseImg.GetComponent<UITweenAlpha>();
        OwnTotem= GetElement<UIText>("Tab/ImageList/ActivityCubeZhuanPan/TotemInfo/OwnTotem");

        // Ten cells, CubeChildBG0 to CubeChildBG9, one per CubeNum.
        for(int i=0;i< CubeNum; i++)
        {
            CubeTf.Add(GetElement<UIImageBoxDot>("Tab/ImageList/ActivityCubeZhuanPan/CubeChildBG"+i));
        }

        GetElement<UIButton>("Tab/ImageList/ActivityCubeZhuanPan/ChangeBtn").OnBindEventClick(ButtonClick);
    }

    void ACubeZhuanPanUIInit()
    {
        for (int i=0;i< CubeTf.Count; i++)
        {
            // Cell i shows the first reward of ThirdActivityData id i + 1, so the config needs ids
            // 1 to 10.
            Dictionary<int, int> tp_Reward = ConfigDataT<ThirdActivityData>.dataMap[i + 1].Reward;
            CubeTf[i].InitInfo(FirstEntry(tp_Reward).Value, "Image/CommonIcon/" + FirstEntry(tp_Reward).Key.ToString(), false, i, ConfigDataT<PropData>.dataMap[FirstEntry(tp_Reward).Key].tips, false);
        }
        OwnTotem.SetText("图腾数:" + DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PropDataName.OwnTotem]);
    }

    void ThirdActivityBtnClick(GameObject go)
    {
        // i_UserEnabled equal to 1 blocks the draw before the lock or the totem check.
        if (MonoSingleton<ActivityOnlineCtl>.Instance.i_UserEnabled == 1)//禁止领取
        {
            TipData tipData = new TipData(EnumDataDef.TipType.Confirm, UILanguage.NoLotteryPower);
            TipPanel tp = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData);
            tp.Show();
            return;
        }
        if (InActionPlay)
            return;
        PlayerData pd = DataCenter.Instance.PlayerData;
        // The totems are deducted and saved before the draw starts; every failure path in
        // ThirdCubeAction calls ReturnCubeConsume to add them back.
        if (pd.PropDataInfo[(int)EnumDataDef.PropDataName.OwnTotem] >= CubeConsume)
        {
            pd.PropDataInfo[(int)EnumDataDef.PropDataName.OwnTotem] -= CubeConsume;
            OwnTotem.SetText("图腾数:" + DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PropDataName.OwnTotem]);
            pd.SaveConfigData();
            CubeColorImg.ResetToBeginning();
            InActionPlay = true;
            StartCoroutine(ThirdCubeAction());
        }
        else
        {
            TipData tipData = new TipData(EnumDataDef.TipType.Confirm, UILanguage.LackTotem);
            TipPanel tp = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData);
            tp.Show();
        }       
    }

    IEnumerator ThirdCubeAction()
    {
        // Waits one frame before choosing the cell.
        yield return 0;
        //请求做动作
        ThirdIndex = ThirdActivityRandom();
        if (ThirdIndex != -1)
        {
            // Parks the highlight on the winning cell before the sweep; ThirdIndex is 0 to 7, so
            // the modulo leaves it unchanged and cells 8 and 9 can't be chosen.
            for (int i = 0; i < CubeTf.Count; i++)
            {
                if (i == ThirdIndex % CubeTf.Count)
                {
                    ActivityCubeChooseImg.SetPosition(CubeTf[i].transform.localPosition);
                    break;
                }
            }
            // The sweep moves the highlight one cell every 0.05 s and stops on the step whose
            // index is 40 + ThirdIndex, which lands on the winning cell. E.g. ThirdIndex 3 stops
            // after cell 43 % 10 = 3, about 2.15 s later.
            int tempIndex = 0;
            while (true)
            {
                ActivityCubeChooseImg.SetPosition(CubeTf[tempIndex++ % CubeTf.Count].transform.localPosition);
                if (tempIndex > CubeTf.Count * 4 + ThirdIndex)
                {
                    CubeColorImg.duration = 0.5f;
                    CubeColorImg.PlayForward();
                    break;
                }
                yield return new WaitForSeconds(0.05f);
            }
            yield return new WaitForSeconds(0.5f);
            // Reports the 1-based award id to the server; only when b_SaveSuccessful is true is
            // the reward granted or the exchange panel shown.
            MonoSingleton<ActivityOnlineCtl>.Instance.CubeZhuanPanAwardID(ThirdIndex + 1, () =>
            {
                if (MonoSingleton<ActivityOnlineCtl>.Instance.b_SaveSuccessful)
                {                   
                    //判断物品是否是组合包 是话费 还是道具
                    if (!BillPackage(FirstEntry(ConfigDataT<ThirdActivityData>.dataMap[ThirdIndex + 1].Reward).Key))//目前不包括话费卡
                    {                      
                        GetGiftProp(new KeyValuePair<int, int>(FirstEntry(ConfigDataT<ThirdActivityData>.dataMap[ThirdIndex + 1].Reward).Key, FirstEntry(ConfigDataT<ThirdActivityData>.dataMap[ThirdIndex + 1].Reward).Value));
                    }
                    else
                    {
                        ExchangeGiftPanel exchangePanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<ExchangeGiftPanel>();
                        if (exchangePanel)
                        {
                            ExchangeGiftData exchangeData = new ExchangeGiftData(FirstEntry(ConfigDataT<ThirdActivityData>.dataMap[ThirdIndex + 1].Reward).Key, FirstEntry(ConfigDataT<ThirdActivityData>.dataMap[ThirdIndex + 1].Reward).Value);
                            exchangePanel.SetStateData(exchangeData);
                            exchangePanel.Show();
                        }
                    }
                    InActionPlay = false;
                }
                else
                {
                    InActionPlay = false;
                    // A failed save refunds the totems, releases the lock and shows the lottery
                    // error.
                    ReturnCubeConsume();
                    TipData tipData = new TipData(EnumDataDef.TipType.Confirm, UILanguage.LotteryException);
                    TipPanel tp = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData);
                    tp.Show();
                }
            });
        }
        else
        {
            // ThirdActivityRandom returned -1, so no cell is animated and the totems are refunded
            // at once.
            InActionPlay = false;
            ReturnCubeConsume();
            TipData data = new TipData(EnumDataDef.TipType.Confirm, UILanguage.LotteryException);
            TipPanel tp = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(data);
            tp.Show();
        }
    }

    // 抽奖失败时退还图腾
    void ReturnCubeConsume()
    {
        // Adds CubeConsume back to the DataCenter player data and saves, undoing the deduction in
        // ThirdActivityBtnClick.
        DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PropDataName.OwnTotem] += CubeConsume;
        OwnTotem.SetText("图腾数:" + DataCenter.Instance.PlayerData.PropDataInfo[(int)EnumDataDef.PropDataName.OwnTotem]);
        DataCenter.Instance.PlayerData.SaveConfigData();
    }

    public int ThirdActivityRandom()
    {
        int outResult = -1;
        // Needs exactly eight server weights; otherwise -1 is returned and the caller refunds.
        if (MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability != null && MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability.Count == 8)
        {
            int rd = -1;
            //服务器的几率获取问题
            int sums = 0;
            foreach (int item in MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability)
            {
                sums += item;
            }
            // Weighted pick against running sums: weights 5, 10, 20, … and rd 12 fail rd < 5 but
            // pass rd < 15, giving slot 1. An rd at or above the total of all eight leaves -1.
            rd = RandomHelper.GetRandom(sums);
            int a = MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability[0];
            int b = MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability[1];
            int c = MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability[2];
            int d = MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability[3];
            int e = MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability[4];
            int f = MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability[5];
            int g = MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability[6];
            int h = MonoSingleton<ActivityOnlineCtl>.Instance.l_Probability[7];
            if (rd < a)
            {
                outResult = 0;
            }
            else if (rd < a + b)
            {
                outResult = 1;
            }
            else if (rd < a + b + c)
            {
                outResult = 2;
            }
            else if (rd < a + b + c + d)
            {
                outResult = 3;
            }
            else if (rd < a + b + c + d + e)
            {
                outResult = 4;
            }
            else if (rd < a + b + c + d + e + f)
            {
                outResult = 5;
            }
            else if (rd < a + b + c + d + e + f + g)
            {
                outResult = 6;
            }
            else if (rd < a + b + c + d + e + f + g + h)
            {
                outResult = 7;
            }
        }

        return outResult;
    }


    private bool CombinationPackage(int PropID)
    {
        // Inclusive ID range 11011 to 11021.
        if (PropID >= 11011 && PropID <= 11021)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private bool BillPackage(int PropID)
    {
        // Inclusive range between the Bill10 and Bill100 enum values.
        if (PropID >= (int)EnumDataDef.PropDataName.Bill10 && PropID <= (int)EnumDataDef.PropDataName.Bill100)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void GetGiftProp(KeyValuePair<int,int> reward)
    {
        // A combination package pays the contents of the shop entry linked by searchShopID, and
        // only when that id is non-zero and the count is 1; otherwise this branch grants nothing.
        if (CombinationPackage(reward.Key))//组合包形式
        {
            if (ConfigDataT<PropData>.dataMap[reward.Key].searchShopID != 0 && reward.Value == 1)//某个道具关联商店
            {
                PlayerData data = DataCenter.Instance.PlayerData;
                Dictionary<int, int> bounsProp = ConfigDataT<Shopdata>.dataMap[ConfigDataT<PropData>.dataMap[reward.Key].searchShopID].getItem;
                foreach (KeyValuePair<int, int> item in bounsProp)
                {
                    data.AllAdd(item.Key, item.Value);
                }
                GetPropContextInfo tp = new GetPropContextInfo(bounsProp, "Image/CommonIcon/", "TitleCongratulationsGet");
                ShowPanel<GetPropPanel>(tp);
            }
        }
        else if (BillPackage(reward.Key))//话费卡
        {
            // Bill rewards only show a tip here.
            TipData tipData = new TipData(EnumDataDef.TipType.Confirm, "话费的兑换,还没实现部分!");
            TipPanel tp = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData);
            tp.Show();
        }
        else
        {
            // Any other reward is paid as a single prop with its count and shown in the
            // GetPropPanel summary.
            Dictionary<int, int> bounsProp = new Dictionary<int, int>();
            bounsProp.Add(reward.Key, reward.Value);
            PlayerData data = DataCenter.Instance.PlayerData;
            foreach (KeyValuePair<int, int> item in bounsProp)
            {
                data.AllAdd(item.Key, item.Value);
            }
            GetPropContextInfo tp = new GetPropContextInfo(bounsProp, "Image/CommonIcon/", "TitleCongratulationsGet");
            ShowPanel<GetPropPanel>(tp);
        }

    }


#endregion
    #region 活动页面
    void ActivitySecondInit()
    {
        if (RotationTurntableChoose != null)
        {
            RotationTurntableChoose.PlayForward();//每次打开这个界面就显示0的位置。
        }
    }
    //转换页签
    public void TabOnlyUse(int id)
    {
        // Clears the five tab bits, then sets bit id; id 2 leaves the low bits at 00100.
        TabClean();
        TabOneUse |= (1 << id);
    }

    /// <summary>
    /// Bit i set means tab i is selected; SelectTab reads it through TabOnlyCheck.
    /// </summary>
    int TabOneUse;

    public bool TabOnlyCheck(int id)
    {
        return (TabOneUse & (1 << id)) > 0;
    }
    public void TabClean()
    {
        // 31 masks bits 0 to 4, the five tab bits; higher bits, such as the one set by
        // SelectTab(5), are left as they are.
        TabOneUse &= ~(31);
    }
    /// <summary>
    /// Sets the selection bit, updates all five tab sprites and page visibility, then runs the
    /// build for the selected page. The exchange tab (3) needs no build because OnCreate wires its
    /// controls, and the wheel and cube builds have no once-guard, so they refresh on every
    /// selection.
    /// </summary>
    void SelectTab(int Tabindex)
    {
        TabOnlyUse(Tabindex);
        TabHandleBtn[0].SetSprit(TabOnlyCheck(0) ? ChooseTrue : ChooseFalse);
        TabHandleBtn[1].SetSprit(TabOnlyCheck(1) ? ChooseTrue : ChooseFalse);
        TabHandleBtn[2].SetSprit(TabOnlyCheck(2) ? ChooseTrue : ChooseFalse);
        TabHandleBtn[3].SetSprit(TabOnlyCheck(3) ? ChooseTrue : ChooseFalse);
        TabHandleBtn[4].SetSprit(TabOnlyCheck(4) ? ChooseTrue : ChooseFalse);

        for (int i = 0; i < TabHandleTF.Count; i++)
        {
            TabHandleTF[i].gameObject.SetActive(TabOnlyCheck(i));
        }

        if (TabOnlyCheck(0))
        {
            TabHandleTF[0].gameObject.SetActive(TabOnlyCheck(0));
            AOnlineDayUIInit();
        }
        if (TabOnlyCheck(1))
        {
            TabHandleTF[1].gameObject.SetActive(TabOnlyCheck(1));
            SecondActivityUIInit();
        }
        if (TabOnlyCheck(2))
        {
            TabHandleTF[2].gameObject.SetActive(TabOnlyCheck(2));
            ACubeZhuanPanUIInit();
        }
        if (TabOnlyCheck(4))
        {
            TabHandleTF[4].gameObject.SetActive(TabOnlyCheck(4));
            AOnlineTimeUIInit();
        }
    }
    //需要消除的标签
    void HideFlag()
    {
        // Called from Show_Init and OnHide, so each show starts with empty page-build flags.
        AOnlineDayFlag = false;
        ARoundZhuanPanFlag = false;
        ACubeZhuanPanFlag = false;
        AExchangeFlag = false;
        AOnlineTimeFlag = false;
        // Also drops InActionPlay, so a spin, draw or exchange cut off by hiding doesn't leave the
        // panel locked.
        InActionPlay = false;
    }
    #endregion
}
