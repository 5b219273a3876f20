// The menus through the host (choosing a level, characters, pets, energy, the save kept between
// starts), then the rules they rest on, in-process: table values, the save file, levels and costs,
// and the framework under them: game states, messages, sounds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using static HostSession;

/// <summary>
/// Host-driven menu tests. Each seeds its own save folder with MenuSave, then reads results by
/// command index through Answer or from the saved file through Saved.
/// </summary>
public class MenuTests
{
    const string Levels = "Canvas/PassSelectPanel/PassScrollView/Content/";
    /// <summary>
    /// Whole show commands, so they drop into a command list as they are.
    /// </summary>
    const string Gold = "show Canvas/CommonPanel/BarInfo/GoldBtn/Num", Tip = "show Canvas/TipPanel/Text";

    [Fact]
    public void ChoosingALevel()
    {
        // Levels 1 to 10 get 3 stars, 11 gets 0 and 12 to 30 get -1, giving
        // "1:3|…|10:3|11:0|12:-1|…|30:-1". With curUnlockPass 11, clicking level 12 gives the
        // locked tip at answer 8.
        string passes = string.Join("|", Enumerable.Range(1, 30).Select(i => i + ":" + (i <= 10 ? 3 : i == 11 ? 0 : -1)));
        string output = HostSession.Run(MenuSave(("PassInfo", passes), ("curUnlockPass", "11")),
            "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/BeginBtn", "wait 2", "show " + Levels.TrimEnd('/'),
            "click " + Levels + "LevelItem12", "wait 0.5", Tip,
            "click Canvas/PassSelectPanel/Switch/LeftArrow", "wait 0.5", "show Canvas/PassSelectPanel/StarGift/Text",
            "click Canvas/PassSelectPanel/StarGift", "wait 0.5", "show Canvas/CommonPanel/BarInfo/DiamondBtn/Num",
            "click " + Levels + "LevelItem03", "wait 1", "show Canvas/PassInfoPanel/DetailBoard");
        // The list first opens on the page holding level 20's boss item and not level 1. LeftArrow
        // moves back a page, whose star gift counts 30/30 (ten levels at 3 stars each); claiming
        // it shows 40 diamonds.
        Assert.Contains("LevelBossItem20", HostSession.Answer(output, 5));
        Assert.DoesNotContain("LevelItem01", HostSession.Answer(output, 5));
        Assert.StartsWith("Text \"当前关卡未解锁\"", HostSession.Answer(output, 8));
        Assert.StartsWith("Text \"30/30\"", HostSession.Answer(output, 11));
        Assert.StartsWith("Num \"40\"", HostSession.Answer(output, 14));
        string info = HostSession.Answer(output, 17);
        // Level 3's board lists an energy cost of 5, the cost that StartingALevel sees taken from
        // the bar.
        Assert.Contains("Energy \"5\"", info);
        Assert.Contains("Dsc \"Score 400\"", info);
        Assert.Contains("Dsc \"Beat 1 monster\"", info);
    }

    [Fact]
    public void BuyingUpgradingAndBoardingARole()
    {
        const string Panel = "Canvas/CharacterPanel/";
        // Buying the role at the second RightBtn step and one upgrade leave 50 gold of the 5150.
        // That is too little for the second GrowUpBtn, so the level stays 2/10 and a
        // not-enough-gold tip shows (answers 19 to 21). Moving left twice and boarding saves 1101
        // as the current role, and role 3101 is kept at level 2.
        string dir = MenuSave(("PropDataInfo:10041", "5150"));
        string output = HostSession.Run(dir, "wait 1", Hub, "wait 1",
            "click Canvas/RushModPanel/RoleChoose/RightBtn", "wait 0.5", "click Canvas/RushModPanel/RoleChoose/RightBtn", "wait 0.5",
            "click Canvas/RushModPanel/RoleChoose/UpRolebtn", "wait 0.5", "click Canvas/TipPanel/ButtonContain/Confirm", "wait 0.5",
            "click Canvas/GetPropPanel/BG", "click Canvas/RushModPanel/ListInfo/RoleBtn", "wait 1", "show " + Panel + "ScoreBoard/CharaName",
            "click " + Panel + "RightButtonPad/GrowUpBtn", "wait 0.5", "click " + Panel + "RightButtonPad/GrowUpBtn", "wait 0.5",
            "show " + Panel + "ScoreBoard/Level", Gold, Tip,
            "click " + Panel + "LeftBtn", "click " + Panel + "LeftBtn", "click " + Panel + "RightButtonPad/OnBoardBtn", "wait 0.5");
        Assert.StartsWith("CharaName \"Fighter\"", HostSession.Answer(output, 14));
        Assert.StartsWith("Level \"2/10\"", HostSession.Answer(output, 19));
        Assert.StartsWith("Num \"50\"", HostSession.Answer(output, 20));
        Assert.StartsWith("Text \"Gold不足！\"", HostSession.Answer(output, 21));
        Assert.Equal("1101", Saved(dir, "curRoleID"));
        Assert.Contains("3101:2", Saved(dir, "RoleLevelDic"));
    }

