/*
 * A player-driven unit that pays mana for each shot. Mana regenerates every frame up to MaxMana,
 * drag events from the controller passed to SetDrag aim and fire the bow, and the mana ratio is
 * sent to the game UI. It starts with a 2.5 second shield and full mana.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Player : BaseUnit
{
    [SerializeField]
    private float MaxMana = 100;

    [SerializeField]
    float RegenManaSpeed = 10;

    [SerializeField]
    float priceManaToShot = 10;

    [SerializeField]
    float manaShootCorrectExtra = 5;


    private float mana;

    private DragShootController dragController;

    public float power;

    public override void Awake()
    {
        base.Awake();
        TakeSecurity(2.5f);
        mana = MaxMana;
    }

    private void Update()
    {
        // RegenManaSpeed is per second: at 10, and 60 frames per second, each frame adds about
        // 0.17.
        mana = Mathf.Clamp(mana + RegenManaSpeed * Time.deltaTime,0,MaxMana);
        DisplayManaUI();
    }

    private void DragController_OnDragShoot(Vector2 direction)
    {
        if (IsDead) return;
        // A frozen unit cannot shoot, so it spends no mana.
        if (IsFreeze || mana < priceManaToShot) return;
        mana -= priceManaToShot;
        Shoot(power);
    }

    private void DragController_OnDragMove(bool isDrag, Vector2 direction)
    {
        if (IsDead) return;
        // Aiming is ignored while mana cannot pay for a shot.
        if (mana < priceManaToShot)
        {
            return;
        }
        if (isDrag)
        {
            power = GetPower(direction);
            UpdateShooting(direction, power);
        }
    }

    private float GetPower(Vector2 direction)
    {
        // A drag of length 8 gives power 0.8; longer drags exceed 1 and are clamped later.
        return direction.magnitude *0.1f;
    }

    public void SetDrag(DragShootController drag)
    {
        dragController = drag;
        dragController.OnDragMove += DragController_OnDragMove;
        dragController.OnDragShoot += DragController_OnDragShoot;
        dragController.AllowDrag(true);
    }

    /// <summary>
    /// This requires SetDrag to have run. After its coroutines stop, the player is destroyed 10
    /// seconds later, with stuck arrows cleared first.
    /// </summary>
    public override void Dead()
    {
        dragController.AllowDrag(false);
        base.Dead();
        StopAllCoroutines();
        StartCoroutine(DestroyRoutine(10.0f));
    }

    public override void Shoot(float power)
    {
        Debug.Log("Shoot");
        if (IsFreeze) return;
        this.PostEvent(EventID.PlayerShoot, this);
        base.Shoot(power);
        DisplayManaUI();
    }

    void DisplayManaUI()
    {
        if (IsDead) return;
        if (SingleGameUI.Instance != null)
        {
            float ratio = mana / MaxMana;
            SingleGameUI.Instance.UpdateManaUI(ratio);
        }
    }

    IEnumerator DestroyRoutine(float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        ClearArrow();
        Destroy(gameObject);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // A player never given a drag controller has no handlers to remove.
        if (dragController == null)
            return;
        dragController.OnDragMove -= DragController_OnDragMove;
        dragController.OnDragShoot -= DragController_OnDragShoot;
    }


    public void AddManaWhenShootCorrect(bool isHeadShot)
    {
        // A headshot doubles the reward, so 5 becomes 10, and the total is capped at MaxMana.
        float manaToAdd =  isHeadShot? 2*manaShootCorrectExtra:manaShootCorrectExtra;
        mana = Mathf.Clamp(mana + manaToAdd,0,MaxMana);
        DisplayManaUI();
    }
    public void TakeFullMana()
    {
        mana = MaxMana;
    }

}
