/*
 * Builds the level-victory screen and applies the rewards and progress for the win. OnShow drives
 * it all: it picks a role to show, stores the stars and the next unlocked level, raises the high
 * score, adds diamonds and gold, then starts the score count-up and star coroutines. PlayStarsAni
 * turns the action buttons on once the stars have appeared, or OnGiftFinished does so after a gift
 * flow. Button handlers play the panel's hide animation, wait 0.3 seconds, then hide the panel and
 * switch game state. OnHide undoes OnShow's data watch and releases the model render.
 */
using UnityEngine;
using System.Collections;
using UGUI;
using System.Text;
using System.Collections.Generic;
using UnityEngine.UI;
using EnumDataDef;
using UnityEngine.Events;

public class VictoryPanel : UIBoxBase
{

    RenderIdleUnit idleUnit;
    Animator charaAni;

    private int costTypeID;

    //button
    UIButton GainBtn;
    UIButton CloseBtn;
    UIButton NextLvBtn;
    UIButton ReplayBtn;
    UIButton CharacterBtn;

    //scoreBoard
    UGUI.UITweenPosition scoreBoardTween;
    //modelBoard
    UGUI.UITweenPosition modelBoardTween;

    //角色model
    RawImage ModelRawImage;

    //scoreBoard
    UIText ScoreText;
    UIText HighScore;
    UIText CoinNum;

    /// <summary>
    /// Role shown on the model board and offered by GainBtn; chosen by CacheRandomRoleID.
    /// </summary>
    private int onShowRoleID = 0;
    List<int> RoleIdList;

    GameObject HeartImg;
    UIText LevelTex;
    List<UIStarItem> stars;
    //------------------------------
    GameObject victoryGoalItem;

    int curGamePass;
    /// <summary>
    /// Final score target for the SetScoreText count-up; held as a float so the lerp works in
    /// floats.
    /// </summary>
    float MaxScore;
    GameObject Reward;

    GiftState giftState;
    #region unity callback
    protected override void OnCreate()
    {
        RoleIdList = new List<int>();
        stars = new List<UIStarItem>();
        //scoreBoard
        ScoreText = GetElement<UIText>("ScoreBoard/ScoreText");
        HighScore = GetElement<UIText>("ScoreBoard/HighScore");
        CoinNum = GetElement<UIText>("ScoreBoard/Coin/CoinNum");
        scoreBoardTween = transform.Find("ScoreBoard").GetComponent(typeof(UITweenPosition)) as UITweenPosition;
        modelBoardTween = transform.Find("ModelBoard").GetComponent(typeof(UITweenPosition)) as UITweenPosition;

        ReplayBtn = GetElement<UIButton>("ScoreBoard/Btn/ReplayBtn");
        ReplayBtn.OnBindEventClick(OnReplay);

		NextLvBtn = GetElement<UIButton>("ScoreBoard/Btn/NextLvBtn");
		NextLvBtn.OnBindEventClick(OnNextBtn);

        CharacterBtn = GetElement<UIButton>("ScoreBoard/Btn/CharacterBtn");
        CharacterBtn.OnBindEventClick(OnJumpCharacter);

        //modelBoard
        GainBtn = GetElement<UIButton>("ModelBoard/GainBtn");
        GainBtn.OnBindEventClick(OnGainBtn);

        CloseBtn=GetElement<UIButton>("CloseBtn");
        CloseBtn.OnBindEventClick(OnClose);

        ModelRawImage = transform.Find("ModelBoard/Model").GetComponent(typeof(RawImage)) as RawImage;

        victoryGoalItem = transform.Find("ScoreBoard/GoalPad/GoalItem0").gameObject;

        stars.Add(GetElement<UIStarItem>("ScoreBoard/Star1"));
        stars.Add(GetElement<UIStarItem>("ScoreBoard/Star2"));
        stars.Add(GetElement<UIStarItem>("ScoreBoard/Star3"));

        HeartImg = transform.Find("ModelBoard/HpGrid/HeartImg0").gameObject;
        LevelTex = GetElement<UIText>("ModelBoard/LevelTex");
        Reward = transform.FindChild("ScoreBoard/Reward").gameObject;
        Reward.SetActive(false);
        // Picks the showcase role once here; WaitOnReplay picks again so each later showing can
        // offer a different role.
        CacheRandomRoleID();
    }

