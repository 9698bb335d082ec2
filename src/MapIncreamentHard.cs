/*
 * Holds per-wave difficulty settings and applies them when UpdateWithWave is called with a new
 * wave number. It looks up the enemy count, the enemy shoot speed and the arrow accuracy radius
 * for that wave and stores them in public fields that other code reads. It also triggers map
 * events: the player stone starts moving at one wave, and the middle stone appears, rotates and
 * fades on a repeating schedule. Instance is set in Awake, so callers rely on this object having
 * woken first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapIncreamentHard : MonoBehaviour
{
    public static MapIncreamentHard Instance;

    [Header("Objects")]
    public float WindSpeed = 0;

    [SerializeField] float MaxWindSpeed = 5f;

    [SerializeField] float WindChangeTime = 10;

    [SerializeField, Range(0, 30)] float ScaleWindForce = 10;

    [SerializeField] int WindAppear = 15;

    [SerializeField]int StartMovePlayerStone =4;

    [SerializeField, Header("Secen Waves")] MidStone midStone;

    [SerializeField]int MidStoneLoop = 12;

    [SerializeField]int MidStoneAppear = 7;

    [SerializeField]int MidStoneRotate = 10;

    [Header("Enemy Numbers By Wave")]
    public int EnemyNumber = 1; //Number of Enemies in each wave

    [SerializeField] List<WaveToEnemyNumber> wavesToEnemyNumber;

    [SerializeField] int ItemSpawnStartWave = 1;

    [SerializeField] float ReduceTime = 0.05f;
    [SerializeField] float MinSpawnItemTime = 2f;
    [SerializeField] float MaxSpawnItemTime = 5f;

    [Header("SpawnItem")]
    ItemSpawner itemSpawner;

    [SerializeField]
    List<WaveToShootSpeed> waveToShootSpeed;

    [Header("Wave to Enemy Speed")]
    public float EnemyShootSpeed = 1;

    [SerializeField] float DefaultSpeed = 1;

    [SerializeField, Range(0, 2)]float ScaleSpeedFix = 1;

    [SerializeField] List<WaveToExactly> wavesToExactly;
    [Header("Calculate Exactly Arrow")]
    public float ExactlyRadius = 15;
    [SerializeField] float MaxExactlyRadius = 15f;
    [SerializeField] float MinExactlyRadius = 5f;
    [SerializeField] float Exactlydelta = 0.125f;


    void Awake()
    {
        Instance = this;
        itemSpawner = FindObjectOfType<ItemSpawner>();
    }

    public void UpdateWithWave(int CurrentWave)
    {
        UpdateArrowExactly(CurrentWave);

        UpdateEnemyNumber(CurrentWave);

        if (CurrentWave == StartMovePlayerStone) { StartMoveStonePlayer(); }

        // With MidStoneLoop 12 and MidStoneAppear 7, the stone appears at waves 7, 19 and 31 and
        // fades at 12, 24 and 36 (the check below), so it stays for five waves in each cycle.
        if (CurrentWave % MidStoneLoop == MidStoneAppear)
        {
            midStone.Appear();
        }

        // This is equality, not modulo, so the rotation is started only once, at wave
        // MidStoneRotate.
        if (CurrentWave == MidStoneRotate)
        {
            midStone.Rotate();
        }

        if (CurrentWave % MidStoneLoop == 0)
        {
            midStone.FadeExit();
        }

        UpdateEnemyShootSpeed(CurrentWave);
    }


    void UpdateEnemyShootSpeed(int currentWave)
    {
        // The list is indexed by wave − 1. For example, with 5 entries, waves 1–5 use the list and
        // wave 6 onward uses DefaultSpeed.
        if (currentWave <= waveToShootSpeed.Count)
        {
            EnemyShootSpeed = waveToShootSpeed[currentWave - 1].Speed;
        }
        else
        {
            EnemyShootSpeed = DefaultSpeed;
        }
        // ScaleSpeedFix scales both list values and the default, e.g. speed 2 with a fix of 0.5
        // gives 1.
        EnemyShootSpeed *= ScaleSpeedFix;
    }


    //move player stone from horizontal to verticle
    void StartMoveStonePlayer()
    {
        MapSpawner.Instance.SetMove(true);
        if (SingleGame.Instance.currentPlayerStone != null)
        {
            SingleGame.Instance.currentPlayerStone.SetMove(StoneMoveType.Verticle);
        }
    }

    void UpdateEnemyNumber(int currentWave)
    {
        Debug.Log("UpdateEnemyNumber :" + currentWave);
        // The first entry whose Wave matches wins. Waves with no entry keep the previous
        // EnemyNumber, so the list only needs the waves where the count changes.
        foreach (var waveToEnemy in wavesToEnemyNumber)
        {
            if (waveToEnemy.Wave == currentWave)
            {
                EnemyNumber = waveToEnemy.EnemyNumber;
                break;
            }
        }
    }

    void UpdateArrowExactly(int currentWave)
    {
        // Waves past the end of the list use 1, which gives the minimum radius.
        float Exactly = 1;
        if (currentWave <= wavesToExactly.Count)
        {
            Exactly = wavesToExactly[currentWave - 1].Exactly;
        }

        // A lower Exactly widens the radius, e.g. MinExactlyRadius 5 with Exactly 0.5 gives 10,
        // and with 0.1 gives 50.
        ExactlyRadius = MinExactlyRadius / Exactly;

        // This is zero only when MinExactlyRadius is zero; 0.9 is then used instead.
        if (ExactlyRadius == 0)
        {
            ExactlyRadius = 0.9f;
        }
    }
}

[System.Serializable]
public class WaveToEnemyNumber
{
    public int Wave = 1;

    public int EnemyNumber = 1;
}

[System.Serializable]
public class WaveToShootSpeed
{
    public float Speed = 1f;
}

[System.Serializable]
public class WaveToExactly
{
    [Range(0.1f, 1)] public float Exactly = 1f;
}
