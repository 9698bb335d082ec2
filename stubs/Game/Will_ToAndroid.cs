// Stand-in for the Android ad bridge: no ad service is here, so the ads only log; ExitGame quits.
using UnityEngine;

public static class Will_ToAndroid
{
    public static void ShowAD()
    {
        Debug.Log("ShowAD: no ad service is here");
    }

    public static void ShowVideoAD()
    {
        Debug.Log("ShowVideoAD: no ad service is here");
    }

    public static void ExitGame()
    {
        Application.Quit();
    }
}
