using UnityEngine;

/// <summary>
/// PauseDialog for multiplayer: Replay reloads the two-player match.
/// </summary>
public class MutilplyPauseDialog : PauseDialog
{
    protected override void OnReplayButtonClicked()
    {
        Time.timeScale = 1;
        VScenesManager.LoadScene("Multiply");
    }
}
