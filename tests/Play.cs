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
