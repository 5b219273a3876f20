/*
 * Builds the pass-select map and pages through it by chapter, ten passes per chapter and three
 * chapters, with a star-total gift for each chapter. On show, InitLevels clones a level element
 * for each pass present in PassInfo. It then positions it from itemPositions and marks the newest
 * unlocked pass with a bobbing pointer. SetScrollValue picks the starting chapter from that pass,
 * and SetChapter scrolls the content and refreshes the arrows, fog and star gift. On hide, all
 * cloned items are destroyed and passItems is cleared, so every show rebuilds them from current
 * data. GiftPoint is a timed reward element gated by unlocked pass and elapsed hours.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;


/// <summary>
/// 关卡选择界面
/// </summary>
public class PassSelectPanel : UIBoxBase
{
    public Sprite lockedLv;
    public Sprite UnlockedLv;

    /// <summary>
    /// Shared reference to DataCenter's pass map, keyed by pass id, whose value is negative when
    /// the pass is locked.
    /// </summary>
    private Dictionary<int, int> passInfo;
    /// <summary>
    /// Filled in pass order by InitLevel; SetChapter reads it by position, ten entries per chapter.
    /// </summary>
    private List<UIPassItem> passItems;
    private UGUI.UITweenPosition CurLvPoint;
    private GiftPoint GiftPoint1;
    private GiftPoint GiftPoint2;
    private GiftPoint GiftPoint3;
    private UnityEngine.UI.BetterScroll PassScrollView;
    
    private UnityEngine.RectTransform Content;
    
    private UnityEngine.UI.HorizontalLayoutGroup Grid;
    private GameObject LevelItem;
    private GameObject LevelBossItem;
    
    private int maxPass;


    //新版界面使用

    private UIButton LeftArrow;
    private UIButton RightArrow;
    private int Nowchapter;
    private int Maxchapter;
    private UIButton StarGift;

    //新版界面使用
    private UnityEngine.UI.Text StarCountText;
    private GameObject exclamation;
    private int NowStarCount;

    private GameObject DenseFog;//禁止箭头前路上的关卡迷雾

    /// <summary>
    /// itemPositions must hold an entry for each pass up to maxPass, because InitLevel reads
    /// itemPositions[index - 1].
    /// </summary>
    public Vector3 firstPos = new Vector3(160, 0, 0);

    public int Space = 230;

    [SerializeField]
    public List<Vector3> itemPositions = new List<Vector3>();

    /// <summary>
    /// Stars a chapter needs for its gift: ten passes with up to three stars each.
    /// </summary>
    private int TargetCount = 30;


    /// <summary>
    /// 界面被创建的时候.
    /// </summary>
    protected override void OnCreate()
    {
        base.OnCreate();

        passInfo = DataCenter.Instance.PassData.PassInfo;
        maxPass = DataCenter.Instance.PassData.MaxPassCount;
        passItems = new List<UIPassItem>();

        //新版界面
        LeftArrow = GetElement<UIButton>("Switch/LeftArrow");
        RightArrow = GetElement<UIButton>("Switch/RightArrow");

        LeftArrow.OnBindEventClick(SwitchClick);
        RightArrow.OnBindEventClick(SwitchClick);

        StarGift = GetElement<UIButton>("StarGift");
        StarGift.OnBindEventClick(SwitchClick);

        StarCountText = transform.FindChild("StarGift/Text").GetComponent<UnityEngine.UI.Text>();
        exclamation = transform.FindChild("StarGift/exclamation").gameObject;
        DenseFog = transform.FindChild("Switch/RightArrow/DenseFog").gameObject;
        //新版界面

        PassScrollView = transform.Find("PassScrollView").GetComponent(typeof(UnityEngine.UI.BetterScroll)) as UnityEngine.UI.BetterScroll;
        Content = PassScrollView.transform.Find("Content").GetComponent(typeof(UnityEngine.RectTransform)) as UnityEngine.RectTransform;

        GetElement<UIButton>("BackBtn").OnBindEventClick(OnBackClick);
        CurLvPoint = Content.Find("CurLvPoint").GetComponent<UGUI.UITweenPosition>();
        LevelItem = Content.Find("LevelItem00").gameObject;
        LevelBossItem = Content.Find("LevelBossItem00").gameObject;

        Maxchapter = 3;
        Nowchapter = 1;

        // Makes sure the detail panel is not left open over the map when this panel is created.
        HidePanel<PassInfoPanel>();
    }

    protected override void OnShow()
    {
        //使用统计信息上传
        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "selectlevel", "1");
        //播放音乐
        AudioManager.Instance.PlayAudio("UI_common_open", DataCenter.Instance.PlayerData.UICameraTrans);
        //刷新TOP层级
        this.ShowPanel<CommonPanel>();
        //初始化并一直UI
        InitLevels();

        PassScrollView.ChacheChildren();//这里要强制刷新一下滑动控件的子物体，这样后面的滑动缓存才能正确读取到物体

        // Runs after InitLevels because SetChapter reads passItems to total the chapter's stars.
        SetScrollValue();

        //检测是否有引导
        CheckGuideStep();
    }


    /// <summary>
    /// 设置界面显示
    /// </summary>
    private void SetScrollValue()
    {
        int curUnlockPass = DataCenter.Instance.PassData.curUnlockPass;
        // A value of 0 is treated as pass 1 so the first chapter is chosen.
        if (curUnlockPass == 0) curUnlockPass = 1;
        // Ten passes per chapter, rounded up: pass 15 gives ceil(1.5) = chapter 2, and pass 21
        // gives chapter 3.
        Nowchapter = Mathf.CeilToInt(curUnlockPass * 0.1f);

        // An offset of 0 only applies Nowchapter and refreshes the page.
        SetChapter(0);
    }

#region 设置引导
    /// <summary>
    /// 设置引导
    /// </summary>
    private void CheckGuideStep()
    {
        //第一关
        if (DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.Second] == 0)
        {
            //第一关引导
            GuideManager.Instance.StartGuide(new GuidStep7AutoPassInfo());
            // The step-seven guide is marked finished right after starting, so it is not offered
            // again; the return keeps the later guide from also starting.
            GuideManager.Instance.FinishGuide((int)GuideState.StepSevenStep);
            return;
        }

        if (DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.Third] == 1
            && DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.Forth] == 0)
        {
            GuideManager.Instance.StartGuide(new GuidStep15AutoPassInfo());
            return;
        }
    }
    #endregion


    private void SetPigAward()
    {
        GiftPoint1.Show();
        GiftPoint2.Show();
        GiftPoint3.Show();
    }

    /// <summary>
    /// Ints the levels.(根据本地数据增减对应的关卡)
    /// </summary>
    private void InitLevels()
    {
        Transform targetTran = null;
        int curUnlockPass = DataCenter.Instance.PassData.curUnlockPass;
        // Passes missing from passInfo get no item, and the pointer is placed only if the current
        // unlocked pass has an item.
        for (int key = 1; key <= maxPass; key++)
        {
            if (passInfo.TryGetValue(key, out int lockFlag))//返回关卡ID，若返回 >= 0，则为解锁，否则表示没有解锁
            {
               
                UIPassItem passItem = InitLevel(key, lockFlag);//初始化关卡
                if (key == curUnlockPass) targetTran = passItem.transform;
            }
        }
        if (targetTran != null)
        {
            SetCurLvPointAni(targetTran);
        }
    }

    /// <summary>
    /// 初始化关卡, 并返回index值.
    /// </summary>
    /// <param name="index">Index.</param>
    /// <param name="lockFlag">是否解锁？</param>
    private UIPassItem InitLevel(int index, int lockFlag)
    {
        StringBuilder sb = new StringBuilder();
        int curUnlockPass = DataCenter.Instance.PassData.curUnlockPass;
        UIPassItem levelItem;
        // Every fifth pass uses the boss template; pass 5 becomes "LevelBossItem05" and pass 7
        // becomes "LevelItem07". Only boss clones are activated explicitly here.
        if (index % 5 == 0)
        {
            sb.AppendFormat("LevelBossItem{0:D2}", index);
            levelItem = AddElement<UIPassItem>(LevelBossItem, sb.ToString());
            levelItem.gameObject.SetActive(true);
        }
        else
        {
            sb.AppendFormat("LevelItem{0:D2}", index);
            levelItem = AddElement<UIPassItem>(LevelItem, sb.ToString());
        }
        levelItem.passId = index;

        // state keeps the raw lockFlag; SetChapter adds it to the star total unless it is -1.
        levelItem.state = lockFlag;

        levelItem.SetPassUI();
        levelItem.SetPosition(itemPositions[index - 1]);

        passItems.Add(levelItem);
        // Locked passes fall back to UnlockedLv when lockedLv is not assigned in the inspector.
        if (lockFlag < 0 && lockedLv != null)
        {
            levelItem.SetSprit(lockedLv);
        }
        else
        {

            levelItem.SetSprit(UnlockedLv);
        }
        return levelItem;
    }

    /// <summary>
    /// 设置移动光标的位置，并使之打开.
    /// </summary>
    /// <param name="targetTran">Target tran.</param>
    private void SetCurLvPointAni(Transform targetTran)
    {
        // The tween bobs between 60 and 70 units above the target item.
        CurLvPoint.from = targetTran.localPosition + Vector3.up * 60;
        CurLvPoint.to = targetTran.localPosition + Vector3.up * 70;
        // Moving it to the last sibling draws the pointer above the level items that were cloned
        // after it.
        CurLvPoint.transform.SetAsLastSibling();
        CurLvPoint.gameObject.SetActive(true);
    }

    protected override void OnHide()
    {
        //销毁所有动态添加的元素
        base.RemoveDynamicElements(true);
        passItems.Clear();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "selectlevel", "2");
        //隐藏TOP层级
        this.HidePanel<CommonPanel>();
    }

    //返回模式选择界面
    private void OnBackClick(GameObject go)
    {
        ShowAnimationPlay(true);
        // WaitMethod resolves WaitOnBack by name after the 0.3 s close animation, so its name must
        // match this string.
        WaitMethod("WaitOnBack", 0.3f);
    }

    private void WaitOnBack()
    {
        Hide();
        this.ShowPanel<RushModPanel>();
    }

    private void TouShuBtnClick(GameObject go)
    {
        if (go.name.Equals("TouShuBtn"))
        {
            this.ShowPanel<TouShuPanel>();
        }
    }

    /// <summary>
    /// 箭头和礼包点击时的逻辑
    /// </summary>
    /// <param name="go"></param>
    private void SwitchClick(GameObject go)
    {
        int updown = 0;
        if (go.name.Equals("LeftArrow"))
        {
            updown = -1;
        }
        else if (go.name.Equals("RightArrow"))
        {
            // The right arrow advances only while its second child is inactive.
            if (!RightArrow.transform.GetChild(1).gameObject.activeSelf)
                updown = 1;
        }
        else if (go.name.Equals("StarGift"))
        {
            // Chapter gift: 40, 80 or 120 diamonds for chapters 1 to 3. The chapter is then
            // flagged claimed in ChapterGiftInfo, and SetChapter(0) hides the gift button.
            if (NowStarCount >= TargetCount)
            {
                Dictionary<int, int> rewards = new Dictionary<int,int>();
                switch (Nowchapter)
                {
                    case 1:
                        rewards.Add((int)EnumDataDef.PropDataName.OwnDiamond, 40);
                        break;
                    case 2:
                        rewards.Add((int)EnumDataDef.PropDataName.OwnDiamond, 80);
                        break;
                    case 3:
                        rewards.Add((int)EnumDataDef.PropDataName.OwnDiamond, 120);
                        break;
                }

                PlayerData p = DataCenter.Instance.PlayerData;
                foreach (KeyValuePair<int, int> item in rewards)
                {
                    p.AllAdd(item.Key, item.Value);
                }
                p.ChapterGiftInfo[Nowchapter-1] = 1;
                DataCenter.Instance.PlayerData = p;

                GetPropContextInfo context = new GetPropContextInfo(rewards, "Image/CommonIcon/", "TitleCongratulationsGet");
                ShowPanel<GetPropPanel>(context);
                SetChapter(0);
            }
            else
            {
                // When the total is short, a plain confirm tip shows the current and target star
                // counts, such as 24 / 30.
                TipData tData = new TipData(EnumDataDef.TipType.Confirm, "未达到目标数量\n星星： " + NowStarCount + " / " + TargetCount, null);
                TipPanel tPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tData);
                tPanel.Show();
            }

        }

        // Every click ends here. Left gives -1, an allowed right click gives +1, and a gift click
        // gives 0, which only refreshes the page.
        SetChapter(updown);
        AudioManager.Instance.PlayAudio("UI_common_button", DataCenter.Instance.PlayerData.UICameraTrans);
    }

    /// <summary>
    /// 设置章节切换时的界面显示
    /// </summary>
    /// <param name="updown"></param>
    private void SetChapter(int updown)
    {
        // Wraps around: going left from chapter 1 gives chapter 3, and going right from chapter 3
        // gives chapter 1.
        Nowchapter += updown;
        if (Nowchapter < 1)
        {
            Nowchapter = Maxchapter;
        }
        else if (Nowchapter > Maxchapter)
        {
            Nowchapter = 1;
        }
        
        if (DataCenter.Instance.PlayerData.ChapterGiftInfo[Nowchapter-1] == 1)
        {
            StarGift.gameObject.SetActive(false);
        }
        else
        {
            StarGift.gameObject.SetActive(true);
            NowStarCount = 0;
            // Chapter 2 sums passItems[10] through passItems[19], skipping locked entries whose
            // state is -1.
            for (int i = (Nowchapter - 1) * 10; i < Nowchapter * 10; i++)
            {
                if (passItems[i].state != -1)
                {
                    NowStarCount = NowStarCount + passItems[i].state;
                }
            }
            if (NowStarCount >= TargetCount)
            {
                exclamation.SetActive(true);
            }
            else
            {
                exclamation.SetActive(false);
            }
            StarCountText.text = NowStarCount + "/" + TargetCount;
        }

        // Each chapter is a 1280-wide page, so chapters 1, 2 and 3 put the content at -640, -1920
        // and -3200.
        Content.anchoredPosition = new Vector2(640 - 1280 * Nowchapter, 0);
        // Culling is recomputed after the content jumps, so items on the new page become visible.
        PassScrollView.SetItemCulling();
        LeftArrow.gameObject.SetActive(true);
        RightArrow.gameObject.SetActive(true);
        // Both arrows are re-enabled first, then the one at the edge is hidden, so the first and
        // last chapters hide only the arrow that points past them.
        if (Nowchapter == 1)
        {
            LeftArrow.gameObject.SetActive(false);
        }
        else if (Nowchapter == Maxchapter)
        {
            RightArrow.gameObject.SetActive(false);
        }

        // With curUnlockPass 12, (12 - 1) * 0.1 = 1.1, so fog is off on chapter 1 and on for
        // chapters 2 and 3.
        if ((DataCenter.Instance.PassData.curUnlockPass - 1) * 0.1f < Nowchapter)
        {
            DenseFog.SetActive(true);
        }
        else
        {
            DenseFog.SetActive(false);
        }

    }


    private class GiftPoint : UIElement
    {
        /// <summary>
        /// Row key into DiamondAwardData, also used as a one-based index into PigAwardsTime; it
        /// must be set through SetAward before the element is shown.
        /// </summary>
        private int id;
        private bool AwardEnable = false;
        private UIElement Cont;

        private UIButton GiftIcon;
        private UIButton Idle;

        protected override void OnCreate()
        {
            base.OnCreate();
            Cont = GetElement<UIElement>("Cont");
            GiftIcon = GetElement<UIButton>("Cont/GiftIcon");
            Idle = GetElement<UIButton>("Cont/Idle");

            GiftIcon.OnBindEventClick(OnDiamondClick);
            Idle.OnBindEventClick(OnDiamondClick);
        }

        private void OnDiamondClick(GameObject go)
        {

            GainReward();
        }

        private void GainReward()
        {
            int gainType = ConfigDataT<DiamondAwardData>.dataMap[id].gainType;
            int gainValue = ConfigDataT<DiamondAwardData>.dataMap[id].gainValue;

            PlayerData p = DataCenter.Instance.PlayerData;
            p.AllAdd(gainType, gainValue);
            DataCenter.Instance.PlayerData = p;

            Dictionary<int, int> prop = new Dictionary<int, int>();
            prop.Add(gainType, gainValue);

            GetPropContextInfo context = new GetPropContextInfo(prop, "Image/CommonIcon/", "TitleCongratulationsGet");
            // The claim time is reset only when the reward panel is confirmed, through onConfirm,
            // not when the reward is granted here.
            ShowPanel<GetPropPanel>(context).onConfirm += OnGainSucess;
        }

        private void OnGainSucess()
        {
            ResetPigRewardTime();
            // After the timer resets, a further gift is requested only when DropB_Function returns
            // 1.
            if (SingletonNoMono<SystemCaller>.Instance.DropB_Function() == 1)
            {
                MonoSingleton<GiftManager>.Instance.GetBeautifulGift();
            }
        }

        private void ResetPigRewardTime()
        {
            PlayerData p = DataCenter.Instance.PlayerData;
            p.PigAwardsTime[id - 1] = System.DateTime.Now.ToString();
            DataCenter.Instance.PlayerData = p;
            ConfigState();
        }

        public void SetAward(int id)
        {
            this.id = id;
        }

        protected override void OnShow()
        {
            base.OnShow();
            transform.SetAsLastSibling();
            ConfigState();
        }

        private void ConfigState()
        {
            AwardEnable = false;

            PlayerData p = DataCenter.Instance.PlayerData;
            int curUnlockPass = DataCenter.Instance.PassData.curUnlockPass;
            // The reward unlocks only once the current pass is strictly above the configured
            // unlockLevel.
            bool unlockPass = curUnlockPass > ConfigDataT<DiamondAwardData>.dataMap[id].unlockLevel;


            if (unlockPass)
            {
                // gapTime is in hours; a gapTime of 2 needs more than 7200 seconds since the
                // stored claim time.
                int targetTime = ConfigDataT<DiamondAwardData>.dataMap[id].gapTime * 3600;
                System.DateTime now = System.DateTime.Now;
                // PigAwardsTime stores DateTime.Now.ToString() from ResetPigRewardTime, and it is
                // parsed back here.
                System.DateTime lastAwardTime = System.DateTime.Parse(p.PigAwardsTime[id - 1]);
                if ((now - lastAwardTime).TotalSeconds > targetTime)
                {
                    AwardEnable = true;
                }
            }
            Refresh();
        }


        private void OnEnable()
        {
            // Without a tweener there is nothing to play, so enabling the element does nothing.
            if (DefaultTweener == null)
            {
                return;
            }
            else
            {
                base.PlayShowAnimation();
            }
        }

        private void Refresh()
        {
            if (AwardEnable)
            {
                Cont.Show();
            }
            else
            {
                Cont.Hide();
            }
        }

    }
}
