/*
 * Walks the start flow from Home through map select into stage one, checking the active scene
 * after each click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void HomeAdventureThenPlayOpensStageOne()
    {
        // Starts from cleared saved data and normal time scale.
        Play.Open("Home");
        Host.Run("click AdventureButton");
        Assert.Equal("MapSelect", SceneManager.GetActiveScene().name);
        Host.Run("click PlayButton");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal("STAGE 1", Play.Text("StageText"));
    }
}
