// Playing runs through the host: a level from its info page to the victory, losing and the free
// revive, pause, the endless run and its task, a boss battle; then the rules the run rests on
// (damage and invincibility, falling off the road, star counting, the endless task's count, the
// buffs ended at a win or loss, pooled effects reused).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

public class RunTests
{
    /// <summary>
    /// Path prefix of the run's control buttons; the trailing slash lets a button name be appended
    /// directly, and the first level test trims it off to show the whole PlayerCtr node.
    /// </summary>
    const string Hud = "Canvas/GamePanel/PlayerCtr/";

    /// <summary>A save past the tutorial whose furthest open level is pass.</summary>
    static string LevelSave(int pass, params (string, string)[] more)
    {
        string dir = HostSession.NewSaveDir();
        // Marking GuideGroup 1 and 2 done skips the tutorial, PassInfo gets an entry for pass with
        // 0 stars, and curUnlockPass opens it. Extra pairs are appended after these four, so
        // LevelSave(1, ("PropDataInfo:10042", "20")) seeds five keys.
        HostSession.SeedSave(dir, new[] { ("GuideGroup:1", "1"), ("GuideGroup:2", "1"), ("PassInfo:" + pass, "0"), ("curUnlockPass", pass.ToString()) }.Concat(more).ToArray());
        return dir;
    }

    /// <summary>From the main menu to the run of pass (9 commands), then the given commands.</summary>
    static string[] Level(int pass, params string[] then)
    {
        // Levels divisible by 5 are listed as boss items, and the number is padded to two digits:
        // pass 5 gives "LevelBossItem05", pass 12 gives "LevelItem12".
        string item = (pass % 5 == 0 ? "LevelBossItem" : "LevelItem") + pass.ToString("00");
        // The host numbers its answers from 0, so these nine commands fill answers 0 to 8 and the
        // first given command is answer 9, which every index in the level tests counts from.
        return new[] { "wait 1", HostSession.Hub, "wait 1", "click Canvas/RushModPanel/BeginBtn", "wait 1",
            "click Canvas/PassSelectPanel/PassScrollView/Content/" + item, "wait 1", "click Canvas/PassInfoPanel/DetailBoard/StartBtn", "wait 1" }
            .Concat(then).ToArray();
    }

    static string[] Endless(params string[] then)
    {
        // Seven commands, answers 0 to 6, so the first given command is answer 7.
        return new[] { "wait 1", HostSession.Hub, "wait 1", "click Canvas/RushModPanel/EndlessModeBtn", "wait 1",
            "click Canvas/EndlessPanel/StartBtn", "wait 1" }.Concat(then).ToArray();
    }

    /// <summary>The role's health as the HUD shows it (one Img a heart).</summary>
    static int Hearts(string shown)
    {
        // Counts lines holding nothing but indentation and "Img": a shown HPList with three such
        // child lines gives 3, while lines like "CD_Img" or "InfoImg" don't match.
        return Regex.Matches(shown, "^ +Img$", RegexOptions.Multiline).Count;
    }

    static int Number(string shown)
    {
        // Takes the first quoted run of digits, so a line NowScore "120" gives 120; if no quoted
        // number is shown, the empty group makes int.Parse throw.
        return int.Parse(Regex.Match(shown, "\"(\\d+)\"").Groups[1].Value);
    }

    static string ReadSave(string dir)
    {
        // Reads the whole save file the host wrote, so the asserts match its raw key and value
        // text.
        return File.ReadAllText(HostSession.SavePath(dir));
    }

