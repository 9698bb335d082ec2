/*
 * Abstract persistent singleton. The first instance to wake stores itself in Instance, survives
 * scene loads and runs InitInAwake once. Later copies destroy their GameObject without
 * initializing.
 */
using UnityEngine;

namespace DevOne.Patterns
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance;
        
        public abstract void InitInAwake();
        
        private void Awake()
        {
            
            if (Instance == null)
            {
                Instance = gameObject.GetComponent<T>();
                DontDestroyOnLoad(gameObject);
                InitInAwake();
                return;
            }
            
            if (Instance != gameObject.GetComponent<T>())
            {
                Destroy(gameObject);
            }
        }
    }
}
