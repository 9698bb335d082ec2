/*
 * Works the Home scene's menu: the daily reward, the endless entry fee for each hero, the shop,
 * sound, best score, rate, reward video and exit. Where a button's only visible effect is a logged
 * line, Console.Error is captured, and Application.quitting shows that a quit happened.
 */
using System;
using System.IO;
using System.Linq;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
    [Fact]
    public void DailyRewardOpensTodaysSlotAndCollectingAddsItsGold()
    {
        Play.Open("Home");
        Assert.False(Play.Shown("DailyRewardDialog"));
        // The daily dialog appears within a second of opening. Collecting slot 1 pays 100 gold,
        // after which GetRewardDay returns −1 and reopening Home shows no dialog.
        Host.Run("wait 1");
        Assert.True(Play.Shown("DailyRewardDialog"));
        Assert.False(Play.Find<Transform>("DayDone1").gameObject.activeSelf);
        Assert.True(Play.Find<Transform>("DayDone2").gameObject.activeSelf);
        Host.Run("click Collect1");
        Assert.Equal(100, Game.Gold);
        Assert.Equal(-1, Object.FindObjectOfType<DailyChecker>().GetRewardDay());
        Host.Open("Home");
        Host.Run("wait 1");
        Assert.False(Play.Shown("DailyRewardDialog"));
    }

    [Fact]
    public void DailyListIsClearedPastClearDayNumberDays()
    {
        PlayerPrefs.DeleteAll();
        var past = new JsonWapper<int>();
        // With 100 claimed days saved and ClearDayNumber set to 100, GetRewardDay returns 101 and
        // the saved list is emptied.
        past.data.AddRange(Enumerable.Range(1, 100));
        PlayerPrefs.SetString("DAILY_KEY", JsonUtility.ToJson(past));
        var checker = new GameObject("DailyChecker").AddComponent<DailyChecker>();
        Build.Set(checker, "ClearDayNumber", 100);
        Assert.Equal(101, checker.GetRewardDay());
        Assert.Empty(JsonUtility.FromJson<JsonWapper<int>>(PlayerPrefs.GetString("DAILY_KEY")).data);
    }

    [Fact]
    public void EndlessButtonTakesTheHeroFeeAndLoadsTheGameOnlyWhenGoldCoversIt()
    {
        Play.Open("Home");
        // Hero 3 costs 2000, so 1999 gold keeps the player on Home with gold untouched. Hero 2
        // costs 1000, and 1999 − 1000 = 999 once the game loads.
        PlayerPrefs.SetInt("TypeHerro", 3);
        Game.Gold = 1999;
        Host.Run("click EndlessButton");
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Assert.Equal(1999, Game.Gold);
        PlayerPrefs.SetInt("TypeHerro", 2);
        Host.Run("click EndlessButton");
        Assert.Equal("EndlessGame", SceneManager.GetActiveScene().name);
        Assert.Equal(999, Game.Gold);
    }

    /// <summary>
    /// Fees checked against 5000 gold: hero 0 plays free, hero 1 costs 500 and hero 3 costs 2000.
    /// </summary>
    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 500)]
    [InlineData(3, 2000)]
    public void HeroFee(int hero, int fee)
    {
        Play.Open("Home");
        PlayerPrefs.SetInt("TypeHerro", hero);
        Game.Gold = 5000;
        Host.Run("click EndlessButton");
        Assert.Equal(5000 - fee, Game.Gold);
    }

    [Fact]
    public void ShopButtonOpensTheShopAndItsCloseButtonHidesIt()
    {
        Play.Open("Home");
        Host.Run("click ShopButton");
        Assert.True(Play.Shown("ShopDialog"));
        Host.Run("click ShopClose");
        Assert.False(Play.Shown("ShopDialog"));
    }

    [Fact]
    public void SoundButtonSwapsTheIconMutesTheMusicAndStopsOneShots()
    {
        Play.Open("Home");
        var manager = SoundManager.Instance;
        var music = Build.Get<AudioSource>(manager, "backgroundAudio");
        var effects = Build.Get<AudioSource>(manager, "playOneShotAudio");
        Host.Run("click SoundButton");
        Assert.False(Game.SoundOn);
        Assert.Equal("SoundOff", Play.Find<Image>("SoundButton").sprite.name);
        Assert.True(music.mute);
        // Clearing lastPlayed before PlayOneShot shows that, with sound off, nothing reaches the
        // effects source.
        effects.lastPlayed = null;
        manager.PlayOneShot("shoot");
        Assert.Null(effects.lastPlayed);
        Host.Run("click SoundButton");
        Assert.Equal("SoundOn", Play.Find<Image>("SoundButton").sprite.name);
        Assert.False(music.mute);
    }

    [Fact]
    public void RateBestScoreRewardVideoAndExit()
    {
        PlayerPrefs.DeleteAll();
        Game.HighScore = 7;
        Host.Open("Home");
        Assert.Equal("最佳: 7", Play.Text("BestText"));
        // The error stream and the quit handler are both restored in finally, so a failing click
        // still leaves later tests with the real stream and no leftover handler.
        var log = new StringWriter();
        var stderr = Console.Error;
        Console.SetError(log);
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        try
        {
            Host.Run("click RateButton");
            Host.Run("click RewardVideoButton");
            Host.Run("click ExitButton");
        }
        finally
        {
            Console.SetError(stderr);
            Application.quitting -= onQuit;
        }
        // Rate logs the store page for Application.identifier, and the reward-video button logs
        // ShowVideoAD.
        Assert.Contains("OpenURL: market://details?id=" + Application.identifier, log.ToString());
        Assert.Contains("ShowVideoAD", log.ToString());
        Assert.True(quit);
    }

    [Fact]
    public void ExitDialogNoHidesAndYesQuits()
    {
        Play.Open("Home");
        var dialog = Play.Find<ExitDialog>("ExitDialog");
        dialog.Show();
        Host.Run("wait 0.3");
        Host.Run("click No");
        Assert.False(Play.Shown("ExitDialog"));
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        dialog.Show();
        Host.Run("click Yes");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }
}