    [Fact]
    public void ALevelPlaysFromItsInfoPageToTheVictory()
    {
        string dir = LevelSave(1, ("PropDataInfo:10044", "1"), ("PropDataInfo:10042", "20"));
        // After the nine opening commands, answer 19 is the NowScore show, 20 the PlayerCtr tree
        // and 24 StarScore; the boss fight starts at index 26, and 187 as the final show assumes
        // FightTheBoss(20) adds 160 commands before "wait 30".
        string output = HostSession.Run(dir, Level(1, new[] {
            "down " + Hud + "JumpBtn", "up " + Hud + "JumpBtn", "wait 0.3", "down " + Hud + "JumpBtn", "up " + Hud + "JumpBtn", "wait 1.5",
            "click " + Hud + "Magic1Btn", "click " + Hud + "ShieldBtn", "click " + Hud + "MagentBtn", "wait 2",
            "show Canvas/GamePanel/NowScore", "show " + Hud.TrimEnd('/'),
            "down " + Hud + "FightBtn", "wait 6", "up " + Hud + "FightBtn", "show Canvas/GamePanel/InfoList/StarScore", "wait 12" }
            .Concat(HostSession.FightTheBoss(20)).Concat(new[] { "wait 30", "show Canvas/VictoryPanel/ScoreBoard" }).ToArray()));
        // The score must already be above zero two seconds after the three buttons were used.
        Assert.True(Number(HostSession.Answer(output, 19)) > 0);
        // The shield, the magnet and the skill were used: their buttons count down.
        Assert.Matches("ShieldBtn\n +InfoImg\n +CD_Img\n", HostSession.Answer(output, 20));
        Assert.Matches("MagentBtn\n +InfoImg\n +CD_Img\n", HostSession.Answer(output, 20));
        Assert.Matches("Magic1Btn\n +CD_Img\n", HostSession.Answer(output, 20));
        // After the fight button was held for 6 seconds, the orange part of the star counter reads
        // 1.
        Assert.Contains("ScoreTxt \"<color=orange>1/</color>", HostSession.Answer(output, 24));
        // Played well, level 1 (its boss beaten) gives its 3 stars and their 5 diamonds.
        Assert.Contains("\n  Star3\n", HostSession.Answer(output, 187));

        string save = ReadSave(dir);
        // Level 1 is saved with 3 stars, level 2 is added with 0, and curUnlockPass moves from 1
        // to 2.
        Assert.Contains("<PassInfo>1:3|2:0|", save);
        Assert.Contains("<curUnlockPass>2<", save);
        // The diamonds seeded at 20 end at 15, and gold must not be saved as zero.
        Assert.Matches("\\|10042:15\\|", save);
        Assert.DoesNotMatch("\\|10041:0\\|", save);
    }

    [Fact]
    public void LosingOffersTheFreeReviveWhichGoesOnAtFullHealth()
    {
        string dir = LevelSave(6);
        // Answer 10 follows the 33-second wait, 13 shows the hearts one second after the revive is
        // taken, and 15 shows the panels 10 seconds later.
        string output = HostSession.Run(dir, Level(6, "wait 33", "show", "click Canvas/ReBornPackPanel/PackInfo/BuyBtn", "wait 1",
            "show Canvas/GamePanel/HPList", "wait 10", "show"));
        Assert.Contains("\n  ReBornPackPanel\n", HostSession.Answer(output, 10));
        Assert.DoesNotContain("GamePanel", HostSession.Answer(output, 10));
        Assert.Equal(5, Hearts(HostSession.Answer(output, 13)));
        Assert.Contains("\n  VictoryPanel\n", HostSession.Answer(output, 15));
        // Item 10043 is saved at 0 once the revive has been taken.
        Assert.Contains("|10043:0|", ReadSave(dir));
    }

    [Fact]
    public void PauseStopsTheRunUntilTheCountdownAfterContinue()
    {
        string output = HostSession.Run(LevelSave(1), Level(1, "wait 1", "show Canvas/GamePanel/NowScore", "click " + Hud + "PauseBtn", "wait 4", "show",
            "click Canvas/PausePanel/InfoList/ContinueBtn", "wait 1", "show Canvas/GamePanel/NowScore", "wait 8", "show Canvas/GamePanel/NowScore",
            "key Escape", "wait 1", "show"));
        // Answer 10 is the score one second into the run, just before the pause button is clicked.
        int paused = Number(HostSession.Answer(output, 10));
        Assert.Contains("\n  PausePanel\n", HostSession.Answer(output, 13));
        Assert.DoesNotContain("GamePanel", HostSession.Answer(output, 13));
        // Answer 16 comes one second after Continue and must still equal the paused score, so the
        // run stays stopped during the countdown; answer 18, eight seconds later, must have grown.
        Assert.Equal(paused, Number(HostSession.Answer(output, 16)));
        Assert.True(Number(HostSession.Answer(output, 18)) > paused);
        // Escape during the run brings the pause panel back.
        Assert.Contains("\n  PausePanel\n", HostSession.Answer(output, 21));
    }

    [Fact]
    public void TheEndlessRunKeepsItsSectionsComingAndCountsItsTask()
    {
        string dir = LevelSave(1);
        string output = HostSession.Run(dir, Endless("wait 25", "show Canvas/GamePanel/InfoList/EndlessScore",
            "click " + Hud + "PauseBtn", "wait 1", "click Canvas/PausePanel/InfoList/BackMapBtn", "wait 3"));
        // Answer 8 shows the endless score panel after 25 seconds of running.
        string task = HostSession.Answer(output, 8);
        Assert.Contains("Name \"Collect coin groups\"", task);
        // The first section holds 4 coin groups: more were completed on the sections after it.
        Assert.True(int.Parse(Regex.Match(task, "orange>(\\d+)/").Groups[1].Value) > 4);

        string save = ReadSave(dir);
        // Leaving through the pause menu saves task 52501 with state 2 and 52502 with state 1, and
        // makes 52502 the current task.
        Assert.Contains("<EndlessState>52501:2|52502:1|", save);
        Assert.Contains("<curEndlessTaskID>52502<", save);
    }

