/*
 * Drives the adventure levels with text commands to Host.Run (drag, hit, click, wait) and checks
 * the scenes, labels, saved level and gold that result. Level(n) writes n under CurentLevel on the
 * level-select scene and then presses PlayButton, so each test starts from a save it chose. Shoot
 * repeats the drag that the drag test traces in numbers. Archer and UI look up the live MapPlayer
 * and MapUI on every read, so they still work after a scene reload.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class AdventureTests
{
    static MapPlayer Archer { get { return Object.FindObjectOfType<MapPlayer>(); } }

    static MapUI UI { get { return Object.FindObjectOfType<MapUI>(); } }

    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    static void Shoot() { Host.Run("drag 300 300 100 200"); }

    static void Level(int saved)
    {
        // The save is written after MapSelect opens and before PlayButton is pressed, so the level
        // that loads is the one saved here.
        Play.Open("MapSelect");
        PlayerPrefs.SetInt("CurentLevel", saved);
        Host.Run("click PlayButton");
    }

    [Fact]
    public void PlayLoadsTheSavedLevelWithItsStageAndFiveArrows()
    {
        Level(7);
        Assert.Equal("Level7", Scene);
        Assert.Equal("STAGE 7", Play.Text("StageText"));
        Assert.All(Enumerable.Range(1, 5), i => Assert.True(Play.Find<Transform>("ArrowIcon" + i).gameObject.activeSelf));
        // A saved level past the last one, here 51, falls back to Level1 and rewrites the save to
        // 1.
        Level(51);
        Assert.Equal("Level1", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("CurentLevel"));
    }

    [Fact]
    public void DragBendsTheStringTurnsTheHandDrawsTheArcAndShoots()
    {
        Level(1);
        var hand = Play.Find<Transform>("BowHand");
        var string0 = Play.Find<Transform>("HandIK").position;
        Input.SetMouse(new Vector2(300, 300), true);
        Host.Frames(1f / 60);
        Input.SetMouse(new Vector2(100, 200), true);
        Host.Frames(2f / 60);
        // The pull is the drag start minus its end, (200,100) pixels, scaled by 10/1080, which
        // gives about (1.852, 0.926). The hand should then sit at 90 − atan2(0.926, 1.852) ≈ 90 −
        // 26.57 = 63.43 degrees, and the shot speed checked below is 3 × |pull| ≈ 3 × 2.070 ≈
        // 6.21.
        var pull = new Vector2(200, 100) * (10f / 1080);
        Assert.Equal(90 - Mathf.Atan2(pull.y, pull.x) * Mathf.Rad2Deg, hand.localEulerAngles.z, 2);
        Assert.NotEqual(string0, Play.Find<Transform>("HandIK").position);
        Assert.True(Play.Find<ArcLine>("ArcLine").gameObject.activeSelf);
        Input.SetMouse(new Vector2(100, 200), false);
        Host.Frames(1f / 60);
        // Single fails unless exactly one arrow is non-kinematic, and that arrow is the one just
        // loosed.
        var arrow = Object.FindObjectsOfType<Rigidbody2D>().Single(r => r.CompareTag(TAGS.Arrow) && !r.isKinematic);
        Assert.Equal(pull.magnitude * 3, arrow.velocity.magnitude, 3);
        Assert.Equal(4, Archer.ArrowNumber);
        Assert.False(Play.Find<Transform>("ArrowIcon5").gameObject.activeSelf);
        Assert.Null(Object.FindObjectOfType<FingerTutorial>());
    }

    [Fact]
    public void OneArrowThroughBothStarsWinsAndNextOpensTheNextLevel()
    {
        Level(1);
        Shoot();
        Host.Run("hit star1");
        Assert.False(Play.Shown("WinDialog"));
        Host.Run("hit star2");
        Assert.True(Play.Shown("WinDialog"));
        Assert.Equal("20", Play.Text("WinCoins"));
        // Winning level 1 shows 20 coins and moves the save to 2 straight away, before Next is
        // pressed. The gold itself lands only after the 2-second wait.
        Assert.Equal(2, PlayerPrefs.GetInt("CurentLevel"));
        Host.Run("wait 2");
        Assert.Equal(20, Game.Gold);
        // Two bonuses of 10 on top of the banked 20 give the 40 seen once Next is pressed.
        UI.AddCoinBonus(10);
        UI.AddCoinBonus(10);
        Host.Run("click WinNext");
        Assert.Equal("Level2", Scene);
        Assert.Equal(40, Game.Gold);
        Shoot();
        Host.Run("hit star1");
        Host.Run("hit star2");
        Host.Run("click WinBack");
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void FiveArrowsInTheGroundEndTheGameAndReplayGoesBackToLevelOne()
    {
        Level(3);
        // The game-over dialog stays hidden before each ground hit and appears only after the
        // fifth arrow comes down.
        for (int i = 0; i < 5; i++)
        {
            Assert.False(Play.Shown("MapGameOverDialog"));
            Shoot();
            Host.Run("hit ground");
        }
        Assert.True(Play.Shown("MapGameOverDialog"));
        Host.Run("click GameOverReplay");
        Assert.Equal("Level1", Scene);
        for (int i = 0; i < 5; i++)
        {
            Shoot();
            Host.Run("hit ground");
        }
        // The game-over Menu button resets the save to 1 whatever it holds, here 4.
        PlayerPrefs.SetInt("CurentLevel", 4);
        Host.Run("click GameOverMenu");
        Assert.Equal("Home", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("CurentLevel"));
    }

    [Fact]
    public void LastArrowStillFlyingHoldsTheGameOver()
    {
        Level(1);
        for (int i = 0; i < 5; i++) Shoot();
        // Five shots are followed by one ground hit, and because other arrows are still in flight
        // the game-over dialog stays hidden.
        Host.Run("hit ground");
        Assert.False(Play.Shown("MapGameOverDialog"));
    }

    [Fact]
    public void StarHittingAStarShowsMoreLifeWhoseCloseOrCountdownEndsTheGame()
    {
        Level(1);
        var star2 = Play.Find<Star>("Star2");
        // Star1's trigger is called directly with Star2's collider, as if the stars touched. The
        // MoreLife dialog appears between 1.4 and 1.6 seconds later.
        Play.Find<Star>("Star1").SendMessage("OnTriggerEnter2D", star2.GetComponent<Collider2D>());
        Host.Run("wait 1.4");
        Assert.False(Play.Shown("MoreLifeDialog"));
        Host.Run("wait 0.2");
        Assert.True(Play.Shown("MoreLifeDialog"));
        Host.Run("click MoreLifeClose");
        Assert.True(Play.Shown("MapGameOverDialog"));
        Level(1);
        // When the dialog is shown and never closed, its own countdown ends the game within 11.5
        // seconds.
        UI.moreLifeDialog.Show();
        Host.Run("wait 11.5");
        Assert.True(Play.Shown("MapGameOverDialog"));
        Host.Run("click BackButton");
        Assert.Equal("MapSelect", Scene);
    }

    [Fact]
    public void RopeBreaksOnAnArrowAndOnLevelFortyTheStarsSwap()
    {
        Level(40);
        var star1 = Play.Find<Star>("Star1").transform;
        var from1 = star1.position;
        var from2 = Play.Find<Star>("Star2").transform.position;
        Shoot();
        // Hitting the rope takes it off the screen text. 21 seconds later on level 40, Star1
        // stands where Star2 started, to one decimal.
        Host.Run("hit rope");
        Assert.DoesNotContain("rope", Host.Screen());
        Host.Run("wait 21");
        Assert.Equal(from2.x, star1.position.x, 1);
        Assert.Equal(from2.y, star1.position.y, 1);
        Assert.NotEqual(from1, star1.position);
    }

    [Fact]
    public void BoomExplodesOnceAndItsBlastSwitchesOff()
    {
        Level(1);
        Shoot();
        Host.Run("hit boom");
        var blast = Play.Find<Collider2D>("Blast");
        Assert.True(blast.gameObject.activeSelf);
        Assert.Contains("boom exploded", Host.Screen());
        // The blast collider switches off within 0.1 seconds. After it is turned back on by hand,
        // a second hit on the same boom leaves it on, so the boom acts only once.
        Host.Run("wait 0.1");
        Assert.False(blast.enabled);
        blast.enabled = true;
        Shoot();
        Host.Run("hit boom");
        Host.Run("wait 0.1");
        Assert.True(blast.enabled);
    }

    [Fact]
    public void MoreArrowDialogTradesFiveHundredGoldForTwoArrowsAndResumesTheTweens()
    {
        Level(1);
        var obstacle = Play.Find<Transform>("Obstacle");
        var at = obstacle.position;
        // With 499 gold, one short of the 500 price, closing leaves 5 arrows. With 600 gold the
        // same close takes 500 and gives 2 arrows, leaving 100 gold and 7 arrows.
        Game.Gold = 499;
        UI.moreArrowDialog.Show();
        Host.Run("click MoreArrowClose");
        Assert.Equal(5, Archer.ArrowNumber);
        Game.Gold = 600;
        UI.moreArrowDialog.Hide();
        UI.moreArrowDialog.Show();
        Host.Run("click MoreArrowClose");
        Assert.Equal(100, Game.Gold);
        Assert.Equal(7, Archer.ArrowNumber);
        Assert.False(Play.Shown("MoreArrowDialog"));
        // A second later the obstacle has moved, so its tweens run again once the dialog is gone.
        Host.Run("wait 1");
        Assert.NotEqual(at, obstacle.position);
        // The callback dialog shows the count passed to Show and adds that many arrows on GotIt: 7
        // + 2 = 9.
        UI.moreArrowCallBackDialog.Show(2);
        Assert.Equal("2", Play.Text("MoreArrowNumber"));
        Host.Run("click GotIt");
        Assert.Equal(9, Archer.ArrowNumber);
    }
}
