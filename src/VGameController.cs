/*
 * Static pause, resume and menu helpers that stop or restart scaled time and toggle the pause
 * dialog.
 */
using UnityEngine;

public class VGameController : Singleton<VGameController>
{
    public static void Pause()
    {
        Time.timeScale = 0;
        SingleGameUI.Instance.DisplayPauseDialog(true);
    }

    public static void Resume()
    {
        Time.timeScale = 1;
        SingleGameUI.Instance.DisplayPauseDialog(false);
    }

    public static void Menu()
    {
        Time.timeScale = 1;
        VScenesManager.LoadScene("Home");
    }
}
