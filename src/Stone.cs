/*
 * A platform that a unit stands on. Each activation resets it to a still, kinematic, upright state
 * with its health bar visible. SetMove starts one looping tween, and Fall drops the stone under
 * physics and deactivates it three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

public class Stone : MonoBehaviour
{
    HealthBar healthBar;

    [SerializeField]
    SpriteRenderer spriteRender;
    Rigidbody2D rib;
    CanvasGroup canvasGroup;
    void Awake()
    {
        healthBar = GetComponentInChildren<HealthBar>();
        spriteRender = GetComponent<SpriteRenderer>();
        rib = GetComponent<Rigidbody2D>();
        canvasGroup = healthBar.GetComponent<CanvasGroup>();
    }

    public Stone SetUnit(BaseUnit baseUnit)
    {
        healthBar.SetUnit(baseUnit);
        return this;
    }
    void OnEnable()
    {
        canvasGroup.alpha = 1;
        // Clearing IsMoving lets SetMove start a new tween after the stone is reused.
        IsMoving = false;
        rib.isKinematic = true;
        transform.rotation = Quaternion.identity;
        // Child arrows still active from earlier hits are hidden.
        var arrows = GetComponentsInChildren<Arrow>();
        foreach (var item in arrows)
        {
            item.gameObject.SetActive(false);
        }
    }

    bool IsMoving = false;

    public Stone SetMove(StoneMoveType moveType)
    {
        // Only the first call after activation takes effect; later calls return without changing
        // the motion.
        if (IsMoving) { return this; }
        IsMoving = true;
        transform.DOKill();
        switch (moveType)
        {
            case StoneMoveType.Horizontal:
                // Moves to the absolute x of 1.5 over 3 s and back, repeating forever.
                transform.DOMoveX(1.5f, 3).SetLoops(-1, LoopType.Yoyo).Play();
                break;
            case StoneMoveType.Verticle:
                transform.DOMoveY(1.5f, 3).SetLoops(-1, LoopType.Yoyo).Play();
                break;
            default:
                break;
        }
        return this;
    }

    public void Fall()
    {
        transform.DOKill();
        StartCoroutine(DeActiveRountine(3));
        canvasGroup.DOFade(0, 0.5f).Play();
    }

    IEnumerator DeActiveRountine(float delayTime)
    {
        // Turning off kinematic lets gravity and physics take over; zeroing the velocity makes the
        // stone start falling from rest.
        rib.isKinematic = false;
        rib.velocity = Vector2.zero;
        yield return new WaitForSeconds(delayTime);
        gameObject.SetActive(false);
    }

    public Stone SetStoneSprite(bool isPlayer)
    {
        return this;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
