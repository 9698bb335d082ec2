/*
 * Plays a looping finger-swipe hint. A DOTween sequence waits, shows a line and two circles at
 * Start, and moves this object to End while the line end and end circle follow it. After a pause
 * it hides them. Each play bumps a PlayerPrefs counter, and once the counter reaches
 * DisplayNumber, Awake hides the hint instead; TEST forces it to play. A MapPlayer.FirstShooted
 * event hides it early.
 */
using UnityEngine;
using DG.Tweening;

public class FingerTutorial : MonoBehaviour
{
    private const string FINGER_KEY = "FINGER_KEY_1";
    [SerializeField]
    private int DisplayNumber = 2;
    [SerializeField]
    private Ease EaseType;
    [SerializeField]
    private float MoveDuration = 2;
    [SerializeField]
    private float DelayMove = 0.2f;
    [SerializeField]
    private LineRenderer lineRender;
    [SerializeField]
    private GameObject startCircle, endCircle;

    [SerializeField]
    private int Loop = 5;
    [SerializeField]
    private float LastInterval = 1;
    [SerializeField]
    private Vector3 Start, End;
    [SerializeField]
    private bool TEST;
    int displayedNumber;
    Sequence sequence;
    SpriteRenderer render;
    void Awake()
    {
        render = GetComponent<SpriteRenderer>();
        // This holds earlier plays, or 0 if nothing is stored. With DisplayNumber 2, loads with
        // counts 0 and 1 play and raise the count to 2, and the third load hides.
        displayedNumber = PlayerPrefs.GetInt(FINGER_KEY, 0);
        if (TEST)
        {
            Run();
            return;
        }
        if (displayedNumber >= DisplayNumber)
        {
            Hide();
        }
        else
        {
            Run();
        }
    }

    void OnEnable()
    {
        MapPlayer.FirstShooted += MapPlayer_FirstShooted;
    }

    void OnDisable()
    {
        MapPlayer.FirstShooted -= MapPlayer_FirstShooted;
    }

    void MapPlayer_FirstShooted()
    {
        Debug.Log("FIRST SHOOTED!");
        Hide();
    }

    void Update()
    {

    }

    void Run()
    {
        displayedNumber++;
        PlayerPrefs.SetInt(FINGER_KEY, displayedNumber);
        transform.position = Start;
        sequence = DOTween.Sequence();
        sequence.AppendInterval(DelayMove).AppendCallback(StartLine);

        sequence.Append(transform.DOMove(End, MoveDuration).SetEase(EaseType).OnUpdate(LineUpdate));

        sequence.AppendInterval(LastInterval).AppendCallback(EndLine);

        // With Loop 5, the delay, move and pause run five times in a row.
        sequence.SetLoops(Loop);

        sequence.Play();
    }

    private void LineUpdate()
    {
        // Index 1 is the line's moving end; index 0 was pinned to Start in StartLine.
        lineRender.SetPosition(1, transform.position);
        endCircle.transform.position = transform.position;
    }

    void StartLine()
    {
        startCircle.SetActive(true);
        endCircle.SetActive(true);
        lineRender.gameObject.SetActive(true);
        lineRender.SetPosition(0, Start);
        startCircle.transform.position = Start;
        endCircle.transform.position = Start;
    }

    void EndLine()
    {
        startCircle.SetActive(false);
        endCircle.SetActive(false);
        lineRender.gameObject.SetActive(false);
    }

    void Hide()
    {
        sequence.Kill();
        gameObject.SetActive(false);
        EndLine();
    }


}
