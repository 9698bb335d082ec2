/*
 * Generic persistent singleton. The first instance to wake registers itself and survives scene
 * loads, and duplicates destroy their own GameObject. Reading Instance before any instance exists
 * creates a GameObject named after the type.
 */
using UnityEngine;



namespace BraveLin
{
    public class Singleton<T>:MonoBehaviour where  T:MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = CreatNewInstance();
                }

                return instance;
            }
        }


        public virtual void Awake()
        {
            if (instance == null)
            {
                instance = GetComponent<T>();
                DontDestroyOnLoad(gameObject);
                Debug.Log("1");
            }
            else if (instance != null && instance.GetInstanceID() != GetInstanceID())
            {
                Debug.Log("2");
                Destroy(gameObject);
            }
        }

        

        private static T CreatNewInstance()
        {
            GameObject g = new GameObject(typeof(T).ToString());
            // AddComponent runs Awake on the new component, which finds instance still null and
            // registers itself before the assignment in the getter.
            return g.AddComponent<T>();
        }
    }
    
    
}
