using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as a user of the start program does: its scenes, its commands and its frames.
public abstract class Play
{
    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Execute(command);
    }

    protected static void Wait(double seconds) => Run("wait " + seconds.ToString(CultureInfo.InvariantCulture));

    protected static void StartGame(int players, int joysticks = 2)
    {
        Program.Boot();
        Run("joysticks " + joysticks, "click Play", $"click {players}P", "click Start");
    }

    protected static T[] All<T>() where T : Component => Engine.Objects.Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();

    protected static PlayerController Player(int number) => All<PlayerController>()[number - 1];

    protected static void WaitUntil(Func<bool> condition)
    {
        for (int frame = 0; frame < 1000 && !condition(); frame++) Wait(Program.Step);
        Assert.True(condition());
    }

    // Holds a player's left stick at (x, z) for that long, then lets go.
    protected static void Walk(int player, int x, int z, double seconds)
    {
        Run($"axis Horizontal{player} {x}", $"axis Vertical{player} {z}");
        Wait(seconds);
        Run($"axis Horizontal{player} 0", $"axis Vertical{player} 0");
    }
}
