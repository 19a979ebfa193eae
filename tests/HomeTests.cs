/*
 * Drives players onto the three homes and checks the capture meter: a lone player fills it in
 * their colour and owns the home once it is full, leaving drains it, two players freeze it, an
 * intruder drains an owned home, and owning every home ends the game. Each test starts a fresh
 * game and moves players only by holding sticks for set times.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The homes stand at x = -5, 0 and 5 on z = 0; player 1 starts at (-3, -3), player 2 at (3, -3).
public class HomeTests : Play
{
    /// <summary>
    /// At 3.5 units a second on each axis, 3/3.5 s of a diagonal stick moves 3 along both x and z,
    /// which takes player 1 from (-3, -3) or player 2 from (3, -3) onto the middle home at (0, 0).
    /// </summary>
    const double Diagonal = 3 / 3.5;
    static Home Middle => All<Home>()[1];
    static Image Meter(Home home) => home.GetComponentInChildren<Image>();
    static Color Colour(Home home) => home.GetComponent<MeshRenderer>().material.color;

    [Fact]
    public void LonePlayerFillsTheMeterInItsColourAndOwnsTheHomeWhenItIsFull()
    {
        StartGame(2);
        var (home, player) = (Middle, Player(1));
        Walk(1, 1, 1, Diagonal);
        Assert.Equal(Color.red, Meter(home).color);
        // The meter is only partly full on arrival, so the home stays unowned until it fills
        // during the next 1.2 s.
        Assert.InRange(Meter(home).fillAmount, .2, .5);
        Assert.Null(home.OwningPlayer);
        Wait(1.2);
        Assert.Same(player, home.OwningPlayer);
        Assert.Equal(Color.red, Colour(home));
    }

    [Fact]
    public void LeavingBeforeTheMeterIsFullDrainsIt()
    {
        StartGame(2);
        Walk(1, 1, 1, Diagonal);
        Walk(1, -1, -1, Diagonal);
        Wait(.5);
        Assert.Equal(0, Meter(Middle).fillAmount);
        Assert.Null(Middle.OwningPlayer);
    }

    [Fact]
    public void TwoPlayersOnAHomeStopItsMeter()
    {
        StartGame(2);
        Walk(1, 1, 1, Diagonal);
        Walk(2, -1, 1, Diagonal);
        float fill = Meter(Middle).fillAmount;
        Wait(1.5);
        Assert.Equal(fill, Meter(Middle).fillAmount);
        Assert.Null(Middle.OwningPlayer);
    }

    [Fact]
    public void IntruderDrainsAnOwnedHomeWhileItsOwnerIsAwayItRefillsWhenLeftAndAtEmptyItIsNobodys()
    {
        StartGame(2);
        var (home, owner) = (Middle, Player(1));
        Walk(1, 1, 1, Diagonal);
        Wait(1.5);
        Walk(1, 0, -1, Diagonal);
        // The owner has stepped off to (0, -3), so the intruder drains a meter that the walk in
        // already started to lower.
        Walk(2, -1, 1, Diagonal);
        Assert.InRange(Meter(home).fillAmount, .7, .95);
        Walk(2, 1, -1, Diagonal);
        Wait(1);
        Assert.Equal(1, Meter(home).fillAmount);
        Assert.Same(owner, home.OwningPlayer);
        Walk(2, -1, 1, Diagonal);
        Wait(1.5);
        Walk(2, 1, -1, Diagonal);
        Walk(1, 0, 1, .5);
        Walk(1, 0, -1, .5);
        Wait(1.5);
        Assert.Equal(1, Meter(home).fillAmount);
        Walk(2, -1, 1, Diagonal);
        // Three seconds on an owned home with its owner away empties the meter, which clears the
        // owner and turns the home back to white.
        Wait(3);
        Assert.Null(home.OwningPlayer);
        Assert.Equal(Color.white, Colour(home));
    }

    [Fact]
    public void PlayerOwningEveryHomeEndsTheGameAndTheOthersAreRemoved()
    {
        StartGame(3);
        var winner = Player(1);
        // Player 2 loses its last life first, so player 3 is the only other player left and never
        // moves.
        Player(2).life = 1;
        Player(2).OnHit(3);
        // Player 1 goes up to (-3, 0) and then left to (-5, 0) for the left home, then 5 units
        // right for the middle one and 5 more for the right one; the game ends only at the third.
        Walk(1, 0, 1, Diagonal);
        Walk(1, -1, 0, 2 / 3.5);
        Wait(1.5);
        Walk(1, 1, 0, 5 / 3.5);
        Wait(1.5);
        Assert.False(GameManager.Instance.IsGameOver);
        Walk(1, 1, 0, 5 / 3.5);
        Wait(1.5);
        Assert.True(GameManager.Instance.IsGameOver);
        Assert.Equal(new[] { winner }, All<PlayerController>());
    }
}
