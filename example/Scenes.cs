// The scenes, built in code when Unity would load them: only the objects and inspector fields that the
// game's components look up or hold. Prefabs sit under an inactive root, so their own Awake never runs.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

static class Scenes
{
    public static void Load(string scene)
    {
        if (scene == "Home") Home();
        else if (scene == "MapSelect") MapSelect();
        else if (scene == "EndlessGame") Endless();
        else if (scene == "Multiply") Multiply();
        else if (scene.StartsWith("Level") && int.TryParse(scene.Substring(5), out int level)) Level(level);
        else Debug.LogError("No scene named " + scene);
    }

    static void Home()
    {
        Sound();
        var canvas = Go("Canvas").transform;
        var shop = Shop(canvas);
        var exit = Dialog("ExitDialog", canvas);
        Add<ExitDialog>(exit, "yesButton", Button("Yes", exit.transform), "noButton", Button("No", exit.transform));
        var daily = Hidden(Go("DailyRewardDialog", canvas));
        var content = Go("Content", daily.transform).transform;
        var days = new List<DayItem>();
        for (int d = 1; d <= 7; d++)
        {
            var item = Go("Day" + d, content);
            days.Add(Add<DayItem>(item, "Day", d, "GiveGold", 100 * d, "dayText", Text("DayText" + d, item.transform),
                "goldText", Text("DayGold" + d, item.transform), "blackGo", Go("DayDone" + d, item.transform),
                "collectButton", Button("Collect" + d, item.transform)));
        }
        Add<DailyRewardDialog>(daily, "days", days, "content", content);
        var sound = Button("SoundButton", canvas);
        Add<SoundListener>(sound.gameObject, "OnSprite", Sprite("SoundOn"), "OffSprite", Sprite("SoundOff"));
        var ui = Add<StartGameUI>(Go("StartGameUI", canvas), "endlessButton", Button("EndlessButton", canvas),
            "adventureButton", Button("AdventureButton", canvas), "leaderBoardButton", Button("LeaderBoardButton", canvas),
            "shopButton", Button("ShopButton", canvas), "rewardVideoButton", Button("RewardVideoButton", canvas),
            "ReloadRewardVideo", Button("ReloadRewardVideo", canvas), "HiderewardVideoButton", Go("HideRewardVideo", canvas),
            "soundButton", sound, "shopDialog", shop, "dailyRewardDialog", daily.GetComponent<DailyRewardDialog>(),
            "dailyChecker", Add<DailyChecker>(Go("DailyChecker")), "rateButton", Button("RateButton", canvas),
            "bestText", Text("BestText", canvas), "backgroundColorToggle", Add<Toggle>(Go("BackgroundToggle", canvas)));
        Get<Button>(ui, "rewardVideoButton").onClick.AddListener(ui.ShowVideo);
        Button("ExitButton", canvas).onClick.AddListener(ui.Exit);
    }

    static void MapSelect()
    {
        Sound();
        var game = Game();
        Button("PlayButton", Go("Canvas").transform).onClick.AddListener(() => game.LoadLevel(false));
    }

