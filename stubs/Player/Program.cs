// Stand-in for the Unity player: loads scene 0 and runs frames at about 30 a second of real time, driven by typed commands
// (one a line on standard input, # starts a comment): wait S, key KEYCODE, type OBJECT TEXT, click/rclick OBJECT, hold OBJECT S,
// hover/leave OBJECT, offline, online, scene N, show [OBJECT], quit. OBJECT is an object's name or Component.field[i].
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    static readonly BlockingCollection<string> input = new BlockingCollection<string>();
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double last;
    // The frame and the clock that `wait` counts: real time here; a test puts a clock of its own in both.
    public static Action Frame = RealFrame;
    public static Func<double> Now = () => clock.Elapsed.TotalSeconds;

    public static void Main()
    {
        Scenes.Install();
        new Thread(() =>
        {
            for (string l; (l = Console.ReadLine()) != null;) input.Add(l);
            input.CompleteAdding();
        }) { IsBackground = true }.Start();
        Run(() => Engine.LoadScene(0));
        last = clock.Elapsed.TotalSeconds;
        while (!Engine.QuitRequested)
        {
            if (input.TryTake(out var line)) { if (!Do(line)) break; }
            else if (input.IsCompleted) break;
            else Frame();
        }
        if (!Engine.QuitRequested) Run(Engine.Quit);
        // Let the requests already sent (the logout) finish, and their coroutines take the answer.
        var end = clock.Elapsed.TotalSeconds + 2;
        do Frame(); while (Engine.PendingRequests > 0 && clock.Elapsed.TotalSeconds < end);
        Frame();
    }

    // One frame, paced to 30 a second; deltaTime is the real time since the last one (at most a third of a second, as Unity).
    static void RealFrame()
    {
        var wait = last + 1.0 / 30 - clock.Elapsed.TotalSeconds;
        if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
        var now = clock.Elapsed.TotalSeconds;
        var dt = (float)Math.Min(now - last, 1.0 / 3);
        last = now;
        Run(() => Engine.Step(dt));
    }

    static void Frames(double seconds)
    {
        var end = Now() + seconds;
        while (Now() < end && !Engine.QuitRequested) Frame();
    }

    static void Run(Action a)
    {
        try { a(); }
        catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + (e.StackTrace ?? "").Split('\n')[0].Trim()); }
    }

    static void Say(string s) => Console.WriteLine("> " + s);

    // Runs one command; false ends the run.
    public static bool Do(string line)
    {
        line = Regex.Replace(line, @"(^|\s)#.*$", "").Trim();
        if (line == "") return true;
        var p = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string cmd = p[0].ToLowerInvariant(), arg = p.Length > 1 ? p[1] : "", rest = p.Length > 2 ? p[2] : "";
        var pointer = cmd == "rclick" ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left;
        GameObject go = null;
        if (new[] { "type", "click", "rclick", "hold", "hover", "leave" }.Contains(cmd) || (cmd == "show" && arg != ""))
            if ((go = Find(arg)) == null) { Say("no object " + arg + ": " + line); return true; }
        switch (cmd)
        {
            case "wait": Frames(Number(arg)); break;
            case "key":
                if (!Enum.TryParse(arg, true, out KeyCode key)) { Say("no key " + arg); break; }
                Engine.PressKey(key); Frame();
                Engine.ReleaseKey(key); Frame();
                break;
            case "type":
                var field = go.GetComponent<InputField>();
                if (field == null) Say(arg + " is no InputField");
                else field.text = rest;
                break;
            case "click": case "rclick":
                // The pointer goes down on one frame and up (with the click) on the next, as a real click does.
                Run(() => Engine.PointerDown(go, pointer)); Frame();
                Run(() => Engine.PointerUp(go, pointer));
                ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current) { button = pointer }, ExecuteEvents.pointerClickHandler);
                break;
            case "hold":
                Run(() => Engine.PointerDown(go, pointer)); Frames(Number(rest));
                Run(() => Engine.PointerUp(go, pointer));
                break;
            case "hover": Run(() => Engine.Hover(go)); break;
            case "leave": Run(() => Engine.Leave(go)); break;
            case "offline": Engine.Reachability = NetworkReachability.NotReachable; break;
            case "online": Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
            case "scene": Run(() => Engine.LoadScene(int.Parse(arg))); break;
            case "show": if (go == null) Show(); else Show(go); break;
            case "quit": return false;
            default: Say("unknown command: " + line); break;
        }
        return true;
    }

    static double Number(string s) => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;

    // An object by name (active ones first), or the object that Component.field (or Component.field[i]) holds.
    public static GameObject Find(string spec)
    {
        var all = Engine.Objects.OrderBy(g => g.activeInHierarchy ? 0 : 1).ToList();
        var named = all.FirstOrDefault(g => g.name == spec);
        if (named != null) return named;
        var m = Regex.Match(spec, @"^(\w+)\.(\w+)(?:\[(\d+)\])?$");
        if (!m.Success) return null;
        foreach (var c in all.SelectMany(g => g.GetComponents<Component>()).Where(c => c.GetType().Name == m.Groups[1].Value))
        {
            var f = c.GetType().GetField(m.Groups[2].Value, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (f == null) continue;
            var v = f.GetValue(c);
            if (m.Groups[3].Success) { var i = int.Parse(m.Groups[3].Value); v = v is IList l && i < l.Count ? l[i] : null; }
            var g = v as GameObject ?? (v as Component)?.gameObject;
            return g != null ? g : null;
        }
        return null;
    }

    // Every active InputField, and every active Text with something in it (a child "Text" named with its parent).
    static void Show()
    {
        int empty = 0;
        foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            foreach (var f in g.GetComponents<InputField>()) Say(g.name + ": \"" + f.text + "\"");
            var parent = g.transform.parent?.gameObject;
            foreach (var t in g.GetComponents<Text>())
            {
                if (parent != null && parent.GetComponent<InputField>()?.textComponent == t) continue;
                if (t.text == "") { empty++; continue; }
                Say((parent != null && g.name == "Text" ? parent.name + "/" : "") + g.name + ": \"" + t.text + "\"");
            }
        }
        Say("(" + empty + " empty texts not listed)");
    }

    static void Show(GameObject g)
    {
        var s = g.name + ": active " + g.activeSelf + (g.activeSelf && !g.activeInHierarchy ? " (parent inactive)" : "");
        var text = g.GetComponent<InputField>()?.text ?? g.GetComponentInChildren<Text>(true)?.text;
        if (text != null) s += ", text \"" + text + "\"";
        if (g.GetComponent<Selectable>() is Selectable b) s += ", interactable " + b.interactable + ", normalColor " + b.colors.normalColor;
        if (g.GetComponent<Image>() is Image im) s += ", sprite " + Name(im.sprite) + ", overrideSprite " + Name(im.overrideSprite) + ", color " + im.color;
        if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sr) s += ", sprite " + Name(sr.sprite) + ", color " + sr.color;
        if (g.GetComponent<Text>() is Text tx) s += ", text color " + tx.color + (tx.enabled ? "" : " (disabled)");
        if (g.GetComponent<AudioSource>() is AudioSource au) s += ", playing " + au.isPlaying;
        if (!g.transform.rotation.Equals(Quaternion.identity) || !g.transform.position.Equals(Vector3.zero))
            s += ", position " + g.transform.position + ", rotation " + g.transform.eulerAngles;
        s += " [" + string.Join(" ", g.GetComponents<Component>().Skip(1).Select(c => c.GetType().Name)) + "]";
        Say(s);
    }

    static string Name(Sprite sp) => sp == null ? "none" : sp.name;
}
