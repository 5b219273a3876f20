// Through the host: real-money goods and gift offers go to the billing stand-in,
// which answers unpaid (a test may make it answer paid, through StartupHook below); the activities
// of ActivityGamePanel through the activity server stand-in; the tile mini-game; the pet tutorial.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;
using static HostSession;

public class PlatformTests
{
    /// <summary>
    /// Path prefixes into the activity panel. Cube and Code are the turntable and exchange-code
    /// pages under Tab, and Day is the first online-day entry. Tests append child names to them, so
    /// each must keep its trailing slash.
    /// </summary>
    const string Tab = "Canvas/ActivityGamePanel/Tab/", Cube = Tab + "ImageList/ActivityCubeZhuanPan/", Code = Tab + "ImageList/ActivityExchange/",
        Day = Tab + "ImageList/ActivityOnlineDay/FirstScroll/Viewport/Content/OnlineDay0/";

    /// <summary>
    /// Reads the number inside the quotes after NowScore in a shown answer. If an answer lacks it,
    /// the group is empty and int.Parse throws, which fails the test.
    /// </summary>
    static int Score(string answer) => int.Parse(Regex.Match(answer, "NowScore \"(\\d+)\"").Groups[1].Value);

    // The host with the billing stand-in answering every payment as paid.
    static string RunPaid(string dir, params string[] commands) =>
        HostSession.Run(dir, new Dictionary<string, string> { ["DOTNET_STARTUP_HOOKS"] = typeof(StartupHook).Assembly.Location }, 60, commands);

    [Fact]
    public void RealMoneyGoodsGoToTheBillingStandInWhichGrantsNothing()
    {
        // There are eight commands, so index 7 of HostSession.Answer is the final show. Every
        // index in this class counts the commands from zero in the same way.
        string[] buy = { "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/ShopBtn", "wait 0.5",
            "click Canvas/ShopPanel/Board/ShopScroll/Content/GoodsItem31/CostBtn", "wait 0.5", "show" };
        // Two separate save directories hold the same 100 of item 10042, so the unpaid run cannot
        // carry its result into the paid one.
        string unpaid = MenuSave(("PropDataInfo:10042", "100")), paid = MenuSave(("PropDataInfo:10042", "100"));
        string shown = HostSession.Answer(HostSession.Run(unpaid, buy), 7);
        // Unpaid, the diamond count stays at 100 on screen and in the save, and no reward panel
        // opens.
        Assert.Contains("DiamondBtn\n        Num \"100\"\n", shown);
        Assert.DoesNotContain("GetPropPanel", shown);
        Assert.Equal("100", Saved(unpaid, "PropDataInfo:10042"));

        // Paid, the same purchase adds 60, so both the button and the save read 160.
        Assert.Contains("DiamondBtn\n        Num \"160\"\n", HostSession.Answer(RunPaid(paid, buy), 7));
        Assert.Equal("160", Saved(paid, "PropDataInfo:10042"));
    }

    [Fact]
    public void AGiftOfferConfirmedInARunGoesToTheBillingStandInAndPlayResumes()
    {
        // Index 10 shows the gift panel just after the shield press. Indices 11 and 13 show the
        // score on either side of a one-second wait, 16 the score after confirming, and 17 the
        // whole screen.
        string output = HostSession.Run(MenuSave(), "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/BeginBtn", "wait 1",
            "click Canvas/PassSelectPanel/PassScrollView/Content/LevelItem01", "wait 0.5", "click Canvas/PassInfoPanel/DetailBoard/StartBtn", "wait 3",
            "click Canvas/GamePanel/PlayerCtr/ShieldBtn", "show Canvas/SkillGiftPanel", "show Canvas/GamePanel/NowScore", "wait 1", "show Canvas/GamePanel/NowScore",
            "click Canvas/SkillGiftPanel/ConfirmBtn", "wait 1", "show Canvas/GamePanel/NowScore", "show");
        Assert.StartsWith("SkillGiftPanel\n", HostSession.Answer(output, 10));
        int offered = Score(HostSession.Answer(output, 11));
        Assert.Equal(offered, Score(HostSession.Answer(output, 13))); // the offer pauses the run
        Assert.True(Score(HostSession.Answer(output, 16)) > offered); // the unpaid answer resumes it
        string shown = HostSession.Answer(output, 17);
        Assert.DoesNotContain("SkillGiftPanel", shown);
        // The shield's NumTxt, four lines below ShieldBtn, reads 0, so the unpaid confirm granted
        // no shield.
        Assert.Matches("ShieldBtn\n(.*\n){4}\\s*NumTxt \"0\"", shown);
    }

