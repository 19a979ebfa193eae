/*
 * Boots the start program and clicks through its menus by name: the main menu's Quit and Play, the
 * setup screen's player counts, Back and Start, and the UI manager's switching between screens.
 * Screens are checked through activeInHierarchy and the scene through the active build index, 0
 * for the menu and 1 for the game.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    static bool Shown(string name) => Program.Find(name).activeInHierarchy;
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void MenuOpensOnTheMainMenuQuitQuitsAndPlayOpensTheSetupScreen()
    {
        Program.Boot();
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("Setup"));
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed right after the click so it does not outlive this test.
        Application.quitting += onQuit;
        Run("click Quit");
        Application.quitting -= onQuit;
        Assert.True(quit);
        Run("click Play");
        Assert.True(Shown("Setup"));
        Assert.False(Shown("MainMenu"));
    }

    [Fact]
    public void CountButtonSetsThePlayersLightsItselfAndStartLoadsTheGameWithTheInGameScreen()
    {
        Program.Boot();
        var manager = UIManager.Instance;
        Run("click Play", "click 3P");
        Assert.Equal(3, GameData.ActivePlayers);
        // The picked count's button lights itself fully while the others stay dimmed, and picking
        // a count is what enables Start.
        Assert.Equal(1f, Program.Find("3P").GetComponent<Image>().color.a);
        Assert.Equal(.35f, Program.Find("2P").GetComponent<Image>().color.a);
        Assert.True(Program.Find("Start").GetComponent<Button>().enabled);
        Run("click Start");
        Assert.Equal(1, Scene);
        Assert.True(Shown("Game"));
        Assert.False(Shown("Setup"));
        // The manager from before Start is still alive after scene 1 loads and is still the
        // instance.
        Assert.True(manager);
        Assert.Same(manager, UIManager.Instance);
    }

    [Fact]
    public void StartDoesNothingUntilACountIsPickedEachTimeTheSetupOpensAndBackReturns()
    {
        Program.Boot();
        Run("click Play", "click Start");
        Assert.Equal(0, Scene);
        // Picking 2P and then going Back must not carry over: the reopened setup again ignores
        // Start until a count is picked.
        Run("click 2P", "click Back");
        Assert.True(Shown("MainMenu"));
        Run("click Play", "click Start");
        Assert.Equal(0, Scene);
        Assert.True(Shown("Setup"));
    }

    class MissingScreen : UIBaseScreen
    {
        protected override void OnAwake() { }
    }

    [Fact]
    public void ShowingAScreenTheManagerLacksClosesTheCurrentOne()
    {
        Program.Boot();
        // MissingScreen exists only in this test, so the manager holds none of it and the current
        // screen is simply closed.
        UIManager.Instance.Show<MissingScreen>();
        Assert.Empty(Program.Find("Canvas").GetComponentsInChildren<UIBaseScreen>());
    }
}
