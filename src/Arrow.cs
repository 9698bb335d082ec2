/*
 * Runs a pooled 2D arrow. The arrow sits kinematic with its collider off until Shoot,
 * ShootWithVelocity or Fall hands it to physics. While it flies, FixedUpdate turns the sprite
 * along its velocity and applies wind when both game singletons exist. The first trigger with a
 * room, stone, defense or body calls StopAction, which freezes and flags it and starts a delayed
 * fade that deactivates it. Items are collected for the shooting unit instead. Reset and OnEnable
 * prepare the arrow for its next use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Arrow : MonoBehaviour
{
    [SerializeField] private Transform graphic;
    [SerializeField] public int Damage = 1;
    protected Rigidbody2D rib;
    public bool isShooting;
    private Collider2D mCollider;
    private const float InvisibleDuration = 5f;
    public bool IsStayed;
    public BaseUnit controlUnit;
    private GameObject colliderGameObject;
    public static WaitForSeconds delayDeactive;
    private SpriteRenderer graphicRender;

    public void Awake()
    {
        // The collider starts off so an unfired arrow cannot register hits; the shoot methods turn
        // it on.
        mCollider = GetComponent<Collider2D>();
        mCollider.enabled = false;
        rib = GetComponent<Rigidbody2D>();
        delayDeactive = new WaitForSeconds(InvisibleDuration);
        graphicRender = graphic.GetComponent<SpriteRenderer>();
    }

    private void OnEnable()
    {
        // A fade tween left over from a previous use would otherwise finish and deactivate the
        // reused arrow, so it is killed before opacity is restored.
        graphicRender.DOKill();
        graphicRender.color = Color.white;
    }

    private void FixedUpdate()
    {
        if(!isShooting)
        {
            return;
        }
        RotateArrowGraphic(rib.velocity);
        if(SingleGame.Instance != null && MapIncreamentHard.Instance != null)
        {
            // The wind is an impulse along +x scaled by the step time. For example, WindSpeed 2
            // with a 0.02 s fixed step adds 0.04 per step.
            Vector2 wind = MapIncreamentHard.Instance.WindSpeed * new Vector2(1f, 0);
            rib.AddForce(wind * Time.deltaTime, ForceMode2D.Impulse);
        }
    }

    private void RotateArrowGraphic(Vector2 direction)
    {
        // A mirrored arrow draws flipped, so the direction is negated. Velocity (3,4) becomes
        // (-3,-4), which gives an angle of about -126.9°.
        if(transform.localScale.x <0)
        {
            direction = Vector2.zero - direction;
        }
        float rotation = Mathf.Atan2(direction.y, direction.x)*Mathf.Rad2Deg;
        graphic.transform.rotation = Quaternion.Euler(0f, 0f, rotation);
    }

    public void Shoot(Vector2 force, BaseUnit unit)
    {
        transform.SetParent(null);
        controlUnit = unit;
        mCollider.enabled = true;
        rib.isKinematic = false;
        isShooting = true;
        // SetParent(null) keeps the world scale, so lossyScale now equals the arrow's own scale. A
        // mirrored arrow's impulse (4,2) becomes (-4,-2).
        if (Mathf.Sign(transform.lossyScale.x) <0)
        {
            force = Vector2.zero - force;
        }
        
        rib.AddForce(force, ForceMode2D.Impulse);
    }

    public void ShootWithVelocity(Vector2 velocity, BaseUnit unit)
    {
        // With a NaN x the arrow is not fired and stays kinematic with its collider off. Unlike
        // Shoot, it is also not unparented.
        if(float.IsNaN(velocity.x))
        {
            return;
        }
        else
        {
            controlUnit = unit;
            mCollider.enabled = true;
            rib.isKinematic = false;
            isShooting = true;
            rib.angularVelocity = 0f;
            // x is always mirrored, so (5,3) becomes (-5,3). Spin is cleared first so leftover
            // rotation does not carry over.
            velocity.x = -velocity.x;
            rib.velocity = velocity;
        }
    }

    /// <summary>
    /// Puts the arrow back into its unfired state for reuse. The sprite colour is restored in
    /// OnEnable, not here.
    /// </summary>
    public void Reset()
    {
        mCollider.enabled = false;
        transform.SetParent(null);
        graphic.localRotation = Quaternion.Euler(0f,0f,0f);
        isShooting = false;
        rib.angularVelocity =0f;
        rib.velocity = Vector2.zero;
        rib.isKinematic = true;
        transform.localScale = Vector3.one;
        IsStayed = false;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // After StopAction, every later trigger is ignored.
        if(IsStayed)
        {
            return;
        }
        colliderGameObject = col.gameObject;
        if(colliderGameObject.CompareTag(TAGS.Room)) // Ngoài room
        {
            // The arrow stops where it is without being reparented.
            FinishOnRoom();
            return;
        }
        if(colliderGameObject.CompareTag(TAGS.Stone) || colliderGameObject.CompareTag(TAGS.MidStone))
        {
            // The arrow is parented to the stone so it moves with it.
            FinishOn(col.transform);
            return;
        }
        if(colliderGameObject.CompareTag(TAGS.Arrow))
        {
            // Hitting another arrow only zeroes velocity, and the checks continue. The DefenseA
            // case below also continues to the item and body checks.
            CollisionArrow();
        }
        else if(colliderGameObject.CompareTag(TAGS.DefenseA))
        {
            FinishOn(col.transform);
        }
       BaseItem item = col.GetComponent<BaseItem>();
       if(item)
       {
            // controlUnit is null for arrows launched by Fall. The arrow keeps flying after
            // collecting an item.
            item.Collected(controlUnit);
            this.PostEvent(EventID.ItemCollected, item);
            return;
       }
       BodyElement bodyElement = col.GetComponent<BodyElement>();
       if(bodyElement)
       {
           CollisionInfo info = default(CollisionInfo);
           info.bodyType = bodyElement.BodyType;
           info.Damage = Damage;
           // The hit point is nudged 0.25 along the horizontal travel direction: moving left from
           // (2,1) gives (1.75,1). Mathf.Sign(0) is 1.
           info.Pos = rib.position + new Vector2(0.25f*Mathf.Sign(rib.velocity.x), 0f);
           info.Velocity = Velocity;
           info.UnitId = bodyElement.unit.GetInstanceID();
           info.bodyElenemt = bodyElement;
           this.PostEvent(EventID.UnitCollisionArrow, info);
           // The info is built before this call because the default effect runs StopAction, which
           // zeroes rib.velocity.
           ApplyEffectBody(bodyElement);
           return;
       }
        
    }

    /// <summary>
    /// Subclasses can override what a body hit does; by default the arrow sticks to the body.
    /// </summary>
    public virtual void ApplyEffectBody(BodyElement bodyElement)
    {
        FinishOn(bodyElement.transform);
    }

    public void FinishOn(Transform parent)
    {
        StopAction();
        // Keeping the world position leaves the arrow where it hit while it follows the parent
        // from then on.
        transform.SetParent(parent, true);
    }
    private void FinishOnRoom()
    {
        StopAction();
    }

    private void StopAction()
    {
        IsStayed = true;
        isShooting = false;
        mCollider.enabled = false;
        rib.isKinematic = true;
        rib.velocity = Vector2.zero;
        rib.angularVelocity = 0f;
        // Unity refuses to start a coroutine on an inactive object, so this check is needed.
        if (this.gameObject.activeInHierarchy)
        {
            StartCoroutine(DeActiveRoutine());
        }
        
    }

    private void CollisionArrow()
    {
        rib.velocity = Vector2.zero;
    }
    private IEnumerator DeActiveRoutine()
    {
        // The arrow waits 5 s, fades over 1 s and then deactivates, so it disappears about 6 s
        // after stopping.
        yield return new WaitForSeconds(InvisibleDuration);
        graphicRender.DOFade(0f, 1f).Play().OnComplete(()=> 
        {
            gameObject.SetActive(false);
        });
    }

    public Vector2 Velocity {
        get
        {
            return rib.velocity;
        }
    }

    public ArrowType Type {
        // This needs an ArrowPoolID on the same object and looks it up on every read.
        get =>   GetComponent<ArrowPoolID>().Type;
        private set{ }
    }

    public void Fall()
    {
        transform.SetParent(null);
        // The random impulse has a length of at most 5 and no owner. Shoot still flips it for
        // mirrored arrows.
        Shoot(UnityEngine.Random.insideUnitCircle*5f, null);
    }

    public void FadeForMidStone(float duration)
    {
        // Stopping the pending DeActiveRoutine and any tween leaves this fade alone to deactivate
        // the object.
        StopAllCoroutines();
        graphicRender.DOKill();
        graphicRender.DOFade(0f, duration).Play().OnComplete(() => 
        {
            gameObject.SetActive(false);
        });
    }
}
