/*
 * Wraps one rigid body part of a unit. StartRagdoll frees it and enables its hinge, and AddForce
 * then gives it an instant impulse.
 */
using UnityEngine;

public class BodyElement : MonoBehaviour
{
    public BodyType BodyType;
    private Rigidbody2D rib;
    private HingeJoint2D hinge;
    public BaseUnit unit;

    private GameObject colliderGameObject;

    private void Awake()
    {
        hinge = GetComponent<HingeJoint2D>();
        rib = GetComponent<Rigidbody2D>();
    }

    public void StartRagdoll()
    {
        rib.isKinematic = false;
        var ik = GetComponent<HingeJoint2D>();
        if (ik)
        {
            ik.enabled = true;
        }
    }

    public void AddForce(Vector2 force)
    {
        rib.AddForce(force, ForceMode2D.Impulse);
    }

    /// <summary>
    /// Gravity is zeroed so the set velocity is kept.
    /// </summary>
    public void SetVelocity(Vector2 velocity)
    {
        rib.gravityScale = 0;
        rib.velocity = velocity;
    }
}
