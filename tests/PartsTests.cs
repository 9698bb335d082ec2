/*
 * Tests parts built by hand with Build's helpers: Go makes an object, Hidden switches it off, Add
 * attaches a component and sets its fields from name-value pairs, and Text and Button make named
 * widgets. Each object is built inactive, filled in and then switched on, so its start-up code
 * sees its fields already set. Click runs a button's listeners directly, and Host.Frames advances
 * time for timed effects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Build;
using Object = UnityEngine.Object;

/// <summary>The parts no scene holds, on GameObjects made as a scene would hold them.</summary>
public class PartsTests
{
    /// <summary>
    /// A plain serializable class used for SaveUtil's class round trip.
    /// </summary>
    [Serializable]
    public class Profile
    {
        public string nick;
        public int level;
    }

    /// <summary>
    /// Counts InitInAwake calls, so the singleton test can check that it runs once on the kept
    /// instance and not on the copy.
    /// </summary>
    public class Counter : DevOne.Patterns.Singleton<Counter>
    {
        public int inits;
        public override void InitInAwake() { inits++; }
    }

    /// <summary>Each test starts on fresh saved data and normal time.</summary>
    public PartsTests()
    {
        // xUnit creates a new class instance for each test, so this runs before every test.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    /// <summary>A dialog on its backdrop as BaseDialog needs, made inactive first so its fields are set before it wakes.</summary>
    static T Dialog<T>(params object[] fields) where T : Component
    {
        var root = Hidden(Go("Root"));
        var dialog = Build.Dialog(typeof(T).Name, root.transform);
        var t = dialog.transform;
        // Builds Add's values from the field list. A string starting with # becomes a Text child
        // and one starting with @ becomes a Button child, each named by that string; everything
        // else passes through. For example, "headerText", "#Header" sets headerText to a new Text
        // called #Header.
        var c = Add<T>(dialog, fields.Select(f => f is string s && s.StartsWith("#") ? (object)Text(s, t)
            : f is string b && b.StartsWith("@") ? Button(b, t) : f).ToArray());
        root.SetActive(true);
        return c;
    }

    static void Click(string name) { Play.Find<Button>(name).onClick.Invoke(); }

    [Fact]
    public void UpdateDialogShowsItsLinesAndReportsTheChoiceWithTheVersion()
    {
        var dialog = Dialog<UpdateDialog>("headerText", "#Header", "contentText", "#Content", "skipButton", "@Skip", "laterButton", "@Later", "updateButton", "@Update");
        var results = new List<(UpdateDialogResult, string)>();
        dialog.OnUpdateDialogResult += (r, v) => results.Add((r, v));
        // Show splits the content at each full stop, so "Faster.Better." becomes
        // "Faster\nBetter\n". Each button reports its result together with the version passed to
        // Show.
        dialog.Show("2.0", "New", "Faster.Better.");
        Assert.Equal("New", Play.Text("#Header"));
        Assert.Equal("Faster\nBetter\n", Play.Text("#Content"));
        Assert.Equal(Image.Type.Filled, dialog.GetComponent<Image>().type);
        Click("@Skip");
        Click("@Later");
        Click("@Update");
        Assert.Equal(new[] { (UpdateDialogResult.SKIP, "2.0"), (UpdateDialogResult.LATER, "2.0"), (UpdateDialogResult.UPDATE, "2.0") }, results);
    }

    [Fact]
    public void ContineDialogCountsDownReportsFalseAndShowsNoNetworkOnTheThirdPress()
    {
        var contine = Dialog<ContineDialog>("timeText", "#Time", "replayButton", "@Replay", "continueButton", "@Continue", "noNetworkText", "#NoNetwork");
        var results = new List<bool>();
        contine.OnContinueResult += results.Add;
        // Activating the parent starts the count at 5, and only the third Continue press shows the
        // no-network text. After 2.1 seconds 5 − 2 leaves 3. By 6.6 seconds the count has run out
        // and reported false once, and Replay after a fresh Show reports false again.
        contine.transform.parent.gameObject.SetActive(true);
        Assert.Equal("5", Play.Text("#Time"));
        Click("@Continue");
        Click("@Continue");
        Assert.Equal("", Play.Text("#NoNetwork"));
        Click("@Continue");
        Assert.Equal("Sorry! Fail Load Video At The Time!", Play.Text("#NoNetwork"));
        Host.Frames(2.1f);
        Assert.Equal("3", Play.Text("#Time"));
        Host.Frames(4.5f);
        Assert.Equal(new[] { false }, results);
        contine.Show();
        Host.Frames(0.1f);
        Click("@Replay");
        Host.Frames(0.1f);
        Assert.Equal(new[] { false, false }, results);
    }

    [Fact]
    public void TabsControllerShowsOnlyTheClickedTab()
    {
        var root = Hidden(Go("Tabs"));
        var tabs = Enumerable.Range(0, 3).Select(i => Add<Tab>(Go("Tab" + i, root.transform), "TabIndex", i,
            "openButton", Button("@Tab" + i, root.transform), "Content", Go("Content" + i, root.transform))).ToArray();
        Add<TabsController>(root, "tabs", tabs);
        root.SetActive(true);
        // Clicking the second tab's button shows only that tab. ShowTab with an index no tab has,
        // 7, hides every tab.
        Click("@Tab1");
        Assert.Equal(new[] { false, true, false }, tabs.Select(tab => tab.IsShow));
        root.GetComponent<TabsController>().ShowTab(7);
        Assert.DoesNotContain(true, tabs.Select(tab => tab.IsShow));
    }

    [Fact]
    public void MainMenuKeepsTheSavedData()
    {
        PlayerPrefs.SetInt("CurentLevel", 7);
        var menu = Hidden(Go("MainMenu"));
        Add<MainMenuUI>(menu, "adventrueButton", Button("@Adventure", menu.transform), "arcadeButton", Button("@Arcade", menu.transform));
        menu.SetActive(true);
        Assert.Equal(7, PlayerPrefs.GetInt("CurentLevel"));
    }

    [Fact]
    public void RemoteSettingsReachTheControllerAndTheManager()
    {
        var controller = new GameObject("Remote").AddComponent<RemoteSettingController>();
        var manager = Add<RemoteManager>(Hidden(Go("RemoteManager")), "helloText", Text("#Hello", null));
        manager.gameObject.SetActive(true);
        RemoteSettings.Set("IsAdmobFirst", true);
        RemoteSettings.Set("Version", "1.4.2");
        // ForceUpdate pushes the values set above to the controller and the manager. countShowFull
        // reads 2 even though it was never set.
        RemoteSettings.ForceUpdate();
        Assert.True(RemoteSettingController.Instance.IsAdmobFirst);
        Assert.Equal(2, RemoteSettingController.Instance.countShowFull);
        Assert.Equal("1.4.2", manager.helloText.text);
        var duplicate = new GameObject("Duplicate").AddComponent<RemoteSettingController>();
        Host.Frames(1f / 60);
        // A second controller is destroyed within a frame. Unity's Object bool conversion is false
        // for a destroyed object.
        Assert.False(duplicate);
    }

    [Fact]
    public void UpgradeControllerSavesTheLevelAndPricesTheNextOne()
    {
        var upgrade = new GameObject("Upgrade").AddComponent<UpgradeController>();
        // Setting the level saves it under ManaRegenLevel. Level 2 regenerates at 22 and its next
        // upgrade costs 900. Level 5 is the top, and setting 6 afterwards leaves 5.
        upgrade.manaRegenLevel = 2;
        Assert.Equal(2, PlayerPrefs.GetInt("ManaRegenLevel"));
        Assert.Equal(22, upgrade.GetManaRegenSpeed());
        Assert.Equal(900, upgrade.GetManaUpgradeCoin());
        Assert.False(upgrade.IsManaRegenUpgradeMax());
        upgrade.manaRegenLevel = 5;
        upgrade.manaRegenLevel = 6;
        Assert.Equal(5, upgrade.manaRegenLevel);
        Assert.True(upgrade.IsManaRegenUpgradeMax());
    }

    [Fact]
    public void SaveUtilRoundTripsAndItsDefaults()
    {
        BraveLin.SaveUtil.SetInt("i", 4);
        BraveLin.SaveUtil.SetString("s", "bow");
        BraveLin.SaveUtil.SetBool("b", true);
        BraveLin.SaveUtil.SetClass("c", new Profile { nick = "ace", level = 3 });
        BraveLin.SaveUtil.SetList("l", new List<int> { 1, 2 });
        Assert.Equal((4, "bow", true), (BraveLin.SaveUtil.GetInt("i"), BraveLin.SaveUtil.GetString("s"), BraveLin.SaveUtil.GetBool("b")));
        var profile = BraveLin.SaveUtil.GetClass<Profile>("c", null);
        Assert.Equal(("ace", 3), (profile.nick, profile.level));
        Assert.Equal(new[] { 1, 2 }, BraveLin.SaveUtil.GetList("l", new List<int>()));
        Assert.True(BraveLin.SaveUtil.GetBool("missing", true));
        Assert.False(BraveLin.SaveUtil.GetBool("missing"));
        // SetClass throws for an int. A missing key makes GetClass return the default given, and
        // makes GetBool return false unless another default is passed.
        Assert.Equal("Not a class", Assert.Throws<Exception>(() => BraveLin.SaveUtil.SetClass("v", 5)).Message);
        Assert.Equal(4, BraveLin.SaveUtil.GetClass("missing", 4));
        var saver = new BraveLin.IntSaver { KEY = "lives", defaultValue = 3 };
        Assert.Equal(3, saver.Value);
        int raised = 0;
        saver.OnValueChanged += v => raised = v;
        // Setting Value saves under KEY and raises OnValueChanged with the new value. Before any
        // set, Value returns defaultValue.
        saver.Value = 8;
        Assert.Equal((8, 8), (PlayerPrefs.GetInt("lives"), raised));
    }

    [Fact]
    public void BraveLinDispatcherPostsToItsListenersAndThrowsOnUnknownEvents()
    {
        var dispatcher = BraveLin.Dispatcher.Instance;
        var got = new List<object>();
        Action<Component, object> listener = (c, data) => got.Add(data);
        dispatcher.RegisterListener(EventID.PlayerShoot, listener);
        dispatcher.PostEvent(dispatcher, EventID.PlayerShoot, 7);
        dispatcher.RemoveListener(EventID.PlayerShoot, listener);
        dispatcher.PostEvent(dispatcher, EventID.PlayerShoot, 8);
        // After RemoveListener, a post to the same id reaches no one and does not throw. An id
        // that was never registered throws on both post and remove.
        Assert.Equal(new object[] { 7 }, got);
        Assert.Equal("This UnitDeadnot register", Assert.Throws<Exception>(() => dispatcher.PostEvent(dispatcher, EventID.UnitDead, null)).Message);
        Assert.Equal("This UnitDeadnot have a call back funtion!", Assert.Throws<Exception>(() => dispatcher.RemoveListener(EventID.UnitDead, listener)).Message);
    }

    [Fact]
    public void GameDispatcherPostsOnlyToRegisteredIds()
    {
        var dispatcher = new GameObject("Dispatcher").AddComponent<Dispatcher>();
        var got = new List<object>();
        Action<object> listener = got.Add;
        dispatcher.RegisterListener(EventID.ItemCollected, listener);
        // Unlike the BraveLin dispatcher, posting an id with no listeners is ignored without an
        // exception.
        dispatcher.PostEvent(EventID.UnitDead, 1);
        dispatcher.PostEvent(EventID.ItemCollected, 2);
        dispatcher.RemoveListener(EventID.ItemCollected, listener);
        dispatcher.PostEvent(EventID.ItemCollected, 3);
        Assert.Equal(new object[] { 2 }, got);
    }

    [Fact]
    public void DevPoolingBuildsItsPoolsThatReuseAndGrowByOne()
    {
        var prefab = Hidden(Go("Bullet"));
        var setup = new BraveLin.PoolSetup { prefab = prefab, InitAwake = true, InitNumber = 2 };
        var pooling = Add<BraveLin.DevPooling>(Hidden(Go("Pooling")), "pools", new List<BraveLin.PoolSetup> { setup });
        pooling.gameObject.SetActive(true);
        // With InitAwake and InitNumber 2, the pool makes two objects when it wakes, and the first
        // two GetObject calls reuse them unparented. DePooling returns one to be handed out again,
        // and a request with none free grows the pool to 3.
        Assert.Equal(2, setup.pools.Count);
        Assert.Same(pooling, BraveLin.DevPooling.Instance);
        var first = setup.GetObject();
        var second = setup.GetObject();
        Assert.Equal(2, setup.pools.Count);
        Assert.Null(first.transform.parent);
        BraveLin.PoolExtension.DePooling(first);
        Assert.Same(first, setup.GetObject());
        setup.GetObject();
        Assert.Equal(3, setup.pools.Count);
    }

    [Fact]
    public void DevOneSingletonRunsInitInAwakeOnceAndDropsCopies()
    {
        var first = new GameObject("First").AddComponent<Counter>();
        var copy = new GameObject("Copy").AddComponent<Counter>();
        Host.Frames(1f / 60);
        Assert.Same(first, Counter.Instance);
        Assert.Equal(1, first.inits);
        Assert.Equal(0, copy.inits);
        // The copy is dropped within a frame without running InitInAwake.
        Assert.False(copy);
    }

    [Fact]
    public void EnumFactoryReusesInactiveInstancesAndMakesNewOnes()
    {
        var prefabs = Hidden(Go("Prefabs")).transform;
        var bow = Go("Bow", prefabs);
        Add<BowID>(bow, "Type", BowType.Normal);
        var factory = Add<BowFactory>(Hidden(Go("Factory")), "prefabs", new[] { bow });
        factory.gameObject.SetActive(true);
        var a = factory.Spawn(BowType.Normal);
        var b = factory.Spawn(BowType.Normal);
        // Spawn makes a new instance while the existing one is active and reuses one that is
        // inactive. SpawnWithMax also reuses an inactive one. After a is destroyed, the inactive c
        // is handed back by both calls.
        Assert.NotSame(a, b);
        a.SetActive(false);
        Assert.Same(a, factory.Spawn(BowType.Normal));
        b.SetActive(false);
        Assert.Same(b, factory.SpawnWithMax(BowType.Normal, 5));
        var c = factory.SpawnWithMax(BowType.Normal, 2);
        Assert.NotSame(a, c);
        Object.Destroy(a);
        Host.Frames(1f / 60);
        c.SetActive(false);
        Assert.Same(c, factory.Spawn(BowType.Normal));
        c.SetActive(false);
        Assert.Same(c, factory.SpawnWithMax(BowType.Normal, 5));
    }

    [Fact]
    public void ArcVectorAndAngleHelpersAndTheStarChecker()
    {
        var arc = ArcUtil.GetLinePosion(Vector3.zero, 10, 45 * Mathf.Deg2Rad, 2, -9.81f, 1, 1);
        Assert.Equal(3, arc.Length);
        // This matches the projectile path. For speed 10 at 45 degrees, the point one unit across
        // has y = 1 − 9.81 × 1² / (2 × 10² × cos²45°) = 1 − 0.0981 ≈ 0.902. At 135 degrees the
        // same step goes to x = −1.
        Assert.Equal((1f, 0.902f), (arc[1].x, (float)Math.Round(arc[1].y, 3)));
        var left = ArcUtil.GetLinePosion(Vector3.zero, 10, 135 * Mathf.Deg2Rad, 2, -9.81f, 1, 1);
        Assert.Equal(-1, left[1].x);
        var turned = new Vector2(1, 0).Rotate(90);
        // Rotate takes degrees and turns counterclockwise, so (1,0) by 90 gives (0,1).
        // GetAngleFromDirection gives 90 for (1,0), or −90 with the flag set.
        Assert.Equal((0f, 1f), ((float)Math.Round(turned.x, 4), (float)Math.Round(turned.y, 4)));
        Assert.Equal(90, Util.GetAngleFromDirection(new Vector2(1, 0), false), 3);
        Assert.Equal(-90, Util.GetAngleFromDirection(new Vector2(1, 0), true), 3);
        var checker = new GameObject("Checker").AddComponent<StarChecker>();
        var star = new GameObject("Star").AddComponent<Star>();
        // The checker wins only when no active Star is left.
        Assert.False(checker.IsWin());
        star.gameObject.SetActive(false);
        Assert.True(checker.IsWin());
    }

    [Fact]
    public void PopupEffectsScaleFlyFadeAndGo()
    {
        var head = Hidden(Go("HeadShot"));
        head.AddComponent<SpriteRenderer>();
        head.AddComponent<HeadShotUI>();
        head.SetActive(true);
        head.GetComponent<HeadShotUI>().ShowEffect();
        // ShowEffect starts at scale 0.65 and grows to 1 by 0.6 seconds. By 2.2 seconds the effect
        // has risen to y 2 and switched off.
        Assert.Equal(0.65f, head.transform.localScale.x, 3);
        Host.Frames(0.6f);
        Assert.Equal(1, head.transform.localScale.x, 3);
        Host.Frames(1.6f);
        Assert.False(head.activeSelf);
        Assert.Equal(2, head.transform.position.y, 1);

        var target = Go("Wallet");
        target.transform.position = new Vector3(3, 4, 0);
        var coin = Add<MoveCoin>(Hidden(Go("Coin")), "coinText", Text("#Coin", null), "Speed", 10f);
        coin.gameObject.SetActive(true);
        bool landed = false;
        // SetCoin sets the label, and within 1.5 seconds the coin reaches (3,4), runs the
        // completion callback and switches off.
        coin.SetCoin(5).StartMoveTo(target.transform).OnCompletion(() => landed = true);
        Assert.Equal("5", Play.Text("#Coin"));
        Host.Frames(1.5f);
        Assert.True(landed);
        Assert.False(coin.gameObject.activeSelf);

        var fade = Go("Fade");
        Text("#Fade", fade.transform);
        var fadeText = fade.AddComponent<FadeText>();
        fadeText.SetText("+3");
        Assert.Equal("+3", Play.Text("#Fade"));
        // OnFadeDone removes the FadeText's object, which is gone by the later check.
        fadeText.OnFadeDone();
        var dialog = Add<ShowEffectDialog>(Hidden(Go("Popup")), "Duration", 0.5f);
        dialog.gameObject.SetActive(true);
        // The popup opens from scale 0 and reaches 1 after its 0.5-second Duration. DestroyByTime
        // removes its object after its 0.5-second Time.
        Assert.Equal(0, dialog.transform.localScale.x);
        Add<DestroyByTime>(Hidden(Go("Spark")), "Time", 0.5f).gameObject.SetActive(true);
        Host.Frames(0.6f);
        Assert.False(fade);
        Assert.Equal(1, dialog.transform.localScale.x, 3);
        Assert.Null(Object.FindObjectsOfType<DestroyByTime>().FirstOrDefault());
    }

    [Fact]
    public void MoversFollowRotateScrollAndSwing()
    {
        Play.Open("Empty");
        // Sets up an empty scene with a main camera at z −10 and a marker tagged UICoinPos at
        // (960,540) for WorldToUIMove.
        Go("Main Camera", tag: "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        Go("UICoinPos", null, 960, 540, "UICoinPos");
        var toUI = Add<WorldToUIMove>(Go("ToUI"), "Speed", 0.5f);
        toUI.transform.position = new Vector3(2, 0, 0);
        var spin = Add<RotateMove>(Go("Spin"), "angleSpeed", 90f);
        var scroll = Go("Scroll");
        scroll.AddComponent<MeshRenderer>();
        Add<ScrollUV>(scroll, "Speed", 2f);
        var swing = Go("Swing").AddComponent<VerticleMove>();
        var leader = Go("Leader");
        var follower = Add<IKFollow>(Go("Follower"), "followTarget", leader.transform);
        leader.transform.position = new Vector3(1, 2, 0);
        Host.Frames(1);
        // After one second, RotateMove at 90 degrees per second is at 90 and ScrollUV at speed 2
        // has offset the texture by 2. VerticleMove is at y 1 after one second and again after
        // three, and IKFollow has reached the leader.
        Assert.Equal(90, spin.transform.eulerAngles.z, 0);
        Assert.Equal(2, scroll.GetComponent<MeshRenderer>().material.mainTextureOffset.x, 1);
        Assert.Equal((0f, 1f), (swing.transform.position.x, (float)Math.Round(swing.transform.position.y, 1)));
        Assert.Equal(new Vector3(1, 2, 0), follower.transform.position);
        Assert.Equal(new Vector3(0, 0, -5), toUI.transform.position);
        Host.Frames(2);
        Assert.Equal(1, swing.transform.position.y, 1);
    }

    [Fact]
    public void WeatherShowsOneEffectAndWindAddsToGravity()
    {
        var weather = Hidden(Go("Weather"));
        var effects = Enumerable.Range(0, 3).Select(i => { var p = Go("Rain" + i, weather.transform); p.AddComponent<ParticleSystem>(); return p; }).ToArray();
        Add<WeatherController>(weather, "particles", effects);
        weather.SetActive(true);
        // Waking shows exactly one of the three effects, and a negative SetFore turns that effect
        // to 180 degrees about y.
        Assert.Single(effects, e => e.activeSelf);
        WeatherController.Instance.SetFore(-5);
        Assert.Equal(180, effects.Single(e => e.activeSelf).transform.localEulerAngles.y, 1);
        var wind = Go("Wind").AddComponent<WindController>();
        wind.DelayTime = 0.5f;
        var gravity = Physics2D.gravity;
        Host.Frames(1f / 60);
        wind.StartWind();
        Host.Frames(4.6f);
        // After the delay and 4.6 seconds, gravity's x equals CurrentWind, between 1 and 10 in
        // size. EndWind restores the saved gravity, and it is set again anyway so later tests
        // start the same.
        Assert.Equal(wind.CurrentWind, Physics2D.gravity.x, 3);
        Assert.InRange(Math.Abs(wind.CurrentWind), 1, 10);
        wind.EndWind();
        Assert.Equal(gravity, Physics2D.gravity);
        Physics2D.gravity = gravity;
    }

    [Fact]
    public void XStickmanCarriesANormalBowAndArrow()
    {
        Play.Open("EndlessGame");
        var prefab = Object.FindObjectOfType<MapSpawner>().ListplayerPrefab[0];
        var stickman = Hidden(Object.Instantiate(prefab));
        // The prefab's Player is destroyed and a frame passes before XStickman is added. The bow
        // holder and IK hand are found by name, inactive children included.
        Object.Destroy(stickman.GetComponent<Player>());
        Host.Frames(1f / 60);
        var x = Add<XStickman>(stickman, "bowHolder", stickman.GetComponentsInChildren<Transform>(true).First(t => t.name == "BowHolder"),
            "handIk", stickman.GetComponentsInChildren<Transform>(true).First(t => t.name == "HandIk"));
        stickman.SetActive(true);
        var bow = stickman.GetComponentInChildren<BaseBow>();
        Assert.Equal(BowType.Normal, bow.GetComponent<BowID>().Type);
        Assert.Equal(ArrowType.Normal, bow.currentArrow.Type);
    }
}
