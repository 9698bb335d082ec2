/*
 * Arrow-type factory that exposes its last awakened instance statically.
 */
using UnityEngine;

public class ArrowFactory : EnumFactory<ArrowType>
{
    public static ArrowFactory Instance;
    public override void Awake()
    {
        base.Awake();
        Instance = this;
    }
}
