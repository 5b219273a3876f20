/*
 * Declares the integer codes the game shares as enums, such as animation states, audio channels,
 * game modes, shop and gift items, and task and tip kinds. Nothing here runs: each type only fixes
 * the number behind each name. Any value that is stored, sent or compared as an int must keep
 * these numbers. Several enums skip values or start above zero, and a few give two names the same
 * value. Both matter when casting from int or turning a value back into a name.
 */
namespace EnumDataDef
{
    /// <summary>
    /// Values run from 0 to 27 with no gaps. Each AttackNBack sits three above its AttackN, so
    /// Attack2 (22) + 3 gives Attack2Back (25).
    /// </summary>
    public enum AnimState
    {
        Normal = 0,
        Drop1 = 1,
        Drop2 = 2,
        Born = 3,
        BornOver = 4,
        Dash = 5,
        FlyDrop = 6,
        ShieldProp = 7,
        Bigger = 8,
        AnimOver = 9,
        Magnet = 10,
        Shield = 11,
        MagicWand = 12,
        Conversion = 13,
        SkillState = 14,
        Jump = 15,
        Attack = 16,
        Behit = 17,
        Win = 18,
        Peak1 = 19,
        Peak2 = 20,
        Attack1 = 21,
        Attack2 = 22,
        Attack3 = 23,
        Attack1Back = 24,
        Attack2Back = 25,
        Attack3Back = 26,
        Running = 27,
    }

    /// <summary>
    /// BgMusic and Music are both 0, so they compare equal and can't be told apart once stored, and
    /// ToString on 0 may return either name.
    /// </summary>
    public enum AudioType
    {
        BgMusic = 0,
        Music = 0,
        Sound = 1,
    }

    /// <summary>
    /// One to Seven are 0 to 6, so a zero-based day index casts straight to its member. Cycle and
    /// Flag follow at 7 and 8.
    /// </summary>
    public enum Daily
    {
        One = 0,
        Two = 1,
        Three = 2,
        Four = 3,
        Five = 4,
        Six = 5,
        Seven = 6,
        Cycle = 7,
        Flag = 8,
    }

    /// <summary>
    /// The single member's value, 8, is a plain constant that is not computed from Daily.
    /// </summary>
    public enum DailyNum
    {
        DailyTaskNum = 8,
    }

    public enum EUI_TYPE
    {
        Normal = 0,
        Modal = 1,
        Tips = 2,
    }

    /// <summary>
    /// No member is 0, so default(EndlessTaskType) and an unset field hold a value with no name,
    /// and Enum.IsDefined returns false for it.
    /// </summary>
    public enum EndlessTaskType
    {
        MonsterKill = 1,
        Jump = 2,
        DoubleJump = 3,
        MagnetCnt = 4,
        GrowBigCnt = 5,
        SprintCnt = 6,
        ObDestroy = 7,
        Bouns = 8,
        BalloonGain = 9,
        Distance = 10,
        GoldenStar = 11,
        SilverStar = 12,
        CopperStar = 13,
        Score = 14,
    }

    /// <summary>
    /// Only three values, with gaps between them, are named. Casting any other guide number gives
    /// an unnamed value, not an error.
    /// </summary>
    public enum FinishedGuides
    {
        First_10 = 10,
        First_11 = 11,
        First_19 = 19,
    }

    public enum GameBattleSpaceInfo
    {
        CommonMonster = 0,
        ChallengeBoss = 1,
    }

    /// <summary>
    /// Codes run from 1001 to 1015 with no gaps, and none is 0.
    /// </summary>
    public enum GameInMode
    {
        ModeGameInfoScore = 1001,
        ModeSilverStarInfo = 1002,
        ModeGoldStarInfo = 1003,
        ModeKillMaster = 1004,
        ModeKillBoss = 1005,
        ModelCaseoff = 1006,
        ModeLock = 1007,
        ModeDestroyOb = 1008,
        ModeFightSpace = 1009,
        ModeCrazyClick = 1010,
        ModeCrazyRewar = 1011,
        ModeSafeDriver = 1012,
        ModeGoldScore = 1013,
        ModePigScore = 1014,
        ModeSilverScore = 1015,
    }

    /// <summary>
    /// Each Show mode is its base mode plus 4, so Rush (0) pairs with RushShow (4) and Joy (3) with
    /// JoyShow (7).
    /// </summary>
    public enum GameMode
    {
        Rush = 0,
        Endless = 1,
        Battle = 2,
        Joy = 3,
        RushShow = 4,
        EndlessShow = 5,
        BattleShow = 6,
        JoyShow = 7,
    }

