/*
 * Copies followTarget's world position onto this object every frame.
 */
using UnityEngine;

public class IKFollow : MonoBehaviour
{
    [SerializeField]
    private Transform followTarget;
    void Update()
    {
        transform.position = followTarget.transform.position;
    }
}
