// Stores game info shared between scenes
// we access game data anywhere in the project
public static class GameData
{
    /// <summary>
    /// Set by the setup screen before the game scene loads; 4 if no choice is made.
    /// </summary>
    public static int ActivePlayers = 4;
}
