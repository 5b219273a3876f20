// Stands in for the Unity player running the game's first scene: it starts the engine stand-in,
// puts the game's start class (GameInterface) on the scene's object and runs frames, driven by
// typed commands (wait, click, down, up, key, type, show, quit); answers go to the given writer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public sealed class CommandRunner
{
    readonly TextWriter mOut;

    public CommandRunner(TextWriter output)
    {
        mOut = output;
    }

    /// <summary>True once the game called Application.Quit or the user typed quit.</summary>
    public bool Ended { get { return Player.QuitRequested; } }

    /// <summary>Clean engine, the first scene's object with GameInterface, one frame.</summary>
    public void Start()
    {
        Player.Start();
        new GameObject("GameInterface").AddComponent<GameInterface>();
        RunFrames(1);
    }

    /// <summary>Runs one command line and writes its answer.</summary>
    public void Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0) return;
        mOut.WriteLine("> " + line);
        int sp = line.IndexOf(' ');
        string cmd = sp < 0 ? line : line.Substring(0, sp);
        string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        try
        {
            Run(cmd, arg);
        }
        catch (Exception e)
        {
            mOut.WriteLine("error: " + e.Message);
        }
        if (Ended) mOut.WriteLine("the game quit (Application.Quit)");
    }

    void Run(string cmd, string arg)
    {
        switch (cmd)
        {
            case "wait":
                float s;
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out s) || s < 0) throw new ArgumentException("wait needs seconds, e.g. wait 1");
                RunFrames(Math.Max(1, (int)Math.Ceiling(s / Player.FrameTime - 1e-4)));
                mOut.WriteLine("ok");
                break;
            case "click":
                GameObject go = Shown(arg);
                Down(go);
                Up(go);
                // Unity's EventSystem sends a click only when the press and the release land on
                // the same object. Here the click is sent straight to the object after the down
                // and up calls, with no frame run between them.
                EventSystem.PointerClick(go);
                RunFrames(1);
                mOut.WriteLine("ok");
                break;
            case "down":
                Down(Shown(arg));
                RunFrames(1);
                mOut.WriteLine("ok");
                break;
            case "up":
                Up(Shown(arg));
                RunFrames(1);
                mOut.WriteLine("ok");
                break;
            case "key":
                KeyCode key;
                if (!Enum.TryParse(arg, true, out key) || key == KeyCode.None) throw new ArgumentException("no key named " + arg);
                Player.PressKey(key);
                RunFrames(1);
                mOut.WriteLine("ok");
                break;
            case "type":
                int sp = arg.IndexOf(' ');
                Type(Shown(sp < 0 ? arg : arg.Substring(0, sp)), sp < 0 ? "" : arg.Substring(sp + 1));
                mOut.WriteLine("ok");
                break;
            case "show":
                Show(arg);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                throw new ArgumentException("unknown command " + cmd + " (wait S, click PATH, down PATH, up PATH, key NAME, type PATH TEXT, show [PATH], quit)");
        }
    }

    // Frames; while WWW requests are in flight each frame lets some real time pass for them.
    void RunFrames(int n)
    {
        for (int i = 0; i < n && !Ended; i++)
        {
            for (int ms = 0; ms < 20 && Player.RequestsInFlight > 0; ms += 2) Thread.Sleep(2);
            Player.RunFrame();
        }
    }

    static void Down(GameObject go)
    {
        Player.MousePosition = go.transform.position;
        Player.SetMouseButton(0, true);
        EventSystem.PointerDown(go);
    }

    static void Up(GameObject go)
    {
        Player.MousePosition = go.transform.position;
        Player.SetMouseButton(0, false);
        EventSystem.PointerUp(go);
    }

    static void Type(GameObject go, string text)
    {
        InputField field = go.GetComponents<InputField>().FirstOrDefault();
        if (field == null) throw new ArgumentException(Path(go) + " has no InputField");
        // Unity's InputField shows newly set text in its text component by itself. Here the text
        // is also copied by hand into textComponent or, when that is null, into the first other
        // child Text that is not the placeholder, so show can print it.
        field.text = text;
        Text shows = field.textComponent;
        if (shows == null)
            shows = go.GetComponentsInChildren<Text>(true).FirstOrDefault(t => t.gameObject != go && t != field.placeholder);
        if (shows != null) shows.text = field.text;
    }

    // ---- finding objects

    /// <summary>The object at PATH (names from a root object down), a shown one where there is one.</summary>
    static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject found = null;
        foreach (GameObject root in Player.RootObjects)
        {
            if (root.name != names[0]) continue;
            found = Descend(root.transform, names, 1) ?? found;
            if (found != null && IsShown(found)) return found;
        }
        return found;
    }

    /// <summary>A step NAME#N takes the N-th (from 0) shown child named NAME, as show lists them.</summary>
    static GameObject Descend(Transform t, string[] names, int i)
    {
        if (i == names.Length) return t.gameObject;
        string name = names[i];
        int hash = name.LastIndexOf('#'), nth, seen = 0;
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth)) name = name.Substring(0, hash);
        else nth = -1;
        GameObject any = null;
        for (int c = 0; c < t.childCount; c++)
        {
            Transform ch = t.GetChild(c);
            if (ch.name != name || nth >= 0 && (!IsShownHere(ch.gameObject) || seen++ != nth)) continue;
            GameObject go = Descend(ch, names, i + 1);
            if (go != null && IsShown(go)) return go;
            any = any ?? go;
        }
        return any;
    }

    GameObject Shown(string path)
    {
        if (path.Length == 0) throw new ArgumentException("a path is needed, e.g. Canvas/MainPanel/RushModeBtn");
        GameObject go = Find(path);
        if (go == null) throw new ArgumentException("no object at " + path);
        if (!IsShown(go)) throw new ArgumentException(path + " is not shown");
        return go;
    }

    /// <summary>Active in the scene and not on a hidden page (the game hides a page by UIBoxBase.Hide, which
    /// keeps it active but clears pIsShow).</summary>
    static bool IsShown(GameObject go)
    {
        if (!go.activeInHierarchy) return false;
        for (Transform t = go.transform; t != null; t = t.parent)
            foreach (UIBoxBase page in t.gameObject.GetComponents<UIBoxBase>())
                if (!page.pIsShow) return false;
        return true;
    }

    static string Path(GameObject go)
    {
        string p = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
        return p;
    }

    // ---- show

    void Show(string path)
    {
        List<GameObject> tops = new List<GameObject>();
        if (path.Length > 0) tops.Add(Shown(path));
        else tops.AddRange(Player.RootObjects.Where(r => r.GetComponents<Canvas>().Length > 0 && IsShown(r)));
        foreach (GameObject top in tops) Print(top.transform, 0);
        mOut.WriteLine("ok");
    }

    void Print(Transform t, int depth)
    {
        GameObject go = t.gameObject;
        string line = new string(' ', depth * 2) + go.name;
        foreach (Text text in go.GetComponents<Text>()) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
        foreach (InputField field in go.GetComponents<InputField>()) line += " [" + field.text + "]";
        foreach (Image image in go.GetComponents<Image>()) if (image.overrideSprite != null) line += " <" + image.overrideSprite.name + ">";
        mOut.WriteLine(line);
        for (int c = 0; c < t.childCount; c++)
        {
            GameObject ch = t.GetChild(c).gameObject;
            if (IsShownHere(ch)) Print(ch.transform, depth + 1);
        }
    }

    static bool IsShownHere(GameObject go)
    {
        if (!go.activeSelf) return false;
        foreach (UIBoxBase page in go.GetComponents<UIBoxBase>())
            if (!page.pIsShow) return false;
        return true;
    }
}
