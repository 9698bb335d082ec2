/*
 * A countdown dialog. Show activates it and restarts a coroutine that displays Time down to 0, one
 * second per step, then raises OnCloseByTime and hides. The close button stops the count, hides
 * and raises OnCloseByButton. The continue button raises OnContinue only on the first click per
 * enable, and from the fifth click on it shows a fixed no-network message. Events start as empty
 * delegates, so raising them needs no null check.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class MapContinueDialog : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private Text countText;

    [SerializeField]
    private Button closeButton, continueButton;

    [SerializeField]
    private int Time = 10;
    public const string NO_NETWORK_CONTENT = "Sorry! Fail Load Video At The Time!";
    public Text noNetWork;

    #endregion


    #region Events
    public event Action OnCloseByButton = delegate { };

    public event Action OnContinue = delegate { };

    public event Action OnCloseByTime = delegate { };
    #endregion
    #region 

    IEnumerator counter;

    #endregion

    #region 
    public bool IsContinueClicked;
    public int ClickCount;
    #endregion

    #region 

    void Awake()
    {

        closeButton.onClick.AddListener(OnCloseButtonClicked);

        continueButton.onClick.AddListener(OnContinueButtonClicked);

    }

    void OnEnable()
    {
        noNetWork.text = "";
        IsContinueClicked = false;
        ClickCount = 0;
    }

    public virtual void OnCloseButtonClicked()
    {
        DisposeCounterRoutine();
        Hide();
        CallBackByCloseButton();
    }

    void OnContinueButtonClicked()
    {
        ClickCount++;
        // ClickCount > 4 means the fifth and later clicks show the message, even after OnContinue
        // has already fired.
        if (ClickCount > 4)
        {
            DisplayNoNetWork();
        }
        if (IsContinueClicked)
            return;
        IsContinueClicked = true;
        OnContinue();
    }

    #endregion

    public void Show()
    {
        gameObject.SetActive(true);
        // Stopping any running count first keeps repeated Show calls from running two countdowns
        // at once.
        DisposeCounterRoutine();
        StartCountRoutine();
    }

    void StartCountRoutine()
    {
        counter = ShowCountTimeRoutine();
        StartCoroutine(counter);
    }

    IEnumerator ShowCountTimeRoutine()
    {
        // With Time 10, the text shows 10 through 0, eleven values, so the timeout fires after
        // about eleven seconds.
        for (int displayTime = Time; displayTime >= 0; displayTime--)
        {
            countText.text = displayTime.ToString();
            yield return new WaitForSeconds(1f);
        }
        OnCloseByTime();
        Hide();
    }

    protected void DisposeCounterRoutine()
    {
        if (counter != null)
        {
            StopCoroutine(counter);
        }
    }

    public void Hide()
    {
        DisposeCounterRoutine();
        gameObject.SetActive(false);
    }

    protected void CallBackByCloseButton()
    {
        OnCloseByButton();
    }

    public void DisplayNoNetWork()
    {
        noNetWork.text = NO_NETWORK_CONTENT;
    }
}
