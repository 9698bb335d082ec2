/*
 * Destroys its own GameObject a set number of seconds after it wakes, one second by default.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour
{
    [SerializeField] private float Time = 1;

    private void Awake()
    {
        Destroy(gameObject,Time);
    }
}
