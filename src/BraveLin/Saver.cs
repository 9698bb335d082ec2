using System;
using UnityEngine;

namespace BraveLin
{
    /// <summary>
    /// Each read of Value goes to storage and each write saves it at once; nothing is cached.
    /// </summary>
    [Serializable]
    public abstract class Saver<T>
    {
        /// <summary>
        /// value default
        /// </summary>
        public T defaultValue;

        /// <summary>
        /// Value to Save  
        /// </summary>
        /// <param name="t"> Value </param>
        protected abstract void Save(T t);
        
        /// <summary>
        /// Value to Load 
        /// </summary>
        /// <returns> Value </returns>
        protected abstract T Load();
        
        /// <summary>
        ///  [For Value] Load or Save to PlayerPrefs
        /// </summary>
        public T Value
        {
            get
            {
                return Load();
            }

            set
            {
                Save(value);
                // The event starts with an empty delegate, so the null check only matters if every
                // handler is removed.
                if (OnValueChanged != null)
                {
                    OnValueChanged(value);
                }
            }
        }
        
        public event Action<T> OnValueChanged =delegate(T a) {  };
        
        /// <summary>
        /// Every saver with the default KEY shares one storage slot, so each one needs a distinct
        /// key.
        /// </summary>
        public string KEY = "This is key";
    }
}