    [Fact]
    public void ThePaidReviveGoesToTheBillingStandInAndRevivesOnlyWhenPaid()
    {
        // Eight opening commands, 100 from the loop and the final show make 109, so the show sits
        // at Count - 1 = 108.
        var commands = new List<string> { "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/BeginBtn", "wait 1",
            "click Canvas/PassSelectPanel/PassScrollView/Content/LevelItem06", "wait 0.5", "click Canvas/PassInfoPanel/DetailBoard/StartBtn" };
        for (int i = 0; i < 50; i++) commands.AddRange(new[] { "wait 1", "click Canvas/ReBornPackPanel/PackInfo/BuyBtn" }); // buys once the run is lost
        commands.Add("show");
        (string, string)[] level6 = { ("PassInfo:1", "3"), ("PassInfo:2", "3"), ("PassInfo:3", "3"), ("PassInfo:4", "3"), ("PassInfo:5", "3"),
            ("PassInfo:6", "0"), ("curUnlockPass", "6"), ("PropDataInfo:10043", "0") };
        // Levels 1 to 5 are saved at 3 and level 6 is unlocked at 0. Each run gets its own copy of
        // this save.
        string unpaid = MenuSave(level6), paid = MenuSave(level6);
        string shown = HostSession.Answer(HostSession.Run(unpaid, commands.ToArray()), commands.Count - 1);
        Assert.Contains("\n  ReBornPackPanel\n", shown); // still offered, its countdown held for the order
        Assert.DoesNotContain("GamePanel", shown);
        Assert.Equal("0", Saved(unpaid, "PropDataInfo:10043"));

        // In the paid run the offer is gone, and the screen shows either the run going on or its
        // victory.
        shown = HostSession.Answer(RunPaid(paid, commands.ToArray()), commands.Count - 1);
        Assert.DoesNotContain("ReBornPackPanel", shown);
        Assert.Matches("\\n  (GamePanel|VictoryPanel)\\n", shown); // revived, the run went on
    }

    [Fact]
    public void APaidReviveInABossBattleGoesOnInTheBattle()
    {
        var commands = new List<string> { "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/BeginBtn", "wait 1",
            "click Canvas/PassSelectPanel/PassScrollView/Content/LevelBossItem05", "wait 0.5", "click Canvas/PassInfoPanel/DetailBoard/StartBtn" };
        for (int i = 0; i < 40; i++) commands.AddRange(new[] { "wait 1", "click Canvas/ReBornPackPanel/PackInfo/BuyBtn" }); // lost in the battle near 32 s
        commands.Add("show");
        // The boss level 5 is reached with levels 1 to 4 at 3 and level 5 unlocked at 0.
        string dir = MenuSave(("PassInfo:1", "3"), ("PassInfo:2", "3"), ("PassInfo:3", "3"), ("PassInfo:4", "3"), ("PassInfo:5", "0"),
            ("curUnlockPass", "5"), ("PropDataInfo:10043", "0"));
        string shown = HostSession.Answer(RunPaid(dir, commands.ToArray()), commands.Count - 1);
        // After the paid revive the screen still holds the battle panel, not the level's
        // GamePanel.
        Assert.Contains("\n  BattleSpacePanel\n", shown);
        Assert.DoesNotContain("GamePanel", shown);
    }

