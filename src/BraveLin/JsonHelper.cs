/*
 * Serializable wrapper that lets JsonUtility store a list as a field of an object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BraveLin
{
    [Serializable]
    public class JsonHelper<T>
    {
        public List<T> data = new List<T>();
    }
}
