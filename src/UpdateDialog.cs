/*
 * Update prompt built on BaseDialog. Show(version, header, content) opens the dialog, fills the
 * texts and stores the version. Skip, Later and Update each raise OnUpdateDialogResult with their
 * result and that version. The buttons do not hide the dialog themselves; that is left to the
 * subscriber.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpdateDialog : BaseDialog
{
    [SerializeField] private Text headerText;
    [SerializeField] private Text contentText;
    [SerializeField] private Button skipButton;
    [SerializeField] private Button laterButton;
    [SerializeField] private Button updateButton;

    /// <summary>
    /// The empty default handler lets the event be raised without a null check.
    /// </summary>
    public event Action<UpdateDialogResult, string> OnUpdateDialogResult = (a, b) => { };

    /// <summary>
    /// This value is reported if a button is clicked before Show stores a real version.
    /// </summary>
    private string version = "1.0.0";

    protected override void Awake()
    {
        base.Awake();
        skipButton.onClick.AddListener(OnSkipButtonClicked);
        laterButton.onClick.AddListener(OnLaterButtonClicked);
        updateButton.onClick.AddListener(OnUpdateButtonClicked);
    }

    public void Show(string version, string header, string content)
    {
        base.Show();

        headerText.text = header;
        contentText.text = MakeBreakLines(content);
        this.version = version;
    }

    private void OnSkipButtonClicked()
    {
        OnUpdateDialogResult(UpdateDialogResult.SKIP, version);
    }

    private void OnLaterButtonClicked()
    {
        OnUpdateDialogResult(UpdateDialogResult.LATER, version);
    }

    public static string MakeBreakLines(string content)
    {
        // Each period becomes a line break and is dropped: "Fixes bugs. Faster." splits into
        // "Fixes bugs", " Faster" and "", giving "Fixes bugs\n Faster\n".
        var arrString = content.Split('.');
        return string.Join("\n", arrString);
    }

    private void OnUpdateButtonClicked()
    {
        OnUpdateDialogResult(UpdateDialogResult.UPDATE, version);
    }
}
