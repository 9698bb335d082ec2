/*
 * Runs the single-player endless mode: it counts waves, kills and shots, keeps the high score in
 * PlayerPrefs and ends the run when the player dies. Start sets wave 1, creates the player on a
 * rising stone and, after a pause, asks MapIncreamentHard for the wave's settings and has
 * MapSpawner make that many enemies. Each enemy death lowers EnemyInWave; when it reaches zero,
 * the wave number rises and the next wave is scheduled the same way. Collected items, boosters and
 * head hits arrive through registered events or public calls and are applied to the player or the
 * enemies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SingleGame : MonoBehaviour
{
    public static SingleGame Instance;

    public event Action<int> OnWaveChanged = delegate { };

    public event Action<int> OnScoreChanged = delegate { };

    public event Action<int> OnPostToDisplayHighScore = delegate { };

    [SerializeField] private float WaveSwitchTime = 1f;

    [SerializeField] private float DelayGameOverUITime = 2f;

    int currentWave = 0;

    /// <summary>
    /// Setting the wave plays the UI wave animation and raises OnWaveChanged, so
    /// SingleGameUI.Instance must exist before any assignment.
    /// </summary>
    int CurrentWave
    {
        get { return currentWave; }
        set
        {
            currentWave = value;
            SingleGameUI.Instance.PlayWaveTextAnimation();
            OnWaveChanged(value);
        }
    }

    int score = 0;

    int Score
    {
        get { return score; }
        set
        {
            score = value;
            OnScoreChanged(value);
        }
    }

    /// <summary>
    /// Reads and writes PlayerPrefs on every access; returns 0 when nothing is stored.
    /// </summary>
    int HighScore
    {
        get { return PlayerPrefs.GetInt("HighScore", 0); }
        set { PlayerPrefs.SetInt("HighScore", value); }
    }

    bool IsContinued = false;
    int ShootedArrows;

    int CorrectArrows;

    int HeadShootArrows;

    int Killed;

    public bool isGameOver;

    [SerializeField] DragShootController dragController;

    //this controls the drag and shoot
    //Current player
    public Player currentPlayer;

    public Stone currentPlayerStone;

    MapIncreamentHard mapIncreamentHard;

    int EnemyInWave = 1;

    #region Spawner control

    void Awake()
    {
        Instance = this;
        HookEvent();
        mapIncreamentHard = FindObjectOfType<MapIncreamentHard>();
    }

    IEnumerator Start()
    {
        // Assigning through the properties makes listeners and the UI receive the starting wave
        // and score.
        CurrentWave = 1;
        Score = 0;
        Killed = 0;
        // Writes the stored value back, which also stores 0 when no high score exists yet.
        HighScore = HighScore;
        OnPostToDisplayHighScore(this.HighScore);
        CreatePlayer();
        // The 2.1 s wait outlasts the 2 s rise tween started in CreatePlayer, so the first wave is
        // scheduled after the stone is in place.
        yield return new WaitForSeconds(2.1f);
        CheckCreateWave(WaveSwitchTime, CurrentWave);
    }

    /// <summary>
    /// Check the Wave status before create new wave
    /// Check Wave number and map to hard wave by Detecting list of Hard Wave in MapIncreamentHard
    /// After that begin to spawn enemy using enemy number in map hard wave
    /// </summary>
    /// <param name="delayTime"></param>
    /// <param name="CurrentWave"></param>
    void CheckCreateWave(float delayTime, int CurrentWave)
    {
        // UpdateWithWave must run first, so that EnemyNumber already holds the count for this
        // wave.
        mapIncreamentHard.UpdateWithWave(CurrentWave);
        // EnemyInWave counts the kills left in this wave, e.g. with 3 enemies, the third enemy
        // death advances the wave.
        EnemyInWave = mapIncreamentHard.EnemyNumber;
        // Stopping the previous routine keeps at most one pending spawn batch.
        if (spawnWaveRountor != null) { StopCoroutine(spawnWaveRountor); }
        spawnWaveRountor = SpawnEnemiesRoutine(delayTime, EnemyInWave);
        StartCoroutine(spawnWaveRountor);
    }

    IEnumerator spawnWaveRountor;
    #endregion

    #region Calculate information
    void OnDestroy()
    {
        UnhookEvent();
    }

    void HookEvent()
    {
        this.RegisterListener(EventID.UnitDead, OnUnitDead);
        this.RegisterListener(EventID.ItemCollected, OnItemCollected);
        this.RegisterListener(EventID.PlayerShoot, OnPlayerShoot);
        this.RegisterListener(EventID.UnitHeadHitDamage, OnUnitHeadHitDamage);
    }

    void UnhookEvent()
    {
        this.RemoveListener(EventID.UnitDead, OnUnitDead);
        this.RemoveListener(EventID.ItemCollected, OnItemCollected);
        this.RemoveListener(EventID.PlayerShoot, OnPlayerShoot);
        this.RemoveListener(EventID.UnitHeadHitDamage, OnUnitHeadHitDamage);
    }

    void OnUnitHeadHitDamage(object obj)
    {
        BaseUnit unit = obj as BaseUnit;
        // This is an exact type check, so only AIEnemy itself, not its subclasses, counts toward
        // the head-shot and accurate-arrow totals; every head hit still shows the head-shot
        // effect.
        if (unit.GetType() == typeof(AIEnemy))
        {
            HeadShootArrows += 1;
            CorrectArrows += 1;
            UIFadeFactory.Instance.MakeHeadShoot(unit);
        }
        else
        {
            UIFadeFactory.Instance.MakeHeadShoot(unit);
        }
    }

    void OnUnitBodyHitDamage(object obj)
    {
        Debug.Log("ONNNNNNNNNNNNNNNNNNNNNNNNNNNN");
        BaseUnit unit = obj as BaseUnit;
        if (unit.GetType() == typeof(AIEnemy))
        {
            CorrectArrows += 1;
            if (unit.IsDead)
                UIFadeFactory.Instance.MakeMoveCoin(10, unit);
        }
    }

    void OnPlayerShoot(object obj)
    {
        ShootedArrows += 1;
    }

    void OnItemCollected(object obj)
    {
        BaseItem item = obj as BaseItem;
        BaseUnit unit = item.controllUnit;
        if (unit == null) { return; }

        switch (item.Type)
        {
            case ItemType.Health:
                unit.TakeHealthItem();
                break;
            case ItemType.Ice:
                // Ice collected by the Player freezes every living enemy; collected by any other
                // unit type, it freezes the player.
                if (unit.GetType() == typeof(Player))
                {
                    ExcuteIceOnEnemies();
                }
                else
                {
                    ExcuteIceOnPlayer();
                }

                break;
            case ItemType.Power:
                unit.TakePowerItem();
                break;
            case ItemType.Security:
                unit.TakeSecurity(5);
                break;
            case ItemType.Boom:
                break;
        }
    }

    void ExcuteIceOnEnemies()
    {
        var list = FindObjectsOfType<AIEnemy>();
        if (list == null) { return; }
        foreach (var item in list)
        {
            if (!item.IsDead)
            {
                item.FreezeIce();
            }
        }
    }

    void ExcuteIceOnPlayer()
    {
        var player = FindObjectOfType<Player>();
        if (player == null) { return; }
        player.FreezeIce();
    }

    void OnUnitDead(object ob)
    {
        if (isGameOver) { return; }
        // true means the player died; false means an enemy died.
        if ((bool)ob)
        {
            GameOver(2f);
        }
        else
        {
            Killed += 1;
            EnemyInWave -= 1;
            // Reaching zero moves to the next wave, and CheckCreateWave then resets EnemyInWave
            // for that wave.
            if (EnemyInWave <= 0)
            {
                CurrentWave += 1;
                CheckCreateWave(WaveSwitchTime, CurrentWave);
            }
        }
    }

    IEnumerator SpawnEnemiesRoutine(float delayTime, int EnemyNumber)
    {
        // delayTime is the pause between the last kill of a wave and the next wave's enemies.
        yield return new WaitForSeconds(delayTime);
        MapSpawner.Instance.MakeEnemy(EnemyNumber);
    }

    bool IsEnemyCleared()
    {
        var ems = FindObjectsOfType<AIEnemy>();
        foreach (var item in ems)
        {
            if (!item.IsDead) { return false; }
        }
        return true;
    }
    #endregion

    public void Replay()
    {
        VScenesManager.LoadScene("EndlessGame");
    }

    public void Menu()
    {
        VScenesManager.LoadScene("Home");
    }

    void GameOver(float delayShowTime)
    {
        Will_ToAndroid.ShowAD();
        isGameOver = true;
        bool isBest = false;
        // A run's score is the wave reached, e.g. dying in wave 7 with a stored high score of 5
        // stores 7 and marks the run as best.
        Score = CurrentWave;
        ItemSpawner itemSpawn = FindObjectOfType<ItemSpawner>();
        itemSpawn.StopSpawn();
        if (Score > HighScore)
        {

            HighScore = Score;
            isBest = true;
        }
        StartCoroutine(ShowDelayGameOverUI(isBest, currentWave, HeadShootArrows, Killed, delayShowTime));
        // Game.HighScore is also raised to the wave reached when it is lower.
        if (Game.HighScore < currentWave)
            Game.HighScore = currentWave;
    }

    IEnumerator ShowDelayGameOverUI(bool isBest, int wave, int headShot, int killNumber, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        SingleGameUI.Instance.ShowGameOver(isBest, wave, headShot, killNumber);
    }

    #region Using Booster
    public void UsingBooster(BoosterType type)
    {
        // Does nothing while the current player is dead.
        if (currentPlayer.IsDead) { return; }
        switch (type)
        {
            case BoosterType.Health:
                currentPlayer.TakeHealthItem();
                break;
            case BoosterType.Ice:
                // Unlike the Ice item, this booster always freezes the enemies.
                ExcuteIceOnEnemies();
                break;
            case BoosterType.Power:
                currentPlayer.TakePowerItem();
                break;
            case BoosterType.Security:
                currentPlayer.TakeSecurity(5);
                break;
            case BoosterType.Mana:
                currentPlayer.TakeFullMana();
                break;
        }
    }

    #endregion

    #region For Testing

    void PrintResult()
    {
        Debug.Log("ShootedArrows : " + ShootedArrows);
        Debug.Log("CorrectArrows : " + CorrectArrows);
        Debug.Log("HeadShootArrows : " + HeadShootArrows);
        Debug.Log("Killed : " + Killed);
    }
    #endregion

    /// <summary>
    /// Create player for continue when player die or create new one shot
    /// </summary>
    void CreatePlayer()
    {
        // A living player is kept; a new stone and player are made only when there is none or the
        // current one is dead.
        if (currentPlayer != null && !currentPlayer.IsDead) { return; }
        currentPlayerStone = MapSpawner.Instance.CreateStone().SetStoneSprite(true);
        currentPlayer = MapSpawner.Instance.CreatePlayer(dragController, currentPlayerStone);
        // From combined with SetRelative moves the stone from 20 units below its position up to
        // that position over 2 s.
        currentPlayerStone.transform.DOMoveY(-20, 2).From().SetEase(Ease.InOutSine).SetRelative().Play();
    }
}
