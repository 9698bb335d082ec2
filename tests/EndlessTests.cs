/*
 * Plays the endless mode, where the hero on one stone fights waves of AIEnemy units using
 * mana-priced shots, items and boosters, with pause and game over. Start opens the scene and waits
 * out the stone rise and the first spawn, and Shoot drags from (600,500) to (300,300). Flying
 * picks out the arrows in the air by the exact type of the unit that shot them. Private fields
 * such as mana, health and IsFreeze are read and set through Build.Get and Build.Set, so a test
 * can reach a state directly instead of playing up to it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class EndlessTests
{
    static Player PlayerUnit { get { return SingleGame.Instance.currentPlayer; } }

    /// <summary>
    /// Enemies are numbered from 1 in the order FindObjectsOfType returns them, and Enemy(1) is the
    /// only enemy of the first wave.
    /// </summary>
    static AIEnemy Enemy(int n) { return Object.FindObjectsOfType<AIEnemy>()[n - 1]; }

    static float Mana { get { return Build.Get<float>(PlayerUnit, "mana"); } }

    static int Health(BaseUnit unit) { return Build.Get<int>(unit, "health"); }

    static Arrow[] Flying(System.Type shooter)
    {
        // GetType() == shooter matches the exact type only, so arrows shot by a subclass of the
        // given type are not counted.
        return Object.FindObjectsOfType<Arrow>().Where(a => a.isShooting && a.controlUnit != null && a.controlUnit.GetType() == shooter).ToArray();
    }

    static void Shoot() { Host.Run("drag 600 500 300 300"); }

    /// <summary>Opens the scene and waits for the first wave's enemy.</summary>
    static void Start()
    {
        Play.Open("EndlessGame");
        // 3.5 seconds covers the 2.1-second stone rise and the first enemy, which the first test
        // finds in place by 3.3 seconds.
        Host.Run("wait 3.5");
    }

    static void WaitForEnemyShot()
    {
        // Polls in half-second steps for at most 40 rounds, which is 20 seconds of game time, and
        // stops at the first enemy arrow in flight.
        for (int i = 0; i < 40 && Flying(typeof(AIEnemy)).Length == 0; i++) Host.Run("wait 0.5");
        Assert.NotEmpty(Flying(typeof(AIEnemy)));
    }

    [Fact]
    public void StartRaisesTheStoneGivesHeroHealthAndSpawnsTheFirstWaveInsideTheCorners()
    {
        PlayerPrefs.DeleteAll();
        // Hero type 2 starts with 7 health. The stone begins below y −20 and sits at y −3 after
        // 2.1 seconds, with no enemy yet. By 3.3 seconds the first enemy's stone lies inside x
        // 3..7 and y −3..1.
        PlayerPrefs.SetInt("TypeHerro", 2);
        Host.Open("EndlessGame");
        var stone = SingleGame.Instance.currentPlayerStone.transform;
        Assert.True(stone.position.y < -20);
        Assert.Equal(7, Health(PlayerUnit));
        Host.Run("wait 2.1");
        Assert.Equal(-3, stone.position.y, 3);
        Assert.Empty(Object.FindObjectsOfType<AIEnemy>());
        Host.Run("wait 1.2");
        var enemyStone = Enemy(1).transform.parent.position;
        Assert.InRange(enemyStone.x, 3, 7);
        Assert.InRange(enemyStone.y, -3, 1);
    }

    [Fact]
    public void DragFiresOneArrowAlongTheBowForTenMana()
    {
        Start();
        float mana = Mana;
        var bow = PlayerUnit.GetComponentInChildren<BaseBow>();
        Vector2 shot = default;
        Object.FindObjectOfType<DragShootController>().OnDragShoot += d => shot = d;
        Shoot();
        var arrow = Flying(typeof(Player)).Single();
        // A shot costs 10 mana, and the range allows up to 0.5 to be regained while the drag runs.
        Assert.InRange(Mana, mana - 10, mana - 9.5f);
        // The arrow should leave along the bow's right axis at the hero's power times the bow
        // config's XBowPower. Its positive dot product with the vector passed to OnDragShoot means
        // it flies the same general way as the drag.
        var expected = (Vector2)bow.transform.right * PlayerUnit.power * Build.Get<GameConfig>(bow, "gameConfig").XBowPower;
        Assert.Equal(expected.x, arrow.Velocity.x, 3);
        Assert.Equal(expected.y, arrow.Velocity.y, 3);
        Assert.True(shot.x * arrow.Velocity.x + shot.y * arrow.Velocity.y > 0);
        Assert.InRange(PlayerUnit.GetHandAngle(), -82, 80);
        Host.Run("wait 0.15");
        Assert.NotNull(bow.currentArrow);
    }

    [Fact]
    public void NoShotForAShortDragWithoutManaOrWhenFrozen()
    {
        Start();
        // Three cases give no shot: a drag of (20,10) pixels, about 22 long, is too short; 5 mana
        // is under the 10 a shot costs; and a frozen hero cannot shoot even with full mana.
        Host.Run("drag 600 500 620 510");
        Assert.Empty(Flying(typeof(Player)));
        Build.Set(PlayerUnit, "mana", 5f);
        Shoot();
        Assert.Empty(Flying(typeof(Player)));
        PlayerUnit.TakeFullMana();
        PlayerUnit.FreezeIce();
        Shoot();
        Assert.Empty(Flying(typeof(Player)));
    }

    [Fact]
    public void HeadHitKillsTheEnemyShowsTheHeadshotAndItsTenCoinsReachGold()
    {
        Start();
        Shoot();
        Host.Run("hit enemy 1 Head");
        // A head hit drops health to −1 at once, but its 10 coins reach Gold only after the
        // 3-second wait.
        Assert.Equal(-1, Health(Enemy(1)));
        Assert.Contains(Object.FindObjectsOfType<HeadShotUI>(), h => h.gameObject.activeSelf);
        Assert.Equal(0, Game.Gold);
        Host.Run("wait 3");
        Assert.Equal(10, Game.Gold);
    }

    [Fact]
    public void BodyHitsTakeOneEachAndABodyKillGivesFiveCoins()
    {
        Start();
        Shoot();
        Host.Run("hit enemy 1 Body");
        // Each body hit takes one health, so 2 becomes 1, and then a leg hit kills and the body
        // parts turn dynamic. A body kill pays 5 coins, half of what a headshot pays.
        Assert.Equal(1, Health(Enemy(1)));
        Host.Run("wait 0.2");
        Shoot();
        Host.Run("hit enemy 1 LeftLeg");
        Assert.True(Enemy(1).IsDead);
        Assert.False(Enemy(1).GetComponentInChildren<BodyElement>().GetComponent<Rigidbody2D>().isKinematic);
        Host.Run("wait 3");
        Assert.Equal(5, Game.Gold);
    }

    [Fact]
    public void WhenTheWaveIsClearedTheNextWaveBegins()
    {
        Start();
        Shoot();
        Host.Run("hit enemy 1 Head");
        // Clearing the first wave moves the WaveText count to 2, and 2.1 seconds later three
        // AIEnemy objects exist.
        Assert.Equal("击杀 2", Play.Text("WaveText"));
        Host.Run("wait 2.1");
        Assert.Equal(3, Object.FindObjectsOfType<AIEnemy>().Length);
    }

    [Fact]
    public void MapIncreamentHardSetsEachWavesValues()
    {
        Start();
        var hard = MapIncreamentHard.Instance;
        // UpdateWithWave is called directly. Wave 1 gives 1 enemy, shoot speed 3 and radius 5/0.3
        // ≈ 16.67; wave 3 gives 2, 2.6 and 10; wave 10 gives 6, 1.4 and 5; wave 11 keeps 6 enemies
        // with shoot speed 1.
        hard.UpdateWithWave(1);
        Assert.Equal((1, 3f, 5 / 0.3f), (hard.EnemyNumber, hard.EnemyShootSpeed, hard.ExactlyRadius));
        hard.UpdateWithWave(3);
        Assert.Equal((2, 2.6f, 10f), (hard.EnemyNumber, hard.EnemyShootSpeed, hard.ExactlyRadius));
        hard.UpdateWithWave(10);
        Assert.Equal((6, 1.4f, 5f), (hard.EnemyNumber, hard.EnemyShootSpeed, hard.ExactlyRadius));
        hard.UpdateWithWave(11);
        Assert.Equal((6, 1f), (hard.EnemyNumber, hard.EnemyShootSpeed));
    }

    [Fact]
    public void StonesMoveFromWaveFourAndTheMidStoneShowsTurnsAndFades()
    {
        Start();
        var hard = MapIncreamentHard.Instance;
        // From wave 4 the player's stone moves. The mid stone is active by wave 7, has turned a
        // second after wave 10, and is gone a second after wave 12.
        hard.UpdateWithWave(4);
        Assert.True(Build.Get<bool>(SingleGame.Instance.currentPlayerStone, "IsMoving"));
        var mid = Build.Get<MidStone>(hard, "midStone");
        hard.UpdateWithWave(7);
        Assert.True(mid.gameObject.activeSelf);
        hard.UpdateWithWave(10);
        Host.Run("wait 1");
        Assert.NotEqual(0, mid.transform.eulerAngles.z, 1);
        hard.UpdateWithWave(12);
        Host.Run("wait 1");
        Assert.False(mid.gameObject.activeSelf);
    }

    [Fact]
    public void EnemyFiresAtThePlayersHipAndBeingFrozenHoldsIt()
    {
        Start();
        WaitForEnemyShot();
        var arrow = Flying(typeof(AIEnemy)).First();
        // The enemy's arrow toward the player's hip flies left and upward. Clearing isShooting
        // drops that arrow from Flying, so an empty result after 3.9 seconds means the frozen
        // enemy fired nothing more.
        Assert.True(arrow.Velocity.x < 0 && arrow.Velocity.y > 0);
        arrow.isShooting = false;
        Enemy(1).FreezeIce();
        Host.Run("wait 3.9");
        Assert.Empty(Flying(typeof(AIEnemy)));
    }

    [Fact]
    public void ExactlyVelocityHitsAKnownTarget()
    {
        // 9.905 is √(10 × 9.81), the speed that covers 10 units of level ground at 45 degrees, and
        // swapping start and target gives the same speed. A target 10 across and 20 up lies above
        // the 45-degree line and yields NaN.
        Assert.Equal(9.905f, Util.CalculateExactlyVelocity(Vector2.zero, new Vector2(10, 0), 45, 1), 3);
        Assert.Equal(9.905f, Util.CalculateExactlyVelocity(new Vector2(10, 0), Vector2.zero, 45, 1), 3);
        Assert.True(float.IsNaN(Util.CalculateExactlyVelocity(Vector2.zero, new Vector2(10, 20), 45, 1)));
    }

    [Fact]
    public void ItemsComeEverySixSecondsAndIceFreezesTheOtherSide()
    {
        Play.Open("EndlessGame");
        // No item exists at 5.9 seconds and one exists by 6.1, placed on the line x + y = 1.
        Host.Run("wait 5.9");
        Assert.Empty(Object.FindObjectsOfType<BaseItem>());
        Host.Run("wait 0.2");
        var spawned = Object.FindObjectOfType<BaseItem>().transform.position;
        Assert.Equal(1, spawned.x + spawned.y, 3);
        Play.Item(ItemType.Ice);
        Shoot();
        Host.Run("hit item Ice");
        Assert.True(Build.Get<bool>(Enemy(1), "IsFreeze"));
        Host.Run("wait 4");
        Assert.False(Build.Get<bool>(Enemy(1), "IsFreeze"));
    }

    [Fact]
    public void HealthPowerSecurityAndBoomItems()
    {
        Start();
        // After 3 damage, a Health item leaves 5 health. A Power item turns the next shot into
        // three Power arrows and is off within 5 seconds, and it is also off 5 seconds after being
        // taken while frozen.
        PlayerUnit.TakeDamge(3);
        Play.Item(ItemType.Health);
        Shoot();
        Host.Run("hit item Health");
        Assert.Equal(5, Health(PlayerUnit));
        Host.Run("wait 0.2");
        Play.Item(ItemType.Power);
        Shoot();
        Host.Run("hit item Power");
        Host.Run("wait 0.2");
        Shoot();
        Assert.Equal(3, Flying(typeof(Player)).Count(a => a.Type == ArrowType.Power));
        Host.Run("wait 5");
        Assert.False(PlayerUnit.IsPowing);
        PlayerUnit.TakePowerItem();
        PlayerUnit.FreezeIce();
        Host.Run("wait 5");
        Assert.False(PlayerUnit.IsPowing);
        Play.Item(ItemType.Security);
        Shoot();
        Host.Run("hit item Security");
        var shield = Build.Get<SecurityKeeper>(PlayerUnit, "securityKeeper").gameObject;
        Assert.True(shield.activeSelf);
        Host.Run("wait 5");
        Assert.False(shield.activeSelf);
        // A Boom placed at enemy 1's hip kills that enemy and spares the player.
        var boom = Play.Item(ItemType.Boom);
        boom.transform.position = Enemy(1).hipTranforms.position;
        Shoot();
        Host.Run("hit item Boom");
        Assert.True(Enemy(1).IsDead);
        Assert.False(PlayerUnit.IsDead);
    }

    [Fact]
    public void ShieldBlocksABoom()
    {
        Start();
        PlayerUnit.TakeSecurity(5);
        Host.Run("wait 3");
        // The second TakeSecurity at 3 seconds keeps the shield up past the first one's 5 seconds,
        // so the boom triggered on the player's collider at 6 seconds leaves health at 5.
        PlayerUnit.TakeSecurity(5);
        Host.Run("wait 3");
        var boom = Play.Item(ItemType.Boom);
        boom.transform.position = PlayerUnit.hipTranforms.position;
        boom.SendMessage("OnTriggerEnter2D", PlayerUnit.GetComponentInChildren<Collider2D>());
        Assert.Equal(5, Health(PlayerUnit));
    }

    [Fact]
    public void BoosterCostsItsPriceAndAppliesOnlyWithGoldAndNotTooSoon()
    {
        Start();
        // With 1200 gold, the mana booster costs 500 and fills mana past 99, and a second press
        // right after is refused. 0.2 seconds later the ice booster costs 500 more and freezes
        // enemy 1. With only 200 left, the security booster is refused.
        Game.Gold = 1200;
        Build.Set(PlayerUnit, "mana", 0f);
        Host.Run("click BoosterMana");
        Assert.Equal(700, Game.Gold);
        Assert.True(Mana > 99);
        Host.Run("click BoosterMana");
        Assert.Equal(700, Game.Gold);
        Host.Run("wait 0.2");
        Host.Run("click BoosterIce");
        Assert.Equal(200, Game.Gold);
        Assert.True(Build.Get<bool>(Enemy(1), "IsFreeze"));
        Host.Run("wait 0.2");
        Host.Run("click BoosterSecurity");
        Assert.Equal(200, Game.Gold);
        Assert.Equal(1000, BoosterItem.GetPrice(BoosterType.Ninja01));
        Assert.Equal(500, BoosterItem.GetPrice(BoosterType.Health));
    }

    [Fact]
    public void PauseResumeReplayMenuAndTheGoldButtonShop()
    {
        Start();
        Host.Run("click PauseButton");
        // Pause and the shop opened from GoldButton stop time, and Resume, ShopClose, Replay and
        // Menu each bring timeScale back to 1. Replay also clears the enemies.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Shown("PauseDialog"));
        Host.Run("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Shown("PauseDialog"));
        Host.Run("click GoldButton");
        Host.Run("wait 0.3");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Shown("ShopDialog"));
        Host.Run("click ShopClose");
        Assert.Equal(1, Time.timeScale);
        Host.Run("click PauseButton");
        Host.Run("click Replay");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Object.FindObjectOfType<AIEnemy>());
        Host.Run("click PauseButton");
        Host.Run("click Menu");
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PlayersDeathShowsGameOverWithItsCoinsAndBestMark()
    {
        Start();
        Shoot();
        Host.Run("hit enemy 1 Head");
        Host.Run("wait 3");
        Assert.Equal(10, Game.Gold);
        // At 1 health the next body hit kills the player, and the game-over dialog shows between
        // 1.9 and 2.9 seconds later.
        Build.Set(PlayerUnit, "health", 1);
        WaitForEnemyShot();
        Host.Run("hit player Body");
        Host.Run("wait 1.9");
        Assert.False(Play.Shown("GameOverDialog"));
        Host.Run("wait 1");
        Assert.True(Play.Shown("GameOverDialog"));
        Assert.True(Play.Find<Transform>("BestIcon").gameObject.activeSelf);
        Assert.Equal("击杀:2", Play.Text("OverWave"));
        Assert.Equal("爆头:1", Play.Text("OverHeadShot"));
        Assert.Equal("KILLED NUMBER:1", Play.Text("OverKilled"));
        // On top of the 10 from the kill, game over pays 8 + 3 + 2 = 13 more, 23 in all. The count
        // of 2 becomes the high score, marked by BestIcon.
        Assert.Equal(10 + 8 + 3 + 2, Game.Gold);
        Assert.Equal(2, Game.HighScore);
        Host.Run("click GameOverReplay");
        Assert.Equal("EndlessGame", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TutorialHintHidesAfterTheThirdShotEver()
    {
        Start();
        var hint = Play.Find<Transform>("Tutorial");
        Shoot();
        Host.Run("wait 0.2");
        Shoot();
        Host.Run("wait 0.5");
        // The hint keeps scale 1 after two shots and is at 0 half a second after the third.
        Assert.Equal(1, hint.localScale.x);
        Host.Run("wait 0.2");
        Shoot();
        Host.Run("wait 0.5");
        Assert.Equal(0, hint.localScale.x);
    }
}
