using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void MenuOpensOnTheMainMenu()
    {
        Program.Boot();
        Assert.True(Program.Find("MainMenu").activeSelf);
    }
}
