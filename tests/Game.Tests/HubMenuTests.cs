// The hub's menus through the host: the shop and its currency checks, the gift offer's cancel path,
// tasks, the daily sign-in and the settings (toggles, gift codes, about, support).
using System;
using System.Linq;
using Xunit;
using static HostSession;

/// <summary>
/// Each test seeds a save with MenuSave and drives one host process with clicks and shows. It then
/// checks the answers by command index and reads the save the host left behind. The indexes count
/// every command from 0, waits included.
/// </summary>
public class HubMenuTests
{
    /// <summary>
    /// Dates both the last game day and the last landing one day back, so the game sees a new day
    /// when it starts. Day and year come from the same DateTime, so on 1 January this gives the
    /// last day of the year before. The extra changes are copied after these four. MenuSave puts
    /// all of them after its own LandGameDay and LandGameYear, and SeedSave applies changes in
    /// order, so these yesterday values are the ones written.
    /// </summary>
    static (string, string)[] Yesterday(params (string, string)[] more)
    {
        DateTime y = DateTime.Now.AddDays(-1);
        var changes = new (string, string)[more.Length + 4];
        changes[0] = ("GameDay", y.DayOfYear.ToString());
        changes[1] = ("GameYear", y.Year.ToString());
        changes[2] = ("LandGameDay", y.DayOfYear.ToString());
        changes[3] = ("LandGameYear", y.Year.ToString());
        more.CopyTo(changes, 4);
        return changes;
    }

    [Fact]
    public void ShopBuysGoldWithDiamondsAndEnergyWithGold()
    {
        // With 100 diamonds and the fresh save's 0 gold (the next test reads that 0 back
        // untouched), gold item 21 shows x1000. Energy item 11 is then paid in gold, so the save
        // ends with gold 1000 − 200 = 800 and diamonds 100 − 10 = 90.
        string dir = MenuSave(("PropDataInfo:10042", "100"));
        string output = HostSession.Run(dir, "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/ShopBtn", "wait 0.5",
            "click Canvas/ShopPanel/Board/GoldPage", "click Canvas/ShopPanel/Board/ShopScroll/Content/GoodsItem21/CostBtn", "wait 0.5",
            "show Canvas/GetPropPanel", "click Canvas/GetPropPanel/BG",
            "click Canvas/ShopPanel/Board/PhysicPage", "click Canvas/ShopPanel/Board/ShopScroll/Content/GoodsItem11/CostBtn", "wait 0.5",
            "show Canvas/CommonPanel/BarInfo/GoldBtn/Num");
        // Index 8 is the show of GetPropPanel: wait, Hub, wait, ShopBtn, wait, GoldPage, CostBtn
        // and wait take 0 to 7.
        Assert.Contains("Text \"x1000\"", HostSession.Answer(output, 8));
        Assert.StartsWith("Num \"800\"\n", HostSession.Answer(output, 13));
        Assert.Equal(("800", "90", "40"), (Saved(dir, "PropDataInfo:10041"), Saved(dir, "PropDataInfo:10042"), Saved(dir, "PropDataInfo:10040")));
    }

    [Fact]
    public void TooFewDiamondsTakeNothingAndTheGiftOfferCancelsAfterAskingOnceMore()
    {
        // Five diamonds are too few for item 21, so the skill gift offer opens in place of a
        // purchase (answer 7). Cancelling it brings up a tip (answer 9). Cancelling that closes
        // both and leaves the shop on its diamond page, with gold 0 and the diamonds still 5.
        string dir = MenuSave(("PropDataInfo:10042", "5"));
        string output = HostSession.Run(dir, "wait 1", Hub, "wait 1", "click Canvas/CommonPanel/BarInfo/GoldBtn", "wait 0.5",
            "click Canvas/ShopPanel/Board/ShopScroll/Content/GoodsItem21/CostBtn", "wait 0.5", "show Canvas/SkillGiftPanel",
            "click Canvas/SkillGiftPanel/CancelBtn", "show Canvas/TipPanel", "click Canvas/TipPanel/ButtonContain/Cancle", "wait 0.5", "show");
        Assert.StartsWith("SkillGiftPanel\n", HostSession.Answer(output, 7));
        Assert.Contains("仅此一次", HostSession.Answer(output, 9));
        string shown = HostSession.Answer(output, 12);
        Assert.DoesNotContain("SkillGiftPanel", shown);
        Assert.DoesNotContain("TipPanel", shown);
        Assert.Contains("GoodsItem31", shown); // back to the shop's diamond page
        Assert.Equal(("0", "5"), (Saved(dir, "PropDataInfo:10041"), Saved(dir, "PropDataInfo:10042")));
    }

