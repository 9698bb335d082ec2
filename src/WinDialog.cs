/*
 * Win dialog. Show activates it and fills in the finish time and bonus coins, and its buttons
 * raise OnBack or OnNext. On disable, both events are set to null, so each showing needs fresh
 * subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class WinDialog : MonoBehaviour
{
    #region Fields
    [SerializeField]
    private Button backButton;
    [SerializeField]
    private Button nextButton;
    [SerializeField]
    private Text timeText;

    [SerializeField]
    private Text bonusCoinText;

    #endregion
    #region Events

    public event Action OnNext = delegate { };

    public event Action OnBack = delegate { };
    #endregion

    #region Built-in Methods

    void Awake()
    {

        backButton.onClick.AddListener(OnBackButtonClicked);

        nextButton.onClick.AddListener(OnNextButtonClicked);

    }

    void OnBackButtonClicked()
    {
        OnBack();

    }

    void OnNextButtonClicked()
    {
        OnNext();

    }

    #endregion

    public void Show(float finshTime, int bonusCoin)
    {
        gameObject.SetActive(true);
        // The "0.00" format rounds to two decimals; for example, 3.14159 shows as 3.14.
        timeText.text = finshTime.ToString("0.00");
        bonusCoinText.text = bonusCoin.ToString();
    }

    void OnDisable()
    {
        ClearCallBacks();
    }

    void ClearCallBacks()
    {
        OnNext = null;
        OnBack = null;
    }

}
