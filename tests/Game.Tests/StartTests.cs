// Starting the game through the host: the tutorial on a fresh save, the main menu and the hub with
// the saved wallet, quitting from the menu, energy coming back while the game was closed.
using System;
using System.Globalization;
using Xunit;
using static HostSession;

public class StartTests
{
    [Fact]
    public void FreshSaveStartsTheTutorialsFirstLevel()
    {
        // A save dir with no seeded keys; answer 1 is the show after one second.
        string shown = HostSession.Answer(HostSession.Run(HostSession.NewSaveDir(), "wait 1", "show"), 1);
        Assert.Contains("\n  GamePanel\n", shown);
        Assert.Contains("\n  GuidePanel\n", shown);
        Assert.DoesNotContain("MainPanel", shown);
    }

    [Fact]
    public void RushModeShowsTheSavedGoldDiamondsAndEnergy()
    {
        // Gold 10041, diamonds 10042 and energy 10040 are seeded with distinct numbers so each bar
        // can be told apart.
        string dir = MenuSave(("PropDataInfo:10041", "1234"), ("PropDataInfo:10042", "56"), ("PropDataInfo:10040", "21"));
        // Answer 1 is the main menu, 4 the hub after Hub, and 5 to 7 the three bar numbers.
        string output = HostSession.Run(dir, "wait 1", "show", Hub, "wait 1", "show",
            "show Canvas/CommonPanel/BarInfo/GoldBtn/Num", "show Canvas/CommonPanel/BarInfo/DiamondBtn/Num", "show Canvas/CommonPanel/BarInfo/EnergyBtn/Num");
        Assert.Contains("\n  MainPanel\n", HostSession.Answer(output, 1));
        Assert.Contains("\n  RushModPanel\n", HostSession.Answer(output, 4));
        Assert.StartsWith("Num \"1234\"\n", HostSession.Answer(output, 5));
        Assert.StartsWith("Num \"56\"\n", HostSession.Answer(output, 6));
        Assert.StartsWith("Num \"21\"\n", HostSession.Answer(output, 7));
    }

    [Fact]
    public void EscapeOnTheMainMenuAsksAndQuits()
    {
        // Answer 3 shows the prompt, 4 is the reply to clicking Cancle, which reports the quit,
        // and 5 is the show after it, which must be empty.
        string output = HostSession.Run(MenuSave(), "wait 1", "key Escape", "wait 0.2", "show", "click Canvas/TipPanel/ButtonContain/Cancle", "show");
        Assert.Contains("\n  TipPanel\n", HostSession.Answer(output, 3));
        Assert.Contains("the game quit", HostSession.Answer(output, 4));
        Assert.Equal("", HostSession.Answer(output, 5));
    }

    [Fact]
    public void EscapeAsksNothingWhileADialogOrOfferIsUp()
    {
        // Answer 12 is the show after Escape with the gift offer up during a run; answer 24 is the
        // show after Escape with the settings open on the main menu.
        string output = HostSession.Run(MenuSave(), "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/BeginBtn", "wait 1",
            "click Canvas/PassSelectPanel/PassScrollView/Content/LevelItem01", "wait 1", "click Canvas/PassInfoPanel/DetailBoard/StartBtn", "wait 3",
            "click Canvas/GamePanel/PlayerCtr/ShieldBtn", "key Escape", "wait 1", "show", // a run with the gift offer up
            "click Canvas/SkillGiftPanel/ConfirmBtn", "wait 1", "click Canvas/GamePanel/PlayerCtr/PauseBtn", "wait 1",
            "click Canvas/PausePanel/InfoList/BackMapBtn", "wait 3", "click Canvas/PassSelectPanel/BackBtn", "wait 1",
            "click Canvas/RushModPanel/ListInfo/SystemBtn", "key Escape", "wait 1", "show"); // the main menu with the settings up
        Assert.Contains("\n  SkillGiftPanel\n", HostSession.Answer(output, 12));
        Assert.DoesNotContain("PausePanel", HostSession.Answer(output, 12));
        Assert.Contains("\n  MainPanel\n", HostSession.Answer(output, 24));
        Assert.Contains("\n  SettingPanel\n", HostSession.Answer(output, 24));
        Assert.DoesNotContain("TipPanel", HostSession.Answer(output, 24));
    }

    [Fact]
    public void EnergyComesBackOverTime()
    {
        // The energy time is set 11 minutes back, written in the invariant culture.
        string since = DateTime.Now.AddMinutes(-11).ToString(CultureInfo.InvariantCulture);
        string dir = MenuSave(("PropDataInfo:10040", "12"), ("EngeryTime", since));
        string output = HostSession.Run(dir, "wait 1", Hub, "wait 1", "show Canvas/CommonPanel/BarInfo/EnergyBtn/Num");
        // Twelve energy and 11 minutes closed must show 14 once the hub is open.
        Assert.StartsWith("Num \"14\"\n", HostSession.Answer(output, 3));
    }
}
