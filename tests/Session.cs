using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example host, as `dotnet run --project example` does.</summary>
public abstract class Session
{
    protected readonly StringWriter output = new StringWriter();
    protected Host host;

    /// <summary>A fresh run at the menu (the host resets the engine's static state).</summary>
    protected void Start(params string[] commands)
    {
        host = new Host(output);
        Run(commands);
    }

    /// <summary>Picks the level in the menu and lets it start.</summary>
    protected void Level(int number, params string[] commands)
    {
        Start("click Menu OnClickLevel " + number, "wait 0.1");
        Run(commands);
    }

    protected void Run(params string[] commands)
    {
        foreach (var command in commands) host.Run(command);
    }

    protected static bool Active(string name) => Host.Find(name).activeSelf;
    protected static string Text(string name) => Host.Find(name).GetComponent<Text>().text?.Trim();
    protected static int Count(string name) => Engine.objects.Count(o => o.name == name);
    protected static int ArcherState(string name) => Host.Find(name).GetComponent<Animator>().integers["ArcherState"];

    protected static void Panels(string shown, params string[] hidden)
    {
        Assert.True(Active(shown), shown + " shown");
        foreach (var name in hidden) Assert.False(Active(name), name + " hidden");
    }
}