    static void Level(int level)
    {
        var prefabs = Hidden(Go("Prefabs")).transform;
        Sound();
        Camera();
        Game();
        var canvas = Go("Canvas").transform;
        var icons = Go("ArrowIcons", canvas).transform;
        for (int i = 1; i <= 5; i++) Go("ArrowIcon" + i, icons);
        var win = Hidden(Go("WinDialog", canvas));
        var over = Hidden(Go("MapGameOverDialog", canvas));
        var gotIt = Hidden(Go("MoreArrowCallBackDialog", canvas));
        Add<MapUI>(Go("MapUI", canvas), "backButton", Button("BackButton", canvas), "stageText", Text("StageText", canvas), "arrowHodler", icons,
            "winDialog", Add<WinDialog>(win, "backButton", Button("WinBack", win.transform), "nextButton", Button("WinNext", win.transform),
                "timeText", Text("WinTime", win.transform), "bonusCoinText", Text("WinCoins", win.transform)),
            "moreArrowDialog", Continue<MoreArrowDialog>("MoreArrow", canvas),
            "moreLifeDialog", Continue<MoreLifeContinueDialog>("MoreLife", canvas),
            "gameOverDialog", Add<MapGameOverDialog>(over, "menuButton", Button("GameOverMenu", over.transform), "replayButton", Button("GameOverReplay", over.transform)),
            "moreArrowCallBackDialog", Add<MoreArrowCallBackDialog>(gotIt, "arrowNumberText", Text("MoreArrowNumber", gotIt.transform), "gotItButton", Button("GotIt", gotIt.transform)));
        Add<MapController>(Go("MapController"), "BonusCoinForArrow", 5);

        var player = Go("MapPlayer", null, -6, -2);
        player.AddComponent<Animator>();
        var hand = Go("BowHand", player.transform).transform;
        var holder = Go("ArrowHolder", hand).transform;
        var arrow = Go("MapArrow", prefabs, tag: "Arrow");
        arrow.AddComponent<Rigidbody2D>().isKinematic = true;
        arrow.AddComponent<Collider2D>();
        Add(arrow, GameType("MapArrow"), "graphic", Go("Graphic", arrow.transform).transform, "trailder", Go("Trail", arrow.transform));
        var arc = Go("ArcLine", player.transform);
        arc.AddComponent<LineRenderer>();
        Add<MapPlayer>(player, "bowHand", hand, "arrowHolder", holder, "arrowPrefab", arrow,
            "arcLine", Add<ArcLine>(arc, "IsOn", true, "circlePrefab", Go("ArcCircle", prefabs)));
        var bowString = Go("BowString", hand);
        Add<BowString>(bowString, "leftBow", Go("BowTop", hand, 0, 1).transform, "rightBow", Go("BowBottom", hand, 0, -1).transform,
            "handIK", Go("HandIK", hand).transform, "ArrowHolder", holder, "MaxDelta", 1f, "line", bowString.AddComponent<LineRenderer>());
        var drag = Go("DragInput");
        Add<DragInput>(drag, "startIcon", Circle("StartIcon", drag.transform).transform, "endIcon", Circle("EndIcon", drag.transform).transform,
            "line", Line("DragLine", drag.transform));
        var finger = Go("FingerTutorial");
        finger.AddComponent<SpriteRenderer>();
        Add<FingerTutorial>(finger, "lineRender", Line("FingerLine", finger.transform), "startCircle", Circle("FingerStart", finger.transform),
            "endCircle", Circle("FingerEnd", finger.transform), "Start", new Vector3(-6, -2, 0), "End", new Vector3(-8, -3, 0));

        var star1 = Star("Star1", 3, 1, prefabs);
        var star2 = Star("Star2", 6, -1, prefabs);
        if (level == 40) Add<Level40>(Go("Level40"), "star1", star1, "star2", star2, "easeType", Ease.Linear);
        var rope = Go("Rope");
        Add<Rope>(rope, "startPos", Go("RopeTop", null, 4.5f, 4).transform, "endPos", Go("RopeEnd", null, 4.5f, 1).transform, "line", Line("RopeLine", rope.transform));
        var boom = Go("Boom", null, 2, -3);
        boom.AddComponent<Collider2D>();
        var blast = Hidden(Go("Blast", boom.transform));
        blast.AddComponent<Collider2D>();
        Add<MapBoom>(boom, "explose", blast, "boomGraphic", Go("BoomGraphic", boom.transform));
        Go("Ground", null, 0, -4.5f, "Room").AddComponent<Collider2D>();
        var obstacle = Go("Obstacle", null, 0, 3, "Obstacle");
        obstacle.AddComponent<Collider2D>();
        Add<DOTweenAnimation>(obstacle, "endValueV3", new Vector3(0, 1, 0), "duration", 2f, "loops", -1, "loopType", LoopType.Yoyo, "isRelative", true);
        obstacle.AddComponent<PauseDoTweenUltil>();
    }