    //数据改变后刷新ui
    void OnCharaDataUpdate(object Parameter)
    {
        //如果是解锁了 
        if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(onShowRoleID))
        {
            GainBtn.Hide();
        }
        else GainBtn.Show();
    }

    /// <summary>
    /// Collects every role in RoleStateDic that is neither the current role nor unlocked and picks
    /// one at random. If all roles are excluded, it falls back to the current role, so onShowRoleID
    /// always names a real role.
    /// </summary>
    void CacheRandomRoleID()
    {
        int curRoleID = DataCenter.Instance.RoleDataHandle.curRoleID;
        RoleIdList.Clear();
        foreach (var kvp in DataCenter.Instance.RoleDataHandle.RoleStateDic)
        {
            //已解锁的
            bool isUnlock = DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(kvp.Key);

            if (kvp.Key == curRoleID || isUnlock) continue;

            RoleIdList.Add(kvp.Key);
        }

        if (RoleIdList.Count > 0)
        {
            int randomIndex = UnityEngine.Random.Range(0, RoleIdList.Count);
            onShowRoleID = RoleIdList[randomIndex];
        }
        else onShowRoleID = curRoleID;
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Paired with the UnWatch in OnHide, so role data changes refresh GainBtn only while the
        // panel is visible.
        BindingWatcher.Instance.Watch(BindingDataBase.ClassType.RoleDataHandle, OnCharaDataUpdate);
        PassDataHandle pass = DataCenter.Instance.PassData;
        curGamePass = pass.curGamePass;
        CloseBtn.image.enabled = false;
        // Read before this win's stars are stored below. For example, a saved 2 that becomes 3
        // stars this time still counts as the first three-star result and earns the diamond
        // reward.
        bool isFirstThreeStars = false;
        if (pass.PassInfo[curGamePass] != 3){
            isFirstThreeStars = true;
        }
        AudioManager.Instance.StopAudio(ConfigDataT<PassData>.dataMap[DataCenter.Instance.PassData.curGamePass].BGMusic);
        AudioManager.Instance.PlayAudio("UI_levelup", DataCenter.Instance.PlayerData.UICameraTrans, false, false, EnumDataDef.AudioType.BgMusic, 1f);
        //角色model
       idleUnit = new RenderIdleUnit(ModelRawImage);
      SetModelBoard();
        // When GiftManager is in one of the four pass-win gift states, the buttons are not hidden
        // here. OnGiftFinished shows them later instead.
        if (MonoSingleton<GiftManager>.Instance.giftState != GiftState.PassWinBronzeGift && MonoSingleton<GiftManager>.Instance.giftState != GiftState.PassWinGoldGift && MonoSingleton<GiftManager>.Instance.giftState != GiftState.PassWinSilverGift && MonoSingleton<GiftManager>.Instance.giftState != GiftState.PassWinUnFreeGift)
        {
            // Set only in this branch, from the star count before this win, so 0 means the level
            // had never been cleared.
            GameData.Instance.IsFirsWin = pass.PassInfo[pass.curGamePass] == 0;
            if (GameData.Instance.IsFirsWin)
            {
                // Hides the action buttons until PlayStarsAni finishes, so they can't be pressed
                // during the star animation.
                ShowHideButtons();
            }
            else if (ConfigDataT<PassData>.dataMap[pass.curGamePass].starAward[3] != 0)
            {
                //几率掉落金币则不能显示
                ShowHideButtons();
            }
        }
        // Read before the current result is written, so a first clear of level 3 still reports
        // true here.
        DataCenter.Instance.PlayerData.IsThirdPassFirstWin =  pass.PassInfo[3] == 0;
        //-------------------------------------
        RoleDataHandle roleData = DataCenter.Instance.RoleDataHandle;
        int id = roleData.BindIdWithLevel(roleData.curRoleID);
        // Clearing the level is worth one star, and each reached goal adds one. With two goals
        // both reached, the count is 3.
        int getStarCount = 1;
        for (int i = 0; i < GameData.Instance.goalsInneed.Count; i++)
        {
            if (GameData.Instance.GoalReachCheck(GameData.Instance.goalsInneed[i]))
                ++getStarCount;

        }

        //set根据消除是否达成了目标条件 判断是不是更新了星星数量
        //防止作弊修改星星数据 获得的星星要大于上次得的星星 才刷新星星数量。
        if (getStarCount > pass.PassInfo[pass.curGamePass])
        {
            // Stars are only ever raised here, so a weaker replay never lowers a saved result.
            pass.PassInfo[pass.curGamePass] = getStarCount;
        }

        //成功解锁的到第几关
        if (pass.curUnlockPass == pass.curGamePass && pass.curGamePass < pass.MaxPassCount)
        {
            // Unlock only advances when the player won their furthest unlocked level. The new
            // level is seeded with 0 stars, which marks it as unlocked but not yet cleared.
            pass.curUnlockPass++;
            pass.PassInfo[pass.curUnlockPass] = 0;
            DataCenter.Instance.PassData = pass;
        }

        for (int i = 0; i < 3; i++)
        {
            var strBulider = new StringBuilder();
            strBulider.AppendFormat("GoalItem{0}", i);
            // GoalItem0 is the template clone, marked IsSample. Items 1 and 2 show goals 0 and 1
            // of goalsInneed, so at least two goals must exist.
            VictoryGoalItem goalItem = AddElement<VictoryGoalItem>(victoryGoalItem, strBulider.ToString());
            if (i == 0)
                goalItem.IsSample = true;

            if (i == 1)
            {
                goalItem.SetGoalReach(GameData.Instance.GoalReachCheck(GameData.Instance.goalsInneed[0]));
                goalItem.SetInfo(ConfigDataT<PassData>.dataMap[pass.curGamePass].star2Content);
            }
            else if (i == 2)
            {
                goalItem.SetGoalReach(GameData.Instance.GoalReachCheck(GameData.Instance.goalsInneed[1]));
                goalItem.SetInfo(ConfigDataT<PassData>.dataMap[pass.curGamePass].star3Content);
            }
        }

        int score = GameData.Instance.CurScore;

        //set高分
        if (score > pass.HighScores[pass.curGamePass - 1])
        {
            // HighScores is indexed from zero while PassInfo is indexed by the level number, hence
            // the -1.
            pass.HighScores[pass.curGamePass - 1] = score;
            DataCenter.Instance.PassData = pass;
        }
        MaxScore = score;
        StartCoroutine("SetScoreText");
        var strHigh = new StringBuilder();
        strHigh.AppendFormat("最高分: <color=#FFFF00>{0}</color>", pass.HighScores[pass.curGamePass - 1]);
        HighScore.SetText(strHigh.ToString());

        TaskLogic taskLogic = new TaskLogic();
        taskLogic.ScoreCount(score);
        GameData run = GameData.Instance;
        // Reports this run's counters to the task system; missing prop counts default to 0.
        taskLogic.LogicSaveAction(new TaskLagicSaveInfo { pEndPoint = (int)run.Distance, KillMasterNum = run.KillMasterNum, MultJumprNum = run.MultJumprNum,
            MagnetUseNum = run.MagnetUseNum, HugeUseNum = run.HugeUseNum, FlyUseNum = run.FlyUseNum, KillObstacle = run.KillObstacle, BoundCount = run.BoundCount,
            GoldStarNum = run.GainPropCtn.GetValueOrDefault((int)PropDataName.GoldStar), SilverStarNum = run.GainPropCtn.GetValueOrDefault((int)PropDataName.SilverStar), CopperStarNum = run.GainPropCtn.GetValueOrDefault((int)PropDataName.BronzeStar) });

        //加金币
        if (getStarCount == 3 && isFirstThreeStars)
        {
            // starAward[3] is paid as diamonds (OwnDiamond) only on the first three-star result,
            // and the Reward badge shows the amount.
            int passCoin = ConfigDataT<PassData>.dataMap[curGamePass].starAward[3];
            Reward.transform.FindChild("CoinNum").GetComponent<Text>().text = "+" + passCoin;
            Reward.SetActive(true);
            DataCenter.Instance.PlayerData.AddProp((int)PropDataName.OwnDiamond, passCoin);
        }

        if (curGamePass % 5 == 0)
        {
            // The character shortcut appears only on every fifth level, and only when the player
            // fell short of three stars.
            CharacterBtn.gameObject.SetActive(getStarCount != 3);
        }
        else
        {
            CharacterBtn.gameObject.SetActive(false);
        }

        StringBuilder strCoin = new StringBuilder();
        // goldAdd is a percentage bonus of the role at its current level; goldAdd 20 gives a rate
        // of 1.2.
        float goldAddRate = ConfigDataT<RoleAttrData>.dataMap[id].goldAdd / 100f + 1;
        int nomalAward = ConfigDataT<PassData>.dataMap[pass.curGamePass].passRewards;
        if (GameData.Instance.IsFirsWin)
        {
            nomalAward += (int)(ConfigDataT<PassData>.dataMap[pass.curGamePass].passRewards * 0.5f);
        }
        // Worked example: passRewards 100, first win adds 50 for 150, and score 12000 adds 12 for
        // 162. Times 1.2 that gives 194.4, which is truncated to 194 gold.
        nomalAward += (int)(MaxScore * 0.001f);
        int goldAward = (int)(nomalAward * goldAddRate);
        PlayerData playerData = DataCenter.Instance.PlayerData;
        DataCenter.Instance.PlayerData.AddProp((int)PropDataName.OwnGold, goldAward);
        DataCenter.Instance.PlayerData = playerData;
        strCoin.AppendFormat("<color=#FFFF00>{0}</color>", goldAward);
        CoinNum.SetText(strCoin.ToString());
        StartCoroutine("PlayStarsAni");

        CheckGuideStep();

    }

    /// <summary>
    /// Counts the score up by moving 6% of the remaining gap each frame. The loop stops once the
    /// gap is 20 or less, which keeps each step at least 1.2, so the int cast never stalls it. Any
    /// key press jumps straight to the final score.
    /// </summary>
    IEnumerator SetScoreText()
    {
        float LerpScore = 0;
        ScoreText.SetText(((int)LerpScore).ToString());
        while (MaxScore - LerpScore > 20)
        {
            LerpScore = (int)Mathf.Lerp(LerpScore, MaxScore, 0.06f);
            ScoreText.SetText(((int)LerpScore).ToString());
            if (Input.anyKeyDown)
            {
                LerpScore = MaxScore;
                ScoreText.SetText(((int)MaxScore).ToString());
                StopCoroutine("SetScoreText");
            }
            yield return null;
        }

        ScoreText.SetText(((int)MaxScore).ToString());
        StopCoroutine("SetScoreText");
    }

    /// <summary>
    /// Starts the tutorial step for levels 1 to 5 when that guide group is still 0. The level-5
    /// check stands apart from the else-if chain, but only one case can match a given level.
    /// </summary>
    void CheckGuideStep()
    {
        if (DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.FirstStart] == 0 && curGamePass == 1)
        {
            GuideManager.Instance.StartGuide(new GuidStep6NextPass(NextLvBtn));
        }
        else if (DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.Second] == 0 && curGamePass == 2)
        {
            // Gives CloseBtn its own sorting canvas before the level-2 guide points at it.
            CloseBtn.gameObject.AddMissingComponent<Canvas>().overrideSorting = true;
            GuideManager.Instance.StartGuide(new GuidStep9CloseSecondPass(CloseBtn));
        }
        else if (DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.Third] == 0 && curGamePass == 3)
        {
            GuideManager.Instance.StartGuide(new GuidStep13CloseThirdPass(CloseBtn));
        }
        else if (DataCenter.Instance.PlayerData.GuideGroup[(int)GuideGroup.Forth] == 0 && curGamePass == 4)
        {
            GuideManager.Instance.StartGuide(new GuidStep17Close4thPass(CloseBtn));
        }
        if (DataCenter.Instance.PlayerData.GuideGroup[5] == 0 && curGamePass == 5)
        {
            GuideManager.Instance.StartGuide(new GuidStep20ClosePet(CloseBtn));
        }
    }

    //--------------------------------modelBoard--------------------------
    void SetModelBoard()
    {
        RoleDataHandle roleData = DataCenter.Instance.RoleDataHandle;

        //如果是解锁了 
        if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(onShowRoleID))
        {
            GainBtn.Hide();
        }
        else GainBtn.Show();

        // Hearts use the role's initial HP at its bound level; MaxHp sets how many heart slots are
        // drawn.
        int hp = ConfigDataT<RoleAttrData>.dataMap[roleData.BindIdWithLevel(onShowRoleID)].initialHp;
        int MaxHp = ConfigDataT<RoleData>.dataMap[onShowRoleID].maxHP;
        int MaxGrade = ConfigDataT<RoleData>.dataMap[onShowRoleID].maxGrde;
        int level = roleData.RoleLevelDic[onShowRoleID];

        // AddIdle can return null, so the show trigger is only set when an Animator came back.
        charaAni = idleUnit.AddIdle(onShowRoleID, new Vector3(0, 0, 0));
        if (charaAni != null)
        {
            charaAni.SetTrigger("ShowTrigger");
        }

        //红色心
        for (int i = 0; i < MaxHp; i++)
        {
            var strBulider = new StringBuilder();
            strBulider.AppendFormat("HeartImg{0}", i);
            UIImage HeartImgColor = AddElement<UIImage>(HeartImg, strBulider.ToString());
            if (i == 0)
                HeartImgColor.IsSample = true;

            // Hearts below current HP are white and the rest cyan; for example, hp 3 and MaxHp 5
            // give three white and two cyan.
            HeartImgColor.SetColor(i < hp ? Color.white : Color.cyan);

        }

        StringBuilder strLevel = new StringBuilder();
        strLevel.AppendFormat("{0}/{1}", level, MaxGrade);
        //当前等级/满级等级
        LevelTex.SetText(strLevel.ToString());


    }

    /// <summary>
    /// Waits one frame, then shows star 1 unconditionally and star i when i is at most the number
    /// of goals reached. This matches the getStarCount rule in OnShow.
    /// </summary>
    IEnumerator PlayStarsAni()
    {
        //等待上次动作结束

        yield return null;

        stars[0].Show();

        int hitedGoalCount = 0;
        for (int i = 0; i < GameData.Instance.goalsInneed.Count; i++)
        {
            if (GameData.Instance.GoalReachCheck(GameData.Instance.goalsInneed[i]))
                ++hitedGoalCount;

        }

        for (int i = 1; i < stars.Count; i++)
        {
            if (i <= hitedGoalCount)
                stars[i].Show();
        }

        // 在星星动画完成后，下一关按钮才可以点击
        ShowHideButtons(true);
    }



    void OnReplay(GameObject go)
    {
        // Without enough energy, shows a confirm tip whose confirm action jumps to the energy shop
        // instead of replaying.
        if (EnergyManager.Instance.EneryEnough())
        {
            ShowAnimationPlay(false);
            // The 0.3 second delay lets the hide animation started above play before the panel
            // actually hides.
            WaitMethod("WaitOnReplay", 0.3f);
        }
        else
        {
            var tipData = new TipData(TipType.Confirm, UILanguage.Engerylacking, null);
            // GSMian 本身就是 BaseState
            var tipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData, null);
            tipPanel.OnTipConfirm = tipPanel.JumpShopPhysic;
            tipPanel.Show();
        }
    }

    void OnGameInsideQuitConfirm(GameObject go)
    {
        EnergyManager.Instance.EnergyPackageShow();
    }

    void WaitOnReplay()
    {
      
        Hide();
        // Picks a fresh showcase role before the next time the panel is shown.
        CacheRandomRoleID();
        EnergyManager.Instance.EneryPauseAction();
    }

    void OnClose(GameObject go)
    {
        ShowAnimationPlay(false);
        WaitMethod("WaitOnClose",0.3f);
    }
    void WaitOnClose() { 
        Hide();
        GameStateManager.Instance.ChangeGS<GSMain>();
    }

    void OnNextBtn(GameObject go)
    {
        ShowAnimationPlay(false);
        WaitMethod("WaitOnNext",0.3f);
    }
    void WaitOnNext()
    {
        Hide();
        GameStateManager.Instance.ChangeGS(new GSMain(new jumpPageCommand()));
    }
    /// <summary>
    /// A non-zero costType means the role is bought with that prop, so a confirm dialog is shown.
    /// Zero opens the role's gift UI instead.
    /// </summary>
    void OnGainBtn(GameObject go)
    {
        // Stored in the field so NoEnough2Pay can tell which prop was short.
        costTypeID = ConfigDataT<RoleData>.dataMap[onShowRoleID].costType;
        if (costTypeID != 0)
        {
            int costval = ConfigDataT<RoleData>.dataMap[onShowRoleID].costValue;
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("是否花费<color=#3A5FCD>{0}{1}</color>购买该角色？", ConfigDataT<PropData>.dataMap[costTypeID].tips,costval);
            var tipData = new TipData(TipType.ConfirmCancle, builder.ToString(), null);
            var tipPanel = ShowPanel<TipPanel>(tipData, null);
            tipPanel.OnTipConfirm = OnConfirmBuyRole;
        }
        else//非普通角色  弹出礼包
        {
            MonoSingleton<GiftManager>.Instance.OpenSignleCharaGiftUI(onShowRoleID);
        }
    }

    void OnJumpCharacter(GameObject go)
    {
        ShowAnimationPlay(false);
        WaitMethod("WaitOnJumpCharacter", 0.3f);
    }

    private void WaitOnJumpCharacter()
    {
        Hide();
        GameStateManager.Instance.ChangeGS(new GSMain(new jumpPageCharacter()));
    }

    void OnConfirmBuyRole(GameObject go)
    {
        PlayerData playerData = DataCenter.Instance.PlayerData;
        int costType = ConfigDataT<RoleData>.dataMap[onShowRoleID].costType;
        int costVal = ConfigDataT<RoleData>.dataMap[onShowRoleID].costValue;
        // MinusProp reports whether the player could pay. On success the role is granted, both
        // data handles are written back, GainBtn is hidden and the reward panel opens.
        if (playerData.MinusProp(costType, costVal))
        {
            RoleDataHandle roleData = DataCenter.Instance.RoleDataHandle;
            playerData.AllAdd(onShowRoleID, 0);// 后面的参数用不到， 随便填了
            DataCenter.Instance.RoleDataHandle = roleData;
            DataCenter.Instance.PlayerData = playerData;
            GainBtn.Hide();
            Dictionary<int, int> getPropList = new Dictionary<int, int>();
            getPropList.Add(onShowRoleID, 1);
            GetPropContextInfo getPropInfo = new GetPropContextInfo(getPropList, "Image/CommonIcon/", "TitleCongratulationsGet");
            ShowPanel<GetPropPanel>(getPropInfo, null);
        }
        else
        {
            // Invoked with zero delay rather than called directly, so the shortage message is
            // deferred out of the confirm callback.
            Invoke("NoEnough2Pay", 0);
        }
    }

    void NoEnough2Pay()
    {
        // This cost type goes to GiftManager's shortage flow; any other type shows a tip naming
        // the missing prop.
        if (costTypeID == 10042)
        {
            MonoSingleton<GiftManager>.Instance.DiamondAndGiftUnEnough();
        }
        else
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("{0}不足！", ConfigDataT<PropData>.dataMap[costTypeID].name);
            var tipData = new TipData(TipType.Confirm, builder.ToString(), null);
            ShowPanel<TipPanel>(tipData, null);
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Stops a star animation still in progress so the stars it would show stay hidden, then
        // hides every star for the next showing.
        StopCoroutine("PlayStarsAni");
        for (int i = 0; i < stars.Count; i++)
            stars[i].Hide();
        idleUnit.ReleaseSourse();
        BindingWatcher.Instance.UnWatch(BindingDataBase.ClassType.RoleDataHandle, OnCharaDataUpdate);
    }

    public override void Hide()
    {
        base.Hide();

        // Clears the gift state both here and in GiftManager, so the next OnShow does not treat a
        // finished gift as still pending.
        giftState = GiftState.Nagative;
        MonoSingleton<GiftManager>.Instance.giftState = GiftState.Nagative;
    }

    #endregion

    #region callback
    /// <summary>
    /// Rewinds both board tweens to their start and plays them forward together.
    /// </summary>
    void PlayJumpInAnimate()
    {
        scoreBoardTween.ResetToBeginning();
        scoreBoardTween.PlayForward();


        modelBoardTween.ResetToBeginning();
        modelBoardTween.PlayForward();
    }


    #endregion

    #region override

    /// <summary>
    /// 礼包一定是在所有操作数据之后调用，所以覆盖父类方法，执行出礼包后的操作。
    /// </summary>
    public override void OnGiftFinished()
    {
        base.OnGiftFinished();

        ShowHideButtons(true);
    }

    /// <summary>
    /// With isShow false, all buttons are hidden. With isShow true, the three action buttons
    /// appear, and GainBtn appears only if the showcased role is still locked.
    /// </summary>
    private void ShowHideButtons(bool isShow = false)
    {
        //上一角色解锁的礼包可不显示，即GainBtn应该有持久性
        bool isRoleUnlock = DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(onShowRoleID);
        if(isShow && !isRoleUnlock)
        {
            GainBtn.Show();
        }
        else
        {
            GainBtn.Hide();
        }
        ReplayBtn.gameObject.SetActive(isShow);
        NextLvBtn.gameObject.SetActive(isShow);
        CloseBtn.gameObject.SetActive(isShow);
    }
    #endregion

}
