/*
 * Generic singleton base. Instance returns the registered T, creating a new GameObject with T
 * added if none exists. Awake keeps the first instance across scene loads and destroys the whole
 * GameObject of any later duplicate.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject(typeof(T).ToString()).AddComponent<T>();
            }
            return instance;
        }
        private set
        {
        }
    }

    public virtual void Awake()
    {
        if (instance == null)
        {
            instance = GetComponent<T>();
            DontDestroyOnLoad(gameObject);
            return;
        }
        if (instance.GetInstanceID() != GetInstanceID())
        {
            Destroy(gameObject);
        }
    }
}