    static void Endless()
    {
        var prefabs = Hidden(Go("Prefabs")).transform;
        Shared(prefabs);
        var canvas = Go("Canvas").transform;
        var pause = Pause<PauseDialog>(canvas);
        var over = Dialog("GameOverDialog", canvas);
        Add<GameOverDialog>(over, "bestIcon", Go("BestIcon", over.transform), "waveText", Text("OverWave", over.transform),
            "headShotText", Text("OverHeadShot", over.transform), "exactlyText", Text("OverKilled", over.transform),
            "bonusCoinText", Text("OverCoins", over.transform), "replayButton", Button("GameOverReplay", over.transform),
            "menuButton", Button("GameOverMenu", over.transform));
        var shop = Shop(canvas);
        var boosters = Go("BoosterPanel", canvas);
        foreach (var type in new[] { BoosterType.Health, BoosterType.Ice, BoosterType.Power, BoosterType.Security, BoosterType.Mana })
        {
            var button = Button("Booster" + type, boosters.transform);
            Text("BoosterPrice" + type, button.transform);
            Add<UseBooterItem>(button.gameObject, "Type", type);
        }
        var gold = Button("GoldButton", canvas);
        gold.gameObject.AddComponent<Animator>();
        var wave = Text("WaveText", canvas);
        var mana = Go("ManaFill", canvas).AddComponent<Image>();
        mana.type = Image.Type.Filled;
        Add<SingleGameUI>(Go("SingleGameUI", canvas), "pauseButton", Button("PauseButton", canvas), "goldButton", gold,
            "goldText", Text("GoldText", canvas), "waveText", wave, "pauseDialog", pause, "gameOverDialog", over.GetComponent<GameOverDialog>(),
            "shopDialog", shop, "boosterPanel", boosters.AddComponent<BoosterPanel>(), "textWaveAnimator", wave.gameObject.AddComponent<Animator>(),
            "TutorialGo", Go("Tutorial", canvas), "manaFill", mana);
        Add<SingleGame>(Go("SingleGame"), "dragController", DragShoot("DragShootController", DragType.AllZone));
        var waves = new[] { 1, 1, 2, 2, 3, 2, 4, 3, 5, 3, 6, 4, 8, 5, 10, 6 };
        Add<MapIncreamentHard>(Go("MapIncreamentHard"), "midStone", MidStone(),
            "wavesToEnemyNumber", Enumerable.Range(0, waves.Length / 2).Select(i => new WaveToEnemyNumber { Wave = waves[2 * i], EnemyNumber = waves[2 * i + 1] }).ToList(),
            "waveToShootSpeed", new[] { 3f, 2.8f, 2.6f, 2.4f, 2.2f, 2f, 1.8f, 1.6f, 1.5f, 1.4f }.Select(s => new WaveToShootSpeed { Speed = s }).ToList(),
            "wavesToExactly", new[] { 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f }.Select(e => new WaveToExactly { Exactly = e }).ToList());
        Spawner(prefabs);
        Items(prefabs);
    }

    static void Multiply()
    {
        var prefabs = Hidden(Go("Prefabs")).transform;
        Shared(prefabs);
        var canvas = Go("Canvas").transform;
        var finish = Dialog("GameFinishDialog", canvas);
        Add<GameFinishDialog>(finish, "winInfoText", Text("WinInfo", finish.transform), "menuButton", Button("FinishMenu", finish.transform),
            "replayButton", Button("FinishReplay", finish.transform));
        Add<MultiplyGameUI>(Go("MultiplyGameUI", canvas), "scoreAText", Text("ScoreA", canvas), "scoreBText", Text("ScoreB", canvas),
            "pauseButton", Button("PauseButton", canvas), "gameFinishDialog", finish.GetComponent<GameFinishDialog>(),
            "multilpyPauseDialog", Pause<MutilplyPauseDialog>(canvas));
        Spawner(prefabs);
        var mid = MidStone();
        Add<MultiplyGame>(Go("MultiplyGame"), "playerAPrefab", Unit<Player>("PlayerA", prefabs, "PlayerA", false),
            "StartPosA", Go("StartPosA", null, -6, -3).transform, "DragA", DragShoot("DragLeft", DragType.Left),
            "playerBPrefab", Unit<Player>("PlayerB", prefabs, "PlayerB", true), "StartPosB", Go("StartPosB", null, 6, -3).transform,
            "DragB", DragShoot("DragRight", DragType.Right), "itemSpawner", Items(prefabs), "midStone", mid.gameObject,
            "rotationStoneTween", Get<DOTweenAnimation>(mid, "rotateAnimation"));
    }

    static void Sound()
    {
        var go = Go("SoundManager");
        Add<SoundManager>(go, "playOneShotAudio", go.AddComponent<AudioSource>(), "backgroundAudio", go.AddComponent<AudioSource>(),
            "sounds", new[] { "click", "shoot", "behit", "die", "collectItem", "explosion" }.Select(n => new AudioClip { name = n }).ToArray());
    }