    [Fact]
    public void ActivitiesComeFromTheActivityServer()
    {
        using var server = new ActivityServerProcess("--weights 0,0,1,0,0,0,0,0"); // the third prize: 10 diamonds
        string dir = MenuSave();
        // Answer indices: 5 the tabs, 8 the online-day reward, 10 its button afterwards, 15 the
        // first TOTEM9 reward, 19 the same code reused, 24 an unknown code, 27 and 30 the totems
        // before and after one draw, 31 the screen.
        string output = HostSession.Run(dir, server.Environment, 60, "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/AchieveBtn", "wait 2",
            "show " + Tab + "BtnList", "click " + Day + "GetBtn", "wait 1", "show Canvas/GetPropPanel", "click Canvas/GetPropPanel/BG", "show " + Day + "GetBtn",
            "click " + Tab + "BtnList/ActivityExchange", "type " + Code + "InputField TOTEM9", "click " + Code + "SureBtn", "wait 1", "show Canvas/GetPropPanel",
            "type " + Code + "InputField TOTEM9", "click " + Code + "SureBtn", "wait 1", "show Canvas/TipPanel/Text", "click Canvas/TipPanel/ButtonContain/Confirm",
            "type " + Code + "InputField NOSUCHCODE", "click " + Code + "SureBtn", "wait 1", "show Canvas/TipPanel/Text", "click Canvas/TipPanel/ButtonContain/Confirm",
            "click " + Tab + "BtnList/ActivityCubeZhuanPan", "show " + Cube + "TotemInfo", "click " + Cube + "CubeChooseBtn", "wait 5", "show " + Cube + "TotemInfo", "show");
        string tabs = HostSession.Answer(output, 5);
        Assert.Contains("ActivityCubeZhuanPan", tabs);
        Assert.Contains("ActivityExchange", tabs);
        Assert.Contains("Text \"x300\"", HostSession.Answer(output, 8)); // the first online day's reward, claimed
        Assert.StartsWith("GetBtn <BtnGameHadGet>", HostSession.Answer(output, 10));
        Assert.Contains("Text \"x9\"", HostSession.Answer(output, 15));
        // Reusing a code gets the same tip as a code the server does not know.
        Assert.Contains("兑换无效", HostSession.Answer(output, 19));
        Assert.Contains("兑换无效", HostSession.Answer(output, 24));
        Assert.Contains("OwnTotem \"图腾数:9\"", HostSession.Answer(output, 27));
        // One draw spends three totems, so the nine from the code fall to six.
        Assert.Contains("OwnTotem \"图腾数:6\"", HostSession.Answer(output, 30));
        Assert.Matches("GetPropPanel|ExchangeGiftPanel", HostSession.Answer(output, 31)); // the award the server saved
        // End state of the save: 6 totems, 300 gold from the online day, 10 diamonds from the
        // draw's prize, and the first activity's state entry beginning with 0:2.
        Assert.Equal(("6", "300", "10", "0:2"), (Saved(dir, "PropDataInfo:10046"), Saved(dir, "PropDataInfo:10041"), Saved(dir, "PropDataInfo:10042"),
            Saved(dir, "FirstActivityStateDic").Substring(0, 3)));
    }

    [Fact]
    public void OnlineTimeCountsOverSessionsToItsPrizeClaimedOnce()
    {
        using var server = new ActivityServerProcess();
        string dir = MenuSave(), online = Tab + "ImageList/ActivityOnlineTime/", getBtn = online + "FifthScroll/Viewport/Content/OnlineTime0/GetBtn";
        // The first session only idles, so 360 seconds of online time are saved. The second
        // session adds 300, making eleven minutes in all, which the TimeTxt pattern checks as 11:0
        // plus one digit of seconds.
        HostSession.Run(dir, server.Environment, 60, "wait 360");
        string output = HostSession.Run(dir, server.Environment, 60, "wait 300", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/AchieveBtn", "wait 2",
            "click " + Tab + "BtnList/ActivityOnlineTime", "show " + online + "TimeTxt", "click " + getBtn, "wait 1", "show Canvas/GetPropPanel",
            "click Canvas/GetPropPanel/BG", "click " + getBtn, "wait 1", "show");
        Assert.Matches("TimeTxt \"在 线 时 长 :11:0\\d\"", HostSession.Answer(output, 6));
        Assert.Contains("Text \"x200\"", HostSession.Answer(output, 9));
        Assert.DoesNotContain("GetPropPanel", HostSession.Answer(output, 13)); // the second claim gives nothing
        // Gold holds only the single 200 reward, and the fifth activity's state entry begins with
        // 10:2.
        Assert.Equal(("200", "10:2"), (Saved(dir, "PropDataInfo:10041"), Saved(dir, "FifthActivityStateDic").Substring(0, 4)));
    }

