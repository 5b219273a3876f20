/*
 * Holds one player's saved game state: props, passes and scores, roles, pets, tasks, endless mode,
 * activity flags and assorted timers. The constructor runs Init, which fills the defaults. Most
 * collections are seeded from ConfigDataT<...>.dataMap config tables. Energy and daily revive
 * counts are seeded from the EnergyManager and GameGlobalData singletons, so those tables and
 * singletons must be ready before a LocalSetting is built. Many collections are keyed by config
 * ids, so the same ids must be used when they are looked up later.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;


public class LocalSetting 
{
	/// <summary>
	/// Caps how many roles Init seeds: only the first four role-table entries whose key ends in 101
	/// are added to RoleStateDic and RoleLevelDic.
	/// </summary>
	private int MaxRoleNum = 4;
	/// <summary>
	/// Caps pet seeding: the pet counters start at 1 and break once they exceed this value, so at
	/// most five pets enter PetStateDic and PetExpDic.
	/// </summary>
	private int MaxPetNum = 5;
	/// <summary>
	/// Inclusive range of prop ids seeded into PropDataInfo; 10001 through 10121 gives 121 entries,
	/// all 0 except energy and revives.
	/// </summary>
	private int PropDataFirst = 10001;
	private int PropDataLast = 10121;
	public LocalSetting()
	{
		Init();
	}
	public int id{get;set;}
	//离线时间
	public string lastOfflineTime{get;set;}

	public Dictionary<int, int> PropDataInfo{get;set;}
	//PassID -- 0：Lock 1：Current 2：Complete
	public Dictionary<int, int> PassInfo{get;set;}

	//已解锁关卡
	public int curUnlockPass{get;set;}

	//当前游戏内关卡
	public int curGamePass{get;set;}	

	//关卡的数量
	public int MaxPassCount{get;set;}
		
	//关卡最高分数
	public List<int> HighScores{get;set;}
		
	//排行榜
	public List<int> Rank{get;set;}

	//新手引导进入列表（Key：GroupID）
	//0：引导类型。 1：已清理引导
	public Dictionary<int, int> GuideGroup{get;set;}

	//以完成的新手引导
	public List<int> FinishedGuides{get;set;}

	//扫荡券购买情况
	public int SuperQiangBought{get;set;}

	//当前角色
	public int curRoleID{get;set;}

	//角色状态字典
	public Dictionary<int, int> RoleStateDic{get;set;}

	//角色等级
	public Dictionary<int, int> RoleLevelDic{get;set;}


	//当前宠物ID
	public int curPetId{get;set;}

	//宠物状态字典
	public Dictionary<int, int> PetStateDic{get;set;}

	//宠物经验字典
	public Dictionary<int, int> PetExpDic{get;set;}

	//宠物食物字典
	public Dictionary<int, int> PetFoodDic{get;set;}

	//是全关卡模式还是随机模式 1：不随机 2：随机
	public int GameMode{get;set;}

	//是否一键设置还是自操作
	public int GameCtl{get;set;}

	//是否已经每日登陆
	public int	DailyRegistration{get;set;}

	//记录当前第几次钻石关
	public int CurGoldCarbonCount{get;set;}

	//记录金币关的时间
	public string GoldCarbonTime{get;set;}

	//记录迷你游戏得分
	public int CurMiniGameScore{get;set;}

	//SDK监测收集的cdkey
	public List<int> CDkeyNum{get;set;}

	//记录每个旅途的奖励领取情况
	public List<int> ChapterGiftInfo{get;set;}


	//当前时间是第几天
	public int GameDay{get;set;}

	//当前年份
	public int GameYear{get;set;}

	public int LandGameDay{get;set;}


	public int LandGameYear{get;set;}


	//体力时间
	public string EngeryTime{get;set;}

	//每个关卡各自被打爆的次数，可以忽略，暂时无用
	public List<int> DailyNum{get;set;}

	//任务状态 0 未完成 1完成但是未领奖 2完成已领奖
	public Dictionary<int, int> TaskState{get;set;}

	//任务完成数量
	public Dictionary<int, int> TaskCount{get;set;}

	//无尽任务状态
	//0：未激活任务 1：已激活任务 2：已完成任务
	public Dictionary<int, int> EndlessState{get;set;}

	//当前无尽模式激活的任务ID
	public int curEndlessTaskID{get;set;}

	//当前无尽模式激活的任务完成的消除数
	public int CurEndlessTaskCnt{get;set;}

	//玩家在无尽模式下的最高得分
	public int HistoryHighScore{get;set;}

	//玩家在本周无尽模式下的最高得分
	public int WeeklyHighScore{get;set;}

	//无尽任务的更新时间
	public string EndlessRefreshTime{get;set;}

	//玩家商品更新IDList
	public List<int> GoodsIDList{get;set;}

	//玩家领某一个奖励的时间
	public List<string> PigAwardsTime{get;set;}

	//玩家选择的画面档次。0：低 1：中 2：高
	public int QualityLevel{get;set;}

	//玩家免费复活剩余次数
	public int FreeReoveryTime{get;set;}


	//第一次活动状态 -1 未解锁 0 可以领取 1已经领取
	public Dictionary<int,int> FirstActivityStateDic{get;set;}
	//节活动1的时间记录
	public string LandFirstActivtyGameTimeStart{get;set;}
	//第二次活动状态 0 不满足条件  1 满足条件
	public int LandSecondActivtyStata{get;set;}
	//第三次活动状态 0 不满足条件  1 满足条件
	public int LandThirdActivtyStata{get;set;}
	//第四次活动状态 -1 未解锁 0 可以领取 1已经领取
	public Dictionary<int,int> FifthActivityStateDic{get;set;}
	//基金玩家活动时间记录
	public float LandFifthActivtyGameTime{get;set;}
	//第四次活动状态 -1 未解锁 0 可以领取 1已经领取
	public Dictionary<int,int> FifthActivityStateEx{get;set;}


	/// <summary>
	/// Runs from the constructor before any property is assigned, so every null check here is true
	/// then. Called again on a filled object, it keeps existing guarded collections but resets the
	/// unguarded scalars, DailyNum, TaskState and TaskCount.
	/// </summary>
	public void Init()
	{
		//初始化时间
		LandFirstActivtyGameTimeStart = System.DateTime.Now.ToString();

		//第一次活动状态
		if(FirstActivityStateDic == null)
		{
			FirstActivityStateDic = new Dictionary<int, int>();
			// Keyed by each row's ActivityTimeID rather than the table key; Dictionary.Add throws
			// if two rows share an ActivityTimeID.
			foreach(KeyValuePair<int, FirstActivityData> item in ConfigDataT<FirstActivityData>.dataMap)
			{
				FirstActivityStateDic.Add(item.Value.ActivityTimeID, 0);
			}
		}
		//第二次活动
		LandSecondActivtyStata = 0;
		//第三次活动
		LandThirdActivtyStata = 0;

		LandFifthActivtyGameTime = 0.0f;

		//第四次活动状态
		if(FifthActivityStateDic == null)
		{
			FifthActivityStateDic = new Dictionary<int, int>();
			// FifthActivityStateEx is only created inside this block, so it stays null whenever
			// FifthActivityStateDic was already set.
			FifthActivityStateEx = new Dictionary<int, int>();
			foreach(KeyValuePair<int, FifthActivityData> item in ConfigDataT<FifthActivityData>.dataMap)
			{
				FifthActivityStateDic.Add(item.Value.ActivityTimeID, 0);
				FifthActivityStateEx.Add(item.Value.ActivityTimeID, 	0);
			}
		}


		//钱、体力等
		if(PropDataInfo == null)
		{
			PropDataInfo = new Dictionary<int, int>();
			for(int i = PropDataFirst; i <= PropDataLast; ++i)
			{
				PropDataInfo.Add(i, 0);
				//体力初始化
				if(i == (int)EnumDataDef.PropDataName.OwnEnergy)
				{
					// The starting energy comes from EnergyManager.Instance, so that singleton
					// must exist before this object is constructed.
					PropDataInfo [i] = EnergyManager.Instance.EneryInit ();
				}

				//初始化每日复活次数
				if(i == (int)EnumDataDef.PropDataName.OwnReborn)
				{
                    PropDataInfo[i] = GameGlobalData.Instance.initialFreeResurgenceTime;
				}
			}
		}
	
		curRoleID = 1101;
		//角色状态
		if(RoleStateDic == null)
		{
			int RoleStartNum = 0;
			RoleStateDic = new Dictionary<int, int> ();
			foreach (KeyValuePair<int, RoleData> item in ConfigDataT<RoleData>.dataMap) {
				// Example: key 1101 gives 1101 % 1000 == 101 and is kept, while 1102 is skipped;
				// the stored state is 2 when the row's unLock is true, else 3.
				if (item.Key % 1000 == 101 && RoleStartNum < MaxRoleNum) {
					RoleStateDic.Add (item.Key, item.Value.unLock?2:3);
					RoleStartNum ++;
				}
			}
		}

		//角色等级
		if(RoleLevelDic == null)
		{
			int RoleStartNum = 0;
			RoleLevelDic = new Dictionary<int, int>();
			//初始化精灵等级为1
			foreach (KeyValuePair<int, RoleData> item in ConfigDataT<RoleData>.dataMap) {
				// Uses the same filter and cap as RoleStateDic, so both dictionaries hold the same
				// role keys, each starting at level 1.
				if (item.Key % 1000 == 101 && RoleStartNum < MaxRoleNum) {
					RoleLevelDic.Add (item.Key, 1);
					RoleStartNum ++;
				}
			}
		}

		curPetId = 0;
		//宠物相关
		if(PetStateDic == null)
		{
			PetStateDic = new Dictionary<int, int>();
			int nPetStartNum = 1;
			foreach(KeyValuePair<int, PetData> item in ConfigDataT<PetData>.dataMap)
			{
				if(nPetStartNum > MaxPetNum)
					break;
				//init start state
				int istate = item.Value.unlock ? 0 : 1;
				for (int n = 1; n <= item.Value.grade; ++n) {
					istate |= (1 << n);
				}
				PetStateDic.Add(item.Key, istate);
				nPetStartNum ++;
			}
		}
		if(PetExpDic == null)
		{
			PetExpDic = new Dictionary<int, int>();
			int nPetStartNum = 1;
			foreach(KeyValuePair<int, PetData> item in ConfigDataT<PetData>.dataMap)
			{
				// Starting exp is the threshold at exp[grade-2], so grade 3 takes exp[1] and grade
				// 1 or less starts at 0.
				int startexp = item.Value.grade<=1?0:item.Value.exp[item.Value.grade-2];
				if(nPetStartNum > MaxPetNum)
					break;
				PetExpDic.Add(item.Key, startexp);
				nPetStartNum ++;
			}
		}
		if(PetFoodDic == null)
		{
			PetFoodDic = new Dictionary<int, int>();
			//初始化宠物食物
			foreach(KeyValuePair<int, PetFoodData> item in ConfigDataT<PetFoodData>.dataMap)
			{
				PetFoodDic.Add(item.Key, 0);
				//初始赠送一份食物
				if(item.Key == (int)EnumDataDef.PropDataName.OwnChocolate)
				{
					PetFoodDic [item.Key] = 1;
				}
			}
		}

		//初始化GameCDKey
		if(CDkeyNum == null)
		{
			CDkeyNum = new List<int>();
			// Eight zero slots, one per tracked key index.
			for(int i=0;i<8;i++)
			{
				CDkeyNum.Add(0);
			}
		}

		//旅途的礼包领取情况
		if(ChapterGiftInfo == null)
		{
			ChapterGiftInfo = new List<int>();
			for(int i=0;i<5;i++)
			{
				ChapterGiftInfo.Add(0);
			}
		}

		//关卡每一关的状态
		if(PassInfo == null)
		{
			// HighScores, Rank and MaxPassCount are rebuilt only together with PassInfo. The first
			// pass row gets 0 and every later row gets -1, and each row adds score 0 and rank 1000
			// in the same order.
			int nCount = 0;
			HighScores = new List<int>();
			Rank = new List<int>();
			PassInfo = new Dictionary<int, int>();
			foreach(KeyValuePair<int, PassData> item in ConfigDataT<PassData>.dataMap)
			{
				PassInfo.Add(item.Key, nCount == 0?0:-1);
				HighScores.Add(0);
				Rank.Add(1000);
				nCount ++;
			}
			MaxPassCount = nCount;
		}
		// These three values are reset on every Init call, outside the PassInfo guard.
		curUnlockPass = 1;
		curGamePass = 1;
		SuperQiangBought = 0;

		int nGroupCount = 6;
		//关卡内的新手引导
		if(GuideGroup == null)
		{
			GuideGroup = new Dictionary<int, int>();
			// Keys 0 through 6 inclusive give seven entries: groups 4, 5 and 6 start at 1, and
			// groups 0 to 3 start at 0.
			for (int i = 0; i <= nGroupCount; ++i) {
				GuideGroup.Add (i, i > 3 ? 1 : 0);
			}
		}
			
		if(FinishedGuides == null)
		{
			FinishedGuides = new List<int> ();
		}
			
		//关卡模式
		GameMode = 1;

		//关卡控制
		GameCtl = 7;

		//每日登陆
		DailyRegistration = 0;

		//砸钻次数
		CurGoldCarbonCount = 1;
		// DateTime.ToString uses the current culture, so these time strings read back correctly
		// only when parsed under the same culture.
		GoldCarbonTime = System.DateTime.Now.ToString();

		//砸钻分数
		CurMiniGameScore = 0;

		// GameDay and GameYear take today's day of year and year, while the Land pair starts at 0.
		GameDay = System.DateTime.Now.DayOfYear;
		GameYear = System.DateTime.Now.Year;
		LandGameDay = 0;
		LandGameYear = 0;

		EngeryTime = DateTime.Now.ToString();


		//各关卡被打爆的次数
		DailyNum = new List<int>();

		if(GoodsIDList == null)
		{
			GoodsIDList = new List<int>();
			// Seeds every shop table key, in the order the table enumerates them.
			foreach(KeyValuePair<int, Shopdata> item in ConfigDataT<Shopdata>.dataMap)
			{
				GoodsIDList.Add(item.Key);
			}
		}

		if(PigAwardsTime == null)
		{
			PigAwardsTime = new List<string>();
			// All three slots get the string form of the same fixed past time.
			DateTime noawards = new DateTime(1970, 1, 1, 6, 0, 0);
			//最开始的礼包没有领过
			for (int i = 0; i < 3; ++i) {
				PigAwardsTime.Add (noawards.ToString()); 
			}
		}

		//记录无尽模式
		if(EndlessState == null)
		{
			int nCount = 0;
			HistoryHighScore = 0;
			WeeklyHighScore = 0;
			EndlessRefreshTime = DateTime.Now.ToString();
			EndlessState = new Dictionary<int, int> ();
			foreach (KeyValuePair<int, MissionNoEndData> item in ConfigDataT<MissionNoEndData>.dataMap)
			{
				// Only the first row the table enumerates becomes active (1), becomes
				// curEndlessTaskID and gets a zero count; the rest start at 0. The scores and
				// EndlessRefreshTime above are reset only when this block runs.
				if(nCount == 0)
				{
					curEndlessTaskID = item.Key;
					CurEndlessTaskCnt = 0;
					EndlessState.Add (item.Key, 1);
				}
				else
				{
					EndlessState.Add (item.Key, 0);	
				}
				nCount ++;
			}
		}
		//任务系统相关
		TaskState = new Dictionary<int, int>();

		// TaskState is rebuilt on every call from three mission tables into one dictionary, all at
		// 0; Dictionary.Add throws if an id appears in more than one table.
		foreach(KeyValuePair<int, DayMissionData> item in ConfigDataT<DayMissionData>.dataMap)
		{
			TaskState.Add (item.Key, 0);	
		}

		foreach(KeyValuePair<int, GrowMissionData> item in ConfigDataT<GrowMissionData>.dataMap)
		{
			TaskState.Add (item.Key, 0);	
		}

		foreach(KeyValuePair<int, RecordMissionData> item in ConfigDataT<RecordMissionData>.dataMap)
		{
			TaskState.Add (item.Key, 0);	
		}

		TaskCount = new Dictionary<int, int>();

		// TaskCount gets the same keys as TaskState and is also rebuilt on every call.
		foreach(KeyValuePair<int, DayMissionData> item in ConfigDataT<DayMissionData>.dataMap)
		{
			TaskCount.Add (item.Key, 0);	
		}

		foreach(KeyValuePair<int, GrowMissionData> item in ConfigDataT<GrowMissionData>.dataMap)
		{
			TaskCount.Add (item.Key, 0);	
		}

		foreach(KeyValuePair<int, RecordMissionData> item in ConfigDataT<RecordMissionData>.dataMap)
		{
			TaskCount.Add (item.Key, 0);	
		}

		//画面档次未设置     0-低 1-中 2-高
		QualityLevel = -1;

	}
}
