/*
 * Keeps reusable GameObjects per prefab. On Awake, DevPooling makes one parent object per
 * PoolSetup and, when InitAwake is set, creates InitNumber inactive copies under it. GetObject
 * returns the first inactive copy, or instantiates and records a new one, then activates it and
 * detaches it from the parent. DePooling only deactivates an object so a later GetObject can reuse
 * it. An object counts as free purely by being inactive in the hierarchy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace BraveLin
{
    public class DevPooling:MonoBehaviour
    {
        
        public List<PoolSetup> pools = new List<PoolSetup>();
        
        [SerializeField] private bool DestroyOnLoad = true;

        private static DevPooling instance;
        public static DevPooling Instance
        {
            get
            {
                return instance;
            }
        }
        
        

        private void Awake()
        {
            // With DestroyOnLoad set, each Awake overwrites the static instance. Otherwise the
            // first instance persists across scenes and later ones destroy their GameObject.
            if (DestroyOnLoad)
            {
                instance = this;
            }
            else
            {
                if (instance == null)
                {
                    instance = this;
                    DontDestroyOnLoad(gameObject);
                }
                else if (instance.GetInstanceID() != GetInstanceID())
                {
                    Destroy(gameObject);
                }
            }
            
            foreach (PoolSetup setup in pools)
            {
                // The parent goes to Init only when InitAwake is true. Otherwise the setup's
                // parent stays null, and GetObject creates new objects at the scene root.
                GameObject parent = new GameObject(setup.prefab.name + " - Parent ");
                parent.transform.SetParent(transform);
                if (setup.InitAwake)
                {
                    setup.Init(parent.transform);
                }
                
                
            }
        }
        
    }
    
    

    [Serializable]
    public class PoolSetup
    {
        public GameObject prefab;
        public bool InitAwake;
        public int InitNumber;
        
        public List<GameObject> pools = new List<GameObject>();

        public bool ShowProcessing;

        public void Init(Transform parent)
        {
            this.parent = parent;
            
            for (int i = 0; i < InitNumber; i++)
            {
                GameObject g = UnityEngine.Object.Instantiate(prefab, parent);
                g.SetActive(false);
                pools.Add(g);
            }
        }

        private Transform parent;
        
        public GameObject GetObject()
        {
            GameObject gg = null;

            // Example: with three pooled objects where only the second is inactive, the scan
            // returns index 1.
            for (int i = 0; i < pools.Count; i++)
            {
                if (pools[i].activeInHierarchy == false)
                {
                    gg = pools[i];
                    break;
                }
                
            }

            if (gg == null)
            {
                gg = UnityEngine.Object.Instantiate(prefab,parent);
                pools.Add(gg);
            }
            
            gg.SetActive(true);
            // Objects that are handed out leave the pool parent, and DePooling does not move them
            // back.
            gg.transform.SetParent(null);
            return gg;
        }
    }
    
    
    public static class PoolExtension
    {
        public static void DePooling(this GameObject g)
        {
            g.SetActive(false);
        }
    }
}