    [Fact]
    public void TappingTheBossDownOpensAGiftOfGold()
    {
        // Five opening commands take indices 0 to 4 and the 120 presses take 5 to 124. The boss's
        // HP is therefore shown at 125 and the gold button at 129.
        var commands = new List<string> { "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/AchieveBtn", "wait 1" };
        for (int i = 0; i < 120; i++) commands.Add("down Canvas/ActivityGamePanel/HitBtnR");
        commands.AddRange(new[] { "show Canvas/ActivityGamePanel/MonsterList/MonsterHP/Text", "wait 8", "click Canvas/ActivityGamePanel/GiftPack", "wait 0.5",
            "show Canvas/CommonPanel/BarInfo/GoldBtn/Num" });
        string dir = MenuSave();
        string output = HostSession.Run(dir, commands.ToArray());
        // 120 presses bring the HP to 0 of 1000.
        Assert.StartsWith("Text \"0/1000\"\n", HostSession.Answer(output, 125));
        // The gold saved after opening the gift must be above zero and must equal the number on
        // the gold button.
        int gold = int.Parse(Saved(dir, "PropDataInfo:10041"));
        Assert.True(gold > 0);
        Assert.StartsWith("Num \"" + gold + "\"\n", HostSession.Answer(output, 129));
    }

    [Fact]
    public void TheTileMiniGameIsPlayedByColourToTheNextLevelAndToItsEnd()
    {
        const string Board = "Canvas/UnusePanel/Frame/Units", Record = "Canvas/UnusePanel/RecordBoard/";
        // The board is shown at index 5. Each pass k then adds a press, a wait and the score at 6
        // + 3k, 7 + 3k and 8 + 3k.
        var commands = new List<string> { "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/MiniGameBtn", "wait 1", "show " + Board };
        for (int k = 0; k < 100; k++) commands.AddRange(new[] { "down " + Board + "/unit#" + k, "wait 2", "show " + Record + "Score/Text" });
        // Each of the eight sweeps presses all 100 tiles quickly and takes 202 commands starting
        // from 306. Sweep i shows its level at 306 + 202i + 201.
        for (int sweep = 0; sweep < 8; sweep++)
        {
            for (int k = 0; k < 100; k++) commands.AddRange(new[] { "down " + Board + "/unit#" + k, "wait 0.2" });
            commands.AddRange(new[] { "wait 3", "show " + Record + "Level/Text" });
        }
        // Of the last ten commands, the tips and score come at at-9 and at-8, then the revive
        // press. The tips and score come again at at-5 and at-4, followed by the reset, its
        // confirm, and the record board at at.
        commands.AddRange(new[] { "show Canvas/UnusePanel/Tips", "show " + Record + "Score/Text", "click Canvas/UnusePanel/Tips/Reborn", "wait 2",
            "show Canvas/UnusePanel/Tips", "show " + Record + "Score/Text",
            "click Canvas/UnusePanel/Resetting", "click Canvas/TipPanel/ButtonContain/Confirm", "wait 2", "show " + Record.TrimEnd('/') });
        string output = HostSession.Run(MenuSave(), commands.ToArray());
        int at = commands.Count - 1;

        // The board as shown: ten rows of ten tiles, a tile's colour its sprite. Pressed in turn, the
        // first tile with a neighbour of its colour clears its group of n for 5·n².
        string[] tiles = Regex.Matches(HostSession.Answer(output, 5), "unit <(\\d)>").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(100, tiles.Length);
        // The first tile whose group is larger than one gives the first score. With a group of 3,
        // for example, the score reads 5·3·3 = 75.
        int first = Enumerable.Range(0, 100).First(k => Group(tiles, k) > 1), n = Group(tiles, first);
        Assert.StartsWith("Text \"" + 5 * n * n + "\"\n", HostSession.Answer(output, 8 + first * 3));
        // Cleared to its end, level 1 is won and level 2 begins; a later level ends in the game over.
        Assert.Contains(Enumerable.Range(0, 8), i => HostSession.Answer(output, 306 + i * 202 + 201).StartsWith("Text \"2\""));
        Assert.Contains("游戏结束", HostSession.Answer(output, at - 9));
        // Its revive goes to the billing stand-in, which answers unpaid: the game stays over.
        Assert.Contains("游戏结束", HostSession.Answer(output, at - 5));
        // The score shown before the revive press equals the score shown after it.
        Assert.Equal(HostSession.Answer(output, at - 8), HostSession.Answer(output, at - 4));
        Assert.Matches("Score\n +Text \"0\"\n(.*\n){3} +Text \"1\"", HostSession.Answer(output, at)); // a reset starts over
    }

