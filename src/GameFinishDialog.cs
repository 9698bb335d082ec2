/*
 * End-of-match dialog built on BaseDialog. It shows which player won and offers two scene loads,
 * Menu to Home and Replay to MapSelect. Show only forwards to the base pop-in.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFinishDialog : BaseDialog
{

    [SerializeField] private string Win1Content = "PLAYER 1 WIN!";

    [SerializeField] private string Win2Content = "PLAYER 2 WIN!";

    [SerializeField] private Text winInfoText;

    [SerializeField] private Button menuButton;
    [SerializeField] private Button replayButton;

    protected override void Awake()
    {
        // base.Awake has to run first, because it sets up the filled image and caches the backdrop
        // that Show tweens.
        base.Awake();
        menuButton.onClick.AddListener(OnMenuButtonClicked);
        replayButton.onClick.AddListener(OnReplayButtonClicked);
    }

    private void OnMenuButtonClicked()
    {
        VScenesManager.LoadScene("Home");
    }

    private void OnReplayButtonClicked()
    {
        VScenesManager.LoadScene("MapSelect");
    }

    public override BaseDialog Show(System.Action completion = null)
    {
        base.Show(completion);
        
        return this;
    }

    /// <summary>
    /// true selects Win1Content and false selects Win2Content; both strings can be changed in the
    /// Inspector.
    /// </summary>
    public void SetWinInfo(bool isPlayer1Win)
    {
        if (isPlayer1Win)
            winInfoText.text = Win1Content;
        else
            winInfoText.text = Win2Content;
    }
}
