/*
 * Holds the pooled bow a unit carries: it picks a random sprite, draws a three-point string each
 * frame and launches one loaded arrow at a time. The owning unit calls Setup to attach the bow and
 * its hand IK, sets power while aiming, then calls InsertArrow and one of the shoot methods. Power
 * arrows also launch two side arrows. Fall drops the bow as a physics object and hides it after
 * five seconds, and OnEnable restores it for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseBow : MonoBehaviour
{
    [Header("References")]
    [SerializeField]
    Transform leftBowPos;
    [SerializeField]
    Transform rightBowPos;
    [SerializeField]
    Transform centerBowPos;
    [SerializeField]
    Transform arrowHolder;
    [Header("Shoot Power")]
    [Range(0, 1)]
    public float power;
    [SerializeField]
    Transform MaxPos;
    LineRenderer bowLine;
    public Arrow currentArrow;
    BaseUnit controlUnit;
    [SerializeField]
    GameConfig gameConfig;
    Rigidbody2D rib;
    public List<Sprite> ListIMGBow = new List<Sprite>();

    /// <summary>
    /// Awake runs before OnEnable, so rib is assigned before ResetPooling first uses it.
    /// </summary>
    private void Awake()
    {
        Debug.Log("AwaKKKKKKE");
        bowLine = GetComponentInChildren<LineRenderer>();
        bowLine.sortingLayerName = "StickMan";
        bowLine.sortingOrder = 0;
        rib = GetComponent<Rigidbody2D>();
        RanDowmBow();
    }

    private void OnEnable()
    {
        Debug.Log("ONEEEEEEENBLE");
        ResetPooling();
    }

    private void Update()
    {
        DrawBowLine();
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so any sprite can be chosen; the list
    /// needs at least one entry for the index to be valid.
    /// </summary>
    private void RanDowmBow()
    {
        int rand = Random.Range(0, ListIMGBow.Count);
        GetComponent<SpriteRenderer>().sprite = ListIMGBow[rand];
    }

    /// <summary>
    /// The hand IK becomes a child of the string centre, so as DrawBowLine moves centerBowPos with
    /// power, the hand follows it.
    /// </summary>
    public void Setup(Transform parent, Transform hankIK, BaseUnit controlUnit)
    {
        transform.SetParent(parent);
        transform.position = parent.position;
        transform.rotation = parent.rotation;
        transform.localScale = Vector3.one;
        hankIK.SetParent(centerBowPos);
        hankIK.localPosition = Vector3.zero;
        hankIK.rotation = centerBowPos.rotation;
        hankIK.localScale = Vector3.one;
        this.controlUnit = controlUnit;
    }

    string arrowLayer;
    /// <summary>
    /// A loaded arrow that is not Normal is kept and the call does nothing, so a power arrow is not
    /// swapped out. A loaded Normal arrow is hidden and replaced by a new one from the factory on
    /// the given layer.
    /// </summary>
    public void InsertArrow(ArrowType arrowType, string arrowLayerName)
    {
        arrowLayer = "arrowLayerName";
        if (currentArrow != null)
        {
            if (currentArrow.Type != ArrowType.Normal)
                return;
            currentArrow.gameObject.SetActive(false);
        }
        var pArrow = ArrowFactory.Instance.Spawn(arrowType);
        currentArrow = pArrow.GetComponent<Arrow>();
        currentArrow.Reset();
        currentArrow.gameObject.layer = LayerMask.NameToLayer(arrowLayerName);
        currentArrow.transform.SetParent(arrowHolder);
        Util.ResetTransform(currentArrow.transform);
    }

    /// <summary>
    /// One WaitForSeconds is shared by every bow, so each Deactive coroutine waits five seconds
    /// without allocating a new instruction.
    /// </summary>
    public static WaitForSeconds delayHiden = new WaitForSeconds(5);
    bool OnUnit = true;
    /// <summary>
    /// Launch velocity is the bow's right axis times the clamped power times XBowPower: power 0.5
    /// with XBowPower 20 gives a speed of 10. Without a loaded arrow nothing happens. Power returns
    /// to 0 so the string springs back.
    /// </summary>
    public void Shoot()
    {
        Debug.Log("ShootControl");
        if (currentArrow != null)
        {
            currentArrow.transform.SetParent(null);
            power = Mathf.Clamp(power, 0, 1.0f);
            // Start Shoot
            Vector3 dir = transform.right * power * gameConfig.XBowPower;
            currentArrow.Shoot(dir, controlUnit);
            power = 0;
            if (currentArrow.Type == ArrowType.Power)
            {
                var arrowLeftObject = ArrowFactory.Instance.Spawn(ArrowType.Power);
                var arrow1 = arrowLeftObject.GetComponent<Arrow>();
                arrow1.Reset();
                arrow1.gameObject.layer = currentArrow.gameObject.layer;
                // The side arrows start from the holder; Arrow.Shoot unparents them, as it does
                // the main arrow.
                arrow1.transform.SetParent(arrowHolder);
                Util.ResetTransform(arrow1.transform);
                // Rotate(10) turns the direction 10 degrees counter-clockwise and Rotate(-10)
                // turns it clockwise, giving a three-arrow spread.
                Vector2 dirLeft = ((Vector2)dir).Rotate(10);
                arrow1.Shoot(dirLeft, controlUnit);

                var arrowRightObject = ArrowFactory.Instance.Spawn(ArrowType.Power);
                var arrow2 = arrowRightObject.GetComponent<Arrow>();
                arrow2.Reset();
                arrow2.gameObject.layer = currentArrow.gameObject.layer;
                arrow2.transform.SetParent(arrowHolder);
                Util.ResetTransform(arrow2.transform);
                Vector2 dirRight = ((Vector2)dir).Rotate(-10);
                arrow2.Shoot(dirRight, controlUnit);
            }
            // End Shoot
            currentArrow = null;
        }
    }

    /// <summary>
    /// The angle becomes the vector (Velocity·cos a, Velocity·sin a), so 10 at 30 degrees gives
    /// about (8.66, 5), and the arrow is given this velocity directly.
    /// </summary>
    public void ShootExactly(float Velocity, float angle)
    {
        if (currentArrow != null)
        {
            currentArrow.transform.SetParent(null);
            power = Mathf.Clamp(power, 0, 1.0f);
            // Start Shoot
            float radian = angle * Mathf.Deg2Rad;
            Vector2 dir = new Vector2(Velocity * Mathf.Cos(radian), Velocity * Mathf.Sin(radian));
            currentArrow.ShootWithVelocity(dir, controlUnit);
            power = 0;
            if (currentArrow.Type == ArrowType.Power)
            {
                var arrowLeftObject = ArrowFactory.Instance.Spawn(ArrowType.Power);
                var arrow1 = arrowLeftObject.GetComponent<Arrow>();
                arrow1.Reset();
                arrow1.gameObject.layer = currentArrow.gameObject.layer;
                // The main arrow is already unparented, so the side arrows copy its world pose
                // instead of starting from the holder.
                arrow1.transform.position = currentArrow.transform.position;
                arrow1.transform.rotation = currentArrow.transform.rotation;
                Vector2 dirLeft = dir.Rotate(10);
                arrow1.ShootWithVelocity(dirLeft, controlUnit);

                var arrowRightObject = ArrowFactory.Instance.Spawn(ArrowType.Power);
                var arrow2 = arrowRightObject.GetComponent<Arrow>();
                arrow2.Reset();
                arrow2.gameObject.layer = currentArrow.gameObject.layer;
                arrow2.transform.position = currentArrow.transform.position;
                arrow2.transform.rotation = currentArrow.transform.rotation;
                Vector2 dirRight = dir.Rotate(-10);
                arrow2.ShootWithVelocity(dirRight, controlUnit);
            }
            // End Shoot
            currentArrow = null;
        }
    }

    /// <summary>
    /// The random impulse has a magnitude of up to 2. Clearing OnUnit makes DrawBowLine draw a
    /// straight string, and any loaded arrow falls with the bow.
    /// </summary>
    public void Fall()
    {
        transform.SetParent(null);
        rib.isKinematic = false;
        rib.AddForce(Random.insideUnitCircle * 2, ForceMode2D.Impulse);
        OnUnit = false;
        if (currentArrow)
            currentArrow.Fall();
        StartCoroutine(Deactive());
    }

    void ResetPooling()
    {
        transform.SetParent(null);
        rib.isKinematic = true;
        rib.velocity = Vector2.zero;
        rib.angularVelocity = 0;
        OnUnit = true;
    }

    IEnumerator Deactive()
    {
        yield return delayHiden;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// While the bow is carried, the string centre lerps from the midpoint of the tips toward
    /// MaxPos by power: 0 leaves it at the midpoint, 0.5 puts it halfway and 1 puts it at MaxPos.
    /// </summary>
    void DrawBowLine()
    {
        if (OnUnit)
        {
            centerBowPos.position = Vector3.Lerp((leftBowPos.position + rightBowPos.position) / 2, MaxPos.position, power);
            bowLine.SetPosition(0, leftBowPos.position);
            bowLine.SetPosition(1, centerBowPos.position);
            bowLine.SetPosition(2, rightBowPos.position);
        }
        else
        {
            bowLine.SetPosition(0, leftBowPos.position);
            bowLine.SetPosition(1, (leftBowPos.position + rightBowPos.position) / 2);
            bowLine.SetPosition(2, rightBowPos.position);
        }
    }
}

public static class Vector2Extension
{
    /// <summary>
    /// Rotates a vector around the origin
    /// </summary>
    /// <param name="v">The vector to rotate.</param>
    /// <param name="degrees">The rotation angle in degrees.</param>
    /// <returns>Rotated vector</returns>
    public static Vector2 Rotate(this Vector2 v, float degrees)
    {
        // This is the 2D rotation matrix, counter-clockwise for positive degrees: (1,0) rotated by
        // 10 gives about (0.985, 0.174). v is a struct copy, so the caller's vector is unchanged.
        float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
        float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);

        float tx = v.x;
        float ty = v.y;
        v.x = (cos * tx) - (sin * ty);
        v.y = (sin * tx) + (cos * ty);
        return v;
    }
}
