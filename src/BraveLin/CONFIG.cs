/*
 * Persistent singleton that loads the AdmobConfig asset from a Resources folder when it wakes.
 */
using BraveLin;
using UnityEngine;

namespace BraveLin
{
    public class CONFIG : Singleton<CONFIG>
    {
        public AdmobConfig admobConfig;
        public override void Awake()
        {
            base.Awake();
            admobConfig = Resources.Load<AdmobConfig>("AdmobConfig");
        }
    }
}
