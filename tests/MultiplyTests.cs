/*
 * Plays the two-player mode, where side A drags in the left half of the screen and side B in the
 * right. Kill makes one side shoot and hit the other's head, then waits 1.6 seconds so the victim
 * is back for the next round. Unit finds a side's living Player and skips dead ones that are still
 * in the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class MultiplyTests
{
    static Player Unit(string tag)
    {
        return Object.FindObjectsOfType<Player>().First(p => p.CompareTag(tag) && !p.IsDead);
    }

    static void Open()
    {
        Play.Open("Multiply");
        Host.Run("wait 0.2");
    }

    static void Kill(string shooterDrag, string victim)
    {
        Host.Run(shooterDrag);
        Host.Run("hit " + victim + " Head");
        Host.Run("wait 1.6");
    }

    /// <summary>
    /// DragA starts at x 300 and DragB at x 1600, and each pulls away from the middle.
    /// </summary>
    const string DragA = "drag 300 500 200 300", DragB = "drag 1600 500 1700 300";

    [Fact]
    public void ADeathScoresForTheOtherSideAndTheDeadOneComesBack()
    {
        Open();
        Host.Run(DragA);
        Host.Run("hit B Head");
        Assert.Equal("1", Play.Text("ScoreA"));
        Assert.Equal("0", Play.Text("ScoreB"));
        Assert.DoesNotContain(Object.FindObjectsOfType<Player>(), p => p.CompareTag(TAGS.PlayerB) && !p.IsDead);
        // A's kill scores 1 for A and 0 for B, and after 1.5 seconds B is back with 2 health.
        Host.Run("wait 1.5");
        Assert.Equal(2, Build.Get<int>(Unit(TAGS.PlayerB), "health"));
        Kill(DragB, "A");
        Assert.Equal("1", Play.Text("ScoreB"));
    }

    [Fact]
    public void EachPlayerDragsOnlyInItsOwnHalf()
    {
        Open();
        Host.Run("drag 1600 500 1700 300");
        Assert.DoesNotContain(Object.FindObjectsOfType<Arrow>(), a => a.isShooting && a.controlUnit == Unit(TAGS.PlayerA));
        Assert.Contains(Object.FindObjectsOfType<Arrow>(), a => a.isShooting && a.controlUnit == Unit(TAGS.PlayerB));
    }

    [Fact]
    public void StonesMoveFromMatchFourMidStoneShowsAtSixAndTurnsAtEight()
    {
        Open();
        var mid = Build.Get<GameObject>(Object.FindObjectOfType<MultiplyGame>(), "midStone");
        for (int match = 1; match <= 8; match++)
        {
            Kill(DragA, "B");
            // Each loop is one match. The stones move from match 4 and the mid stone shows from
            // match 6, and one second after match 8 the mid stone has turned.
            Assert.Equal(match >= 4, Build.Get<bool>(Unit(TAGS.PlayerA).transform.parent.GetComponent<Stone>(), "IsMoving"));
            Assert.Equal(match >= 6, mid.activeSelf);
        }
        Host.Run("wait 1");
        Assert.NotEqual(0, mid.transform.eulerAngles.z, 1);
    }

    [Fact]
    public void IceFreezesTheOpponent()
    {
        Open();
        Play.Item(ItemType.Ice);
        Host.Run(DragB);
        Host.Run("hit item Ice");
        Assert.True(Build.Get<bool>(Unit(TAGS.PlayerA), "IsFreeze"));
        Assert.False(Build.Get<bool>(Unit(TAGS.PlayerB), "IsFreeze"));
    }

    [Fact]
    public void ReachingTheTargetNamesTheWinnerAndTheFinishButtonsLoadScenes()
    {
        Open();
        // With WinTargetNumber at 2, the second kill ends the game. 0.3 seconds later the
        // backdrop's alpha has reached 150/255 ≈ 0.588.
        Object.FindObjectOfType<MultiplyGame>().WinTargetNumber = 2;
        Kill(DragA, "B");
        Assert.False(Play.Shown("GameFinishDialog"));
        Kill(DragA, "B");
        Assert.True(Play.Shown("GameFinishDialog"));
        Assert.Equal("PLAYER 1 WIN!", Play.Text("WinInfo"));
        Host.Run("wait 0.3");
        Assert.Equal(150f / 255, Play.Find<Transform>("GameFinishDialog").parent.GetComponent<UnityEngine.UI.Image>().color.a, 3);
        // FinishReplay loads MapSelect and FinishMenu loads Home.
        Host.Run("click FinishReplay");
        Assert.Equal("MapSelect", SceneManager.GetActiveScene().name);
        Open();
        Object.FindObjectOfType<MultiplyGame>().WinTargetNumber = 1;
        Kill(DragB, "A");
        Assert.Equal("PLAYER 2 WIN!", Play.Text("WinInfo"));
        Host.Run("click FinishMenu");
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseButtonShowsThePauseDialog()
    {
        Open();
        Host.Run("click PauseButton");
        Assert.True(Play.Shown("PauseDialog"));
        Assert.Equal(0, Time.timeScale);
        Host.Run("click Resume");
        Assert.Equal(1, Time.timeScale);
        Host.Run(DragA);
        Host.Run("hit B Head");
        Host.Run("click PauseButton");
        // Replay after a point reloads Multiply with time running, no dialog on screen and both
        // scores back to 0.
        Host.Run("click Replay");
        Assert.Equal("Multiply", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("dialog:", Host.Screen());
        Assert.Equal("0", Play.Text("ScoreA"));
        Assert.Equal("0", Play.Text("ScoreB"));
    }
}