    /// <summary>
    /// None and Normal sit at 0 and 1. The rest fall in the 3000s, and the members ending in Ob are
    /// grouped from 3201 to 3215.
    /// </summary>
    public enum GameOtherInfo
    {
        None = 0,
        Normal = 1,
        KillMaster = 3002,
        LessBlood = 3011,
        RoleDeath = 3021,
        PropUpdate = 3031,
        RunDistance = 3040,
        RoleAppear = 3041,
        BounsGroup = 3081,
        BossAppear = 3090,
        BossHd = 3100,
        BossDead = 3101,
        TaskAppear = 3110,
        ModeBarInfo = 3120,
        BarInfo = 3121,
        TaskInfo = 3122,
        PropInfo = 3123,
        FirstBarInfo = 3125,
        SecondBarInfo = 3126,
        ScoreOb = 3201,
        SilverStarOb = 3202,
        GoldStarOb = 3203,
        KillMasterOb = 3204,
        DestroyOb = 3208,
        GoldCoinOb = 3213,
        BalloonOb = 3214,
        SilverCoinOb = 3215,
    }

    public enum GameSpaceStateInfo
    {
        Normol = 0,
        BattleSpace = 1,
        EndLessSpace = 2,
    }

    /// <summary>
    /// Values start at 2, so casting 0 or 1 gives an unnamed value.
    /// </summary>
    public enum GiftPackage
    {
        DajinBi = 2,
        JinBiGift = 3,
        XiaoZuanShi = 4,
        BigZuanShi = 5,
        ZuanshiGift = 6,
        ShouChongGift = 7,
        UnlockHANA = 8,
        WanShengGift = 9,
        ChongGuanGift = 10,
        XinShouGift = 11,
        UnlockZomKong = 12,
        LimitedTimeGift = 13,
        FiveLevelUpdate = 14,
        ReSurrection = 15,
        RevealerAgain = 16,
        SprintGift = 17,
    }

    /// <summary>
    /// Nagative is the 0 member and so the default. The rest run from 1 to 25 with no gaps.
    /// </summary>
    public enum GiftState
    {
        Nagative = 0,
        PassSelectUIGfit1 = 1,
        PassSelectUIGfit2 = 2,
        PassWinBronzeGift = 3,
        PassWinSilverGift = 4,
        PassWinGoldGift = 5,
        PassWinUnFreeGift = 6,
        DailySignGift = 7,
        CharacterUIFirstOpenGfit = 8,
        PetUIFirstOpenGift = 9,
        FirstPassPropGift = 10,
        FirstPassPropSecondGift = 11,
        SecondPassPropGift = 12,
        SecondPassPropSecondGift = 13,
        ThirdPassPropGift = 14,
        ThirdPassSecondPropGift = 15,
        FourthPassPropGift = 16,
        FourthPassPropSecondGift = 17,
        DiamondAndGiftUnEnough = 18,
        ThirdPassFirstWinGift = 19,
        EnterSecondPassGift = 20,
        MaxLevelUpGift = 21,
        CharaterFeiFei = 22,
        CharaterChaorenqiang = 23,
        CharacterBobi = 24,
        CharacterXiaodaidai = 25,
    }

    /// <summary>
    /// NULL is 0, the value an unset field holds.
    /// </summary>
    public enum GoodItemType
    {
        NULL = 0,
        Prop = 1,
        Role = 2,
        Gold = 3,
        Diamond = 4,
        Key = 5,
        Material = 6,
    }

    /// <summary>
    /// FirstStart and FirstPass share 1, so they are aliases. This type is separate from the global
    /// GuideGroup in GameEnums.cs, where 2 is Second rather than HighScore.
    /// </summary>
    public enum GuideGroup
    {
        FirstStart = 1,
        FirstPass = 1,
        HighScore = 2,
    }

    public enum OnlineActivity
    {
        OnlineDay = 0,
        RoundZhuanPan = 1,
        CubeZhuanPan = 2,
        Exchange = 3,
        OnlineTime = 4,
    }

    public enum PackageJumpState
    {
        Normal = 0,
        GameOver = 1,
    }

    public enum PetLvEnum
    {
        PetOpen = 4,
    }

    /// <summary>
    /// NoOwn is declared last but is the 0 default. EmeraldNum and RedDiamondNum carry the same
    /// numbers as PropDataName.OwnGold and OwnDiamond (10041 and 10042), so an int cast between the
    /// two types maps them onto each other.
    /// </summary>
    public enum PlayerPrefsMode
    {
        SixthRoleGet = 3041,
        EmeraldNum = 10041,
        RedDiamondNum = 10042,
        NoOwn = 0,
    }

