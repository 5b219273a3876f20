/*
 * Tracks mission progress for three mission tables (daily, growth and record), keeping a counter
 * and a state for each mission id in PlayerData.TaskCount and PlayerData.TaskState. A mission
 * moves from state 0 to 1 when its counter reaches the table's parameter, and to 2 once its reward
 * is granted. End-of-run statistics enter through LogicSaveAction, which adds to the counters
 * without saving and then saves once. The growth and achievement init methods instead recompute
 * totals from the current role, pet and pass data and overwrite the counters. The same class
 * routes a mission's button to a panel by its jumpUI value, unlocks timed activities, and pays out
 * activity rewards, expanding bundle props into their shop contents.
 */
using UnityEngine;
using System.Collections.Generic;
using EnumDataDef;

/// <summary>
/// Derives from UIBoxBase so that HideTaskAndShowPass can use its HidePanel, ShowPanel and
/// ShowAnimationPlay helpers. Each public list field holds the mission ids that its counter method
/// selected on its most recent call. Each call clears the list and rebuilds it, so the list never
/// carries ids over from earlier calls.
/// </summary>
public class TaskLogic : UIBoxBase
{
    //打怪计数
    public List<int> MonsterKillCountIndex = new List<int>();
    //障碍物计数
    public List<int> ObstacleCountIndex = new List<int>();
    //金币计数 
    public List<int> BounsCountIndex = new List<int>();
    //距离计数
    public List<int> DistanceCountIndex = new List<int>();
    //金星数
    public List<int> GoldCountIndex = new List<int>();
    //银星数
    public List<int> SilverCountIndex = new List<int>();
    //铜星数
    public List<int> CopperCountIndex = new List<int>();
    //通过关卡计数
    public List<int> PassGameCountIndex = new List<int>();
    //积分计数
    public List<int> ScoreCountIndex = new List<int>();
    //喂养进化宠物
    public List<int> PetFeedingCountIndex = new List<int>();
    //强化角色
    public List<int> RoleUpdataCountIndex = new List<int>();

    //成长任务
    //拥有角色计数
    public List<int> GrowUPRoleCountIndex = new List<int>();
    //拥有角色强化计数
    public List<int> GrowUPRoleUpgradeCountIndex = new List<int>();
    //拥有宠物计数
    public List<int> GrowUPPetCountIndex = new List<int>();
    //拥有精灵的星级计数
    public List<int> GrowUPPetStarCountIndex = new List<int>();
    //通关关卡的计数
    public List<int> GrowUPPassGameCountIndex = new List<int>();
    //解接关卡的计数
    public List<int> GrowUPUnlockPassGameCountIndex = new List<int>();

    //成就系统任务（记录任务）
    //拥有角色计数
    public List<int> HaveRoleCountIndex = new List<int>();
    //拥有角色强化计数
    public List<int> RoleUpgradeCountIndex = new List<int>();
    //拥有宠物计数
    public List<int> HavePetIndex = new List<int>();
    //拥有精灵的星级计数
    public List<int> HavePetStarIndex = new List<int>();
    //通关关卡的计数
    public List<int> HavePassGameIndex = new List<int>();
    //解接关卡的计数
    public List<int> HaveUnlockPassGameIndex = new List<int>();
    //累计击杀怪物计数
    public List<int> HaveKillMonsterIndex = new List<int>();
    //总共单跳次数计数
    public List<int> HaveSingleJumpIndex = new List<int>();
    //总共2段跳次数计数
    public List<int> HaveMultiJumpIndex = new List<int>();
    //总共磁铁次数计数
    public List<int> HaveMagnetIndex = new List<int>();
    //总共巨人次数计数
    public List<int> HaveHugeIndex = new List<int>();
    //总共翅膀次数计数
    public List<int> HaveFlyIndex = new List<int>();
    //累计击破障碍计数
    public List<int> HaveObstacleIndex = new List<int>();
    //单次获取金币计数 
    public List<int> HaveBounsIndex = new List<int>();
    //单次飞行距离计数
    public List<int> HaveFlyIndex_X = new List<int>();
    //单局奔跑距离计数
    public List<int> HaveRunIndex = new List<int>();
    //单局金星数计数
    public List<int> HaveGoldIndex = new List<int>();
    //单次银星数
    public List<int> HaveSliverIndex = new List<int>();
    //单次铜星计数
    public List<int> HaveCopperIndex = new List<int>();
    //全关卡至少获得2铜星
    public List<int> HaveAllPassIndex = new List<int>();
    //累计喂养宠物计数
    public List<int> HavePetEatIndex = new List<int>();

    /// <summary>
    /// Nothing to set up here, because every list field already starts as an empty list from its
    /// initialiser.
    /// </summary>
    public TaskLogic() { }

