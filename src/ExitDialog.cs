/*
 * Confirmation dialog built on BaseDialog: Yes quits the application, and No closes the dialog
 * with the base hide tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitDialog : BaseDialog
{
    [SerializeField] private Button yesButton;
    [SerializeField] private Button noButton;

    // Start is called before the first frame update
    void Start()
    {
        yesButton.onClick.AddListener(OnYesButtonClicked);
        noButton.onClick.AddListener(OnNoButtonClicked);
    }

    private void OnYesButtonClicked()
    {
        // Application.Quit has no effect inside the Unity Editor.
        Application.Quit();
    }

    private void OnNoButtonClicked()
    {
        Hide();
    }

}
