/*
 * Pops a dialog in and out over a dimmed backdrop, which is the parent's Image. Awake turns the
 * dialog's own Image into a vertical Filled image at full fill and caches the parent Image, so
 * Awake must run before Show or Hide. Show activates the parent and the dialog, then fades and
 * scales them in. Hide runs the reverse and deactivates both only once the scale tween ends.
 * Completion callbacks run after the scale tween.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public abstract class BaseDialog : MonoBehaviour
{
    [Header("Fill Effect")]
    private Image.FillMethod fillMethod = Image.FillMethod.Vertical;

    private float ShowDuration = .2f;
    /// <summary>
    /// No value is given here, so it stays 0 and the hide tweens finish almost at once.
    /// </summary>
    private float HideDuration;
    
    private Image containImage;
    private Image parentImage;

    protected virtual void Awake()
    {
        containImage = GetComponent<Image>();
        containImage.type = Image.Type.Filled;
        containImage.fillMethod = fillMethod;
        containImage.fillAmount = 1;

        parentImage = transform.parent.GetComponent<Image>();
    }

    public virtual BaseDialog Show(Action completion = null)
    {
        transform.parent.gameObject.SetActive(true);
        gameObject.SetActive(true);
        ShowTweenEffect(completion);

        return this;
    }

    public virtual BaseDialog Hide(Action completion = null)
    {
        HideTweenEffect(completion);
        
        return this;
    }

    private BaseDialog ShowTweenEffect(Action completion = null)
    {
        // Fades the backdrop to alpha 150/255, about 0.59, over ShowDuration (0.2 s).
        parentImage.DOFade(150.0f / 255.0f, ShowDuration).Play();
        // Resetting to zero scale makes every Show grow the dialog from nothing.
        transform.localScale = Vector3.zero;
        transform.DOScale(1.0f, ShowDuration).SetEase(Ease.InOutBounce).Play().OnComplete(() =>
        {
            if (completion != null)
            {
                completion.Invoke();
            }
        });

        return this;
    }

    private void HideTweenEffect(Action completion = null)
    {
        parentImage.DOFade(0, HideDuration).Play();
        transform.DOScale(0, HideDuration).SetEase(Ease.InSine).Play().OnComplete(() =>
        {
            // Deactivation waits for OnComplete so the shrink stays visible until it ends.
            transform.parent.gameObject.SetActive(false);
            gameObject.SetActive(false);

            if (completion != null)
            {
                completion.Invoke();
            }
        });
    }
}
