/*
 * On every enable, this kills the transform's running tweens so an earlier scale tween cannot
 * interfere. It then sets scale to zero and tweens it to 1 after Delay, over Duration.
 */
using UnityEngine;
using DG.Tweening;

public class ShowEffectDialog : MonoBehaviour
{
    #region Fields
    [SerializeField]
    private Ease EaseType;

    [SerializeField]
    private float Duration = 0.5f;

    [SerializeField]
    private float Delay;

    #endregion

    #region

    void OnEnable()
    {
        transform.localScale = Vector3.zero;

        transform.DOKill();

        transform.DOScale(1, Duration).SetEase(EaseType).SetDelay(Delay).Play();

    }
    #endregion
}
