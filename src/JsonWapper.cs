/*
 * Serializable wrapper holding a list of T under a field named data.
 */
using System.Collections.Generic;

[System.Serializable]
public class JsonWapper<T>
{
    public List<T> data = new List<T>();
}
