/*
 * Holds the key of type T under which EnumFactory files a prefab and its pool.
 */
using UnityEngine;

public class PoolType<T> : MonoBehaviour
{
    public T Type;
}