    [Fact]
    public void TheEndlessPanelShowsItsHighScoresAndGivesALaterTasksReward()
    {
        // Tasks 52501 to 52508 are seeded at state 2 with 52509 current; the refresh time is
        // written as now, in the invariant culture.
        var tasks = Enumerable.Range(52501, 8).Select(id => ("EndlessState:" + id, "2")).Concat(new[] { ("curEndlessTaskID", "52509"),
            ("HistoryHighScore", "900"), ("WeeklyHighScore", "400"), ("EndlessRefreshTime", System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture)) });
        string output = HostSession.Run(HostSession.MenuSave(tasks.ToArray()), "wait 1", HostSession.Hub, "wait 1", "click Canvas/RushModPanel/EndlessModeBtn", "wait 1",
            "show Canvas/EndlessPanel/Score", "click Canvas/EndlessPanel/TowerScroll/Content/TaskItem8", "click Canvas/EndlessPanel/TaskBoard/GainGrid/GainRewBtn",
            "show Canvas/EndlessPanel/TowerScroll/Content/TaskItem8");
        // Answer 5 is the Score show, which must list the seeded history and weekly high scores.
        Assert.Contains("HighScore \"900\"\n  WeeklyScore \"400\"", HostSession.Answer(output, 5));
        Assert.Contains("\n  Finish\n", HostSession.Answer(output, 8)); // the ninth task's window starts at the fifth
    }

    [Fact]
    public void TheBossOfABossLevelEntersFightsAndDies()
    {
        // A first fight, a look at the boss's targets, then a second fight; the index 11 + 48
        // below assumes FightTheBoss(6) is 48 commands long.
        var fight = HostSession.FightTheBoss(6).Append("show Canvas/BattleSpacePanel/InfoList/BossAims").Concat(HostSession.FightTheBoss(9));
        string dir = LevelSave(5);
        string[] commands = Level(5, new[] { "wait 25", "show Canvas/BattleSpacePanel/InfoList" }.Concat(fight)
            .Concat(new[] { "show Canvas/GamePanel/InfoList/StarScore", "wait 25", "show Canvas/VictoryPanel/ScoreBoard" }).ToArray());
        string output = HostSession.Run(dir, commands);
        Assert.Contains("\n  BossAims\n", HostSession.Answer(output, 10));
        // Answer 59 is the BossAims show between the two fights, and it must hold an HPNum
        // starting with "x".
        Assert.Contains("HPNum \"x", HostSession.Answer(output, 11 + 48));
        // Counting from the end keeps these indices right whatever the fight adds: Length - 3 is
        // the StarScore show, Length - 1 the victory board.
        Assert.Contains("ScoreTxt \"<color=orange>1/</color><color=yellow>1</color>\"", HostSession.Answer(output, commands.Length - 3));
        Assert.Contains("\n  Star2\n", HostSession.Answer(output, commands.Length - 1));
    }

    [Fact]
    public void ABossLeftAliveLeavesNoFinishToReach()
    {
        string dir = LevelSave(5, ("RoleLevelDic:1101", "6")); // five hearts: the role outlives the battle course
        // After 90 seconds the revive panel is up instead of the victory panel, and level 5 is
        // still saved with 0 stars.
        string shown = HostSession.Answer(HostSession.Run(dir, Level(5, "wait 90", "show")), 10);
        Assert.Contains("\n  ReBornPanel\n", shown);
        Assert.DoesNotContain("VictoryPanel", shown);
        Assert.Contains("|5:0|", ReadSave(dir));
    }

    [Fact]
    public void AHitLeavesTheRoleInvincibleForAWhile()
    {
        // Level 3 has a spiky ball just behind a monster, then a heart.
        string output = HostSession.Run(LevelSave(3), Level(3, "wait 17", "show Canvas/GamePanel/HPList", "wait 4", "show Canvas/GamePanel/HPList"));
        // At 17 seconds the ball's hit has left two hearts; four seconds later the heart brings
        // three, so the monster just after the ball took none.
        Assert.Equal(2, Hearts(HostSession.Answer(output, 10)));
        Assert.Equal(3, Hearts(HostSession.Answer(output, 12)));
    }

    [Fact]
    public void FallingOffTheRoadCostsAHeartAndTheRoleRunsOnFromTheRoad()
    {
        // Answers 10 to 12 come 18 seconds in (the panels, the hearts, the score); answer 14 is
        // the score 3 seconds later.
        string output = HostSession.Run(LevelSave(6), Level(6, "wait 18", "show", "show Canvas/GamePanel/HPList", "show Canvas/GamePanel/NowScore",
            "wait 3", "show Canvas/GamePanel/NowScore"));
        Assert.Contains("\n  GamePanel\n", HostSession.Answer(output, 10));
        Assert.Equal(2, Hearts(HostSession.Answer(output, 11)));
        // A growing score shows the role is running again after the fall.
        Assert.True(Number(HostSession.Answer(output, 14)) > Number(HostSession.Answer(output, 12)));
    }

    [Fact]
    public void TheStarsCountTheGoalsReached()
    {
        // Level 2: a score of 2400 (not reached) and two gold stars (both on the way).
        string dir = LevelSave(2);
        // Thirty seconds reach the victory board, shown as answer 10.
        string output = HostSession.Run(dir, Level(2, "wait 30", "show Canvas/VictoryPanel/ScoreBoard"));
        string board = HostSession.Answer(output, 10);
        Assert.Contains("\n  Star2\n", board);
        Assert.DoesNotContain("Star3", board);
        // Level 2 is saved with 2 stars and level 3 is opened at 0.
        Assert.Contains("|2:2|3:0|", ReadSave(dir));
    }

    [Fact]
    public void TheEndlessTaskCountCarriesOverToTheNextRun()
    {
        string dir = LevelSave(1);
        // Leaves through the pause menu and its map button, the same exit the endless task test
        // uses.
        string[] leave = { "click " + Hud + "PauseBtn", "wait 1", "click Canvas/PausePanel/InfoList/BackMapBtn", "wait 3" };
        HostSession.Run(dir, Endless(new[] { "wait 8" }.Concat(leave).ToArray()));
        string save = ReadSave(dir);
        // The task count is read from the raw save text; a missing key leaves an empty group that
        // int.Parse rejects.
        int count = int.Parse(Regex.Match(save, "<CurEndlessTaskCnt>(\\d+)<").Groups[1].Value);
        // After one 8-second run the count is above zero but the first task is still current.
        Assert.InRange(count, 1, 19);
        Assert.Contains("<curEndlessTaskID>52501<", save);

        // A second run of the same length must move the current task to 52502, so the count saved
        // by the first run has to carry into it.
        HostSession.Run(dir, Endless(new[] { "wait 8" }.Concat(leave).ToArray()));
        Assert.Contains("<curEndlessTaskID>52502<", ReadSave(dir));
    }

    [Fact]
    public void APooledEffectTakesTheLoopAndScaleOfEachPlay()
    {
        // The object is named after the effect ID that InitEffect is given.
        var effect = new UnityEngine.GameObject("40004").AddComponent<EffectItem>();
        var particle = effect.gameObject.AddComponent<UnityEngine.ParticleSystem>();
        // Played first looping, then not: the second play's false must win over the loop set by
        // the first.
        effect.InitEffect("40004", UnityEngine.Vector3.zero, true);
        effect.InitEffect("40004", UnityEngine.Vector3.zero, false);
        Assert.False(particle.loop);

        // Scaling by 2, restoring, then scaling by 2 again must give 2 from the default start size
        // of 1, not 4, so RecoverBigger has to undo the first scale.
        effect.ScaleParticleSystem(2f);
        effect.RecoverBigger();
        effect.ScaleParticleSystem(2f);
        Assert.Equal(2f, particle.startSize);
    }

    /// <summary>
    /// Records which ending each buff gets: Enter does nothing and Execute returns true, so only
    /// Interrupted or Exit writes to Ends.
    /// </summary>
    class Buff : RoleBuffStates.IBuffFSM
    {
        public string Ends = "";
        public void Enter() { }
        public bool Execute() { return true; }
        public void Interrupted() { Ends += "interrupted"; }
        public void Exit() { Ends += "exit"; }
    }

    [Fact]
    public void AWinOrALossEndsEveryBuffAlike()
    {
        Role role = new UnityEngine.GameObject("role").AddComponent<Role>();
        Buff first = new Buff(), second = new Buff();
        // The role's private buff list and buff dictionary are set by reflection, mapping IDs
        // 53001 and 53002 to the two recording buffs.
        typeof(Role).GetField("buffs", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(role, new List<int>());
        typeof(Role).GetField("buffsDic", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(role, new Dictionary<int, RoleBuffStates.IBuffFSM> { { 53001, first }, { 53002, second } });
        // Both buffs are started before InterruptAllBuff is called.
        role.DoEggSkill(53001);
        role.DoEggSkill(53002);
        role.InterruptAllBuff();
        // Each buff must get exactly one Exit and no Interrupted call.
        Assert.Equal("exit", first.Ends);
        Assert.Equal("exit", second.Ends);
    }
}