    [Fact]
    public void BuyingFeedingAndBoardingAPet()
    {
        const string Panel = "Canvas/PetPanel/", Food = "click Canvas/PetPanel/FoodList/FoodItem";
        // The pet purchase spends all 650 gold. The second 54002 feed is then refused with the
        // gold tip, and the experience text does not change between answers 11 and 14. Seeded at
        // 3, pet 50003 is the one boarded two NextBtn steps on.
        string dir = MenuSave(("PropDataInfo:10041", "650"), ("PetStateDic:50003", "3"));
        string output = HostSession.Run(dir, "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/PetBtn", "wait 1",
            "click " + Panel + "RightButtonPad/BuyPetBtn", "wait 0.5", "click Canvas/GetPropPanel/BG",
            Food + "54001/FoodBtn", Food + "54004/FoodBtn", Food + "54002/FoodBtn", "show " + Panel + "InforBoard/ExpNeed/ValueText",
            Food + "54002/FoodBtn", "wait 0.5", "show " + Panel + "InforBoard/ExpNeed/ValueText", Gold, Tip,
            "click " + Panel + "NextBtn", "click " + Panel + "NextBtn", "click " + Panel + "RightButtonPad/OnBoardBtn", "wait 0.5");
        // The saved 30 experience of pet 50001 against pet.exp's cumulative thresholds 20 and 60
        // gives 30 − 20 = 10 of the 60 − 20 = 40 between them.
        Assert.StartsWith("ValueText \"10/40级\"", HostSession.Answer(output, 11));
        Assert.StartsWith("ValueText \"10/40级\"", HostSession.Answer(output, 14));
        Assert.StartsWith("Num \"0\"", HostSession.Answer(output, 15));
        Assert.StartsWith("Text \"Gold不足！\"", HostSession.Answer(output, 16));
        Assert.Equal("50003", Saved(dir, "curPetId"));
        Assert.Contains("50001:30", Saved(dir, "PetExpDic"));
    }

    [Fact]
    public void StartingALevelSpendsEnergyAndTheBarCountsToTheNextPoint()
    {
        // Energy last counted 130 seconds ago. It is written in the invariant culture so the saved
        // date does not depend on the test machine's regional format.
        string since = DateTime.Now.AddSeconds(-130).ToString(System.Globalization.CultureInfo.InvariantCulture);
        string dir = MenuSave(("PropDataInfo:10040", "7"), ("EngeryTime", since));
        string output = HostSession.Run(dir, "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/BeginBtn", "wait 2",
            "click " + Levels + "LevelItem01", "wait 1", "show Canvas/CommonPanel/BarInfo/EnergyBtn",
            "click Canvas/PassInfoPanel/DetailBoard/StartBtn", "wait 2", "show");
        // The bar still shows 7 before the start, and starting level 1 then takes 5, so the save
        // holds energy 7 − 5 = 2.
        Assert.Matches("^EnergyBtn\n  Num \"7\"\n  Time\n    Text \"2分[45]\\d秒后回复\"", HostSession.Answer(output, 7));
        Assert.Contains("\n  GamePanel\n", HostSession.Answer(output, 10));
        Assert.Contains("10040:2|", Saved(dir, "PropDataInfo"));
    }

