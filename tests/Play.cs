using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example from its start, as a player types commands; no script may throw.
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        Program.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.True(Engine.Errors == 0, output.ToString());
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Do(line);
    }

    protected static GameObject Find(string name) => Engine.Find(name);
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static string Sprite(string name) => Find(name).GetComponent<Image>().sprite?.name;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key, -99);
    protected static bool Shown(string name) => Find(name) != null;

    protected string Said()
    {
        var s = output.ToString();
        output.GetStringBuilder().Clear();
        return s;
    }
}

// A fight in the Game scene, started from Select as a player would, with a saved state.
public abstract class Fight : Play
{
    protected static void Start(int level, params (string key, int value)[] saved)
    {
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetInt("lv", level + 1);
        Do("load Select", "click bt_play");
    }

    protected static Hero Hero => GameObject.FindGameObjectWithTag("hero").GetComponent<Hero>();
    protected static float X(Component c) => c.transform.position.x;
    protected static string Anim(GameObject g) => g.GetComponentInChildren<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name;

    protected static Monster[] Monsters => GameObject.FindGameObjectsWithTag("monster")
        .Select(g => g.GetComponent<Monster>()).Where(m => m.bar_health.activeSelf).ToArray();

    // Waits until a monster will be within reach when the punch lands (at the edge of reach for a
    // perfect), then punches toward it; false when none comes in time.
    protected static bool Punch(bool perfect = false, float seconds = 20f)
    {
        var last = Monsters.ToDictionary(m => m, X);
        for (float t = 0; t < seconds; t += Engine.FrameTime)
        {
            foreach (var m in Monsters.Where(last.ContainsKey))
            {
                // The punch lands six frames on, when the hero has stepped 0.1 toward it.
                float edge = Math.Abs(X(m) + 6 * (X(m) - last[m]) - X(Hero)) - 0.4f;
                if (edge > 1.47f || perfect && edge < 1.23f || !Anim(Hero.gameObject).EndsWith("stand")) continue;
                Do(X(m) > X(Hero) ? "click bt_right" : "click bt_left");
                return true;
            }
            last = Monsters.ToDictionary(m => m, X);
            Engine.Frame();
        }
        return false;
    }
}
