/*
 * The numbers of the current run: the role's health and attack, score, distance, goal counters,
 * reached goals, the egg skill power and the boss's health. NewRun starts them over for a level
 * or an endless run. Losing the last point of health makes the running role lose.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData
{
    private static GameData mInstance;

    public static GameData Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameData();
            }
            return mInstance;
        }
    }

    public Transform Player;
    public NormalMoveFSM normalFsm = new NormalMoveFSM();

    private int mCurHp;

    /// <summary>
    /// Health given back (a revive) ends the lost state.
    /// </summary>
    public int CurHp
    {
        get { return mCurHp; }
        set
        {
            mCurHp = value;
            if (mCurHp > 0)
            {
                IsLose = false;
            }
        }
    }
    public int MaxHp { get; set; }
    public int Atk { get; set; }
    /// <summary>
    /// Forward speed of the role while it runs: a run rate of 10 is 3 units a second.
    /// </summary>
    public float RunSpeed { get; private set; }
    private const float SPEED_PER_RUN_RATE = 0.3f;
    public bool IsLose { get; set; }

    public int CurScore { get; private set; }
    public float Distance { get; private set; }
    public float BattleDistance { get; private set; }
    public float BattleStartX { get; set; }

    public int KillMasterNum;
    public int BattleSpaceKillMasterNum;
    public int KillObstacle;
    public int KillBossNum;
    public int FlyUseNum;
    public int HugeUseNum;
    public int MagnetUseNum;
    public int BoundCount;
    public int MultJumprNum;
    public int BalloonNum;
    public int CurEndlessTaskCnt;

    public int StuckState;
    public int UsingSkillId;
    public float GotoTargetTime;
    public Vector3 RolePos;
    public bool IsFirsWin;

    public float StartPower;
    public float UseupPower;
    public int BossMaxHp;
    public int BossCurHp;

    public int FirstBarGameID = (int)EnumDataDef.GameInMode.ModeGameInfoScore;
    public int FirstBarGameScore;
    public int SecondBarGameID = (int)EnumDataDef.GameInMode.ModeKillMaster;
    public int SecondBarGameScore;
    public List<int> goalsInneed = new List<int>();
    public Dictionary<int, int> GainPropCtn = new Dictionary<int, int>();

    private List<int> mReachedGoals = new List<int>();
    private bool mHasStartX;
    private float mStartX;

    /// <summary>
    /// Starts the numbers over for a run of the chosen role (and pet) at the given run rate:
    /// health and attack from its level's attributes; in a level (pass > 0) the two star goals
    /// of the pass fill the bars.
    /// </summary>
    public static void NewRun(int pass, float runRate)
    {
        mInstance = new GameData();
        mInstance.Init(pass, runRate);
    }

    private void Init(int pass, float runRate)
    {
        RunSpeed = runRate * SPEED_PER_RUN_RATE;
        RoleDataHandle roleDH = DataCenter.Instance.RoleDataHandle;
        RoleAttrData attr = ConfigDataT<RoleAttrData>.dataMap[roleDH.BindIdWithLevel(roleDH.curRoleID)];
        MaxHp = ConfigDataT<RoleData>.dataMap[roleDH.curRoleID].maxHP;
        CurHp = Mathf.Min(attr.initialHp, MaxHp);
        Atk = attr.atk;

        PetDataHandle petDH = DataCenter.Instance.PetDataHandle;
        if (petDH.curPetId != 0)
        {
            PetAttrData petAttr = ConfigDataT<PetAttrData>.dataMap[petDH.curPetId + petDH.CheckOutPetLv(petDH.curPetId) * 10];
            StartPower = petAttr.startpower;
            UseupPower = petAttr.useuppower;
        }

        if (pass > 0)
        {
            PassData passData = ConfigDataT<PassData>.dataMap[pass];
            FirstBarGameID = passData.twoStar;
            FirstBarGameScore = passData.twoStarValue;
            SecondBarGameID = passData.threeStar;
            SecondBarGameScore = passData.threeStarValue;
            goalsInneed.Add(passData.twoStar);
            goalsInneed.Add(passData.threeStar);
        }
    }

    public void MinusHp(int hurt)
    {
        if (CurHp <= 0)
        {
            return;
        }
        CurHp = Mathf.Max(0, CurHp - hurt);
        Post((int)EnumDataDef.GameOtherInfo.LessBlood, EnumDataDef.GameOtherInfo.ModeBarInfo);
        if (CurHp <= 0)
        {
            IsLose = true;
            SingletonNoMono<RoleService>.Instance.GetRunningRole().Lose();
        }
    }

    public void AddScore(int score)
    {
        CurScore += score;
        EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.Score, score);
        RefreshBars();
    }

    /// <summary>
    /// Counts a picked item; a heart gives back a point of health, stars count for the endless
    /// tasks.
    /// </summary>
    public void AddProp(int itemId)
    {
        int count;
        GainPropCtn.TryGetValue(itemId, out count);
        GainPropCtn[itemId] = count + 1;

        switch (itemId)
        {
            case (int)EnumDataDef.PropDataName.HeartInGame:
                if (CurHp < MaxHp)
                {
                    CurHp++;
                    Post((int)EnumDataDef.PropDataName.HeartInGame, EnumDataDef.GameOtherInfo.ModeBarInfo);
                }
                break;
            case (int)EnumDataDef.PropDataName.GoldStar:
                EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.GoldenStar);
                break;
            case (int)EnumDataDef.PropDataName.SilverStar:
                EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.SilverStar);
                break;
            case (int)EnumDataDef.PropDataName.BronzeStar:
                EndlessTaskManager.Instance.SendTaskMsg(EnumDataDef.EndlessTaskType.CopperStar);
                break;
        }
        RefreshBars();
    }

    /// <summary>
    /// The role's x each physics step: the run's distance from where it started (and, in a
    /// battle space, from where that began); each new whole unit is told to the panels.
    /// </summary>
    public void CalDistance(float x)
    {
        if (!mHasStartX)
        {
            mHasStartX = true;
            mStartX = x;
        }
        if (GameStateManager.Instance.pCurrentGS != null && GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSBattleSpace)
        {
            BattleDistance = Mathf.Max(0f, x - BattleStartX);
        }
        float distance = x - mStartX;
        if ((int)distance > (int)Distance)
        {
            Distance = distance;
            Post((int)EnumDataDef.GameOtherInfo.RunDistance, EnumDataDef.GameOtherInfo.ModeBarInfo);
        }
    }

    public void ReachGoal(int goalId)
    {
        if (!mReachedGoals.Contains(goalId))
        {
            mReachedGoals.Add(goalId);
        }
    }

    public bool GoalReachCheck(int goalId)
    {
        return mReachedGoals.Contains(goalId);
    }

    void RefreshBars()
    {
        Post((int)EnumDataDef.GameOtherInfo.FirstBarInfo, EnumDataDef.GameOtherInfo.BarInfo);
        Post((int)EnumDataDef.GameOtherInfo.SecondBarInfo, EnumDataDef.GameOtherInfo.BarInfo);
    }

    void Post(int id, EnumDataDef.GameOtherInfo sub)
    {
        Vector3 pos = Player != null ? Player.position : Vector3.zero;
        MonoSingleton<PropManager>.Instance.PropDetailItem(new PropTotalInfo(id, pos, 0, sub));
    }
}
