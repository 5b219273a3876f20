/// <summary>
/// Global enums that fix integer codes for button states, task categories, boss and monster logic,
/// game states, purchase actions, road kinds and tutorial steps. BtnState lists three plain states
/// at 0 to 2 and their Game counterparts three higher, so BtnCanGet is 1 and BtnGameCanGet is 4. No
/// code here acts on these values, so stored or compared ints must keep these numbers.
/// </summary>
public enum BtnState
{
    BtnGoFinish = 0,
    BtnCanGet = 1,
    BtnHadGet = 2,
    BtnGameIn = 3,
    BtnGameCanGet = 4,
    BtnGameHadGet = 5,
}

public enum DCTaskType
{
    DC_GuideLine = 1,
    DC_MainLine = 2,
    DC_BranchLine = 3,
    DC_Daily = 4,
    DC_Activity = 5,
    DC_Other = 6,
}

public enum EAttackItemTriggerType
{
    TriggerMove = 0,
    Automatic = 1,
}

/// <summary>
/// Shares 1000 to 1005 with EMonsterState, so an int cast between the two keeps Stand through
/// NearAtk. Exit (1006) has no match there.
/// </summary>
public enum EBossLogicType
{
    Stand = 1000,
    Taunt = 1001,
    Attack = 1002,
    Dead = 1003,
    Enter = 1004,
    NearAtk = 1005,
    Exit = 1006,
}

public enum EConsumeItemType
{
    Gold = 10041,
}

public enum EGameMode
{
    UI = 0,
    NormalGame = 1,
    EndlessGame = 2,
}

public enum EGameState
{
    None = 0,
    GSMain = 1,
    GSLoading = 2,
    GSSelect = 3,
    GSGame = 4,
    GSG2B = 5,
    GSBattleSpace = 6,
    GSB2G = 7,
    GSEndless = 8,
    GSE2B = 9,
    GSB2E = 10,
}

/// <summary>
/// Values 17 to 19 are unused, and the WeiXin members start at 20.
/// </summary>
public enum EIAPAction
{
    Nothing = 0,
    RebornPackage = 1,
    ShieldPackage = 2,
    ChocolatePackage = 3,
    SmallDiamond = 4,
    BigDiamond = 5,
    SuperDiamond = 6,
    FullLevel = 7,
    GGPackage = 8,
    MonkeyPackage = 9,
    PetPackage = 10,
    SuperManPackage = 11,
    FeiFeiPackage = 12,
    StupidPackage = 13,
    TeacherPackage = 14,
    NewPackage = 15,
    LimitTimePackage = 16,
    WeiXinPacageFirst = 20,
    WeiXinPacageSecond = 21,
    WeiXinPacageThird = 22,
    WeiXinPacageFourth = 23,
}

public enum EIAPCODE_TYPE
{
    Regular = 1000,
    Regular_A = 1001,
    Regular_B = 1002,
    Regular_C = 1003,
    Dynamic = 2000,
}

/// <summary>
/// Move and TriggerMove swap numbers compared with EMONSTER3D_LOGIC (2 and 3 here, 3 and 2 there).
/// Casting one type to the other through int therefore turns Move into TriggerMove.
/// </summary>
public enum EMONSTER2D_LOGIC
{
    None = 0,
    Noob = 1,
    Move = 2,
    TriggerMove = 3,
}

public enum EMONSTER3D_LOGIC
{
    None = 0,
    Noob = 1,
    TriggerMove = 2,
    Move = 3,
}

public enum EMainCameraLogic
{
    None = 0,
    Game = 1,
}

public enum EMonsterState
{
    Stand = 1000,
    Taunt = 1001,
    Attack = 1002,
    Dead = 1003,
    Enter = 1004,
    NearAtk = 1005,
    Run = 5001,
}

public enum EPurchaseItemType
{
    None = 0,
    Money = 1,
    Item = 2,
    Level = 3,
}

public enum ESECTION_DATA_TYPE
{
    ItemGroup = 0,
    RoadGroup = 1,
    SceneryGroup = 2,
}

public enum EScreenEffectType
{
    Smoke = 10001,
    Win = 10002,
    Injury = 10003,
    G2B = 10004,
    B2G = 10005,
    Skill = 10006,
}

/// <summary>
/// Steps run from 0 to 6 in order, so comparing their ints shows whether one step comes before
/// another.
/// </summary>
public enum ETutorialStep
{
    None = 0,
    StartGame = 1,
    SelectLevel = 2,
    StartLevel = 3,
    StartJump = 4,
    StartAttack = 5,
    FinishAll = 6,
}

public enum EditItemType
{
    PickupProps = 0,
    UseProps = 1,
    Obstacles = 2,
    Other = 3,
    Gem = 4,
}

public enum EnumMissionState
{
    EMSNotAct = 0,
}

/// <summary>
/// This global type is separate from EnumDataDef.GuideGroup, and the two agree only on FirstStart =
/// 1.
/// </summary>
public enum GuideGroup
{
    FirstStart = 1,
    Second = 2,
    Third = 3,
    Forth = 4,
}

public enum GuideState
{
    StepSevenStep = 7,
}

public enum RoadType
{
    None = 0,
    StraightRoad = 1,
    DoubleRoad = 2,
    SlideRoad = 3,
    InterruptedRoad = 4,
    ClimbRoad = 5,
    LoopRoad = 6,
    StropRoad = 7,
    SpiralRoad = 8,
    FlickRoad = 9,
}

public enum TaskPanelTab
{
    Daily = 0,
    Grow = 1,
    Achieve = 2,
    None = 3,
}

public enum UIButtonDotMode
{
    Using = 1,
    Get = 2,
    Stronger = 3,
}

public enum UIPanelType
{
    SkillGiftPanel = 52,
}
