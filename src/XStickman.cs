/*
 * A BaseUnit subtype that sets a normal bow and inserts a normal arrow in Awake.
 */
using UnityEngine;

public class XStickman : BaseUnit
{
    #region Build-in Methods

    public override void Awake()
    {
        SetBow(BowType.Normal);
        InsertArrow(ArrowType.Normal);
    }

    public override void OnDestroy()
    {
    }

    #endregion
}
