using UnityEngine;

public enum EventID
{
    UnitCollisionArrow,
    ItemCollected,
    UnitDead,
    UnitHeadHitDamage,
    PlayerShoot,
}

public enum ItemType
{
    Health,
    Ice,
    Power,
    Security,
    Boom,
}

public enum BoosterType
{
    Health,
    Ice,
    Power,
    Security,
    Mana,
    Ninja01,
}

public enum ArrowType
{
    Normal,
    Power,
}

public enum BowType
{
    Normal,
    X2,
}

public enum StoneMoveType
{
    NoMove,
    NoScale,
    Horizontal,
    Verticle,
}

public enum DragType
{
    AllZone,
    Left,
    Right,
}

public enum UpdateDialogResult
{
    SKIP,
    LATER,
    UPDATE,
}

/// <summary>
/// What an arrow posts when it hits a body part; units keep only the hits whose UnitId is theirs.
/// </summary>
public struct CollisionInfo
{
    public BodyType bodyType;
    public int Damage;
    public Vector2 Pos;
    public Vector2 Velocity;
    public int UnitId;
    public BodyElement bodyElenemt;
}
