using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void DailyCheckerOnAGameObjectRewardsTheFirstCheckOfADayOnly()
    {
        PlayerPrefs.DeleteAll();
        var checker = new GameObject("DailyChecker").AddComponent<DailyChecker>();
        Assert.Equal(1, checker.GetRewardDay());
        Assert.Equal(-1, checker.GetRewardDay());
    }

    [Fact]
    public void HomeAdventureThenPlayOpensStageOne()
    {
        Play.Open("Home");
        Host.Run("click AdventureButton");
        Assert.Equal("MapSelect", SceneManager.GetActiveScene().name);
        Host.Run("click PlayButton");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal("STAGE 1", Play.Text("StageText"));
    }

    [Fact]
    public void EndlessGameShowsThePlayerAndTheFirstWaveEnemy()
    {
        Play.Open("EndlessGame");
        Host.Run("wait 5");
        var show = Host.Run("show");
        Assert.Contains("player: health 5", show);
        Assert.Contains("enemy 1: health 2", show);
    }

    [Fact]
    public void MultiplyShowsBothPlayersAtNil()
    {
        Play.Open("Multiply");
        Host.Run("wait 2");
        var show = Host.Run("show").Split('\n');
        Assert.Contains("ScoreA: 0", show);
        Assert.Contains("ScoreB: 0", show);
        Assert.Contains("A: health 2", show);
        Assert.Contains("B: health 2", show);
    }
}
