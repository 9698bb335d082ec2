/*
 * Shows an arrow count passed to Show. When its button is pressed, it hides itself first and then
 * raises OnGotIt. OnGotIt starts as an empty delegate, so raising it with no subscribers needs no
 * null check.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MoreArrowCallBackDialog : MonoBehaviour
{
    #region Fields
    [SerializeField]
    private Text arrowNumberText;

    [SerializeField]
    private Button gotItButton;

    #endregion
    #region Events

    public event Action OnGotIt = delegate { };
    #endregion

    #region

    void Awake()
    {
        gotItButton.onClick.AddListener(OnGotItButtonClicked);

    }

    void OnGotItButtonClicked()
    {
        Hide();
        OnGotIt();
    }

    #endregion

    public void Show(int arrow)
    {
        gameObject.SetActive(true);
        arrowNumberText.text = arrow.ToString();
    }

    public void Hide()
    {

        gameObject.SetActive(false);

    }
}
