/*
 * Boots a new game, checks that the GameManager object carries one ResourceManager and one
 * GameManager, and that 25 stages load.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootAddsTheManagersOnceAndLoadsTheTables()
    {
        TestGame.NewGame();
        GameObject manager = GameObject.Find("GameManager");
        Assert.NotNull(manager);
        Assert.Single(manager.GetComponents<SimpleFramework.Manager.ResourceManager>());
        Assert.Single(manager.GetComponents<SimpleFramework.Manager.GameManager>());
        Assert.Equal(25, StageManager.GetInstance().StageCount);

        // The start command is removed once run: a second start adds nothing.
        AppFacade.Instance.StartUp();
        // Still one ResourceManager after the second StartUp, and no errors were logged.
        Assert.Single(manager.GetComponents<SimpleFramework.Manager.ResourceManager>());
        Assert.Empty(EngineHost.errors);
    }
}
