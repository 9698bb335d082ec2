/*
 * Spawns a random prefab from itemPrefabs every Rate seconds at a random point between
 * StartTransform and EndTransform; each routine restarts itself after spawning, and StopSpawn ends
 * the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemSpawner : MonoBehaviour
{
    [SerializeField] Transform StartTransform;

    [SerializeField] Transform EndTransform;

    [Header("Spawn Control")]
    float Rate = 6;

    [SerializeField] List<GameObject> itemPrefabs;

    void Awake()
    {
        Spawn();
    }

    public void Spawn()
    {
        StartCoroutine(SpawnRoutine());
    }

    IEnumerator SpawnRoutine()
    {
        yield return new WaitForSeconds(Rate);
        var prefab = Util.RadomFromList(itemPrefabs);
        Debug.Log("Radom Item:" + prefab.name);
        GameObject obj = Instantiate(prefab, transform.position, Quaternion.identity);
        // Random.value lies in [0, 1] and interpolates along the segment, e.g. 0.25 places the
        // item a quarter of the way from start to end.
        Vector3 tranformPosition = StartTransform.position + (Random.value * (EndTransform.position - StartTransform.position));
        obj.transform.position = tranformPosition;
        StartCoroutine(SpawnRoutine());

    }

    public void StopSpawn()
    {
        StopAllCoroutines();
    }
}
