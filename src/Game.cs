using System;
using UnityEngine;

/// <summary>
/// Player-wide state kept in PlayerPrefs: gold, high score, shots fired and the sound switch.
/// </summary>
public class Game : Singleton<Game>
{
    public static event Action<int> OnGoldChanged = delegate { };
    public static event Action<bool> OnSoundChanged = delegate { };

    public static int Gold
    {
        get { return PlayerPrefs.GetInt("Gold", 0); }
        set
        {
            PlayerPrefs.SetInt("Gold", value);
            OnGoldChanged(value);
        }
    }

    /// <summary>
    /// Same key as SingleGame's own high score, so both read the best wave reached.
    /// </summary>
    public static int HighScore
    {
        get { return PlayerPrefs.GetInt("HighScore", 0); }
        set { PlayerPrefs.SetInt("HighScore", value); }
    }

    public static int Shooted
    {
        get { return PlayerPrefs.GetInt("Shooted", 0); }
        set { PlayerPrefs.SetInt("Shooted", value); }
    }

    public static bool SoundOn
    {
        get { return PlayerPrefs.GetInt("SoundOn", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("SoundOn", value ? 1 : 0);
            OnSoundChanged(value);
        }
    }

    public static void RateMe()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public void NotifyInformationToUI()
    {
        OnGoldChanged(Gold);
        OnSoundChanged(SoundOn);
    }
}