    //界面路标
    //根据index 来跳转界面
    public void TaskLogicIndexGoTo(int index)
    {
        // The id is looked up in the daily, growth and record tables in that order, and only the
        // first table holding it decides the target. An id found in none of the tables does
        // nothing.
        if (ConfigDataT<DayMissionData>.dataMap.ContainsKey(index))
        {
            // jumpUI selects the destination: 0 opens pass selection, 1 opens characters and 2
            // opens pets. Any other value leaves the task panel as it is.
            if (ConfigDataT<DayMissionData>.dataMap[index].jumpUI == 0) { HideTaskAndShowPass(); }
            else if (ConfigDataT<DayMissionData>.dataMap[index].jumpUI == 1) { HideTaskAndShowCharacter(); }
            else if (ConfigDataT<DayMissionData>.dataMap[index].jumpUI == 2) { HideTaskAndShowPet(); }
        }
        else if (ConfigDataT<GrowMissionData>.dataMap.ContainsKey(index))
        {
            // Growth missions use the same jumpUI mapping.
            if (ConfigDataT<GrowMissionData>.dataMap[index].jumpUI == 0) { HideTaskAndShowPass(); }
            else if (ConfigDataT<GrowMissionData>.dataMap[index].jumpUI == 1) { HideTaskAndShowCharacter(); }
            else if (ConfigDataT<GrowMissionData>.dataMap[index].jumpUI == 2) { HideTaskAndShowPet(); }
        }
        else if (ConfigDataT<RecordMissionData>.dataMap.ContainsKey(index))
        {
            // Record missions use the same jumpUI mapping as well.
            if (ConfigDataT<RecordMissionData>.dataMap[index].jumpUI == 0) { HideTaskAndShowPass(); }
            else if (ConfigDataT<RecordMissionData>.dataMap[index].jumpUI == 1) { HideTaskAndShowCharacter(); }
            else if (ConfigDataT<RecordMissionData>.dataMap[index].jumpUI == 2) { HideTaskAndShowPet(); }
        }
    }
    public void HideTaskAndShowPass()
    {
        // This route switches panels with the base class helpers, while the character and pet
        // routes below go through the current game state's CreateAndGetUIPage.
        this.HidePanel<TaskPanel>();
        this.ShowPanel<PassSelectPanel>(null, null);
        // Of the three routes, only the pass selection route calls ShowAnimationPlay.
        ShowAnimationPlay(true);
    }
    public void HideTaskAndShowCharacter()
    {
        // The task page is hidden before the character page is shown, and both pages are fetched
        // from the current game state.
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TaskPanel>(null, null).Hide();
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CharacterPanel>(null, null).Show();
    }
    public void HideTaskAndShowPet()
    {
        // Follows the same hide-then-show order, with the pet page as the destination.
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<TaskPanel>(null, null).Hide();
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<PetPanel>(null, null).Show();
    }

    //界面数据
    //可领奖励
    public void TaskLogicCanGetProp(int index)
    {
        // Starts empty, so an id that is in no table grants nothing, although its state is still
        // set to 2 below.
        Dictionary<int, int> rewards = new Dictionary<int, int>();//任务奖励
        PlayerData playerData = DataCenter.Instance.PlayerData;

        // The reward dictionary comes from the first table holding the id, checking daily, then
        // growth, then record.
        if (ConfigDataT<DayMissionData>.dataMap.ContainsKey(index))
        { rewards = ConfigDataT<DayMissionData>.dataMap[index].reward; }
        else if (ConfigDataT<GrowMissionData>.dataMap.ContainsKey(index))
        { rewards = ConfigDataT<GrowMissionData>.dataMap[index].reward; }
        else if (ConfigDataT<RecordMissionData>.dataMap.ContainsKey(index))
        { rewards = ConfigDataT<RecordMissionData>.dataMap[index].reward; }

        // Each reward key goes to AllAdd with its amount. For example, a reward of {1001: 50}
        // results in AllAdd(1001, 50).
        foreach (var item in rewards)
        { playerData.AllAdd(item.Key, item.Value); }
        // State 2 marks the mission as rewarded. The counter methods only pick ids at state 0, so
        // they skip this mission from now on.
        playerData.TaskState[index] = 2;

        DataCenter.Instance.PlayerData = playerData;
        // Builds a prop notice tagged TaskAppear and TaskInfo and passes it to
        // PropManager.PropDetailItem. This method itself makes no SaveConfigData call.
        PropTotalInfo propInfo = new PropTotalInfo((int)GameOtherInfo.TaskAppear,
                                                   Vector3.zero, 0,
                                                   GameOtherInfo.TaskInfo,
                                                   GameOtherInfo.None);

        MonoSingleton<PropManager>.Instance.PropDetailItem(propInfo);
    }


    //单局重置结算方法
    public void AddCountIndex_DayMissionData(List<int> xList, bool flag = false, int count = 0, bool Saveflag = true)
    {
        // For each daily id, Saveflag true overwrites the counter with count, and false adds count
        // to it. For example, count 1200 on the adding path turns a counter of 2000 into 3200.
        foreach (var item in xList)
        {
            if (Saveflag)
            { DataCenter.Instance.PlayerData.TaskCount[item] = count; }
            else
            { DataCenter.Instance.PlayerData.TaskCount[item] += count; }
            // A mission still at state 0 becomes state 1 once its counter reaches the
            // DayMissionData parameter; a parameter of 3000 would flip the 3200 above to 1. States
            // 1 and 2 are left alone. Every id in xList must exist in DayMissionData.
            if (DataCenter.Instance.PlayerData.TaskState[item] == 0 &&
                DataCenter.Instance.PlayerData.TaskCount[item] >= ConfigDataT<DayMissionData>.dataMap[item].parameter)
            {
                DataCenter.Instance.PlayerData.TaskState[item] = 1;
            }
        }
        // Saves only on the overwriting path, and only when some id was updated. The adding path
        // leaves the save to its caller, which LogicSaveAction does at its end.
        if(xList.Count != 0 && Saveflag) { DataCenter.Instance.PlayerData.SaveConfigData(); }
    }
    public void AddCountIndex_GrowUPMissionData(List<int> xList, bool flag = false, int count = 0, bool Saveflag = true)
    {
        foreach (var item in xList)
        {
            // Here flag, not Saveflag, chooses between overwriting and adding, and it also gates
            // the save. Every growth caller in this class passes true, so growth counters are
            // always replaced with the current totals.
            if (flag)
            {
                DataCenter.Instance.PlayerData.TaskCount[item] = count;
            }
            else
            {
                DataCenter.Instance.PlayerData.TaskCount[item] += count;
            }
            // The threshold check is the same as for daily missions but reads the GrowMissionData
            // parameter.
            if (DataCenter.Instance.PlayerData.TaskState[item] == 0 &&
                DataCenter.Instance.PlayerData.TaskCount[item] >= ConfigDataT<GrowMissionData>.dataMap[item].parameter)
            {
                DataCenter.Instance.PlayerData.TaskState[item] = 1;
            }
        }
        // Saves whenever at least one growth id was still pending.
        if (xList.Count != 0 && flag) { DataCenter.Instance.PlayerData.SaveConfigData(); }
    }
    public void AddCountIndex_RecordMissionData(List<int> xList, bool flag = false, int count = 0, bool Saveflag = true)
    {
        foreach (var item in xList)
        {
            // Uses the same rule as the daily variant: Saveflag true overwrites and later saves,
            // while false accumulates without saving.
            if (Saveflag) 
            { DataCenter.Instance.PlayerData.TaskCount[item] = count; }
            else 
            { DataCenter.Instance.PlayerData.TaskCount[item] += count; }
            // The threshold comes from RecordMissionData, so every id passed here must exist in
            // that table.
            if (DataCenter.Instance.PlayerData.TaskState[item] == 0 &&
                DataCenter.Instance.PlayerData.TaskCount[item] >= ConfigDataT<RecordMissionData>.dataMap[item].parameter)
            {
                DataCenter.Instance.PlayerData.TaskState[item] = 1;
            }
        }
        // The save is skipped for an empty list or on the accumulating path.
        if (xList.Count != 0 && Saveflag) { DataCenter.Instance.PlayerData.SaveConfigData(); }
    }

