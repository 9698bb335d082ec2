/*
 * Saver for int values that reads and writes through SaveUtil under KEY, returning defaultValue
 * when the key is missing.
 */
using System;
using BraveLin;


namespace BraveLin
{
    [Serializable]
    public class IntSaver:Saver<int>
    {
        protected override int Load()
        {
            return SaveUtil.GetInt(KEY, defaultValue);
        }

        protected override void Save(int t)
        {
            SaveUtil.SetInt(KEY,t);
        }
    }
}
