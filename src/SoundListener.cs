/*
 * Swaps this Image between the on and off sprites whenever Game.OnSoundChanged fires. It
 * subscribes in Awake and unsubscribes in OnDestroy, so it follows changes even while disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundListener : MonoBehaviour
{
    [SerializeField]
    private Sprite OnSprite, OffSprite;
    Image soundImage;

    void Awake()
    {
        soundImage = GetComponent<Image>();
        Game.OnSoundChanged += Game_OnSoundChanged;
    }

    void OnDestroy()
    {
        Game.OnSoundChanged -= Game_OnSoundChanged;
    }

    private void Game_OnSoundChanged(bool on)
    {
        Debug.Log("Game_OnSoundChanged: " + on);
        if (on)
        {
            soundImage.sprite = OnSprite;
        }
        else
        {
            soundImage.sprite = OffSprite;
        }
    }
}
