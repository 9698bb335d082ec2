/*
 * SoundClick makes any Button play the clip named "click" through the SoundManager singleton.
 * SoundManager indexes its clips by name in Start. It mutes background audio when
 * Game.OnSoundChanged reports sound off and plays one-shots only while Game.SoundOn is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundClick : MonoBehaviour
{
    Button button;
    void Awake()
    {
        button = GetComponent<Button>();
        if (button)
        {
            button.onClick.AddListener(OnButtonClicked);
        }
    }

    void OnButtonClicked()
    {
        SoundManager.Instance.PlayOneShot("click");
    }
}

public class SoundManager : Singleton<SoundManager>
{
    [SerializeField]
    AudioSource playOneShotAudio;

    [SerializeField]
    AudioSource backgroundAudio;

    [SerializeField]
    AudioClip[] sounds;
    Dictionary<string, AudioClip> soundDic = new Dictionary<string, AudioClip>();
    void Start()
    {
        foreach (AudioClip clip in sounds)
        {
            // Dictionary.Add throws on a second clip with the same name, so clip names must be
            // unique.
            soundDic.Add(clip.name, clip);
        }
        Game.OnSoundChanged += Game_OnSoundChanged;
    }

    private void Game_OnSoundChanged(bool isOn)
    {
        if (backgroundAudio == null)
        {
            return;
        }
        backgroundAudio.mute = !isOn;
    }

    public void PlayOneShot(string name)
    {
        if (playOneShotAudio == null)
        {
            return;
        }
        if (Game.SoundOn)
        {
            // The indexer throws KeyNotFoundException for a name with no matching clip.
            playOneShotAudio.PlayOneShot(soundDic[name]);
        }
    }

    void OnDestroy()
    {
        Game.OnSoundChanged -= Game_OnSoundChanged;
    }
}