    static void Camera()
    {
        Go("Main Camera", tag: "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
    }

    static MapGame Game()
    {
        return Add<MapGame>(Go("MapGame"), "LevelCount", 50, "CurentLevel", new BraveLin.IntSaver { KEY = "CurentLevel", defaultValue = 1 });
    }

    static ShopDialog Shop(Transform canvas)
    {
        var shop = Dialog("ShopDialog", canvas);
        var t = shop.transform;
        return Add<ShopDialog>(shop, "closeButton", Button("ShopClose", t), "coinPack1", Button("CoinPack1", t), "coinPack2", Button("CoinPack2", t),
            "coinPack3", Button("CoinPack3", t), "restoreButton", Button("Restore", t), "removeAdsButton", Button("RemoveAds", t));
    }

    static T Pause<T>(Transform canvas) where T : PauseDialog
    {
        var pause = Dialog("PauseDialog", canvas);
        return Add<T>(pause, "resumeButton", Button("Resume", pause.transform), "replayButton", Button("Replay", pause.transform),
            "menuButton", Button("Menu", pause.transform));
    }

    static T Continue<T>(string name, Transform canvas) where T : MapContinueDialog
    {
        var dialog = Hidden(Go(name + "Dialog", canvas));
        return Add<T>(dialog, "countText", Text(name + "Count", dialog.transform), "closeButton", Button(name + "Close", dialog.transform),
            "continueButton", Button(name + "Continue", dialog.transform), "noNetWork", Text(name + "NoNetwork", dialog.transform));
    }

    static Transform Star(string name, float x, float y, Transform prefabs)
    {
        var star = Go(name, null, x, y, "Star");
        star.AddComponent<Collider2D>();
        Add<Star>(star, "particlePrefab", Go("StarParticle", prefabs));
        return star.transform;
    }

    /// <summary>What the endless and two-player scenes share: dispatcher, sound, camera, event system and factories.</summary>
    static void Shared(Transform prefabs)
    {
        Go("Dispatcher").AddComponent<Dispatcher>();
        Sound();
        Camera();
        Go("EventSystem").AddComponent<EventSystem>();
        var config = Asset<GameConfig>();
        Add<BowFactory>(Go("BowFactory"), "prefabs", Enum.GetValues(typeof(BowType)).Cast<BowType>().Select(type =>
        {
            var bow = Go("Bow" + type, prefabs);
            bow.AddComponent<SpriteRenderer>();
            bow.AddComponent<Rigidbody2D>().isKinematic = true;
            Add<BowID>(bow, "Type", type);
            var t = bow.transform;
            Add<BaseBow>(bow, "leftBowPos", Go("BowTop", t, 0, 1).transform, "rightBowPos", Go("BowBottom", t, 0, -1).transform,
                "centerBowPos", Go("BowCenter", t).transform, "arrowHolder", Go("ArrowHolder", t).transform, "MaxPos", Go("MaxPos", t, -0.5f).transform,
                "gameConfig", config, "ListIMGBow", new List<Sprite> { Sprite("Bow") });
            Line("BowLine", t, 3);
            return bow;
        }).ToArray());
        Add<ArrowFactory>(Go("ArrowFactory"), "prefabs", Enum.GetValues(typeof(ArrowType)).Cast<ArrowType>().Select(type =>
        {
            var arrow = Go("Arrow" + type, prefabs, tag: "Arrow");
            arrow.AddComponent<Rigidbody2D>().isKinematic = true;
            arrow.AddComponent<Collider2D>();
            Add<ArrowPoolID>(arrow, "Type", type);
            var graphic = Go("Graphic", arrow.transform);
            graphic.AddComponent<SpriteRenderer>();
            Add<Arrow>(arrow, "graphic", graphic.transform);
            return arrow;
        }).ToArray());
        Add<ParticleFactory>(Go("ParticleFactory"), "bloodParticlePrefab", Particle("Blood", prefabs), "healthParticlePrefab", Particle("HealthEffect", prefabs));
        var coin = Go("MoveCoin", prefabs);
        Add<MoveCoin>(coin, "coinText", Text("CoinText", coin.transform), "Speed", 30f);
        var head = Go("HeadShot", prefabs);
        head.AddComponent<SpriteRenderer>();
        head.AddComponent<HeadShotUI>();
        var fade = Go("FadeText", prefabs);
        Text("FadeTextText", fade.transform);
        fade.AddComponent<FadeText>();
        Add<UIFadeFactory>(Go("UIFadeFactory"), "FadeTextPrefab", fade, "moveCoinPrefab", coin, "HeadShotPrefab", head);
        Go("UICoinPos", null, -8, 4.5f, "UICoinPos");
    }

    static GameObject Particle(string name, Transform prefabs)
    {
        return Add<DestroyByTime>(Go(name, prefabs)).gameObject;
    }

    static DragShootController DragShoot(string name, DragType type)
    {
        var go = Go(name);
        return Add<DragShootController>(go, "startCircle", Circle(name + "Start", go.transform), "endCircle", Circle(name + "End", go.transform),
            "lineRender", Hidden(Line(name + "Line", go.transform).gameObject).GetComponent<LineRenderer>(), "dragType", type);
    }

    static MidStone MidStone()
    {
        var mid = Hidden(Go("MidStone", null, 0, 0, "MidStone"));
        var render = Go("MidStoneRender", mid.transform, tag: "MidStone");
        render.AddComponent<Collider2D>();
        return Add<MidStone>(mid, "stoneRender", render.AddComponent<SpriteRenderer>(),
            "moveInAnimation", Add<DOTweenAnimation>(mid, "endValueV3", new Vector3(0, -2, 0), "isRelative", true),
            "moveAroundAnimation", Add<DOTweenAnimation>(mid, "endValueV3", new Vector3(0, 1, 0), "isRelative", true, "loops", -1, "loopType", LoopType.Yoyo),
            "rotateAnimation", Add<DOTweenAnimation>(mid, "animationType", DOTweenAnimation.AnimationType.Rotate, "endValueV3", new Vector3(0, 0, 360),
                "duration", 4f, "loops", -1));
    }

    static void Spawner(Transform prefabs)
    {
        var stone = Go("Stone", prefabs, tag: "Stone");
        stone.AddComponent<SpriteRenderer>();
        stone.AddComponent<Rigidbody2D>().isKinematic = true;
        stone.AddComponent<Collider2D>();
        var bar = Go("HealthBar", stone.transform, 0, 1);
        bar.AddComponent<CanvasGroup>();
        Add<HealthBar>(bar, "fillImage", Go("HealthFill", bar.transform).AddComponent<Image>());
        stone.AddComponent<Stone>();
        Add<MapSpawner>(Go("MapSpawner"), "stonePrefab", stone, "AiEnemyPrefab", Unit<AIEnemy>("Enemy", prefabs, "Enemy", true),
            "TopLeft", Go("TopLeft", null, 3, 1).transform, "TopRight", Go("TopRight", null, 7, 1).transform,
            "BottomLeft", Go("BottomLeft", null, 3, -3).transform, "BottomRight", Go("BottomRight", null, 7, -3).transform,
            "playerStartPos", Go("PlayerStart", null, -6, -3).transform,
            "ListplayerPrefab", Enumerable.Range(0, 4).Select(i => Unit<Player>("Hero" + i, prefabs, "PlayerA", false)).ToList());
    }

    static ItemSpawner Items(Transform prefabs)
    {
        var boom = Go("ForceBoom", prefabs);
        Add<ForceBoom>(boom, "ForceMagnitude", 20f);
        var items = Enum.GetValues(typeof(ItemType)).Cast<ItemType>().Select(type =>
        {
            var item = Go("Item" + type, prefabs);
            item.AddComponent<Rigidbody2D>().isKinematic = true;
            item.AddComponent<Collider2D>();
            if (type == ItemType.Boom) Add<BoomItem>(item, "Type", type, "boomForceParticle", boom);
            else Add<BaseItem>(item, "Type", type);
            return item;
        }).ToList();
        return Add<ItemSpawner>(Go("ItemSpawner"), "StartTransform", Go("ItemStart", null, -2, 3).transform,
            "EndTransform", Go("ItemEnd", null, 2, -1).transform, "itemPrefabs", items);
    }

    /// <summary>A stick figure: one body element per BodyType, the bow holder in the right hand, ice and shield.</summary>
    static GameObject Unit<T>(string name, Transform prefabs, string tag, bool mirrored) where T : BaseUnit
    {
        var unit = Go(name, prefabs, tag: tag);
        if (mirrored) unit.transform.localScale = new Vector3(-1, 1, 1);
        unit.AddComponent<Animator>();
        Transform hand = null;
        foreach (BodyType type in Enum.GetValues(typeof(BodyType)))
        {
            var part = Go(type.ToString(), unit.transform, 0, type == BodyType.Head ? 1.5f : type == BodyType.LeftLeg || type == BodyType.RightLeg ? -1 : 0);
            part.AddComponent<Rigidbody2D>().isKinematic = true;
            part.AddComponent<Collider2D>();
            part.AddComponent<HingeJoint2D>().enabled = false;
            Add<BodyElement>(part, "BodyType", type);
            if (type == BodyType.RightHand1) hand = part.transform;
        }
        var shield = Hidden(Go("Security", unit.transform));
        shield.AddComponent<PointEffector2D>();
        Add<T>(unit, "arrowLayerName", tag + "Arrow", "bowHolder", Go("BowHolder", hand).transform, "handIk", Go("HandIk", unit.transform).transform,
            "iceImage", Hidden(Go("Ice", unit.transform)).AddComponent<Image>(), "securityKeeper", shield.AddComponent<SecurityKeeper>());
        return unit;
    }
}
