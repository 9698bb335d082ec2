using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Pool keyed by T; each prefab must carry a PoolType&lt;T&gt; with a unique Type or Awake throws
/// on the duplicate key.
/// </summary>
public class EnumFactory<T> : MonoBehaviour
{
    // Key = Type của enemy or weapon, Value là prefab tương ứng của enemy or weapon
    private Dictionary<T, GameObject> prefabsDic = new Dictionary<T, GameObject>();

    [SerializeField] private GameObject[] prefabs;
    // Key = Type của enemy or weapon, Value là Hàng đợi, có 1 tham số là GameObject

    private Dictionary<T, Queue<GameObject>> poolDic = new Dictionary<T, Queue<GameObject>>();

    public virtual void Awake()
    {
        foreach (GameObject prefab in prefabs)
        {
            T type = prefab.GetComponent<PoolType<T>>().Type;

            // thêm prefab chứa componennt PoolType(thuộc Character hoặc Weapon) vào prefabsDic
            prefabsDic.Add(type, prefab);

            // add type của prefab vào Key của poolDic, tạo 1 hàng đợi mới chứa các object con của prefab đó
            poolDic.Add(type, new Queue<GameObject>());
        }
    }

    /// <summary>
    /// Reuses the first inactive instance of the type, otherwise instantiates and pools a new one.
    /// </summary>
    public GameObject Spawn(T type)
    {
        foreach (var item in poolDic[type])
        {
            // A destroyed instance is skipped, so the search goes on to the next one.
            if (item == null)
                continue;

            if (!item.activeInHierarchy)
            {
                item.SetActive(true);
                return item;
            }
        }

        GameObject newItem = Instantiate(prefabsDic[type]);
        poolDic[type].Enqueue(newItem);
        return newItem;
    }

    /// <summary>
    /// Like Spawn, but above Max live instances it recycles the oldest.
    /// </summary>
    public GameObject SpawnWithMax(T type, int Max)
    {

        int count = 0;
        // Destroyed instances are dropped first, so neither the reuse nor the recycling returns one.
        poolDic[type] = new Queue<GameObject>(poolDic[type].Where(g => g != null));
        foreach (var item in poolDic[type])
        {
            if (!item.activeInHierarchy)
            {
                item.SetActive(true);

                // Moves the reused item to the back of the queue, so the front stays the oldest.
                poolDic[type] = new Queue<GameObject>(poolDic[type].Where(g => g != item));
                poolDic[type].Enqueue(item);
                return item;
            }
            count++;
        }

        Debug.Log("Display Object Pool: " + count);

        // Dequeue and re-enqueue rotate the queue, returning the oldest still-active instance
        // without reactivating it.
        if (count > Max)
        {
            var element = poolDic[type].Dequeue();
            poolDic[type].Enqueue(element);
            return element;
        }

        GameObject newItem = Instantiate(prefabsDic[type]);
        poolDic[type].Enqueue(newItem);
        return newItem;
    }
}
