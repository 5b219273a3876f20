// Drives the game through the host program (Host.dll beside the tests): each session is its own
// process, since the game's singletons are static, with its own save folder (GAME_SAVE_DIR).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

public static class HostSession
{
    /// <summary>The main menu's way into the hub (RushModPanel).</summary>
    public const string Hub = "click Canvas/MainPanel/RushModeBtn";

    /// <summary>Presses the battle space's attack button every quarter second for the given seconds.</summary>
    public static string[] FightTheBoss(int seconds) =>
        Enumerable.Range(0, seconds * 4).SelectMany(i => new[] { "click Canvas/BattleSpacePanel/PlayerCtr/FightBtn", "wait 0.25" }).ToArray();

    /// <summary>A new empty save folder.</summary>
    public static string NewSaveDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-save-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Runs the host on the save folder with the commands (end of input ends it) and returns its
    /// standard output. Throws when it does not end within the timeout or fails.</summary>
    public static string Run(string saveDir, params string[] commands) => Run(saveDir, null, 60, commands);

    public static string Run(string saveDir, IDictionary<string, string> environment, int timeoutSeconds, params string[] commands)
    {
        var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            UseShellExecute = false, WorkingDirectory = saveDir,
        };
        psi.Environment["GAME_SAVE_DIR"] = saveDir;
        if (environment != null) foreach (var e in environment) psi.Environment[e.Key] = e.Value;
        using var p = Process.Start(psi);
        var output = p.StandardOutput.ReadToEndAsync();
        var log = p.StandardError.ReadToEndAsync();
        try
        {
            foreach (var c in commands) p.StandardInput.WriteLine(c);
            p.StandardInput.Close();
        }
        catch (IOException) { } // the game ended before reading everything
        if (!p.WaitForExit(timeoutSeconds * 1000))
        {
            p.Kill(true);
            throw new TimeoutException("host did not end within " + timeoutSeconds + " s\n" + output.Result + "\n--- log ---\n" + Tail(log.Result));
        }
        p.WaitForExit();
        if (p.ExitCode != 0) throw new Exception("host exit code " + p.ExitCode + "\n" + output.Result + "\n--- log ---\n" + Tail(log.Result));
        return output.Result;
    }

    static string Tail(string s) => s.Length > 4000 ? s.Substring(s.Length - 4000) : s;

    static string s_DefaultSave;

    /// <summary>Writes a save into the folder before the game starts: the save a fresh game writes, with changes.
    /// A key is an element of the save (e.g. "EngeryTime") or "Element:key" for an entry of a map element
    /// (e.g. "PropDataInfo:10041" for the gold, "GuideGroup:1").</summary>
    public static void SeedSave(string saveDir, params (string key, string value)[] changes)
    {
        if (s_DefaultSave == null)
        {
            string dir = NewSaveDir();
            Run(dir, "quit");
            s_DefaultSave = File.ReadAllText(SavePath(dir));
            Directory.Delete(dir, true);
        }
        string xml = s_DefaultSave;
        foreach (var (key, value) in changes)
        {
            string[] parts = key.Split(':');
            var element = new Regex("<" + parts[0] + ">(.*?)</" + parts[0] + ">");
            if (!element.IsMatch(xml)) throw new ArgumentException("no element " + parts[0] + " in the save");
            xml = element.Replace(xml, m =>
            {
                string inner = parts.Length == 1 ? value
                    : Regex.Replace(m.Groups[1].Value, "(^|\\|)" + parts[1] + ":[^|]*", "${1}" + parts[1] + ":" + value);
                return "<" + parts[0] + ">" + inner + "</" + parts[0] + ">";
            }, 1);
        }
        Directory.CreateDirectory(Path.GetDirectoryName(SavePath(saveDir)));
        File.WriteAllText(SavePath(saveDir), xml);
    }

    /// <summary>A new save folder holding a save past the tutorial, landed today (no guide step or sign-in
    /// page gets in the way), with the changes.</summary>
    public static string MenuSave(params (string, string)[] more)
    {
        string dir = NewSaveDir();
        var changes = new[] { ("GuideGroup:1", "1"), ("GuideGroup:2", "1"), ("GuideGroup:3", "1"),
            ("FinishedGuides", string.Join("*", Enumerable.Range(1, 24))),
            ("LandGameDay", DateTime.Now.DayOfYear.ToString()), ("LandGameYear", DateTime.Now.Year.ToString()) };
        SeedSave(dir, changes.Concat(more).ToArray());
        return dir;
    }

    /// <summary>A saved element, or "Element:key" for an entry of a map element.</summary>
    public static string Saved(string saveDir, string key)
    {
        string[] p = key.Split(':');
        string v = Regex.Match(File.ReadAllText(SavePath(saveDir)), "<" + p[0] + ">(.*?)</" + p[0] + ">").Groups[1].Value;
        return p.Length == 1 ? v : Regex.Match(v, "(?:^|\\|)" + p[1] + ":([^|]*)").Groups[1].Value;
    }

    public static string SavePath(string saveDir) => Path.Combine(saveDir, "GameRes", "config.xml");

    /// <summary>The answer of the n-th command (0-based) in a session's output.</summary>
    public static string Answer(string output, int n)
    {
        string[] parts = Regex.Split(output, "^> .*\\n", RegexOptions.Multiline);
        return n + 1 < parts.Length ? parts[n + 1] : "";
    }
}