    //记录任务
    public void MonsterKillCount(int count, bool Saveflag = true)
    {
        // Cleared first so that the list holds only the ids picked by this call.
        if (MonsterKillCountIndex != null) { MonsterKillCountIndex.Clear(); }
        RandomLogic randomLogic = new RandomLogic();
        // Daily ids 52107 and 52108 are updated only while at state 0 and when RandomArrayContain
        // finds them in DailyNum. Ids outside the player's DailyNum set keep their counters
        // unchanged.
        for (int i = 52107; i <= 52108; i++)
        {
            if ((DataCenter.Instance.PlayerData.TaskState[i] == 0) &&
                randomLogic.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum,i))
            {
                MonsterKillCountIndex.Add(i);
            }
        }
        // Forwards Saveflag. LogicSaveAction passes false, which adds this run's kills without
        // saving.
        AddCountIndex_DayMissionData(MonsterKillCountIndex, true, count, Saveflag);
    }
    public void ObstacleCount(int count, bool Saveflag = true)
    {
        if (ObstacleCountIndex != null) { ObstacleCountIndex.Clear(); }
        RandomLogic randomLogic = new RandomLogic();
        // Follows the same selection as the kill counter, over daily ids 52109 and 52110.
        for (int i = 52109; i <= 52110; i++)
        {
            if ((DataCenter.Instance.PlayerData.TaskState[i] == 0) &&
                randomLogic.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum, i))
            {
                ObstacleCountIndex.Add(i);
            }
        }
        AddCountIndex_DayMissionData(ObstacleCountIndex, true, count, Saveflag);
    }
    public void BounsCount(int count, bool Saveflag = true)
    {
        if (BounsCountIndex != null) { BounsCountIndex.Clear(); }
        RandomLogic randomLogic = new RandomLogic();
        // Selects daily ids 52111 and 52112 and fills them from the run's bonus count.
        for (int i = 52111; i <= 52112; i++)
        {
            if ((DataCenter.Instance.PlayerData.TaskState[i] == 0) &&
                randomLogic.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum, i))
            {
                BounsCountIndex.Add(i);
            }
        }
        AddCountIndex_DayMissionData(BounsCountIndex, true, count, Saveflag);
    }
    public void DistanceCount(int count, bool Saveflag = true)
    {
        if (DistanceCountIndex != null) { DistanceCountIndex.Clear(); }
        RandomLogic randomLogic = new RandomLogic();
        // Selects daily ids 52113 and 52114. LogicSaveAction feeds these the run's end point, so
        // on the adding path they accumulate distance across runs.
        for (int i = 52113; i <= 52114; i++)
        {
            if ((DataCenter.Instance.PlayerData.TaskState[i] == 0) &&
                randomLogic.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum, i))
            {
                DistanceCountIndex.Add(i);
            }
        }
        AddCountIndex_DayMissionData(DistanceCountIndex, true, count, Saveflag);
    }
    public void GoldCount(int count, bool Saveflag = true)
    {
        if (GoldCountIndex != null) { GoldCountIndex.Clear(); }
        RandomLogic randomLogic = new RandomLogic();
        // Selects daily ids 52115 and 52116, which take the run's gold star count.
        for (int i = 52115; i <= 52116; i++)
        {
            if ((DataCenter.Instance.PlayerData.TaskState[i] == 0) &&
                randomLogic.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum, i))
            {
                GoldCountIndex.Add(i);
            }
        }
        AddCountIndex_DayMissionData(GoldCountIndex, true, count, Saveflag);
    }
    public void SilverCount(int count, bool Saveflag = true)
    {
        if (SilverCountIndex != null) { SilverCountIndex.Clear(); }
        RandomLogic randomLogic = new RandomLogic();
        // Selects daily ids 52117 and 52118, which take the silver star count.
        for (int i = 52117; i <= 52118; i++)
        {
            if ((DataCenter.Instance.PlayerData.TaskState[i] == 0) &&
                randomLogic.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum, i))
            {
                SilverCountIndex.Add(i);
            }
        }
        AddCountIndex_DayMissionData(SilverCountIndex, true, count, Saveflag);
    }
    public void CopperCount(int count, bool Saveflag = true)
    {
        if (CopperCountIndex != null) { CopperCountIndex.Clear(); }
        RandomLogic randomLogic = new RandomLogic();
        // Selects daily ids 52119 and 52120, which take the copper star count.
        for (int i = 52119; i <= 52120; i++)
        {
            if ((DataCenter.Instance.PlayerData.TaskState[i] == 0) &&
                randomLogic.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum, i))
            {
                CopperCountIndex.Add(i);
            }
        }
        AddCountIndex_DayMissionData(CopperCountIndex, true, count, Saveflag);
    }
    public void PassGameCount(bool Saveflag = true)
    {
        if (PassGameCountIndex != null) { PassGameCountIndex.Clear(); }
        RandomLogic randomLogic = new RandomLogic();
        // Selects daily ids 52105 and 52106 with the same state and DailyNum filter.
        for (int i = 52105; i <= 52106; i++)
        {
            if ((DataCenter.Instance.PlayerData.TaskState[i] == 0) &&
                randomLogic.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum, i))
            {
                PassGameCountIndex.Add(i);
            }
        }
        // The count is fixed at 1, so on the adding path each call adds exactly one finished run.
        // With Saveflag true the counter is instead set to 1.
        AddCountIndex_DayMissionData(PassGameCountIndex, true, 1, Saveflag);
    }
    public void ScoreCount(int count)
    {
        if (ScoreCountIndex != null) { ScoreCountIndex.Clear(); }
        RandomLogic randomLogic = new RandomLogic();
        for (int i = 52121; i <= 52122; i++)
        {
            if ((DataCenter.Instance.PlayerData.TaskState[i] == 0) &&
                randomLogic.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum, i))
            {
                ScoreCountIndex.Add(i);
            }
        }
        // Always takes the adding path without saving, so the new value stays unsaved until some
        // later SaveConfigData.
        AddCountIndex_DayMissionData(ScoreCountIndex, true, count, false);
    }
    public void PetFeedingCount(int count)
    {
        if (PetFeedingCountIndex != null) { PetFeedingCountIndex.Clear(); }
        RandomLogic randomLogic = new RandomLogic();
        for (int i = 52103; i <= 52104; i++)
        {
            if ((DataCenter.Instance.PlayerData.TaskState[i] == 0) &&
                randomLogic.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum, i))
            {
                PetFeedingCountIndex.Add(i);
            }
        }
        // Also adds without saving, over daily ids 52103 and 52104.
        AddCountIndex_DayMissionData(PetFeedingCountIndex, true, count, false);
        // The same feeding amount also advances record ids 52365 to 52372 through HavePetEatCount.
        HavePetEatCount(count);
    }
    public void RoleUpdateCount(int count)
    {
        if (RoleUpdataCountIndex != null) { RoleUpdataCountIndex.Clear(); }
        RandomLogic randomLogic = new RandomLogic();
        for (int i = 52101; i <= 52102; i++)
        {
            if ((DataCenter.Instance.PlayerData.TaskState[i] == 0) &&
                randomLogic.RandomArrayContain(DataCenter.Instance.PlayerData.DailyNum, i))
            {
                RoleUpdataCountIndex.Add(i);
            }
        }
        // Adds the upgrade count to daily ids 52101 and 52102 without saving.
        AddCountIndex_DayMissionData(RoleUpdataCountIndex, true, count, false);
    }

    //成长任务
    public void TaskLogic_GrowUPTask_Init(bool flag =true)
    {
        // Each group re-selects its pending ids and overwrites their counters from current totals,
        // saving if any id was pending. The final SaveConfigData runs in every case.
        GrowUPRoleCount(flag);
        GrowUPRoleUpgradeCount(flag);
        GrowUPPetCount(flag);
        GrowUPPetStarCount(flag);
        GrowUPPassGameCount(flag);
        GrowUPUnlockPassGameCount(flag);
        DataCenter.Instance.PlayerData.SaveConfigData();
    }
    //拥有角色计数
    public void GrowUPRoleCount(bool flag = true)
    {
        if (GrowUPRoleCountIndex != null) { GrowUPRoleCountIndex.Clear(); }
        List<int> xList = new List<int>();
        // Growth groups list their ids explicitly because they are not contiguous ranges. These
        // three ids are compared with the number of unlocked roles.
        xList.Add(52021);
        xList.Add(52022);
        xList.Add(52023);
        foreach (var item in xList)
        {
            if (DataCenter.Instance.PlayerData.TaskState[item] == 0)
            {
                GrowUPRoleCountIndex.Add(item);
            }
        }
        // The total from CountRoleNum replaces the counter, so completion follows current
        // ownership rather than increments over time.
        AddCountIndex_GrowUPMissionData(GrowUPRoleCountIndex, true, CountRoleNum(), flag);
    }
    //拥有角色强化计数
    public void GrowUPRoleUpgradeCount(bool flag = true)
    {
        if (GrowUPRoleUpgradeCountIndex != null) { GrowUPRoleUpgradeCountIndex.Clear(); }
        List<int> xList = new List<int>();
        // These six ids are compared with the highest level of any role.
        xList.Add(52001);
        xList.Add(52004);
        xList.Add(52007);
        xList.Add(52009);
        xList.Add(52014);
        xList.Add(52016);
        foreach (var item in xList)
        {
            if (DataCenter.Instance.PlayerData.TaskState[item] == 0)
            {
                GrowUPRoleUpgradeCountIndex.Add(item);
            }
        }
        // For example, a highest role level of 7 against a parameter of 5 moves a pending id to
        // state 1.
        AddCountIndex_GrowUPMissionData(GrowUPRoleUpgradeCountIndex, true, CountRoleUpgrade(), flag);
    }
    //拥有宠物计数
    public void GrowUPPetCount(bool flag = true)
    {
        if (GrowUPPetCountIndex != null) { GrowUPPetCountIndex.Clear(); }
        List<int> xList = new List<int>();
        xList.Add(52024);
        xList.Add(52025);
        xList.Add(52026);
        xList.Add(52027);
        foreach (var item in xList)
        {
            // Unlike the role groups, this checks ContainsKey first, so an id missing from
            // TaskState is skipped instead of indexed.
            if ((DataCenter.Instance.PlayerData.TaskState.ContainsKey(item)) && (DataCenter.Instance.PlayerData.TaskState[item] == 0))
            {
                GrowUPPetCountIndex.Add(item);
            }
        }
        AddCountIndex_GrowUPMissionData(GrowUPPetCountIndex, true, CountHavePet(), flag);
    }
    //拥有精灵的星级计数
    public void GrowUPPetStarCount(bool flag = true)
    {
        if (GrowUPPetStarCountIndex != null) { GrowUPPetStarCountIndex.Clear(); }
        List<int> xList = new List<int>();
        xList.Add(52008);
        xList.Add(52015);
        foreach (var item in xList)
        {
            // Uses the same ContainsKey guard for the two pet level ids.
            if ((DataCenter.Instance.PlayerData.TaskState.ContainsKey(item)) && (DataCenter.Instance.PlayerData.TaskState[item] == 0))
            {
                GrowUPPetStarCountIndex.Add(item);
            }
        }
        // CountHavePetStar supplies the highest level among unlocked pets.
        AddCountIndex_GrowUPMissionData(GrowUPPetStarCountIndex, true, CountHavePetStar(), flag);
    }
    //通关关卡的计数
    public void GrowUPPassGameCount(bool flag = true)
    {
        if (GrowUPPassGameCountIndex != null) { GrowUPPassGameCountIndex.Clear(); }
        List<int> xList = new List<int>();
        // These five ids are compared with CountPassGame, which is the unlocked pass index minus
        // one when that pass has no positive PassInfo entry.
        xList.Add(52003);
        xList.Add(52006);
        xList.Add(52011);
        xList.Add(52013);
        xList.Add(52019);
        foreach (var item in xList)
        {
            if (DataCenter.Instance.PlayerData.TaskState[item] == 0)
            {
                GrowUPPassGameCountIndex.Add(item);
            }
        }
        AddCountIndex_GrowUPMissionData(GrowUPPassGameCountIndex, true, CountPassGame(), flag);
    }
    //解接关卡的计数
    public void GrowUPUnlockPassGameCount(bool flag = true)
    {
        if (GrowUPUnlockPassGameCountIndex != null) { GrowUPUnlockPassGameCountIndex.Clear(); }
        List<int> xList = new List<int>();
        // These seven ids are compared with curUnlockPass itself.
        xList.Add(52002);
        xList.Add(52005);
        xList.Add(52010);
        xList.Add(52012);
        xList.Add(52017);
        xList.Add(52018);
        xList.Add(52020);
        foreach (var item in xList)
        {
            if (DataCenter.Instance.PlayerData.TaskState[item] == 0)
            {
                GrowUPUnlockPassGameCountIndex.Add(item);
            }
        }
        AddCountIndex_GrowUPMissionData(GrowUPUnlockPassGameCountIndex, true, CountUnlockPassGame(), flag);
    }

    //记录任务
    public void TaskLogic_AchievementTask_Init(bool flag = true)
    {
        // Runs each achievement group in turn, then maps pass results onto ids 52373 to 52402, and
        // finally saves in every case.
        HaveRoleCount(flag);
        HaveRoleUpgradeCount(flag);
        HavePetCount(flag);
        HavePetStarCount(flag);
        HavePassGameCount(flag);
        HaveUnlockPassGameCount(flag);
        HaveFullPassCount(flag);
        AddCountIndex_RecordMissionData_Special(flag);
        DataCenter.Instance.PlayerData.SaveConfigData();
    }
    //拥有解锁角色计数
    public void HaveRoleCount(bool flag = true)
    {
    }
    public int CountRoleNum()
    {
        // Counts RoleStateDic keys for which CheckRoleUnlock returns true. An empty dictionary
        // gives 0.
        int count = 0;
        foreach (var item in DataCenter.Instance.RoleDataHandle.RoleStateDic)
        {
            if (DataCenter.Instance.RoleDataHandle.CheckRoleUnlock(item.Key))
            {
                count += 1;
            }
        }
        return count;
    }
    //拥有角色强化计数
    public void HaveRoleUpgradeCount(bool flag = true)
    {
    }
    public int CountRoleUpgrade()
    {
        int count = 0;
        // Keeps the largest value in RoleLevelDic; for example, levels 3, 7 and 5 give 7. If no
        // level is above 0, the result is 0.
        foreach (var item in DataCenter.Instance.RoleDataHandle.RoleLevelDic)
        {
            if (item.Value > count)
            {
                count = item.Value;
            }
        }
        return count;
    }

    //拥有宠物计数
    public void HavePetCount(bool flag = true)
    {
    }
    public int CountHavePet()
    {
        int count = 0;
        // Counts PetStateDic keys for which CheckPetUnlock returns true.
        foreach (var item in DataCenter.Instance.PetDataHandle.PetStateDic)
        {
            if (DataCenter.Instance.PetDataHandle.CheckPetUnlock(item.Key))
            {
                count += 1;
            }
        }
        return count;
    }
    //拥有精灵的星级计数
    public void HavePetStarCount(bool flag = true)
    {
    }
    public int CountHavePetStar()
    {
        int count = 0;
        foreach (var item in DataCenter.Instance.PetDataHandle.PetStateDic)
        {
            // Only unlocked pets can raise the maximum, so a locked pet with a higher level is
            // ignored. For example, unlocked pets at levels 2 and 4 give 4.
            if (DataCenter.Instance.PetDataHandle.CheckOutPetLv(item.Key) > count &&
                DataCenter.Instance.PetDataHandle.CheckPetUnlock(item.Key))
            {
                count = DataCenter.Instance.PetDataHandle.CheckOutPetLv(item.Key);
            }
        }
        return count;
    }
    //拥有解锁关卡的计数
    public void HavePassGameCount(bool flag = true)
    {
        if (HavePassGameIndex != null) { HavePassGameIndex.Clear(); }
        // Covers the fifteen record ids 52213 to 52227, keeping those still at state 0.
        for (int i = 52213; i <= 52227; i++)
        {
            if (DataCenter.Instance.PlayerData.TaskState[i] == 0)
            {
                HavePassGameIndex.Add(i);
            }
        }
        // Saveflag is left at its default of true, so the counters are overwritten with
        // CountPassGame and saved whenever any id is pending.
        AddCountIndex_RecordMissionData(HavePassGameIndex, true, CountPassGame());

    }

    public int CountPassGame()
    {
        // Starts from the highest unlocked pass and steps back one when that pass's PassInfo entry
        // is 0 or less. For example, curUnlockPass 5 with PassInfo[5] = 0 gives 4, while
        // PassInfo[5] = 120 gives 5. curUnlockPass must be a valid PassInfo index.
        int count = DataCenter.Instance.PassData.curUnlockPass;
        if (DataCenter.Instance.PassData.PassInfo[count] <= 0)
        {
            count -= 1;
        }
        return count;
    }


    //解接关卡的计数
    public void HaveUnlockPassGameCount(bool flag = true)
    {
    }
    public int CountUnlockPassGame()
    {
        // Returns the raw unlocked pass index, so it exceeds CountPassGame by one whenever that
        // pass's PassInfo entry is not positive.
        return DataCenter.Instance.PassData.curUnlockPass;
    }

    //累计击杀怪物计数
    public void HaveKillMonsterCount(int count, bool Saveflag = true)
    {
        if (HaveKillMonsterIndex != null) { HaveKillMonsterIndex.Clear(); }

        // Covers the nine ids 52234 to 52242. With Saveflag false from LogicSaveAction, each run's
        // kills add to a lifetime total.
        for (int i = 52234; i <= 52242; i++)
        {
            if (DataCenter.Instance.PlayerData.TaskState[i] == 0)
            {
                HaveKillMonsterIndex.Add(i);
            }
        }
        AddCountIndex_RecordMissionData(HaveKillMonsterIndex, true, count, Saveflag);
    }
    //总共单跳次数计数
    public void HaveSingleJumpCount(int count, bool Saveflag = true)
    {
    }
    //总共2段跳次数计数
    public void HaveMultiJumpCount(int count, bool Saveflag = true)
    {
        if (HaveMultiJumpIndex != null) { HaveMultiJumpIndex.Clear(); }

        // Covers the nine ids 52252 to 52260, fed the run's multi-jump count.
        for (int i = 52252; i <= 52260; i++)
        {
            if (DataCenter.Instance.PlayerData.TaskState[i] == 0)
            {
                HaveMultiJumpIndex.Add(i);
            }
        }
        AddCountIndex_RecordMissionData(HaveMultiJumpIndex, true, count, Saveflag);
    }
    //总共磁铁次数计数
    public void HaveMagnetCount(int count, bool Saveflag = true)
    {
        if (HaveMagnetIndex != null) { HaveMagnetIndex.Clear(); }

        // Covers the eight ids 52261 to 52268, fed the run's magnet use count.
        for (int i = 52261; i <= 52268; i++)
        {
            if (DataCenter.Instance.PlayerData.TaskState[i] == 0)
            {
                HaveMagnetIndex.Add(i);
            }
        }
        AddCountIndex_RecordMissionData(HaveMagnetIndex, true, count, Saveflag);
    }
    //总共巨人次数计数
    public void HaveHugeCount(int count, bool Saveflag = true)
    {
        if (HaveHugeIndex != null) { HaveHugeIndex.Clear(); }

        // Covers the eight ids 52269 to 52276, fed the run's huge use count.
        for (int i = 52269; i <= 52276; i++)
        {
            if (DataCenter.Instance.PlayerData.TaskState[i] == 0)
            {
                HaveHugeIndex.Add(i);
            }
        }
        AddCountIndex_RecordMissionData(HaveHugeIndex, true, count, Saveflag);
    }
    //总共翅膀次数计数
    public void HaveFlyCount(int count, bool Saveflag = true)
    {
        if (HaveFlyIndex != null) { HaveFlyIndex.Clear(); }

        // Covers the eight ids 52277 to 52284, fed the run's fly use count.
        for (int i = 52277; i <= 52284; i++)
        {
            if (DataCenter.Instance.PlayerData.TaskState[i] == 0)
            {
                HaveFlyIndex.Add(i);
            }
        }
        AddCountIndex_RecordMissionData(HaveFlyIndex, true, count, Saveflag);
    }
    //累计击破障碍计数
    public void HaveObstacleCount(int count, bool Saveflag = true)
    {
    }
    //单次获取金币计数 
    public void HaveBounsCount(int count, bool Saveflag = true)
    {
        if (HaveBounsIndex != null) { HaveBounsIndex.Clear();}

        // Covers the ten ids 52295 to 52304. On the adding path they accumulate bonus counts
        // across runs.
        for (int i = 52295; i <= 52304; i++)
        {
            if (DataCenter.Instance.PlayerData.TaskState[i] == 0)
            {
                HaveBounsIndex.Add(i);
            }
        }
        AddCountIndex_RecordMissionData(HaveBounsIndex, true, count, Saveflag);
    }
    //单次飞行距离计数
    public void HaveFlyCount_X(int count, bool Saveflag = true)
    {
    }
    //单局奔跑距离计数
    public void HaveRunCount(int count, bool Saveflag = true)
    {
        if (HaveRunIndex != null) { HaveRunIndex.Clear(); }

        // Covers the nine ids 52316 to 52324, fed the run's end point.
        for (int i = 52316; i <= 52324; i++)
        {
            if (DataCenter.Instance.PlayerData.TaskState[i] == 0)
            {
                HaveRunIndex.Add(i);
            }
        }
        AddCountIndex_RecordMissionData(HaveRunIndex, true, count, Saveflag);
    }
    //单局金星数计数
    public void HaveGoldCount(int count, bool Saveflag = true)
    {
        if (HaveGoldIndex != null) { HaveGoldIndex.Clear(); }

        // Covers the ten ids 52325 to 52334, fed the run's gold star count.
        for (int i = 52325; i <= 52334; i++)
        {
            if (DataCenter.Instance.PlayerData.TaskState[i] == 0)
            {
                HaveGoldIndex.Add(i);
            }
        }
        AddCountIndex_RecordMissionData(HaveGoldIndex, true, count, Saveflag);
    }
    //单次银星数计数
    public void HaveSliverCount(int count, bool Saveflag = true)
    {
    }
    //单次铜星数计数 
    public void HaveCopperCount(int count, bool Saveflag = true)
    {
    }
    //全关卡至少获得2铜星
    public void HaveAllPassCount(bool Saveflag = true)
    {
    }    
    //累计喂养宠物计数
    public void HavePetEatCount(int count)
    {
        if (HavePetEatIndex != null) { HavePetEatIndex.Clear(); }

        // Covers the eight ids 52365 to 52372.
        for (int i = 52365; i <= 52372; i++)
        {
            if (DataCenter.Instance.PlayerData.TaskState[i] == 0)
            {
                HavePetEatIndex.Add(i);
            }
        }
        // Passes Saveflag false, so feeding amounts are always added and never saved here.
        // PetFeedingCount is the caller that supplies them.
        AddCountIndex_RecordMissionData(HavePetEatIndex, false, count, false);
    }    
    //全关卡通关
    public void HaveFullPassCount(bool flag = true)
    {
    }

    // 记分数关卡的对应关系注意
    public void AddCountIndex_RecordMissionData_Special(bool flag = true)
    {

        // Record ids and pass indices advance together: id 52373 pairs with pass 1, id 52374 with
        // pass 2, and so on.
        int index = 52373;
        int PassIndex = 1;

        // Covers thirty ids, 52373 to 52402, and so reads PassInfo entries 1 to 30.
        while (index <= 52402)
        {
            // Only a positive PassInfo value overwrites the counter, so a pass whose entry is 0 or
            // less keeps whatever counter it had.
            if (DataCenter.Instance.PlayerData.TaskState[index] == 0 &&
                DataCenter.Instance.PassData.PassInfo[PassIndex] > 0)
            {
                DataCenter.Instance.PlayerData.TaskCount[index] = DataCenter.Instance.PassData.PassInfo[PassIndex];
            }
            // For example, id 52375 pairs with pass 3; if PassInfo[3] is 850 and the parameter is
            // 800, the counter becomes 850 and the state becomes 1.
            if (DataCenter.Instance.PlayerData.TaskState[index] == 0 &&
                DataCenter.Instance.PlayerData.TaskCount[index] >= ConfigDataT<RecordMissionData>.dataMap[index].parameter)
            {
                DataCenter.Instance.PlayerData.TaskState[index] = 1;
            }
            index += 1;
            PassIndex += 1;
        }

        // TaskLogic_AchievementTask_Init saves again right after this call whatever flag is.
        if (flag) { DataCenter.Instance.PlayerData.SaveConfigData(); }

    }


    //综合调用方法 传入结算方法
    public void LogicSaveAction(TaskLagicSaveInfo tx)
    {

        // Feeds the run's results to paired daily and record counters, all with Saveflag false, so
        // every counter adds to its total without saving. PassGameCount adds one finished run.
        PassGameCount(false);
        HaveAllPassCount(false);
        DistanceCount(tx.pEndPoint, false);
        HaveRunCount(tx.pEndPoint, false);
        MonsterKillCount(tx.KillMasterNum, false);
        HaveKillMonsterCount(tx.KillMasterNum, false);
        HaveSingleJumpCount(tx.SingleJumprNum, false);
        HaveMultiJumpCount(tx.MultJumprNum, false);
        HaveMagnetCount(tx.MagnetUseNum, false);
        HaveHugeCount(tx.HugeUseNum, false);
        HaveFlyCount(tx.FlyUseNum, false);
        HaveFlyCount_X(tx.FlyUseNum, false);
        HaveObstacleCount(tx.KillObstacle, false);
        ObstacleCount(tx.KillObstacle, false);
        BounsCount(tx.BoundCount, false);
        HaveBounsCount(tx.BoundCount, false);
        GoldCount(tx.GoldStarNum, false);
        HaveGoldCount(tx.GoldStarNum, false);
        SilverCount(tx.SilverStarNum, false);
        HaveSliverCount(tx.SilverStarNum, false);
        CopperCount(tx.CopperStarNum, false);
        HaveCopperCount(tx.CopperStarNum, false);
        // This single save persists every counter updated above.
        DataCenter.Instance.PlayerData.SaveConfigData();

    }

    public void TaskPanelSave()
    {
        // Recomputes growth and achievement progress with flag false. Each init method still ends
        // with its own SaveConfigData.
        TaskLogic_GrowUPTask_Init(false);
        TaskLogic_AchievementTask_Init(false);
    }


    public void ActivityFirstTime_Init(int DayTime)
    {
        PlayerData playerData = DataCenter.Instance.PlayerData;
        foreach (var item in ConfigDataT<FirstActivityData>.dataMap)
        {
            // An activity qualifies once DayTime reaches its Time. For example, DayTime 3 unlocks
            // entries with Time 1 and 3 but not 5.
            if (DayTime >= item.Value.Time)
            {
                // Activity ids missing from FirstActivityStateDic are skipped, and only state 0
                // moves to 1, so claimed entries at state 2 stay claimed.
                if (playerData.FirstActivityStateDic.ContainsKey(item.Value.ActivityTimeID))
                {
                    if (playerData.FirstActivityStateDic[item.Value.ActivityTimeID] == 0)
                    {
                        playerData.FirstActivityStateDic[item.Value.ActivityTimeID] = 1;
                    }

                }
            }
        }
        // Saves even when no entry changed.
        playerData.SaveConfigData();

    }

    public void ActivityFifthTime_Init(float Time)
    {
        PlayerData playerData = DataCenter.Instance.PlayerData;
        // The cast applies to Time before the division, so the seconds are truncated and then
        // divided as integers. For example, 185.7 becomes 185 and then 3 minutes.
        int minutes = (int)Time / 60;
        foreach (var item in ConfigDataT<FifthActivityData>.dataMap)
        {
            if (minutes >= item.Value.Time)
            {
                // Uses the same unlock rule as the first activity: the key must exist, and only
                // state 0 becomes 1.
                if (playerData.FifthActivityStateDic.ContainsKey(item.Value.ActivityTimeID))
                {
                    if (playerData.FifthActivityStateDic[item.Value.ActivityTimeID] == 0)
                    {
                        playerData.FifthActivityStateDic[item.Value.ActivityTimeID] = 1;
                    }

                }
            }
        }
        playerData.SaveConfigData();
    }

    //领取方法
    public void ActivityFifthCanGet(int x_index)
    {
        PlayerData playerData = DataCenter.Instance.PlayerData;
        Dictionary<int, int> rewards = new Dictionary<int, int>();
        bool flag = false;
        // flag is still false here, so the fifth activity table is always searched first. The
        // first activity table is searched only when no fifth entry matches x_index.
        if (!flag)
        {
            foreach (var item in ConfigDataT<FifthActivityData>.dataMap)
            {
                if (ConfigDataT<FifthActivityData>.dataMap[item.Key].ActivityTimeID == x_index)
                {
                    rewards = ConfigDataT<FifthActivityData>.dataMap[item.Key].Reward;
                    // The first matching entry supplies the reward, sets the state to 2 and ends
                    // the search.
                    playerData.FifthActivityStateDic[x_index] = 2;
                    flag = true;
                    break;
                }
            }
        }
        if (!flag)
        {
            foreach (var item in ConfigDataT<FirstActivityData>.dataMap)
            {
                if (ConfigDataT<FirstActivityData>.dataMap[item.Key].ActivityTimeID == x_index)
                {
                    // The same claim steps are applied to a matching first-activity entry.
                    rewards = ConfigDataT<FirstActivityData>.dataMap[item.Key].Reward;
                    playerData.FirstActivityStateDic[x_index] = 2;
                    flag = true;
                    break;
                }
            }
        }

        KeyValuePair<int, int> rewardPair = new KeyValuePair<int, int>();
        // Only the pair enumerated last reaches GetGiftProp, which for a one-entry reward is its
        // only pair. If nothing matched, rewards is empty and the default pair (0, 0) is passed.
        foreach (var item in rewards)
        {
            rewardPair = item;
        }
        GetGiftProp(rewardPair);
        // Saves the claimed state together with anything GetGiftProp added.
        playerData.SaveConfigData();
    }



    //根据传入的道具类型来分配发放
    private void GetGiftProp(KeyValuePair<int, int> reward)
    {
        // Props in the CombinationPackage range are expanded into the items of their linked shop
        // entry instead of being added themselves.
        if (CombinationPackage(reward.Key))
        {
            // The expansion happens only when the prop has a non-zero searchShopID and the amount
            // is exactly 1. Otherwise a combination prop grants nothing.
            if (ConfigDataT<PropData>.dataMap[reward.Key].searchShopID != 0 &&
                reward.Value == 1)
            {
                PlayerData playerData = DataCenter.Instance.PlayerData;
                // The shop entry's getItem dictionary lists the contained items, and each is added
                // with its own amount.
                Dictionary<int, int> giftItems = ConfigDataT<Shopdata>.dataMap[ConfigDataT<PropData>.dataMap[reward.Key].searchShopID].getItem;
                foreach (var item in giftItems)
                {
                    playerData.AllAdd(item.Key, item.Value);
                }
            }
        }
        else
        {
            // Any other prop is added directly with its amount unless it falls in the BillPackage
            // range, in which case nothing is added here.
            if (!BillPackage(reward.Key))
            {
                Dictionary<int, int> giftItems = new Dictionary<int, int>();
                giftItems.Add(reward.Key, reward.Value);
                PlayerData playerData = DataCenter.Instance.PlayerData;
                foreach (var item in giftItems)
                {
                    playerData.AllAdd(item.Key, item.Value);
                }
            }
        }
    }
    //组合包的筛选
    private bool CombinationPackage(int PropID)
    {
        // Both ends of the range count as combination packages.
        if (PropID >= 11011 && PropID <= 11021)
        {
            return true;
        }
        else { return false; }
    }
    //账单包的筛选
    private bool BillPackage(int PropID)
    {
        // The bounds come from the PropDataName values Bill10 and Bill100, and both ends are
        // included.
        if (PropID >= (int)PropDataName.Bill10 && PropID <= (int)PropDataName.Bill100)
        {
            return true;
        }
        else { return false; }
    }



}