    [Fact]
    public void TheTileGamesBestScoreHoldsThePointsOfItsLastGroup()
    {
        const string Board = "Canvas/UnusePanel/Frame/Units";
        var commands = new List<string> { "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/MiniGameBtn", "wait 1" };
        for (int sweep = 0; sweep < 10; sweep++) // column by column: it ends with 9 tiles left
        {
            // The index k % 10 * 10 + k / 10 walks down the columns. For example, k = 0, 1, 2
            // press tiles 0, 10, 20, and k = 13 presses tile 31.
            for (int k = 0; k < 100; k++) commands.AddRange(new[] { "down " + Board + "/unit#" + (k % 10 * 10 + k / 10), "wait 0.2" });
            commands.Add("wait 3");
        }
        commands.AddRange(new[] { "show Canvas/UnusePanel/Tips", "show Canvas/UnusePanel/RecordBoard" });
        string output = HostSession.Run(MenuSave(), commands.ToArray());
        Assert.Contains("游戏结束", HostSession.Answer(output, commands.Count - 2));
        // Captures the score as group 1 and the best score as group 3; group 2 spans the lines
        // between them.
        var board = Regex.Match(HostSession.Answer(output, commands.Count - 1), "Score\n +Text \"(\\d+)\"(.*\n)+ +MaxScore\n +Text \"(\\d+)\"");
        Assert.Equal(board.Groups[1].Value, board.Groups[3].Value);
    }

    /// <summary>The size of the same-coloured group of tile k on a board of ten rows of ten.</summary>
    static int Group(string[] tiles, int k)
    {
        // found records the group and also prevents revisits. Add returns false for a tile already
        // in it, so each tile is pushed at most once.
        var found = new HashSet<int> { k };
        var todo = new Stack<int>(found);
        while (todo.Count > 0)
        {
            int t = todo.Pop();
            // The left and right neighbours become -1 at a row's edges, so tile 10 is not joined
            // to tile 9. The up and down neighbours fall outside 0 to 99 on the top and bottom
            // rows, and the check below drops them.
            foreach (int u in new[] { t % 10 > 0 ? t - 1 : -1, t % 10 < 9 ? t + 1 : -1, t - 10, t + 10 })
                if (u >= 0 && u < 100 && tiles[u] == tiles[t] && found.Add(u)) todo.Push(u);
        }
        // A tile with no same-coloured neighbour gives 1.
        return found.Count;
    }