    [Fact]
    public void UpgradingARoleCompletesTasksWhoseRewardsAreClaimedOnce()
    {
        const string daily = "Canvas/TaskPanel/Tab/TabChild1_DailyTasks/Viewport/Content/Child1Info0";
        // The seeded DailyNum fixes the day's eight daily tasks, which RandomArray otherwise draws
        // at random, so the first daily row is the role-upgrade task. 5000 gold pays for the
        // upgrade.
        string dir = MenuSave(("PropDataInfo:10041", "5000"), ("DailyNum", "52101*52103*52105*52107*52109*52111*52113*52115"));
        string output = HostSession.Run(dir, "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/RoleBtn", "wait 1",
            "click Canvas/CharacterPanel/RightButtonPad/GrowUpBtn", "click Canvas/CharacterPanel/BackBtn", "wait 1",
            "click Canvas/RushModPanel/ListInfo/DutyBtn", "wait 1", "show " + daily,
            "click " + daily + "/GetBtn", "click Canvas/GetPropPanel/BG", "click " + daily + "/GetBtn",
            "click Canvas/TaskPanel/Tab/TabHead2_GrowTacks", "show Canvas/TaskPanel/Tab/TabChild2_GrowTacks/Viewport/Content/Child2Info0");
        // Index 10 follows from wait, Hub, wait, RoleBtn, wait, GrowUpBtn, BackBtn, wait, DutyBtn
        // and wait at 0 to 9.
        Assert.Contains("AchieveTxt \"Upgrade a role 1\"\n  ProcessSlider\n  ProcessTxt \"1/1\"", HostSession.Answer(output, 10));
        Assert.Contains("AchieveTxt \"Role level 2\"\n  ProcessSlider\n  ProcessTxt \"2/2\"", HostSession.Answer(output, 15));
        // The second GetBtn click on the same row is the claim-once check: task 52101 ends in
        // state 2 and the gold equals the seeded 5000. Task 52001, which is not claimed here,
        // stays at 1.
        Assert.Equal(("5000", "2", "1"), (Saved(dir, "PropDataInfo:10041"), Saved(dir, "TaskState:52101"), Saved(dir, "TaskState:52001")));
    }

    [Fact]
    public void ANewDayOpensTheSignInWhichGivesTheNextDaysRewardOnce()
    {
        // A yesterday save with 5 energy opens the sign-in panel on arrival, and its button gives
        // x10 energy (answer 4). A second try through SignUpBtn brings no reward panel, so the
        // show at index 8 answers with an error. DailyRegistration grows from 257 to 259 and
        // energy from 5 to 15, once.
        string dir = MenuSave(Yesterday(("DailyRegistration", "257"), ("PropDataInfo:10040", "5")));
        string output = HostSession.Run(dir, "wait 1", Hub, "wait 1", "click Canvas/DailyPanel/BtnClick", "show Canvas/GetPropPanel",
            "click Canvas/GetPropPanel/BG", "click Canvas/RushModPanel/ListInfo/SignUpBtn", "click Canvas/DailyPanel/BtnClick", "show Canvas/GetPropPanel");
        Assert.Contains("Text \"x10\"", HostSession.Answer(output, 4));
        Assert.StartsWith("error:", HostSession.Answer(output, 8));
        Assert.Equal(("259", "15"), (Saved(dir, "DailyRegistration"), Saved(dir, "PropDataInfo:10040")));
    }

    [Fact]
    public void AfterTheSeventhDayTheSignInStartsOverAndDailyTasksReset()
    {
        // From 511, one sign-in on a new day ends at 257, the value the previous test starts from,
        // and leaves 500 gold. The new day also takes daily task 52101's seeded state 2 and count
        // 1 back to 0.
        string dir = MenuSave(Yesterday(("DailyRegistration", "511"), ("TaskState:52101", "2"), ("TaskCount:52101", "1")));
        HostSession.Run(dir, "wait 1", Hub, "wait 1", "click Canvas/DailyPanel/BtnClick");
        Assert.Equal(("257", "500"), (Saved(dir, "DailyRegistration"), Saved(dir, "PropDataInfo:10041")));
        Assert.Equal(("0", "0"), (Saved(dir, "TaskState:52101"), Saved(dir, "TaskCount:52101")));
    }

    [Fact]
    public void SettingsAreKeptAndAboutAndSupportOpenAndClose()
    {
        string dir = MenuSave();
        // Answer 7 is the about panel's version text, 10 the support panel open and 12 an error
        // once it is closed.
        string output = HostSession.Run(dir, "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/SystemBtn",
            "click Canvas/SettingPanel/ToggleItem1", "click Canvas/SettingPanel/ToggleItem3", "click Canvas/SettingPanel/AboutBtn", "show Canvas/AboutUSPanel",
            "click Canvas/AboutUSPanel/Close", "click Canvas/RushModPanel/ListInfo/ServiceBtn", "show Canvas/TouShuPanel",
            "click Canvas/TouShuPanel/CloseBtn", "show Canvas/TouShuPanel");
        Assert.Matches("Version \"\\d", HostSession.Answer(output, 7));
        Assert.StartsWith("TouShuPanel\n", HostSession.Answer(output, 10));
        Assert.StartsWith("error:", HostSession.Answer(output, 12));
        // The two toggle clicks turn ToggleItem1 and ToggleItem3 off. The save keeps this as
        // GameCtl 2, and the second session shows the same states with ToggleItem2 still on.
        Assert.Equal("2", Saved(dir, "GameCtl"));
        output = HostSession.Run(dir, "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/SystemBtn", "show Canvas/SettingPanel");
        Assert.Contains("ToggleItem1\n    Off\n  ToggleItem2\n    On\n  ToggleItem3\n    Off\n", HostSession.Answer(output, 4));
    }

