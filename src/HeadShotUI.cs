/*
 * Plays a pop-and-fade effect on this object's SpriteRenderer. It then deactivates the object so
 * the object can be shown again later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HeadShotUI : MonoBehaviour
{
    [SerializeField] private float scaleDuration = 500.0f / 1000.0f;
    [SerializeField] private Ease scaleEase = Ease.OutBounce;

    [SerializeField] private float fadeDuration = 1.0f;

    SpriteRenderer render;

    Sequence sequence;



    [SerializeField] private Color mainColor = Color.red;
    private void Awake()
    {
        render = GetComponent<SpriteRenderer>();
    }

    public void ShowEffect()
    {
        // Fetches the renderer again in case ShowEffect runs before Awake.
        if (render == null)
        {
            render = GetComponent<SpriteRenderer>();
        }

        render.color = mainColor;

        transform.localScale = Vector3.one * 0.65f;
        // With the defaults this takes 0.5 s, then the rise and the fade both end 1.5 s later,
        // because the fade waits 0.5 s and the move lasts 0.5 s plus fadeDuration.
        transform.DOScale(1.0f, scaleDuration).SetEase(scaleEase).Play().OnComplete(()=> {

            // SetRelative makes 2.0 an upward offset from the current position.
            transform.DOMoveY(2.0f, 0.5f + fadeDuration).SetRelative().SetEase(Ease.InOutSine).Play();
            render.DOFade(0, fadeDuration).SetDelay(0.5f).Play().OnComplete(()=> {
                gameObject.SetActive(false);
            });
        });
    }
}