    [Fact]
    public void ANewPlayerIsGuidedThroughTheFirstTwoLevels()
    {
        var commands = new List<string>();
        // Each second adds a one-second wait, a look at the guide panel and then the given
        // commands, so the guide's state is recorded once per second.
        void Repeat(int seconds, params string[] each)
        {
            for (int i = 0; i < seconds; i++) { commands.Add("wait 1"); commands.Add("show Canvas/GuidePanel"); commands.AddRange(each); }
        }
        const string Ctr = "Canvas/GamePanel/PlayerCtr/";
        Repeat(12, "down " + Ctr + "FightBtn", "up " + Ctr + "FightBtn");
        Repeat(8, "down " + Ctr + "Magic1Btn", "up " + Ctr + "Magic1Btn");
        Repeat(10, "click " + Ctr + "JumpBtn");
        const string Battle = "Canvas/BattleSpacePanel/PlayerCtr/";
        Repeat(30); // the boss comes: step 22 stops the battle at the special skill
        commands.AddRange(new[] { "down " + Battle + "SpecialBtn", "up " + Battle + "SpecialBtn", "wait 1", "show " + Battle + "FightBtn",
            "down " + Battle + "FightBtn", "up " + Battle + "FightBtn" });
        commands.AddRange(FightTheBoss(20));
        Repeat(50, "show Canvas/VictoryPanel/ScoreBoard/Btn/NextLvBtn");
        commands.AddRange(new[] { "click Canvas/VictoryPanel/ScoreBoard/Btn/NextLvBtn", "wait 2", "show Canvas/PassInfoPanel/DetailBoard/StartBtn",
            "click Canvas/PassInfoPanel/DetailBoard/StartBtn" });
        Repeat(6, "click " + Ctr + "EggSkill");
        Repeat(60, "show Canvas/VictoryPanel/CloseBtn");
        commands.AddRange(new[] { "click Canvas/VictoryPanel/CloseBtn", "wait 1" });
        // A fresh save with nothing seeded, so the game starts as it does for a new player.
        string dir = HostSession.NewSaveDir();
        string output = HostSession.Run(dir, commands.ToArray());
        int at = 0;
        // Each expected text is searched for from where the previous one was found, so the steps
        // must appear in this order. A step that shows only before its predecessor fails.
        foreach (string step in new[] { "Img01", "Img02", "Img03", "Img04_1", "Img04_2", "Img09", "FightBtn\n  tempPoint", "NextLvBtn\n  tempPoint", "StartBtn\n  Energy \"5\"\n  tempPoint",
            "Img23", "CloseBtn\n  tempPoint" })
        {
            at = output.IndexOf(step, at);
            Assert.True(at >= 0, step + " did not come in its turn");
        }
        // Both guide groups are saved as done, and the finished guides are listed in this order.
        Assert.Equal(("1", "1", "22*21*23"), (Saved(dir, "GuideGroup:1"), Saved(dir, "GuideGroup:2"), Saved(dir, "FinishedGuides")));
    }

    [Fact]
    public void ThePetGuideLeadsFromTheSignInThroughThePetPageToTheRoles()
    {
        string dir = HostSession.NewSaveDir();
        HostSession.SeedSave(dir, ("GuideGroup:1", "1"), ("PetStateDic:50001", "3"), ("PropDataInfo:10041", "5000")); // a pet owned, not on board
        string[] steps = { "Canvas/RushModPanel/ListInfo/PetBtn", "Canvas/PetPanel/RightButtonPad/GrowUpBtn", "Canvas/PetPanel/RightButtonPad/OnBoardBtn", "Canvas/PetPanel/BackBtn" };
        // Seven opening commands come first, then a show, click and wait for each step. Step i is
        // therefore shown at 7 + 3i, and the Begin button at 7 + 12 = 19.
        var commands = new List<string> { "wait 1", Hub, "wait 1", "click Canvas/DailyPanel/BtnClick", "wait 0.5", "click Canvas/DailyPanel/Close", "wait 0.5" };
        foreach (string step in steps) commands.AddRange(new[] { "show " + step, "click " + step, "wait 1" });
        commands.Add("show Canvas/RushModPanel/BeginBtn");
        string output = HostSession.Run(dir, commands.ToArray());
        for (int i = 0; i < steps.Length; i++) Assert.Contains("\n  tempPoint\n", HostSession.Answer(output, 7 + i * 3)); // the guide points here
        Assert.Contains("\n  tempPoint\n", HostSession.Answer(output, 7 + steps.Length * 3));
        // The finished guides after the pet walk, in the order saved.
        Assert.Equal("10*18*24*19*20", Saved(dir, "FinishedGuides"));
    }