    [Fact]
    public void WhatThePlayerChangedIsThereAfterARestart()
    {
        // LandGameDay 0 makes the first session open the sign-in. The second session finds no
        // sign-in panel, 5400 gold and level 2/10, all read back from the save the first session
        // wrote.
        string dir = MenuSave(("PropDataInfo:10041", "5000"), ("LandGameDay", "0"));
        HostSession.Run(dir, "wait 1", Hub, "wait 1", "click Canvas/DailyPanel/BtnClick", "wait 0.5", "click Canvas/GetPropPanel/BG",
            "click Canvas/RushModPanel/ListInfo/RoleBtn", "wait 1", "click Canvas/CharacterPanel/RightButtonPad/GrowUpBtn", "wait 0.5");
        string output = HostSession.Run(dir, "wait 1", Hub, "wait 1", "show", Gold,
            "click Canvas/RushModPanel/ListInfo/RoleBtn", "wait 1", "show Canvas/CharacterPanel/ScoreBoard/Level");
        Assert.DoesNotContain("DailyPanel", HostSession.Answer(output, 3));
        Assert.StartsWith("Num \"5400\"", HostSession.Answer(output, 4));
        Assert.StartsWith("Level \"2/10\"", HostSession.Answer(output, 7));
    }
}

// Game rules in-process: they share the game's static state, so they run one at a time.
[Collection("Game state")]
public class MenuRuleTests
{
    /// <summary>
    /// Runs once before the first test of the class. It points GAME_SAVE_DIR at a new temporary
    /// folder unless the environment already names one, so the in-process game's save lands there.
    /// </summary>
    static MenuRuleTests()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SAVE_DIR")))
            Environment.SetEnvironmentVariable("GAME_SAVE_DIR", HostSession.NewSaveDir());
        GameCommand.GetGameGlobalData(); // as the game's start does
    }

    [Fact]
    public void TableValuesConvertToListsMapsEnumsAndBools()
    {
        // '*' separates list items, '|' map entries and ':' a key from its value. An empty string
        // gives an empty list or map rather than one empty entry. "3.0" parses as int 3, and "0"
        // and "1" read as false and true.
        Assert.Equal(new List<int> { 1, 2, 3 }, GameCommand.GetValue("1*2*3", typeof(List<int>)));
        var map = (Dictionary<int, int>)GameCommand.GetValue("10041:100|10042:5", typeof(Dictionary<int, int>));
        Assert.Equal(new[] { 10041, 10042 }, map.Keys);
        Assert.Equal(5, map[10042]);
        Assert.Empty((List<string>)GameCommand.GetValue("", typeof(List<string>)));
        Assert.Empty((Dictionary<int, int>)GameCommand.GetValue("", typeof(Dictionary<int, int>)));
        Assert.Equal(3, GameCommand.GetValue("3.0", typeof(int)));
        Assert.Equal(1, GameCommand.GetValue("1", typeof(EnumDataDef.AudioType)));
        Assert.Equal(false, GameCommand.GetValue("0", typeof(bool)));
        Assert.Equal(true, GameCommand.GetValue("1", typeof(bool)));
    }

    [Fact]
    public void TablesReadListsMapsAndRowsWithoutAnId()
    {
        PetData pet = ConfigDataT<PetData>.dataMap[50001];
        Assert.Equal(new[] { 53001, 52001, 52006 }, pet.skill.Keys);
        Assert.Equal(200, pet.skill[52006]);
        Assert.Equal(new List<int> { 20, 60, 120 }, pet.exp);
        // Sorted first, because the check is that keys 1 to 30 are all present once, not the map's
        // order.
        Assert.Equal(Enumerable.Range(1, 30), ConfigDataT<PassData>.dataMap.Keys.OrderBy(k => k));
        Assert.Equal(1, ConfigDataT<PassData>.dataMap[1].gameMode[1004]);
        Assert.Equal("Gold", ConfigDataT<PropData>.dataMap[10041].name);
    }

    /// <summary>
    /// Lets the test load a table by path through IData's InitData and read one cell through its
    /// GetProperty.
    /// </summary>
    class CsvTable : IData
    {
        public CsvTable(string path) { InitData(path); }
        public string Cell(string name, int id) => GetProperty(name, id);
    }

    [Fact]
    public void CsvTablesReadTheRowsAfterABlankLineAndARepeatedTitle()
    {
        string file = Path.Combine(UnityEngine.Resources.Root, "Data", "Tests", Guid.NewGuid().ToString("N") + ".csv");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // Row 1 comes before a blank line; the header then repeats and rows 2 and 3 follow. The
        // checks show the rows after the repeated title are still read.
        File.WriteAllText(file, "Id,Content\r\n1,a\r\n\r\nId,Content\r\n2,b\r\n3,c\r\n");
        // Named relative to Resources.Root, without the .csv extension.
        var table = new CsvTable("Data/Tests/" + Path.GetFileNameWithoutExtension(file));
        // Deleted right after the constructor, so the checks pass only if the rows were read
        // during construction.
        File.Delete(file);
        Assert.Equal("c", table.Cell("Content", 3));
        Assert.Contains(3, table.pIDList);
    }

    [Fact]
    public void TheSaveIsWrittenReadBackAndACutOffOneFallsBackToDefaults()
    {
        string path = SystemConfig.ConfigPath;
        if (File.Exists(path)) File.Delete(path);
        // Instance is cleared before each load, so the assertions can pass only on values that
        // load produced.
        SystemConfig.Instance = null;
        SystemConfig.LoadConfig();
        Assert.True(File.Exists(path));

        SystemConfig.Instance.PropDataInfo[10041] = 1234;
        SystemConfig.Instance.RoleLevelDic[3101] = 4;
        SystemConfig.Instance.HighScores[2] = 999;
        SystemConfig.SaveConfig();
        SystemConfig.Instance = null;
        SystemConfig.LoadConfig();
        Assert.Equal(1234, SystemConfig.Instance.PropDataInfo[10041]);
        Assert.Equal(4, SystemConfig.Instance.RoleLevelDic[3101]);
        Assert.Equal(999, SystemConfig.Instance.HighScores[2]);

        string saved = File.ReadAllText(path);
        // Keeps the first half of the file, cutting the XML off mid-way. The load then falls back
        // to defaults (gold 0, energy 30, role 3101 at level 1) and writes a whole save again,
        // ending in </root>.
        File.WriteAllText(path, saved.Substring(0, saved.Length / 2));
        SystemConfig.Instance = null;
        SystemConfig.LoadConfig();
        Assert.Equal(0, SystemConfig.Instance.PropDataInfo[10041]);
        Assert.Equal(30, SystemConfig.Instance.PropDataInfo[10040]);
        Assert.Equal(1, SystemConfig.Instance.RoleLevelDic[3101]);
        Assert.EndsWith("</root>", File.ReadAllText(path).TrimEnd());
    }

    [Fact]
    public void RolesLevelUpToTheirMaximumUnlockingSkills()
    {
        RoleDataHandle roles = DataCenter.Instance.RoleDataHandle;
        // ReInitRole leaves 3101 locked, so AddRoleLevel refuses it until UnlockRole. The loop
        // then levels until refused, ending at the maximum 10, where skill 2 is unlocked.
        // Attribute rows are keyed by role id plus level minus 1, so level 10 of 3101 is row 3110.
        roles.ReInitRole(3101);
        Assert.False(roles.AddRoleLevel(3101));
        roles.UnlockRole(3101);
        Assert.True(roles.AddRoleLevel(3101));
        Assert.False(roles.CheckRoleSkillUnlock(3101, 2));
        while (roles.AddRoleLevel(3101)) { }
        Assert.Equal(10, roles.RoleLevelDic[3101]);
        Assert.True(roles.CheckRoleSkillUnlock(3101, 2));
        Assert.All(Enumerable.Range(0, 10), lv => Assert.True(ConfigDataT<RoleAttrData>.dataMap.ContainsKey(3101 + lv)));
    }

    [Fact]
    public void PetsLevelByCumulativeExperience()
    {
        PetDataHandle pets = DataCenter.Instance.PetDataHandle;
        pets.PetExpDic[50001] = 0;
        // Experience is cumulative against pet.exp's 20, 60, 120. 19 stays at level 1, and one
        // more reaches 20, level 2. AddPetLevel sets experience to the next threshold, 60. Adding
        // 70 gives 130, past 120, so the pet is at level 4, with skill 3 unlocked and skills 1 to
        // 4 once the pet is unlocked.
        pets.AddPetExp(50001, 19);
        Assert.Equal(1, pets.CheckOutPetLv(50001));
        pets.AddPetExp(50001, 1);
        Assert.Equal(2, pets.CheckOutPetLv(50001));
        pets.AddPetLevel(50001);
        Assert.Equal(60, pets.PetExpDic[50001]);
        pets.AddPetExp(50001, 70);
        Assert.Equal(130, pets.PetExpDic[50001]);
        Assert.Equal(4, pets.CheckOutPetLv(50001));
        Assert.True(pets.CheckPetSkillUnlock(50001, 3));
        pets.UnlockPet(50001);
        Assert.Equal(new[] { 1, 2, 3, 4 }, pets.GetPetSkills(50001));
    }

    [Fact]
    public void CostsAreCheckedAgainstWhatThePlayerHas()
    {
        PlayerData player = DataCenter.Instance.PlayerData;
        player.PropDataInfo[10041] = 500;
        // Spending exactly what is held is allowed and leaves 0.
        Assert.True(player.MinusProp(10041, 500));
        Assert.Equal(0, player.PropDataInfo[10041]);
        player.PropDataInfo[10040] = 5;
        // 5 energy is enough and 4 is not, matching the level cost of 5 seen in the menus.
        Assert.True(EnergyManager.Instance.EneryEnough());
        player.PropDataInfo[10040] = 4;
        Assert.False(EnergyManager.Instance.EneryEnough());
        PetDataHandle pets = DataCenter.Instance.PetDataHandle;
        pets.PetFoodDic[54004] = 0;
        // Feeding with none of the food left is refused and the count stays at 0, not below.
        Assert.False(pets.MinusPetFood(54004));
        Assert.Equal(0, pets.PetFoodDic[54004]);
    }

    [Fact]
    public void ThePlayerIsReset()
    {
        PlayerData player = DataCenter.Instance.PlayerData;
        player.ReInitPlayerData();
        Assert.Equal(0, player.GoldNum);
    }

    [Fact]
    public void NumbersInThousandsAreCappedToTheirDigits()
    {
        // 123456 is 123 thousands, more than two digits, so it is capped at 99k. 12345 is cut to
        // 12k, not rounded.
        Assert.Equal("99k", new UIBoxBase().LocalNum(123456, 2, true));
        Assert.Equal("12k", new UIBoxBase().LocalNum(12345, 2, true));
    }

    [Fact]
    public void TwoDrawsOfTheDailyTasksDiffer()
    {
        // Each draw takes 8 task ids from 52101 to 52122.
        Assert.NotEqual(new RandomLogic().RandomArray(52101, 52122, 8), new RandomLogic().RandomArray(52101, 52122, 8));
    }

    class Screen : GameState
    {
        public bool Destroyed;
        /// <summary>
        /// Records the destroy call so a test can see which state was left.
        /// </summary>
        protected override void OnGameStateDestroy() { Destroyed = true; }
    }

    [Fact]
    public void PoppingASwitchedStateGoesBackOneAndDestroysTheStateLeft()
    {
        // Three switches stack a, b, c. Each pop goes back one state, and the state popped off (c)
        // is destroyed.
        var states = new GameStateManager();
        Screen a = new Screen(), b = new Screen(), c = new Screen();
        states.SwitchGS(a);
        states.SwitchGS(b);
        states.SwitchGS(c);
        states.PopSwitchGS();
        Assert.Same(b, states.pCurrentGS);
        Assert.True(c.Destroyed);
        states.PopSwitchGS();
        Assert.Same(a, states.pCurrentGS);
    }

    [Fact]
    public void AListenerLeavingDuringABroadcastLetsTheOthersHearIt()
    {
        var messages = new MessageCenter();
        int heard = 0;
        CyMessageDelegate<object> once = null;
        // A listener that removes itself while the message is being sent.
        once = o => messages.RemoveListener("GuideCheck", once);
        messages.AddListener("GuideCheck", once);
        messages.AddListener<object>("GuideCheck", o => heard++);
        messages.Run<object>("GuideCheck", 3);
        // The other listener still hears the broadcast exactly once after the first one leaves
        // mid-send.
        Assert.Equal(1, heard);
    }

    [Fact]
    public void ASoundPlaysAgainAfterTheObjectItFirstPlayedOnIsGone()
    {
        var audio = new AudioManager();
        var first = new UnityEngine.GameObject("Boss");
        audio.PlayAudio("background_battle", first.transform, true, false, EnumDataDef.AudioType.Music);
        // The first play's object is destroyed at once, so the second play on a new object of the
        // same name must not depend on it.
        UnityEngine.Object.DestroyImmediate(first);
        audio.PlayAudio("background_battle", new UnityEngine.GameObject("Boss").transform, true, false, EnumDataDef.AudioType.Music);
        Assert.True(audio.IsAudioPlaying("background_battle"));
    }

    [Fact]
    public void AnElementsPenetrationIsSetAndReadOnItsRoot()
    {
        var element = new UnityEngine.GameObject("Element").AddComponent<UIElement>();
        element.Root = new UnityEngine.GameObject("Root").transform;
        // The flag is set through the element but kept on its Root transform, and reading it back
        // gives each value set.
        element.Penetration = false;
        Assert.False(element.Penetration);
        element.Penetration = true;
        Assert.True(element.Penetration);
    }
}