    /// <summary>
    /// Values fall in ranges with gaps (10001–10046, 11011–11034 and 54001–54004), and there is no
    /// 0 member.
    /// </summary>
    public enum PropDataName
    {
        GoldStar = 10001,
        SilverStar = 10002,
        BronzeStar = 10003,
        HeartInGame = 10005,
        OwnMagnet = 10009,
        Lock = 10018,
        Gold = 10027,
        Diamond = 10029,
        OwnEnergy = 10040,
        OwnGold = 10041,
        OwnDiamond = 10042,
        OwnReborn = 10043,
        OwnShield = 10044,
        RealMoney = 10045,
        OwnTotem = 10046,
        SmallDiamond = 11011,
        BigDiamond = 11012,
        SuperDiamond = 11013,
        GGPackage = 11014,
        MonkeyPackage = 11015,
        PetPackage = 11016,
        SuperManPackage = 11017,
        FeiFeiPackage = 11019,
        TeacherPackage = 11020,
        StupidPackage = 11021,
        Bill10 = 11031,
        Bill30 = 11032,
        Bill50 = 11033,
        Bill100 = 11034,
        OwnCarrot = 54001,
        OwnDonuts = 54002,
        OwnCake = 54003,
        OwnChocolate = 54004,
    }

    /// <summary>
    /// Gold and Key use small codes, while the rest sit at 2005 to 2009. No member is 0.
    /// </summary>
    public enum PropType
    {
        Gold = 8,
        Key = 10,
        Blood = 2005,
        MpProp = 2006,
        Sprint1K = 2007,
        Magnet = 2008,
        Sprint = 2009,
    }

    public enum ReBornState
    {
        NoFree = 0,
        Free = 1,
    }

    public enum RoleLv
    {
        Level01 = 1,
    }

    public enum ScoreType
    {
        SprintTime = 0,
        GorwTime = 1,
        MagnetTime = 2,
        Kills = 3,
        Falls = 4,
        Fired = 5,
        HitBySmoke = 6,
        BreakBox = 7,
        BreakIce = 8,
        BreakStone = 9,
        GainFlyPro = 10,
        LevelFinish = 11,
        TotalDistance = 12,
        TotalScore = 13,
        Bouns = 14,
        Jumps = 15,
        DoubleJumps = 16,
        BattleFieldCount = 17,
        BossDefeatCount = 18,
        BarriersDestroy = 19,
    }

    /// <summary>
    /// Values cluster in blocks of ten, and the number word that starts many names matches its
    /// block: FiveReborn is 51, SixSuperDiamond 61, EightFire1 81 and TenFireFree 101. BigDiamond
    /// and SuperDiamond repeat SkillGiftPage's 32 and 33.
    /// </summary>
    public enum ShopDetailNumType
    {
        BigDiamond = 32,
        SuperDiamond = 33,
        GGPackage = 41,
        MonkeyPackage = 42,
        EggPackage = 43,
        FeiGePackage = 45,
        MayorPackage = 46,
        NewPackage = 47,
        FiveReborn = 51,
        FiveShield = 52,
        FiveFood = 53,
        FiveLevel = 54,
        SixSuperDiamond = 61,
        SixGGPackage = 62,
        SixMonkeyPackage = 63,
        SixPetPackage = 64,
        SixSuperManPackage = 65,
        SixFeiFeiPackage = 66,
        SixStupidPackage = 67,
        SixTeacherPackage = 68,
        SevenTeacherPackage = 71,
        SevenGGPackage = 72,
        SevenSuperManPackage = 73,
        SevenMonkeyPackage = 74,
        EightFire1 = 81,
        EightFire2 = 82,
        EightFire3 = 83,
        EightFire4 = 84,
        EightFire5 = 85,
        EightFire6 = 86,
        NnineCopperStarAward = 91,
        NineSilverStarAward = 92,
        NineGoldStarAward = 93,
        TenFireFree = 101,
        FireFreeTwo = 102,
        FireFreeThree = 103,
        PinkDogFireFree = 104,
    }

    public enum ShopPage
    {
        Physic = 1,
        Gold = 2,
        Diamond = 3,
        Gift = 4,
        WeiXin = 5,
    }

    public enum SkillGiftPage
    {
        BigDiamond = 32,
        SuperDiamond = 33,
    }

    /// <summary>
    /// States are numbered 0 to 3 in the order locking, runing, finished, gained, so a comparison
    /// such as &gt;= finished holds for the last two.
    /// </summary>
    public enum TaskStateType
    {
        locking = 0,
        runing = 1,
        finished = 2,
        gained = 3,
    }

    /// <summary>
    /// Values run from 0 to 14 with no gaps, and Confirm is the default.
    /// </summary>
    public enum TipType
    {
        Confirm = 0,
        Cancle = 1,
        ConfirmCancle = 2,
        Quit = 3,
        LockRole = 4,
        EndlessMode = 5,
        UnAwake = 6,
        Stupid = 7,
        DailyHad = 8,
        Congratulation = 9,
        HadGet = 10,
        Activity = 11,
        GameInsideBackQuit = 12,
        GiftBackQuit = 13,
        SelectOption = 14,
    }
}
