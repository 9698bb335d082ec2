/*
 * Controls the middle obstacle stone: Appear restores its start position, color and collider,
 * Rotate plays its rotation tween, and FadeExit fades it and the arrows stuck in it before
 * deactivating it.
 */
using DG.Tweening;
using UnityEngine;

public class MidStone : MonoBehaviour
{

    [SerializeField] DOTweenAnimation moveInAnimation;

    [SerializeField] DOTweenAnimation moveAroundAnimation;

    [SerializeField] DOTweenAnimation rotateAnimation;

    [SerializeField] SpriteRenderer stoneRender;

    Vector3 originPos;

    [SerializeField] float FadeDuration = 0.5f;

    void Awake()
    {
        originPos = transform.position;
    }

    public void Appear()
    {
        gameObject.SetActive(true);
        transform.position = originPos;
        stoneRender.GetComponent<Collider2D>().enabled = true; 
        // White resets the alpha that FadeExit lowered to 0.
        stoneRender.color = Color.white;
    }

    public void Rotate()
    {
        rotateAnimation.DOPlay();
    }

    public void FadeExit()
    {
        FadeAllArrow();
        // The collider is disabled before the fade, so arrows stop hitting the stone while it
        // disappears.
        stoneRender.GetComponent<Collider2D>().enabled = false;
        stoneRender
        .DOFade(0, FadeDuration)
        .SetDelay(0.1f)
        .Play()
        .OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    void FadeAllArrow()
    {
        var arrows = GetComponentsInChildren<Arrow>();
        foreach (var item in arrows)
        {
            item.FadeForMidStone(FadeDuration);
        }
    }
}
