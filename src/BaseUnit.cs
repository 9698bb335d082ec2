/*
 * Shared behaviour of an archer unit. Awake gathers the body parts, hooks the arrow-hit event,
 * sets two hit points and equips a bow with a normal arrow. Aiming goes through UpdateShooting,
 * which after one arming call turns the animator off, rotates the arms and passes power to the
 * bow. Shoot then fires, and a short coroutine re-enables the animator and reloads. Hits arrive as
 * UnitCollisionArrow events and reduce health, and at zero the unit becomes a ragdoll. Items add
 * health, timed power arrows or a timed shield, while ice freezes the unit and a blast kills it if
 * it is unshielded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public abstract class BaseUnit : MonoBehaviour
{
    public bool IsPowing;
    private IEnumerator powerRoutine;

    public float PowerTime = 5.0f;
    int health;
    [SerializeField]
    string arrowLayerName;
    /// <summary>
    /// Every write raises OnHealthChanged with the new health and HealthMax, so listeners see
    /// damage, healing and SetHealth alike.
    /// </summary>
    int Health
    {
        set
        {
            health = value;
            if (OnHealthChanged != null)
                OnHealthChanged(health, HealthMax);
        }
        get
        {
            return health;
        }
    }

    public event Action<int, int> OnHealthChanged;
    [Header("Bow")]
    protected BaseBow currentBow;
    [SerializeField]
    Transform bowHolder;
    [Header("Ik - Line Bow")]
    [SerializeField]
    Transform handIk;
    [Header("Effects")]
    [SerializeField]
    private Image iceImage;
    private float iceDuration = 4.0f;

    protected bool IsFreeze;

    [Header("Security")]
    [SerializeField]
    protected SecurityKeeper securityKeeper;

    private int HealthMax;
    BodyElement[] bodys;
    private Dictionary<BodyType, BodyElement> bodyDic = new Dictionary<BodyType, BodyElement>();

    [HideInInspector]
    public Transform rightHand;
    [HideInInspector]
    public Transform leftHand1;
    [HideInInspector]
    public Transform leftHand2;
    Animator animator;
    bool isShooting;
    public Transform hipTranforms;
    /// <summary>
    /// Each BodyType may appear only once among the child parts, since Dictionary.Add throws on a
    /// repeated key. The hand and hip references come from the same loop.
    /// </summary>
    public virtual void Awake()
    {
        animator = GetComponent<Animator>();
        bodys = Util.GetAllTypeInChild<BodyElement>(transform);
        this.RegisterListener(EventID.UnitCollisionArrow, UnitCollisoinArrow);

        foreach (var body in bodys)
        {
            body.unit = this;
            if (body.BodyType == BodyType.RightHand1)
                rightHand = body.transform;
            if (body.BodyType == BodyType.Body2)
                hipTranforms = body.transform;
            if (body.BodyType == BodyType.LeftHand1)
                leftHand1 = body.transform;
            if (body.BodyType == BodyType.LeftHand2)
                leftHand2 = body.transform;
            bodyDic.Add(body.BodyType, body);
        }
        SetHealth(2);
        SetBow(BowType.X2);
        InsertArrow(ArrowType.Normal);
    }

    protected void SetBow(BowType bowType)
    {
        if (currentBow != null)
        {
            currentBow.gameObject.SetActive(false);
            currentBow = null;
        }
        var pBow = BowFactory.Instance.Spawn(bowType);
        currentBow = pBow.GetComponent<BaseBow>();
        currentBow.Setup(bowHolder, handIk, this);
    }

    private void SetAnim(int _id)
    {
        animator.SetInteger("StatusAnim", _id);
    }

    protected void InsertArrow(ArrowType arrowType)
    {
        currentBow.InsertArrow(arrowType, arrowLayerName);
    }

    protected void UpdateShooting(Vector2 direction, float power)
    {
        if (IsFreeze) return;
        bool isPlayerB = this.gameObject.CompareTag(TAGS.PlayerB);
        var angle = Util.GetAngleFromDirection(direction, isPlayerB);
        // Angles below 8 or above 170 degrees leave the aim and power unchanged.
        if (angle < 8 || angle > 170) return;
        UpdateShooting(angle, power);
    }

    protected void UpdateShooting(float angle, float power)
    {
        if (IsFreeze) return;

        // The first call after a shot, hit or idle reset only arms aiming and returns; later calls
        // pose the arms and set power.
        if (!isShooting)
        {
            isShooting = true;
            return;
        }

        // The animator is disabled so it cannot overwrite the hand rotations set below. Shoot
        // depends on this, since it refuses to fire while the animator is active.
        if (animator.isActiveAndEnabled) animator.enabled = false;
        rightHand.transform.localRotation = Quaternion.Euler(0, 0, angle);
        leftHand1.transform.localRotation = Quaternion.Euler(0, 0, angle + 180);
        leftHand2.transform.localRotation = Quaternion.Euler(0, 0, 180);

        UpdatePower(power);
    }

    protected void UpdatePower(float power)
    {
        if (!isShooting) return;
        power = Mathf.Clamp(power, 0, 1.0f);
        currentBow.power = power;
    }

    public virtual void Shoot(float power)
    {
        // Firing needs the aiming pose, because the animator must be off. A pending reload is
        // cancelled before a new one starts, so only one arrow is inserted 0.1 s later.
        if (IsFreeze || currentBow == null || IsDead || animator.isActiveAndEnabled) return;
        currentBow.power = power;
        currentBow.Shoot();
        isShooting = false;
        if (rewindtor != null) { StopCoroutine(rewindtor); }
        rewindtor = RewindArrow(0.1f);
        StartCoroutine(rewindtor);
        SoundManager.Instance.PlayOneShot("shoot");
    }

    public virtual void ShootExactly(Transform target, float angle)
    {
        if (IsFreeze || currentBow == null || IsDead) return;
        var arrow = currentBow.currentArrow;
        if (arrow == null) return;
        float gravity = arrow.GetComponent<Rigidbody2D>().gravityScale;
        Vector3 pos = arrow.transform.position;
        Vector3 targetPos = target.transform.position;

        // Only the y part of a random point in a sphere of ExactlyRadius is used, so the aim point
        // moves up or down by at most that radius.
        Vector3 randomPos = UnityEngine.Random.insideUnitSphere * MapIncreamentHard.Instance.ExactlyRadius;

        targetPos = targetPos + new Vector3(0, randomPos.y, 0);

        float MaxPower = 30;
        float velocity = Util.CalculateExactlyVelocity(pos, targetPos, angle, gravity);
        // Power maps velocity onto 0..1 against a maximum of 30: a velocity of 15 gives 0.5, and
        // anything above 30 gives 1.
        float power = velocity / MaxPower;
        power = Mathf.Clamp01(power);
        currentBow.power = power;

        isShooting = false;
        animator.enabled = true;
        animator.SetInteger("StatusAnim", 0);
        currentBow.ShootExactly(velocity, angle);
        if (rewindtor != null) { StopCoroutine(rewindtor); }
        rewindtor = RewindArrow(0.1f);
        StartCoroutine(rewindtor);
        power = 0;
        SoundManager.Instance.PlayOneShot("shoot");

    }

    IEnumerator rewindtor;
    /// <summary>
    /// After the delay the unit returns to the idle animation and loads a power arrow while
    /// IsPowing is set, otherwise a normal one.
    /// </summary>
    IEnumerator RewindArrow(float delay)
    {
        yield return new WaitForSeconds(delay);
        animator.enabled = true;
        animator.SetInteger("StatusAnim", 0);
        if (IsPowing)
        {
            InsertArrow(ArrowType.Power);
        }
        else
        {
            InsertArrow(ArrowType.Normal);
        }
    }

    void UnitCollisoinArrow(object ob)
    {
        if (IsDead) return;
        CollisionInfo info = (CollisionInfo)ob;
        // Every unit receives each hit event, so hits aimed at another instance are dropped here.
        if (info.UnitId != this.GetInstanceID())
            return;
        Debug.Log("Info Velocity: " + info.Velocity);
        if (info.bodyType == BodyType.Head)
        {
            // Head hits deal triple damage, so damage 1 becomes 3, enough to kill a unit with the
            // starting 2 health. The coin check compares the exact runtime type, so subclasses of
            // AIEnemy do not match.
            TakeDamge(info.Damage * 3);
            UIFadeFactory.Instance.MakeHeadShoot(this);
            if (this.GetType() == typeof(AIEnemy))
            {
                if (IsDead)
                {
                    UIFadeFactory.Instance.MakeMoveCoin(10, this);
                }
            }
            this.PostEvent(EventID.UnitHeadHitDamage, this);
        }
        else
        {
            TakeDamge(info.Damage);
            if (this.GetType() == typeof(AIEnemy))
            {
                if (IsDead)
                {
                    UIFadeFactory.Instance.MakeMoveCoin(5, this);
                }
            }
        }
        if (!IsFreeze) BeHit();

        ParticleFactory.Instance.MakeBlood(info.bodyElenemt.transform, info.Pos, info.Velocity * -1);
        // The ragdoll push goes to the body part that was hit, using the arrow's velocity.
        if (IsDead)
            Ragdoll(bodyDic[info.bodyType], info.Velocity);
    }

    /// <summary>
    /// Only the horizontal part of the force is applied, scaled by a random factor from 0.5 to 1.
    /// The bow's Fall starts its hide timer after Dead has stopped the bow's coroutines, so that
    /// timer still runs.
    /// </summary>
    void Ragdoll(BodyElement element, Vector2 force)
    {
        var st = transform.parent.GetComponent<Stone>();
        if (st)
        {
            st.Fall();
        }
        transform.SetParent(null);
        animator.enabled = false;
        handIk.gameObject.SetActive(false);
        Debug.Log("Element force: " + element.name);
        foreach (var body in bodys)
        {
            body.StartRagdoll();
        }
        element.AddForce(new Vector2(force.x * UnityEngine.Random.Range(0.5f, 1.0f), 0));
        if (currentBow)
            currentBow.Fall();
    }

    public virtual void SetHealth(int health)
    {
        Health = health;
        HealthMax = health;
    }

    /// <summary>
    /// The IsDead guard keeps a dead unit from posting UnitDead twice. The event carries whether
    /// this unit is tagged PlayerA.
    /// </summary>
    public virtual void TakeDamge(int Damage)
    {
        if (IsDead) return;
        Health -= Damage;
        if (IsDead)
        {
            this.PostEvent(EventID.UnitDead, this.gameObject.CompareTag(TAGS.PlayerA));
            Dead();
        }
        if (Health > 0)
            SoundManager.Instance.PlayOneShot("behit");
        else
            SoundManager.Instance.PlayOneShot("die");
    }

    public bool IsDead
    {
        get
        {
            return Health <= 0;
        }
        private set
        {

        }
    }


    /// <summary>
    /// Clearing the ice also calls OnIceEffectComplete, so subclasses are notified on death as well
    /// as on thaw.
    /// </summary>
    public virtual void Dead()
    {
        ClearIce();
        securityKeeper.gameObject.SetActive(false);
        Debug.Log("Dead");
        if (currentBow)
            currentBow.StopAllCoroutines();
    }

    /// <summary>
    /// Arrows stuck in any body part are detached and hidden, so they are not destroyed along with
    /// the unit.
    /// </summary>
    protected void ClearArrow()
    {
        foreach (var body in bodys)
        {
            var arrows = body.GetComponentsInChildren<Arrow>();
            for (int i = 0; i < arrows.Length; i++)
            {
                Arrow arrow = arrows[i];
                arrow.transform.SetParent(null);
                arrow.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resets aiming, so the next UpdateShooting call only re-arms, and plays animation state 1.
    /// </summary>
    protected virtual void BeHit()
    {
        isShooting = false;
        animator.enabled = true;
        animator.SetInteger("StatusAnim", 1);
    }

    protected void RunIdle()
    {
        animator.enabled = true;
        animator.SetInteger("StatusAnim", 0);
        isShooting = false;
    }

    public void FreezeIce()
    {
        iceImage.gameObject.SetActive(true);
        animator.enabled = false;
        isShooting = false;
        // Stops every coroutine on this unit, including the re-arm and power timers, so a frozen
        // unit may be left without an arrow until it is re-armed some other way, and the power
        // effect ends with its timer.
        StopAllCoroutines();
        IsPowing = false;
        StartCoroutine(IceRoutine());
        iceImage.DOFillAmount(1.0f, 0.5f).Play().OnComplete(() =>
        {
            //DO Nothing
        });
    }

    IEnumerator IceRoutine()
    {
        IsFreeze = true;
        yield return new WaitForSeconds(iceDuration);
        ClearIce();
    }

    void ClearIce()
    {
        IsFreeze = false;
        iceImage.gameObject.SetActive(false);
        iceImage.fillAmount = 0.0f;
        OnIceEffectComplete();
    }

    protected virtual void OnIceEffectComplete()
    {
        Debug.LogWarning("OnIceEffectComplete not implements");
    }

    public void TakeHealthItem()
    {
        if (IsDead) return;

        Health = HealthMax;
        ParticleFactory.Instance.MakeHealth(transform);
    }

    /// <summary>
    /// Each pickup replaces the bow, loads a power arrow and restarts the PowerTime timer, so a
    /// second pickup extends the effect instead of ending on the first timer.
    /// </summary>
    public void TakePowerItem()
    {
        if (IsDead) return;

        SetBow(BowType.X2);
        InsertArrow(ArrowType.Power);
        if (powerRoutine != null) { StopCoroutine(powerRoutine); }
        powerRoutine = PowerRoutor();
        StartCoroutine(powerRoutine);

    }

    IEnumerator PowerRoutor()
    {
        IsPowing = true;
        yield return new WaitForSeconds(PowerTime);
        IsPowing = false;

    }

    public void TakeSecurity(float delayTime)
    {
        if (IsDead) return;
        // The shield pops in by scaling from 0 to 2 over half a second with a bounce.
        securityKeeper.transform.localScale = Vector3.zero;
        securityKeeper.transform.DOScale(2, 0.5f).SetEase(Ease.OutBounce).Play();
        securityKeeper.gameObject.SetActive(true);
        // The timer runs on the shield's own object, so StopAllCoroutines on this unit does not
        // cut it short; a new shield stops the older timer.
        securityKeeper.StopAllCoroutines();
        securityKeeper.StartCoroutine(SecurityDurationRoutine(delayTime));
    }

    IEnumerator SecurityDurationRoutine(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        securityKeeper.gameObject.SetActive(false);
    }


    /// <summary>
    /// An active shield blocks the blast entirely. Otherwise the unit takes damage equal to its
    /// health, and the push applies even if the unit was already dead.
    /// </summary>
    public void TakeBoomEffect(ForceBoom forceBoom)
    {
        if (securityKeeper.gameObject.activeInHierarchy) return;

        if (!IsDead)
            TakeDamge(this.Health);

        RagdollByBoom(forceBoom.transform, forceBoom.ForceMagnitude);
    }

    void RagdollByBoom(Transform boomCenter, float force)
    {
        Transform stoneTransform = transform.parent;
        if (stoneTransform != null)
        {
            var st = stoneTransform.GetComponent<Stone>();
            if (st)
            {
                st.Fall();
            }
            transform.SetParent(null);
        }
        animator.enabled = false;
        if (handIk != null && handIk.gameObject != null)
            handIk.gameObject.SetActive(false);

        foreach (var body in bodys)
        {
            body.StartRagdoll();
        }
        foreach (var body in bodys)
        {
            // The impulse is force times the offset from the blast centre, so farther parts are
            // pushed harder: a part 2 units away with force 3 gets an impulse of 6.
            Vector2 direction = (Vector2)body.transform.position - (Vector2)boomCenter.position;
            Vector2 forceResult = force * direction.magnitude * direction.normalized;
            body.AddForce(forceResult);
        }
    }
    public float GetHandAngle()
    {
        // localEulerAngles.z lies in 0..360, so the result lies in -90..270.
        return rightHand.localEulerAngles.z - 90;
    }

    public virtual void OnDestroy()
    {
        this.RemoveListener(EventID.UnitCollisionArrow, UnitCollisoinArrow);
    }
}

/// <summary>
/// Head hits deal triple damage, Body2 marks the hip, and the hand values select the arm parts that
/// aiming rotates.
/// </summary>
public enum BodyType
{
    Head,
    Body,
    Body2,
    RightHand1,
    RightHand2,
    LeftHand1,
    LeftHand2,
    LeftLeg,
    RightLeg,
}
