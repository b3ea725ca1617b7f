// The start: does Unity's part for the scripts in src/. It builds the scenes in code (Scenes.cs),
// runs the frame loop of the stand-in engine and takes typed commands on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Builds the first scene, then runs one command per input line until input ends or Engine.Quit
    /// is set, which Application.Quit does.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null) Do(line);
    }

    public static void Start()
    {
        // Reset comes first so a second Start begins from nothing, with objects, prefs, registered
        // prefabs and keys cleared; the fixed seed makes every run draw the same random numbers,
        // and the single Frame runs the Loading scene's Start and first Update.
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        Scenes.Register();
        Engine.LoadScene("Loading");
        Engine.Frame();
    }

    public static void Do(string line)
    {
        // A null separator splits on any whitespace, so extra spaces are dropped; blank lines and
        // lines starting with # are skipped without being echoed.
        var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        Console.WriteLine("> " + string.Join(" ", w));
        bool named = w[0] == "click" || w[0] == "drag" || w[0] == "send";
        // Find only sees live objects, so a name that is inactive, a prefab or absent is reported
        // instead of run.
        GameObject target = named && w.Length > 1 ? Engine.Find(w[1]) : null;
        if (named && target == null)
        {
            Console.WriteLine("no active object " + (w.Length > 1 ? w[1] : "named"));
            return;
        }
        // Only bad commands land in the catch, not script errors inside a frame: an unknown key
        // name (ArgumentException), a missing word (IndexOutOfRangeException), an unparsable
        // number (FormatException) or an unknown scene name (KeyNotFoundException) all print the
        // usage.
        try
        {
            Run(w, target);
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException
            || e is KeyNotFoundException)
        {
            Console.WriteLine(Usage);
        }
    }

    const string Usage = "commands: click NAME, press KEY, wait SECONDS, drag NAME DX DY, send NAME METHOD [ARG], load SCENE, show";

    static void Run(string[] w, GameObject target)
    {
        switch (w[0])
        {
            case "click": target.GetComponent<Button>()?.Tap(); Engine.Frame(); break;
            // Key names are matched ignoring case and must be one of KeyCode's four members; the
            // key reads as down only during this one frame.
            case "press": Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
            // Seconds become whole frames of 0.02 s, so wait 1 runs 50 frames.
            case "wait": Engine.Wait(Number(w[1])); break;
            case "drag": Engine.Drag(target, Number(w[2]), Number(w[3])); break;
            // With no fourth word the method is called with a null argument.
            case "send":
                // A button wired in the Inspector hands a whole number on as an int.
                target.SendMessage(w[2], w.Length < 4 ? null : int.TryParse(w[3], out var n) ? n : w[3]);
                Engine.Frame();
                break;
            case "load": Engine.LoadScene(w[1]); Engine.Frame(); break;
            case "show": Show(); break;
            default: Console.WriteLine(Usage); break;
        }
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses the same under any locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Show()
    {
        Console.WriteLine($"scene {Engine.Scene} at {Time.time:0.00} s");
        foreach (var g in Engine.SceneObjects)
            if (g.transform.parent == null) Show(g, 1);
    }

    static void Show(GameObject g, int depth)
    {
        var s = new StringBuilder(new string(' ', depth * 2) + g.name);
        if (g.GetComponent<Text>() is Text t) s.Append($" \"{t.text}\"");
        if (g.GetComponent<Image>() is Image i)
            s.Append(" sprite=" + i.sprite?.name).Append(i.fillAmount < 1f ? $" fill={i.fillAmount:0.00}" : "");
        if (g.GetComponent<Button>() is Button b && !b.enabled) s.Append(" (disabled)");
        if (g.GetComponent<Animator>() is Animator a && a.GetCurrentAnimatorClipInfo(0).Length > 0)
            s.Append(" anim=" + a.GetCurrentAnimatorClipInfo(0)[0].clip.name);
        if (g.GetComponent<SkeletonAnimator>() is SkeletonAnimator k) s.Append(" skin=" + k.skeleton.Skin);
        if (g.tag == "hero" || g.tag == "monster" || g.tag == "MainCamera") s.Append($" x={g.transform.position.x:0.00}");
        if (g.GetComponent<DraggableTransform>() != null) s.Append($" x={g.transform.position.x:0.00} y={g.transform.position.y:0.00}");
        if (g.transform.localScale.x != 1f && g.GetComponent<iTween>() != null) s.Append($" scale={g.transform.localScale.x:0.00}");
        Console.WriteLine(s);
        // Only active children are printed, and their branches with them, so hidden popups and
        // stars drop out of the listing.
        for (int c = 0; c < g.transform.childCount; c++)
            if (g.transform.GetChild(c).gameObject.activeSelf) Show(g.transform.GetChild(c).gameObject, depth + 1);
    }
}