    [Fact]
    public void ThePhoneCardOfTheTurntableOpensAPrizeFormRefusedEmptyAndAcceptedFilled()
    {
        const string form = "Canvas/ExchangeGiftPanel/";
        using var server = new ActivityServerProcess("--weights 0,0,0,0,0,0,0,1"); // the eighth prize: a phone card
        // Three totems pay for exactly one draw. Index 9 is the tip after submitting the empty
        // form, and 16 is the screen after submitting it filled.
        string output = HostSession.Run(MenuSave(("PropDataInfo:10046", "3")), server.Environment, 60, "wait 1", Hub, "wait 1",
            "click Canvas/RushModPanel/ListInfo/AchieveBtn", "wait 2", "click " + Tab + "BtnList/ActivityCubeZhuanPan", "click " + Cube + "CubeChooseBtn", "wait 5",
            "click " + form + "ExchangeUrlBtn", "show Canvas/TipPanel/Text", "click Canvas/TipPanel/ButtonContain/Confirm",
            "type " + form + "ExchangeInputField 1 Road", "type " + form + "ExchangePlayer Li", "type " + form + "ExchangePlayerPhone 13812345678",
            "click " + form + "ExchangeUrlBtn", "wait 1", "show");
        // The empty form is refused with a tip, and the form stays open to be filled.
        Assert.Contains("请输入地址的信息", HostSession.Answer(output, 9));
        string shown = HostSession.Answer(output, 16);
        // Once filled, the form closes and no tip is left.
        Assert.DoesNotContain("ExchangeGiftPanel", shown);
        Assert.DoesNotContain("TipPanel", shown);
    }

    [Fact]
    public void ADrawTheServersChancesCannotPlaceGivesTheTotemsBack()
    {
        using var server = new ActivityServerProcess("--weights 1,1,1"); // three chances, not eight
        string dir = MenuSave(("PropDataInfo:10046", "3"));
        // Index 8 shows the tip after the draw and index 9 the totem count.
        string output = HostSession.Run(dir, server.Environment, 60, "wait 1", Hub, "wait 1", "click Canvas/RushModPanel/ListInfo/AchieveBtn", "wait 2",
            "click " + Tab + "BtnList/ActivityCubeZhuanPan", "click " + Cube + "CubeChooseBtn", "wait 2", "show Canvas/TipPanel/Text", "show " + Cube + "TotemInfo");
        Assert.Contains("抽奖异常", HostSession.Answer(output, 8));
        // The three totems are back both on screen and in the save.
        Assert.Contains("OwnTotem \"图腾数:3\"", HostSession.Answer(output, 9));
        Assert.Equal("3", Saved(dir, "PropDataInfo:10046"));
    }
}

// The activity server stand-in on a free port of this machine, for one test; the game reaches it
// through http_proxy.
sealed class ActivityServerProcess : IDisposable
{
    readonly Process mProcess;
    public readonly Dictionary<string, string> Environment;

    public ActivityServerProcess(string options = "")
    {
        // Port 0 lets the system choose a free loopback port. The listener is stopped straight
        // away so the server process can bind that same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // The server dll is taken from the test output folder and given the chosen port and the
        // test's options.
        var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "ActivityServer.dll") + "\" --port " + port + " " + options)
        { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
        mProcess = Process.Start(psi);
        // Blocks until the server prints its first line, so the game does not start before the
        // server is listening.
        mProcess.StandardOutput.ReadLine(); // "listening on ..."
        // Reads standard error asynchronously so its pipe cannot fill up and stall the server.
        mProcess.BeginErrorReadLine();
        // Tests pass this to HostSession.Run as server.Environment.
        Environment = new Dictionary<string, string> { ["http_proxy"] = "http://127.0.0.1:" + port };
    }

    public void Dispose()
    {
        // Runs at the end of the test through using var, so each server lives for exactly one
        // test.
        mProcess.Kill();
        mProcess.Dispose();
    }
}

// Loaded into the host by DOTNET_STARTUP_HOOKS (RunPaid): the billing stand-in answers paid.
static class StartupHook
{
    /// <summary>
    /// The runtime calls this public static Initialize, on a class named StartupHook outside any
    /// namespace, before the host's Main. The flag is therefore set before any purchase is made.
    /// </summary>
    public static void Initialize()
    {
        SDKInterfaceAndroid.Paid = true;
    }
}
