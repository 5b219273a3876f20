/*
 * Holds the player's progress and settings in memory: LoadConfigData copies them from SystemConfig
 * when the object is built, and SaveConfigData writes them back and then calls
 * SystemConfig.SaveConfig. Several int fields are bit sets, read and changed with masks of 1 <<
 * id: GameMode, GameCtl, DailyRegistration, GameBattleSpaceState and ActivityControl. Prop counts
 * live in PropDataInfo. AddProp, MinusProp and AllAdd send ids that belong to roles or pets to
 * RoleDataHandle and PetDataHandle through DataCenter. Three activity trackers keep per-step
 * states, and the gamemode string decides which gift ids IsGiftShow answers false for.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class PlayerData
{
    /// <summary>
    /// LoadConfigData runs after the field initializers, so GiftList already exists when
    /// InitGiftMode fills it. The two first-open flags are set afterwards and SaveConfigData never
    /// writes them, so they start true on every new instance.
    /// </summary>
    public PlayerData()
    {
        LoadConfigData();
        IsFirstOpenPetUI = true;
        isFirstOpenCharacterUI = true;
    }

    public string Name
    {
        get;
        set;
    }

    public int Gender
    {
        get;
        set;
    }

    public int Vip
    {
        get;
        set;
    }

    public int Level
    {
        get;
        set;
    }

    public int Exp
    {
        get;
        set;
    }

    public string lastOfflineTime
    {
        get;
        set;
    }

    public int Credit
    {
        get;
        set;
    }

    public int maxCredit
    {
        get;
        set;
    }

    public int SetSystemFlag
    {
        get;
        set;
    }
    public string FreeDrawTime
    {
        get;
        set;
    }

    public int GoldNum
    {
        get;
        set;
    }

    public int DiamondNum
    {
        get;
        set;
    }

	public Dictionary<int, int> GuideGroup { get; set; }
	public List<int> FinishedGuides { get; set; }
	public int SuperQiangBought { get; set; }
    public EnumDataDef.GameMode curGameMode;
    public Dictionary<int, int> PropDataInfo = new Dictionary<int, int>();
    public int GameSpaceState;
    public int GameBattleSpaceState;
    public Dictionary<int, int> ChallengeTimesInfo { get; set; } = new Dictionary<int, int>();

    public Transform UICameraTrans;

    /// <summary>
    /// These are set from GameCtl bits 0 and 1 at load only. Writing them does not change GameCtl,
    /// and GameCtl is the value SaveConfigData persists.
    /// </summary>
    public bool IsMusicOpen;
    public bool IsSoundOpen;

    public int FreeReoveryTime;

    public int QualityLevel { get; set; }

    public int GameMode { get; set; }
    public int GameCtl { get; set; }
    public bool isFirstOpenCharacterUI;
    public bool IsFirstOpenPetUI;
    public bool IsThirdPassFirstWin;
    public int DailyRegistration { get; set; }
    public int CurGoldCarbonCount { get; set; }
    public DateTime GoldCarbonTime { get; set; }
    public int CurMiniGameScore { get; set; }
    public List<int> CDkeyNum { get; set; }
    public List<int> ChapterGiftInfo { get; set; }
    public int GameDay { get; set; }
    public int GameYear { get; set; }
    public int LandGameDay { get; set; }
    public int LandGameYear { get; set; }

    public DateTime EngeryTime { get; set; }
    public List<int> DailyNum { get; set; }
	public Dictionary<int, int> TaskState { get; set; }
	public Dictionary<int, int> TaskCount { get; set; }
	public Dictionary<int, int> EndlessState { get; set; }
	public int curEndlessTaskID { get; set; }
	public int CurEndlessTaskCnt { get; set; }
    public int HistoryHighScore { get; set; }
    public int WeeklyHighScore { get; set; }
    public DateTime EndlessRefreshTime { get; set; }
    public List<int> GoodsIDList { get; set; }
	public List<string> PigAwardsTime { get; set; }
	public bool SDK_flag = true;

	public Dictionary<int,int> FirstActivityStateDic{get;set;}//首個活動，判斷是否可領取，領了沒，未判斷值為-1，未滿足條件為0，可領取為1，已領取為2
	public DateTime LandFirstActivtyGameTimeStart{get;set;}//地面遊戲開始時間判斷

	public int LandSecondActivtyStata{get;set;}//第2個活動是否領了

	public int PlateHopeToGetIndex{get;set;}

	public int LandThirdActivtyStata{get;set;}//第3個活動，未开始為0，正在進行為1，可領取為2

	public int CubeHopeToGetIndex{get;set;}



	public Dictionary<int,int> FifthActivityStateDic{get;set;}
	public float LandFifthActivtyGameTime{get;set;}
	public Dictionary<int,int> FifthActivityStateEx{get;set;}

    #region Config



    /// <summary>
    /// Reloads SystemConfig, then copies every persisted value out of SystemConfig.Instance.
    /// Collections are taken as the references it returns; no copy is made here. Four time fields
    /// come back through DateTime.Parse, which uses the current culture, as the ToString calls in
    /// SaveConfigData do, and throws FormatException on a string it cannot read.
    /// </summary>
    public void LoadConfigData()
    {
        SystemConfig.LoadConfig();
        PropDataInfo = SystemConfig.Instance.PropDataInfo;
        GameMode = SystemConfig.Instance.GameMode;
        GameCtl = SystemConfig.Instance.GameCtl;
        GameDay = SystemConfig.Instance.GameDay;
        GameYear = SystemConfig.Instance.GameYear;
        LandGameDay = SystemConfig.Instance.LandGameDay;
        LandGameYear = SystemConfig.Instance.LandGameYear;
		TaskState = SystemConfig.Instance.TaskState;
		TaskCount = SystemConfig.Instance.TaskCount;
		EndlessState = SystemConfig.Instance.EndlessState;
		curEndlessTaskID = SystemConfig.Instance.curEndlessTaskID;
		CurEndlessTaskCnt = SystemConfig.Instance.CurEndlessTaskCnt;
        HistoryHighScore = SystemConfig.Instance.HistoryHighScore;
        WeeklyHighScore = SystemConfig.Instance.WeeklyHighScore;
        DailyRegistration = SystemConfig.Instance.DailyRegistration;
        CurGoldCarbonCount = SystemConfig.Instance.CurGoldCarbonCount;
        CurMiniGameScore = SystemConfig.Instance.CurMiniGameScore;
        CDkeyNum = SystemConfig.Instance.CDkeyNum;
        ChapterGiftInfo = SystemConfig.Instance.ChapterGiftInfo;
        GoldCarbonTime = DateTime.Parse(SystemConfig.Instance.GoldCarbonTime);
        QualityLevel = SystemConfig.Instance.QualityLevel;
        GoodsIDList = SystemConfig.Instance.GoodsIDList;
		FinishedGuides = SystemConfig.Instance.FinishedGuides;
        PigAwardsTime = SystemConfig.Instance.PigAwardsTime;
		GuideGroup = SystemConfig.Instance.GuideGroup;
		SuperQiangBought = SystemConfig.Instance.SuperQiangBought;
        EngeryTime = DateTime.Parse(SystemConfig.Instance.EngeryTime);
        EndlessRefreshTime = DateTime.Parse(SystemConfig.Instance.EndlessRefreshTime);
        DailyNum = SystemConfig.Instance.DailyNum;
        IsMusicOpen = GameCtlStateCheck(0);
        IsSoundOpen = GameCtlStateCheck(1);
        FreeReoveryTime = SystemConfig.Instance.FreeReoveryTime;
		FirstActivityStateDic = SystemConfig.Instance.FirstActivityStateDic;//首個活動，判斷是否可領取，領了沒，未判斷值為-1，未滿足條件為0，可領取為1，已領取為2
		LandFirstActivtyGameTimeStart = DateTime.Parse(SystemConfig.Instance.LandFirstActivtyGameTimeStart);

		LandSecondActivtyStata = SystemConfig.Instance.LandSecondActivtyStata;

		LandThirdActivtyStata = SystemConfig.Instance.LandThirdActivtyStata;

		FifthActivityStateDic = SystemConfig.Instance.FifthActivityStateDic;
		FifthActivityStateEx = SystemConfig.Instance.FifthActivityStateEx;
		LandFifthActivtyGameTime = SystemConfig.Instance.LandFifthActivtyGameTime;

        // This runs last. gamemode is not read from SystemConfig, so on a new object it is still
        // null and InitGiftMode seeds the gift list here.
        InitGiftMode();
    }

    /// <summary>
    /// Writes the same values back in the opposite direction, then persists them through
    /// SystemConfig.SaveConfig. Level, Exp, GoldNum, DiamondNum, ActivityControl and gamemode are
    /// not part of this write.
    /// </summary>
    public void SaveConfigData()
    {
        //Update SystemConfig
        SystemConfig.Instance.PropDataInfo = PropDataInfo;
        SystemConfig.Instance.GameMode = GameMode;
        SystemConfig.Instance.GameCtl = GameCtl;
        SystemConfig.Instance.GameDay = GameDay;
        SystemConfig.Instance.GameYear = GameYear;
        SystemConfig.Instance.LandGameDay = LandGameDay;
        SystemConfig.Instance.LandGameYear = LandGameYear;
        SystemConfig.Instance.TaskState = TaskState;
        SystemConfig.Instance.TaskCount = TaskCount;
        SystemConfig.Instance.EndlessState = EndlessState;
        SystemConfig.Instance.curEndlessTaskID = curEndlessTaskID;
        SystemConfig.Instance.CurEndlessTaskCnt = CurEndlessTaskCnt;
        SystemConfig.Instance.HistoryHighScore = HistoryHighScore;
        SystemConfig.Instance.WeeklyHighScore = WeeklyHighScore;
        SystemConfig.Instance.DailyRegistration = DailyRegistration;
        SystemConfig.Instance.CurGoldCarbonCount = CurGoldCarbonCount;
        SystemConfig.Instance.CurMiniGameScore = CurMiniGameScore;
        SystemConfig.Instance.CDkeyNum = CDkeyNum;
        SystemConfig.Instance.ChapterGiftInfo = ChapterGiftInfo;
        SystemConfig.Instance.GoldCarbonTime = GoldCarbonTime.ToString();
        SystemConfig.Instance.QualityLevel = QualityLevel;
        SystemConfig.Instance.GoodsIDList = GoodsIDList;
        SystemConfig.Instance.GuideGroup = GuideGroup;
		// With fewer than six entries, each of keys 1 to 6 that is missing is added with value 0.
		// For example, {1:3, 4:1} gains keys 2, 3, 5 and 6. The count is read from GuideGroup, but
		// the keys are added to SystemConfig.Instance.GuideGroup.
		if (GuideGroup.Count < 6)
		{
			for (int i = 0; i < 6; i++)
			{
				if (!SystemConfig.Instance.GuideGroup.ContainsKey(i + 1))
					SystemConfig.Instance.GuideGroup.Add(i + 1, 0);
			}
		}
        SystemConfig.Instance.PigAwardsTime = PigAwardsTime;
		SystemConfig.Instance.SuperQiangBought = SuperQiangBought;
        SystemConfig.Instance.EngeryTime = EngeryTime.ToString();
        SystemConfig.Instance.EndlessRefreshTime = EndlessRefreshTime.ToString();
        SystemConfig.Instance.DailyNum = DailyNum;
        SystemConfig.Instance.FreeReoveryTime = FreeReoveryTime;
		SystemConfig.Instance.FirstActivityStateDic = FirstActivityStateDic;//首個活動，判斷是否可領取，領了沒，未判斷值為-1，未滿足條件為0，可領取為1，已領取為2
		SystemConfig.Instance.LandFirstActivtyGameTimeStart = LandFirstActivtyGameTimeStart.ToString();

		SystemConfig.Instance.LandSecondActivtyStata = LandSecondActivtyStata;

		SystemConfig.Instance.LandThirdActivtyStata = LandThirdActivtyStata;

		SystemConfig.Instance.FifthActivityStateDic = FifthActivityStateDic;
		SystemConfig.Instance.FifthActivityStateEx = FifthActivityStateEx;
		SystemConfig.Instance.LandFifthActivtyGameTime  = LandFifthActivtyGameTime;
        SystemConfig.SaveConfig();
    }

    /// <summary>
    /// Bits 0 and 1 are cleared first, so at most one of them stays set. For id 1 the result has
    /// bit 1 (value 2) set and bit 0 cleared, and higher bits are kept.
    /// </summary>
    public void GameBattleSpaceStateChange(int id)
    {
        GameBattleSpaceStateClean();
        GameBattleSpaceState = GameBattleSpaceState | (1 << id);
    }
    public bool GameBattleSpaceStateCheck(int id)
    {
        return (GameBattleSpaceState & (1 << id)) > 0;
    }
    /// <summary>
    /// ~(1 + 2) is ...11111100, so only the two lowest bits are cleared.
    /// </summary>
    public void GameBattleSpaceStateClean()
    {
        GameBattleSpaceState = GameBattleSpaceState & (~(1 + 2));
    }

    /// <summary>
    /// Sets bit id, so id 3 ORs in 8, and saves at once. For an int, C# takes the shift count
    /// modulo 32, so id 32 would land on bit 0.
    /// </summary>
    public void GameModeStateAdd(int id)
    {
        GameMode = GameMode | (1 << id);

        SaveConfigData();
    }
    public bool GameModeStateCheck(int id)
    {
        return (GameMode & (1 << id)) > 0;
    }

    /// <summary>
    /// At load, GameCtl bit 0 feeds IsMusicOpen and bit 1 feeds IsSoundOpen. Both the add and the
    /// clear save immediately.
    /// </summary>
    public void GameCtlStateAdd(int id)
    {
        GameCtl = GameCtl | (1 << id);
        SaveConfigData();
    }
    public bool GameCtlStateCheck(int id)
    {
        return (GameCtl & (1 << id)) > 0;
    }
    public void GameCtlStateMin(int id)
    {
        GameCtl = GameCtl & ~(1 << id);
        SaveConfigData();
    }
    /// <summary>
    /// 七日任務
    /// </summary>
    public void DailyStateAdd(int id)
    {
        // Unlike the GameMode and GameCtl setters, this does not save; the bit is persisted only
        // when SaveConfigData next runs.
        DailyRegistration = DailyRegistration | (1 << id);
    }
    public bool DailyStateCheck(int id)
    {
        return (DailyRegistration & (1 << id)) > 0;
    }
    /// <summary>
    /// Counts the set bits among bits 0 to 6 in order and returns true as soon as the count passes
    /// id + 1. Example: id 1 with bits 0, 2 and 3 set reaches count 3 at bit 3, and 3 &gt; 2 gives
    /// true. With only two bits set it returns false.
    /// </summary>
    public bool DailyDayCheck(int id)
    {
        int count = 0;
        if (id >= 0 || id <= 6)
        {
            for (int i = 0; i <= 6; i++)
            {
                if ((DailyRegistration & (1 << i)) > 0)
                {
                    count += 1;
                    if (count > id + 1)
                        return true;
                }
            }
        }
        else return false;
        return false;
    }
    /// <summary>
    /// ~ is applied before the shift, so the mask is ...FF00. Bits 0 through 7 are cleared, higher
    /// bits are kept, and the result is saved.
    /// </summary>
    public void DailySevenClean()
    {
        DailyRegistration = DailyRegistration & (~127 << 1);
        SaveConfigData();
    }
    public void DailyFlagClean()
    {
        DailyRegistration = DailyRegistration & (~(1 << (int)EnumDataDef.Daily.Flag));
        SaveConfigData();
    }

    /// <summary>
    /// ActivityControl is neither loaded nor saved, so these bits last only as long as this object.
    /// </summary>
    public bool ActivityIndexControl(int index)
    {
        return (ActivityControl & (1 << index)) > 0;
    }

    public void ActivityIndexAdd(int index,bool flag = true)
    {
        if(flag)
            ActivityControl = ActivityControl | (1 << index);
    }
    public void ActivityIndexClean()
    {
        ActivityControl = 0;
    }


    //首個活動，判斷是否可領取，領了沒，未判斷值為-1，未滿足條件為0，可領取為1，已領取為2
	public int FirstActivityState(int x_num)
	{
        // Throws KeyNotFoundException when x_num has no entry.
        return FirstActivityStateDic[x_num]; 
        
	}

	/// <summary>
	/// 返回有沒有寶箱可打開-1是沒有
	/// </summary>
    public int FirstActivityCanGet()
	{
		int x_backNum = -1;

        // Walks keys 0 to Count - 1, so the dictionary needs consecutive keys starting at 0.
        // Returns the first key whose state is 1.
        for (int i = 0; i < FirstActivityStateDic.Count; i++)
        {
            if (FirstActivityStateDic[i] == 1)
            {
                x_backNum = i;
                break;
            }
        }

		return x_backNum;
	}

	public void FirstActivityHadGet(int x_num)
	{
		// The indexer setter inserts x_num if it is missing.
		FirstActivityStateDic[x_num] = 2;
	}

	public void FirstActivityClean()
	{
        // The keys are copied to a list first because assigning through the indexer while
        // enumerating Keys can throw InvalidOperationException. Every step becomes 0, including
        // steps already taken.
        foreach(int key in new List<int>(FirstActivityStateDic.Keys))
        {
            FirstActivityStateDic[key] = 0;
        }
	}

	/// <summary>
	/// 從地上遊戲開始時判斷哪個活動游標可用
	/// </summary>
	public void FirstActivityAction()
	{
        // At most one step is moved forward. If a step already holds 1, nothing changes. Otherwise
        // the first step at 0 becomes 1, and steps at 2 or -1 are passed over. Example: {0:2, 1:0,
        // 2:0} becomes {0:2, 1:1, 2:0}.
        for (int i = 0; i < FirstActivityStateDic.Count; i++)
        {
            if (FirstActivityStateDic[i] == 1)
                break;//有進行中的任務
            if (FirstActivityStateDic[i] == 0)
            {
                FirstActivityStateDic[i] = 1;
                break;
            }
        }
	}

	public int SecondActivityStata()
	{
		return LandSecondActivtyStata;

	}

	/// <summary>
	/// Sets 1 without checking the current state, so calling it after SecondActivityHadGet moves
	/// the state from 2 back to 1.
	/// </summary>
	public void SecondActivityAction()
	{
		LandSecondActivtyStata = 1;
	}

	public void SecondActivityHadGet()
	{
		LandSecondActivtyStata  = 2;
	}

	public int ThirdActivityStata()
	{
        return LandThirdActivtyStata;
       
	}

	public void ThirdActivityAction()
	{
        LandThirdActivtyStata = 1;
	}

	public void ThirdActivityHadGet()
	{
		LandThirdActivtyStata = 2;
	}

    /// <summary>
    /// An id not yet in PropDataInfo is tried as a role, then as a pet. A match unlocks it and
    /// returns without recording a prop, and num is ignored. Only an id that matches neither
    /// becomes a new prop entry. An existing entry simply adds num, with no range check.
    /// </summary>
    public void AddProp(int id, int num)
    {
        if (!PropDataInfo.ContainsKey(id))
        {
            //如果是角色或寵物返回，用同組道具喚起對應功能
            if (DataCenter.Instance.RoleDataHandle.RoleStateDic.ContainsKey(id))
            {
                DataCenter.Instance.RoleDataHandle.UnlockRole(id);
                return;
            }
            if (DataCenter.Instance.PetDataHandle.PetStateDic.ContainsKey(id))
            {
                DataCenter.Instance.PetDataHandle.UnlockPet(id);

                return;
            }
            PropDataInfo.Add(id, num);
            Logger.Log("Add new prop: " + id);
        }
        else
        {
            PropDataInfo[id] += num;
        }
    }

    /// <summary>
    /// A missing id is first stored as 0, so it fails for any positive num. On shortage the method
    /// looks up the prop's name in ConfigDataT&lt;PropData&gt;.dataMap (the lookup throws if the id
    /// is absent), shows a tip and returns false, leaving the count unchanged. Only on success does
    /// it report the use to SystemCaller and subtract.
    /// </summary>
    public bool MinusProp(int id, int num)
    {
        if (!PropDataInfo.ContainsKey(id))
        {
            PropDataInfo.Add(id, 0);
        }
        if (PropDataInfo[id] < num)
        {
            if (id == (int)EnumDataDef.PropDataName.OwnDiamond)
            {
				StringBuilder strBuilder = new StringBuilder();
				strBuilder.AppendFormat("{0}不足！", ConfigDataT<PropData>.dataMap[id].name);
				TipData tipData = new TipData(EnumDataDef.TipType.Confirm, strBuilder.ToString());
                TipPanel diamondTip = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData);
				// Outside the UI game mode, GameStop halts the running scene before the gift route
				// below.
				if (GameStateManager.Instance.pCurrentGS.pGameMode != EGameMode.UI)
				{
					GameSceneManager.Instance.GameStop();
				}

                // IsGiftShow chooses the route. True opens SkillGiftPanel directly on a page
                // chosen by num. False points the tip's confirm action at the matching gift jump
                // and shows the tip.
                SkillGiftPanel skillGiftPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<SkillGiftPanel>();
                PlayerData pdata = DataCenter.Instance.PlayerData;
                if (pdata.IsGiftShow(id))
                {
                    if (num > 220)
                    {
                        skillGiftPanel.ShowPanel<SkillGiftPanel>((int)EnumDataDef.SkillGiftPage.SuperDiamond);
                    }
                    else
                    {
                        skillGiftPanel.ShowPanel<SkillGiftPanel>((int)EnumDataDef.SkillGiftPage.BigDiamond);
                    }
                }
                else
                {
                    
                    if (num > 220)
                    {
                        diamondTip.OnTipConfirm = diamondTip.JumpGiftSuperDiamond;
                    }
                    else
                    {
                        diamondTip.OnTipConfirm = diamondTip.JumpGiftBigDiamond;
                    }
                    diamondTip.Show();
                }
            }
            else if (id == (int)EnumDataDef.PropDataName.OwnGold)
            {
				StringBuilder strBuilder = new StringBuilder();
				strBuilder.AppendFormat("{0}不足！", ConfigDataT<PropData>.dataMap[id].name);
				TipData tipData = new TipData(EnumDataDef.TipType.Confirm, strBuilder.ToString());
                TipPanel goldTip = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData);
                // Inside the game and endless states the gold tip gets no shop jump and only
                // confirms.
                if ((GameStateManager.Instance.pCurrentGS.pGameState != EGameState.GSGame)//非游戏内
                    && (GameStateManager.Instance.pCurrentGS.pGameState != EGameState.GSEndless))
                {
                    goldTip.OnTipConfirm = goldTip.JumpShopGold;
                }
                goldTip.Show();
            }
            else
            {
				StringBuilder strBuilder = new StringBuilder();
				strBuilder.AppendFormat("{0}不足！", ConfigDataT<PropData>.dataMap[id].name);
				TipData tipData = new TipData(EnumDataDef.TipType.Confirm, strBuilder.ToString());
                TipPanel Tip = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TipPanel>(tipData);
                Tip.Show();
            }
            return false;
        }
        SingletonNoMono<SystemCaller>.Instance.Use(id,num,0);
        PropDataInfo[id] -= num;
        return true;
    }
    /// <summary>
    /// Also inserts a missing id with count 0, so even a check changes PropDataInfo. num defaults
    /// to 1.
    /// </summary>
    public bool CheckPropEnough(int id,int num = 1)
    {
        if (!PropDataInfo.ContainsKey(id))
        {
            PropDataInfo.Add(id, 0);
        }
        if (PropDataInfo[id] < num)
        {
            
            return false;
        }
        return true;
    }
    /// <summary>
    /// Tries the id against prop counts, pet food, pets and roles, in that order, and acts on the
    /// first match. Props add num and report diamond or gold gains. Pets and roles are unlocked and
    /// made current. An unknown id only logs an error, yet GetItem is still called with the name
    /// "not define". The DataCenter assignments store back the same objects read at the top.
    /// </summary>
    public void AllAdd(int id,int num = 0)
    {
        string name = "not define";
        RoleDataHandle rdh = DataCenter.Instance.RoleDataHandle;
        PetDataHandle pdh = DataCenter.Instance.PetDataHandle;
        PlayerData data = DataCenter.Instance.PlayerData;

        if (PropDataInfo.ContainsKey(id))
        {
            // The key is known to exist here, so AddProp always takes its increment branch.
            AddProp(id,num);
            if(id == (int)EnumDataDef.PropDataName.OwnDiamond || id == (int)EnumDataDef.PropDataName.OwnGold)
                SingletonNoMono<SystemCaller>.Instance.GainCoin(id,num);
            DataCenter.Instance.PlayerData = data;
            name = "道具";
        }
        else if (DataCenter.Instance.PetDataHandle.PetFoodDic.ContainsKey(id))
        {
            pdh.AddPetFood(id,num);
            DataCenter.Instance.PetDataHandle = pdh;
            name = "金蛋";
        }
        else if (pdh.PetStateDic.ContainsKey(id))
        {
            pdh.UnlockPet(id);
            pdh.curPetId = id;
            DataCenter.Instance.PetDataHandle = pdh;
            if (id == GameParam.GIFT_MONKEY)
            { 
                MonoSingleton<GiftManager>.Instance.RemovePetGift(); 
            }
            name = "金蛋";
        }
        else if (rdh.RoleStateDic.ContainsKey(id))
        {
            rdh.UnlockRole(id);
            rdh.curRoleID = id;
            DataCenter.Instance.RoleDataHandle = rdh;
            MonoSingleton<GiftManager>.Instance.RemoveRoleGift(id);
            name = "角色";
        }
        else
        {
            Logger.Error("新据异常:No Such Data!");
        }

        SingletonNoMono<SystemCaller>.Instance.GetItem(id,name,num,"not define");

    }

    /// <summary>
    /// Advances the endless task chain once CurEndlessTaskCnt has reached the current task's
    /// parameter and the id is still inside the bound derived from EndlessState.Count. Example:
    /// parameter 5 with count 5 marks the current id 2 and the next id 1, then resets the count to
    /// 0. With count 4 it returns and nothing changes.
    /// </summary>
    public void ExecuteEndlessTask()
    {
        int len = ConfigDataT<MissionNoEndData>.dataMap[curEndlessTaskID].parameter;
		int all = EndlessState.Count;
        if (CurEndlessTaskCnt < len || curEndlessTaskID >= all + 52500)
            return;
        EndlessState[curEndlessTaskID] = 2;
        curEndlessTaskID++;
        EndlessState[curEndlessTaskID] = 1;
        CurEndlessTaskCnt = 0;
        // High scores are updated from GameData only when an instance exists. EndlessRefreshTime
        // is stamped in either case.
        if (GameData.Instance != null)
        {
            int curScore = GameData.Instance.CurScore;
            if (curScore > HistoryHighScore)
            {
                HistoryHighScore = curScore;
            }
            if (curScore > WeeklyHighScore)
            {
                WeeklyHighScore = curScore;
            }
        }
		EndlessRefreshTime = DateTime.Now;
    }

	/// <summary>
	/// Every DayMissionData id is reset to not-active with count 0, and ids missing from either
	/// dictionary are added. Nothing is saved here.
	/// </summary>
	public void DailyTasksClean()
	{
	    foreach (KeyValuePair<int,DayMissionData> data in ConfigDataT<DayMissionData>.dataMap)
	    {
	        TaskState[data.Key] = (int)EnumMissionState.EMSNotAct;
	        TaskCount[data.Key] = 0;
	    }
	}

	/// <summary>
	/// Changes GoldNum only; the gold count in PropDataInfo is separate.
	/// </summary>
	public void AddGold(int num)
    {
        GoldNum += num;
    }

    /// <summary>
    /// Sets fixed starting values. SaveConfigData does not write Level, Exp, lastOfflineTime,
    /// GoldNum or DiamondNum, so those stay in memory only. ChallengeTimesInfo is cleared after the
    /// save.
    /// </summary>
    public void ReInitPlayerData()
    {
        Level = 5;
        Exp = 50;
        lastOfflineTime = "2015-11-06 08:39:32";
        GoldNum = 0;
        DiamondNum = 0;
        SaveConfigData();
        ChallengeTimesInfo.Clear();
    }

    public void InitGiftMode()
    {
        // Only a null gamemode triggers seeding, so a mode already set through SetGameMode is
        // kept.
        if (gamemode == null) //第1次初始化礼包显示判断
        {
            SetGameMode("0");//setgift
        }
    }

    /// <summary>
    /// Mode "1" empties GiftList. Any other value appends every GiftID without clearing first, so
    /// repeated calls list the same ids more than once.
    /// </summary>
    public void SetGameMode(string gm)
    {
        gamemode = gm;
        if (GetGameMode())
        {
            GiftList.Clear();
        }
        else
        {
            for (int i = 0; i < GiftID.Length; i++)
            {
                GiftList.Add(GiftID[i]);
            }
        }
    }
    public bool GetGameMode()
    {
        if (gamemode=="1")
            return true;
        return false;
    }

    /// <summary>
    /// Does nothing unless the mode is "1" and thisid is one of the GiftID entries. close removes
    /// it from GiftList; otherwise it is added at most once.
    /// </summary>
    public void SaveGift(int thisid, bool close)
    {
        if (!GetGameMode())
        {
            return;
        }
        for (int i = 0; i < GiftID.Length; i++)
        {
            if (GiftID[i] == thisid)
            {
                if (close)//关闭
                {
                    if (GiftList.Contains(thisid))
                    {
                        GiftList.Remove(thisid);
                    }
                }
                else//加入列表
                {
                    if (!GiftList.Contains(thisid))
                    {
                        GiftList.Add(thisid);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false only for ids in GiftList: in mode "0" that is both GiftID entries, and in mode
    /// "1" only the ids SaveGift has re-added.
    /// </summary>
    public bool IsGiftShow(int thisid)//true显示真实 false显示首购礼包值
    {
        if (!GiftList.Contains(thisid))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Bit set read by ActivityIndexControl. It starts at 0 and is never loaded or saved.
    /// </summary>
    public int ActivityControl;

    /// <summary>
    /// Null until InitGiftMode runs; GetGameMode treats only "1" as on.
    /// </summary>
    public string gamemode;
    private int[] GiftID = { 41, 42 };
    private List<int> GiftList = new List<int>();
    #endregion
}
