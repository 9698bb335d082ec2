/*
 * Runs a two-player match in which each side is a Player standing on its own Stone. Unit-death
 * events carry a bool that tells whether player A died; the other side scores, the dead side is
 * rebuilt after delayCreateTime, and the first score to reach WinTargetNumber ends the match. Each
 * rebuild calls CheckMapLevel, which uses the number of deaths so far to start vertical stone
 * movement, show the middle stone and start its rotation. Item-collection events apply the item's
 * effect to the collecting unit or, for ice, to the opponent.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MultiplyGame : MonoBehaviour
{

    public int WinTargetNumber = 10;

    #region Player Control
    [Header("Player A")]
    [SerializeField] GameObject playerAPrefab;
    [SerializeField] Transform StartPosA;
    [SerializeField] DragShootController DragA;

    [Space]

    [Header("Player B")]
    [SerializeField] GameObject playerBPrefab;
    [SerializeField] Transform StartPosB;
    [SerializeField] DragShootController DragB;
    #endregion

    [Space]
    [Header("Map controll")]
    [SerializeField] ItemSpawner itemSpawner;

    [SerializeField] GameObject midStone;

    [SerializeField] DOTweenAnimation rotationStoneTween;

    [SerializeField]int matchAppearMove = 4;

    [SerializeField]int midStoneApper = 6;

    [SerializeField]int midStoneRotate = 8;
    Player playerA;

    Player playerB;

    Stone stoneA;

    Stone stoneB;

    int aScore = 0;

    int bScore = 0;

    int currentMatch = 0;

    MultiplyGameUI multiplyGameUI;


    public float delayCreateTime = 1.5f;

    void Start()
    {
        StartGame();
    }

    void StartGame()
    {
        this.RegisterListener(EventID.UnitDead, OnUnitDead);
        this.RegisterListener(EventID.ItemCollected, OnItemCollect);
        UpdateDisplayScore(aScore, bScore);
        StartCoroutine(DelayCreateA(0));
        StartCoroutine(DelayCreateB(0));
    }

    void OnItemCollect(object obj)
    {
        BaseItem item = obj as BaseItem;
        // controllUnit is set by BaseItem.Collected; when there is no collector, there is nothing
        // to apply.
        BaseUnit unit = item.controllUnit;
        if (unit == null) { return; }

        switch (item.Type)
        {
            case ItemType.Health:
                unit.TakeHealthItem();
                break;
            case ItemType.Ice:
                // Ice freezes the opponent: a collector tagged PlayerA freezes player B, and any
                // other collector freezes player A.
                if (unit.tag == TAGS.PlayerA)
                {
                    playerB.FreezeIce();
                }
                else
                {
                    playerA.FreezeIce();
                }
                break;
            case ItemType.Power:
                unit.TakePowerItem();
                break;
            case ItemType.Security:
                unit.TakeSecurity(5);
                break;
            // Boom needs no handling here, because BoomItem explodes from its own trigger.
            case ItemType.Boom:
                break;
        }
    }


    bool IsWined = false;
    void OnUnitDead(object obj)
    {
        // After a win, later death events are ignored, so the score stays fixed.
        if (IsWined) { return; }
        bool isDeadA = (bool)obj;
        currentMatch += 1;
        if (isDeadA)
        {
            bScore += 1;
            StartCoroutine(DelayCreateA(delayCreateTime));
        }
        else
        {
            StartCoroutine(DelayCreateB(delayCreateTime));
            aScore += 1;
        }
        UpdateDisplayScore(aScore, bScore);
        // Equality works because each event adds exactly one point, e.g. with a target of 10, the
        // death that takes a score from 9 to 10 ends the match.
        if (aScore == WinTargetNumber || bScore == WinTargetNumber)
        {
            // This cancels pending respawns, so no new player is created after the match is
            // decided.
            StopAllCoroutines();
            IsWined = true;
            // Passes true when player A won.
            MultiplyGameUI.Instance.ShowGameFinishDialog((aScore > bScore));
        }
    }

    /// <summary>
    /// Use it for when end game
    /// </summary>
    void EndGame()
    {

    }

    void CheckMapLevel()
    {
        // Because of >=, every spawn from the matchAppearMove-th death onward sets both stones
        // vertical; stones that are already moving ignore this through Stone.SetMove's guard.
        if (currentMatch >= matchAppearMove)
        {
            stoneA.SetMove(StoneMoveType.Verticle);
            stoneB.SetMove(StoneMoveType.Verticle);
        }

        // This is equality, so the middle stone is activated only by the spawn that follows death
        // number midStoneApper.
        if (currentMatch == midStoneApper)
        {
            midStone.SetActive(true);
        }

        if (currentMatch == midStoneRotate)
        {
            rotationStoneTween.DOPlay();
        }
    }


    IEnumerator DelayCreateA(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        GameObject objA = Instantiate(playerAPrefab);
        playerA = objA.GetComponent<Player>();
        //stone A
        stoneA = MapSpawner.Instance.CreateStone();
        stoneA.SetUnit(playerA);

        // Parenting makes the player ride along with the stone's tweens.
        playerA.transform.SetParent(stoneA.transform);

        playerA.transform.localPosition = new Vector3(0, MapSpawner.UnitPosY, 0);
        playerA.SetDrag(DragA);
        //move stone
        stoneA.transform.position = StartPosA.position;
        // The stone is activated last, after it is positioned, so Stone.OnEnable resets alpha, the
        // movement flag, physics and rotation on the placed stone.
        stoneA.gameObject.SetActive(true);
        CheckMapLevel();
    }

    IEnumerator DelayCreateB(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        GameObject objB = Instantiate(playerBPrefab);

        playerB = objB.GetComponent<Player>();
        //stone
        stoneB = MapSpawner.Instance.CreateStone();
        stoneB.SetUnit(playerB);
        playerB.transform.SetParent(stoneB.transform);
        playerB.transform.localPosition = new Vector3(0, MapSpawner.UnitPosY, 0);
        playerB.SetDrag(DragB);

        stoneB.transform.position = StartPosB.position;
        stoneB.gameObject.SetActive(true);
        CheckMapLevel();
    }

    void UpdateDisplayScore(int aScore, int bScore)
    {
        if (multiplyGameUI == null) { multiplyGameUI = FindObjectOfType<MultiplyGameUI>(); }
        multiplyGameUI.DisplayScoreA(aScore);
        multiplyGameUI.DisplayScoreB(bScore);
    }
}