    [Fact]
    public void AGiftCodeGrantsItsItemsOnceAndAWrongOneIsRefused()
    {
        const string key = "Canvas/SettingPanel/CDkeyPanel/CDkey";
        string dir = MenuSave();
        // A wrong code is refused with one title (answer 7). The right code grants its items, and
        // typed again in lower case it is taken for the same code and refused with the used title
        // (answer 14). So its items come only once: 500 gold and energy at 40 in the save.
        string output = HostSession.Run(dir, "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/SystemBtn", "click Canvas/SettingPanel/CDkeyBtn",
            "type " + key + " wrongkey", "click Canvas/SettingPanel/CDkeyPanel/Confirm", "show Canvas/SettingPanel/CDkeyPanel/Title",
            "type " + key + " 4GAS8F79", "click Canvas/SettingPanel/CDkeyPanel/Confirm", "click Canvas/GetPropPanel/BG",
            "click Canvas/SettingPanel/CDkeyBtn", "type " + key + " 4gas8f79", "click Canvas/SettingPanel/CDkeyPanel/Confirm", "show Canvas/SettingPanel/CDkeyPanel/Title");
        Assert.StartsWith("Title \"兑换码错误\"", HostSession.Answer(output, 7));
        Assert.StartsWith("Title \"兑换码已使用\"", HostSession.Answer(output, 14));
        Assert.Equal(("500", "40"), (Saved(dir, "PropDataInfo:10041"), Saved(dir, "PropDataInfo:10040")));
        Assert.StartsWith("1*0", Saved(dir, "CDkeyNum"));
    }

    [Fact]
    public void AWonLevelCountsItsRunTowardsTheAchievements()
    {
        const string ctr = "Canvas/GamePanel/PlayerCtr/";
        // TaskCount 52107 is seeded at 2, so the final check can tell the run's kills were added
        // to an existing count and did not replace it.
        string dir = MenuSave(("DailyNum", "52101*52103*52105*52107*52109*52111*52113*52115"), ("TaskCount:52107", "2"));
        string output = HostSession.Run(dir, new[] { "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/BeginBtn", "wait 1",
            "click Canvas/PassSelectPanel/PassScrollView/Content/LevelItem01", "wait 1", "click Canvas/PassInfoPanel/DetailBoard/StartBtn", "wait 3",
            "down " + ctr + "JumpBtn", "up " + ctr + "JumpBtn", "wait 0.3", "down " + ctr + "JumpBtn", "up " + ctr + "JumpBtn", "wait 22" }
            .Concat(FightTheBoss(20)).Concat(new[] { "wait 30",
            "click Canvas/VictoryPanel/CloseBtn", "wait 2", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/DutyBtn", "wait 1",
            "click Canvas/TaskPanel/Tab/TabHead3_AchieveTacks", "show Canvas/TaskPanel/Tab/TabChild3_AchieveTacks/Viewport/Content" }).ToArray());
        // Index 183 is the final show. 15 commands run up to "wait 22", FightTheBoss(20) adds 20 ×
        // 4 click-and-wait pairs, that is 160 commands at 15 to 174, and nine more follow.
        string list = HostSession.Answer(output, 183);
        Assert.Contains("AchieveTxt \"Double jump 10 times\"\n    ProcessSlider\n    ProcessTxt \"1/10\"", list);
        Assert.Contains("AchieveTxt \"Get 1 gold stars\"\n    ProcessSlider\n    ProcessTxt \"1/1\"", list);
        Assert.Matches("Run 500 meters\"\n    ProcessSlider\n    ProcessTxt \"[1-9]\\d*/500\"", list);
        Assert.Contains("AchieveTxt \"Three stars on level 1\"\n    ProcessSlider\n    ProcessTxt \"1/3\"", list);
        // The coin groups taken in full count once each (the level and its battle course hold 8).
        Assert.Matches("Collect 10 coin groups\"\n    ProcessSlider\n    ProcessTxt \"[1-8]/10\"", list);
        // The daily monster task adds the run's kills to the day's count so far.
        Assert.Equal(int.Parse(Saved(dir, "TaskCount:52234")) + 2, int.Parse(Saved(dir, "TaskCount:52107")));
    }
}
