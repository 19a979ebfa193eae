/*
 * Checks the player model's scripts in a one-player game: the animation controller turning its
 * flags into animator triggers and its blend into a float, the hat and cap toggles, and the gizmo
 * a selected debug sphere draws.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class ModelTests : Play
{
    [Fact]
    public void EachFlagFiresItsTriggerOnceDeadFiresEveryFrameAndBlendIsPassedOn()
    {
        StartGame(1);
        Run("wait 0.02");
        var bob = Player(1).GetComponentInChildren<BobAnimateController>();
        bob.doWalk = bob.doJump = bob.doPunch = bob.doKick = bob.wasHit = true;
        bob.blend = .5f;
        Run("wait 0.04");
        // Ordinal sorting puts the capital-H "Hit" first, so the joined list can be matched
        // against the two accepted results, which differ only in which side punches and which
        // kicks.
        var fired = string.Join(" ", bob._animator.triggers.OrderBy(t => t, StringComparer.Ordinal));
        Assert.Contains(fired, new[] { "Hit jump kickLT locomotion punchRT", "Hit jump kickRT locomotion punchLT" });
        Assert.Equal(.5f, bob._animator.floats["Blend"]);
        bob._animator.triggers.Clear();
        bob.isDead = true;
        Run("wait 0.1");
        // A 0.1 s wait in 0.02 s frames is five frames, and each one fires "dead" again.
        Assert.Equal(Enumerable.Repeat("dead", 5), bob._animator.triggers);
    }

    [Fact]
    public void HatAndCapFollowTheirToggles()
    {
        StartGame(1);
        Run("set Model BobScript showHat true", "wait 0.02");
        Assert.True(Program.Find("Hat").activeSelf);
        Assert.False(Program.Find("Cap").activeSelf);
        Run("set Model BobScript showHat false", "set Model BobScript showCap true", "wait 0.02");
        Assert.False(Program.Find("Hat").activeSelf);
        Assert.True(Program.Find("Cap").activeSelf);
    }

    [Fact]
    public void SelectedDebugSphereDrawsABlueWireSphereOfItsRadius()
    {
        StartGame(1);
        var output = new StringWriter();
        var console = Console.Out;
        // The gizmo is read from console output, and the old writer is put back in finally even if
        // a command throws.
        Console.SetOut(output);
        try { Run("set DebugSphere DebugDisplaySphere explosionRadius 2.5", "select DebugSphere"); }
        finally { Console.SetOut(console); }
        Assert.Equal("gizmo: wire sphere at (0, 1, 0), radius 2.5, colour RGBA(0, 0, 1, 1)", output.ToString().Trim());
    }
}
