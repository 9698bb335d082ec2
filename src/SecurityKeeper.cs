/*
 * Limits the attached PointEffector2D to colliders on one named layer by turning the layer index
 * into a single-bit mask.
 */
using UnityEngine;

public class SecurityKeeper : MonoBehaviour
{
    PointEffector2D pointEffector;

    void Awake()
    {
        pointEffector = GetComponent<PointEffector2D>();
    }

    void SetColliderMask(string layerNamer)
    {
        int bitMask = LayerMask.NameToLayer(layerNamer);
        pointEffector.colliderMask = (1 << bitMask);
    }
}
