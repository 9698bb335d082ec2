/*
 * Bow-type factory that exposes its last awakened instance statically.
 */
using UnityEngine;

public class BowFactory : EnumFactory<BowType>
{
    public static BowFactory Instance;
    public override void Awake()
    {
        base.Awake();
        Instance = this;
    }
}
