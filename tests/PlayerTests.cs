/*
 * Plays whole games to check the player: spawning, per-pad movement, trigger thresholds, shooting,
 * dashing, damage, death and respawn, falling off the edge and health pickups. Players are steered
 * only through named input axes held for set times, and counts of players, bars, homes and bullets
 * come from scanning every live object for the component. Movement runs at 3.5 units a second, so
 * one second of stick goes about 3.5.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    static int Bullets => All<Bullet>().Length;

    [Fact]
    public void GameStartSpawnsEachPlayerInItsColourWithItsBarAndAHomeAboveEachSpot()
    {
        StartGame(3);
        var players = All<PlayerController>();
        var colours = new[] { Color.red, Color.blue, Color.cyan };
        Assert.Equal(3, players.Length);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("Player", players[i].gameObject.name);
            Assert.Equal(Program.Find("PlayerSpawn" + (i + 1)).transform.position, players[i].transform.position);
            Assert.Equal(colours[i], players[i].GetComponent<MeshRenderer>().material.color);
            Assert.Equal(colours[i], All<HealthBar>()[i].bar.color);
        }
        var homes = All<Home>();
        Assert.Equal(3, homes.Length);
        // Each home sits half a unit above its HomeSpawn point.
        for (int i = 0; i < 3; i++)
            Assert.Equal(Program.Find("HomeSpawn" + (i + 1)).transform.position + new Vector3(0, .5f, 0), homes[i].transform.position);
    }

    [Fact]
    public void EachPlayerMovesOnItsOwnGamepad()
    {
        StartGame(2);
        var (one, two) = (Player(1).transform, Player(2).transform);
        var (start1, start2) = (one.position, two.position);
        Walk(1, 1, 0, 1);
        Assert.Equal(start1.x + 3.5, one.position.x, .2);
        Assert.Equal(start2.x, two.position.x);
        Walk(2, 0, 1, 1);
        Assert.Equal(start2.z + 3.5, two.position.z, .2);
        Assert.Equal(start1.z, one.position.z);
    }

    [Fact]
    public void WithoutGamepadsEveryPlayerReadsThePlainAxes()
    {
        // With no joysticks the unnumbered Horizontal axis moves every player, 3 to 4 units in one
        // second.
        StartGame(2, joysticks: 0);
        var before = All<PlayerController>().Select(p => p.transform.position.x).ToArray();
        Run("axis Horizontal 1", "wait 1");
        Assert.All(All<PlayerController>().Select((p, i) => p.transform.position.x - before[i]), moved => Assert.InRange(moved, 3, 4));
    }

    [Fact]
    public void TriggersArePressedAboveHalfAndReleasedOnlyBelowPoint35()
    {
        StartGame(1);
        var controls = Player(1).GetComponent<ControlInputs>();
        foreach (var trigger in new[] { "RightTrigger1", "LeftTrigger1" })
        {
            // The values trace the hysteresis: .45 is below .5 so still released, .6 presses, .4
            // stays pressed because it is above .35, and .3 releases.
            var pressed = new[] { ".45", ".6", ".4", ".3" }.Select(value =>
            {
                Run($"axis {trigger} {value}", "wait 0.02");
                return trigger[0] == 'R' ? controls.RightTriggerPressed : controls.LeftTriggerPressed;
            }).ToArray();
            Assert.Equal(new[] { false, true, true, false }, pressed);
        }
    }

    [Fact]
    public void HeldTriggerWithTheAimPastPoint8FiresTwiceASecondAlongTheAimAndNoneOnceItIsCentred()
    {
        StartGame(2);
        var shooter = Player(1).transform.position;
        // Joy Y -.7 stays under the .8 aim threshold, so the held trigger fires nothing; at -.9
        // the aim points toward +z, and 1.4 s gives three shots, one on reaching the aim and then
        // one each half second.
        Run("axis Joy Y1 -.7", "axis RightTrigger1 1", "wait 0.5");
        Assert.Equal(0, Bullets);
        Run("axis Joy Y1 -.9", "wait 1.4");
        Assert.Equal(3, Bullets);
        Assert.All(All<Bullet>(), bullet =>
        {
            Assert.Equal(shooter.x, bullet.transform.position.x);
            Assert.True(bullet.transform.position.z > shooter.z);
        });
        // With the aim centred no new shots come, and within 2 s the earlier bullets have all
        // gone.
        Run("axis Joy Y1 0", "wait 2");
        Assert.Equal(0, Bullets);
    }

    [Fact]
    public void BulletCostsAnotherPlayerOneHpAndIsRemovedButPassesItsShooter()
    {
        StartGame(2);
        // Player 1 aims along +x at player 2, 6 units away on the same z; a 0.1 s pull gives a
        // single shot.
        Run("axis Joy X1 1", "axis RightTrigger1 1", "wait 0.1", "axis RightTrigger1 0", "wait 1");
        Assert.Equal(3, Player(1).currentHp);
        Assert.Equal(2, Player(2).currentHp);
        Assert.Equal(0, Bullets);
    }

    [Fact]
    public void BulletLeavingTheCameraViewIsRemoved()
    {
        StartGame(2);
        Run("axis Joy Y1 -1", "axis RightTrigger1 1", "wait 0.1", "axis RightTrigger1 0", "wait 0.5");
        Assert.Equal(1, Bullets);
        Run("wait 1.5");
        Assert.Equal(0, Bullets);
    }

    [Fact]
    public void DashPushesAlongTheStickWithItsTrailThenWaitsTwoSeconds()
    {
        StartGame(2);
        var player = Player(1).transform;
        var trail = player.GetComponent<TrailRenderer>();
        // The stick is held first because a dash needs it off rest, as the next test shows.
        Run("axis Horizontal1 1", "wait 0.1");
        float x = player.position.x;
        Run("axis LeftTrigger1 1", "wait 0.1");
        Assert.True(trail.enabled);
        Run("wait 0.2");
        Assert.False(trail.enabled);
        Assert.True(player.position.x - x > 2, "a walk of 0.3 s goes 1.05");
        // A press about 1.4 s after the dash gives no trail, while one about 2.7 s after does,
        // bracketing the two-second wait.
        Run("axis LeftTrigger1 0", "wait 1", "axis LeftTrigger1 1", "wait 0.1");
        Assert.False(trail.enabled);
        Run("axis LeftTrigger1 0", "wait 1.2", "axis LeftTrigger1 1", "wait 0.1");
        Assert.True(trail.enabled);
    }

    [Fact]
    public void NoDashWithTheStickAtRest()
    {
        StartGame(2);
        Run("axis LeftTrigger1 1", "wait 0.1");
        Assert.False(Player(1).GetComponent<TrailRenderer>().enabled);
        Assert.Equal(-3, Player(1).transform.position.x);
    }

    [Fact]
    public void HitsLowerTheBarDeathHidesThePlayerAndFiveSecondsLaterItIsBackWhole()
    {
        StartGame(2);
        var (target, bar) = (Player(1), All<HealthBar>()[0]);
        // Player 2 fires along -x at player 1 every half second: by 0.8 s one hit has left 2/3 of
        // the bar, and by 1.2 s the third hit kills it.
        Run("axis Joy X2 -1", "axis RightTrigger2 1", "wait 0.8");
        Assert.Equal(2 / 3f, bar.bar.fillAmount, .01);
        Run("wait 0.4", "axis RightTrigger2 0");
        WaitUntil(() => target.IsDead);
        Assert.False(target.gameObject.activeSelf);
        Assert.False(bar.gameObject.activeSelf);
        Assert.Equal(2, target.life);
        // Still dead after 4.9 s and back by 5.1 s, so the respawn comes five seconds after death.
        Wait(4.9);
        Assert.True(target.IsDead);
        Wait(0.2);
        Assert.True(target.gameObject.activeSelf && bar.gameObject.activeSelf);
        Assert.Equal(3, target.currentHp);
        Assert.Equal(1, bar.bar.fillAmount);
        var position = target.transform.position;
        Assert.True(position.x == 0 && position.z == 0 && position.y > 9, "back at (0, 10, 0)");
    }

    [Fact]
    public void PlayerShotDeadWhileFiringFiresAgainAfterItsRespawn()
    {
        StartGame(2);
        var target = Player(1);
        Run("axis Joy Y1 -1", "axis RightTrigger1 1", "axis Joy X2 -1", "axis RightTrigger2 1", "wait 1.2", "axis RightTrigger2 0");
        WaitUntil(() => target.IsDead);
        WaitUntil(() => !target.IsDead);
        // Right after the respawn no bullet is alive; 0.3 s later the trigger player 1 kept
        // holding has fired again.
        Assert.Equal(0, Bullets);
        Run("wait 0.3");
        Assert.Equal(1, Bullets);
    }

    [Fact]
    public void PlayerThatDashedOffTheEdgeFallsToItsDeathThenMovesAndDashesAgain()
    {
        StartGame(2);
        var player = Player(1);
        // 1.4 s to the left takes player 1 from x -3 to about -7.9 before the dash carries it off
        // the edge.
        Run("axis Horizontal1 -1", "wait 1.4", "axis LeftTrigger1 1", "wait 0.1", "axis LeftTrigger1 0", "axis Horizontal1 0");
        WaitUntil(() => player.IsDead);
        // Death comes as it falls past y -10, within half a unit below it.
        Assert.InRange(player.transform.position.y, -10.5, -10);
        Assert.Equal(2, player.life);
        WaitUntil(() => !player.IsDead);
        Run("wait 1", "axis Horizontal1 1", "axis LeftTrigger1 1", "wait 0.1");
        Assert.True(player.transform.position.x > .2);
        Assert.True(player.GetComponent<TrailRenderer>().enabled);
    }

    [Fact]
    public void PlayerKilledMidDashObeysItsStickAfterItsRespawn()
    {
        StartGame(2);
        var player = Player(1);
        Run("axis Horizontal1 1", "axis LeftTrigger1 1", "wait 0.1", "axis LeftTrigger1 0");
        player.OnHit(3);
        WaitUntil(() => !player.IsDead);
        Run("axis Horizontal1 -1", "wait 1");
        // From x 0 a second of left stick goes about 3.5, so x below -2 shows the stick drives it
        // again and no dash was carried over.
        Assert.True(player.transform.position.x < -2);
        Assert.False(player.GetComponent<TrailRenderer>().enabled);
    }

    [Fact]
    public void LosingTheLastLifeDestroysThePlayer()
    {
        StartGame(2);
        var player = Player(1);
        player.life = 1;
        player.OnHit(3);
        Run("wait 0.02");
        // After one frame the destroyed component compares equal to null under the engine's
        // equality.
        Assert.True(player == null);
        Assert.Single(All<PlayerController>());
    }

    [Fact]
    public void HealthBarFollowsItsPlayerJustBelowIt()
    {
        StartGame(2);
        Walk(1, 1, 1, .5);
        var (player, bar) = (Player(1).transform.position, All<HealthBar>()[0].transform.position);
        Assert.Equal(player - new Vector3(0, .4f, 0), bar);
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(2, 2)]
    public void PickupGivesOneHpNeverAboveTheMaximumAndIsRemoved(int damage, int hpAfter)
    {
        StartGame(2);
        var player = Player(1);
        // Damage 0 leaves the full 3, which the pickup cannot raise; damage 2 leaves 1, and the
        // pickup adds one for 2.
        player.OnHit(damage);
        Walk(1, 0, -1, 1);
        Assert.Equal(hpAfter, player.currentHp);
        Assert.Empty(All<IncreaseHealth>());
    }
}
