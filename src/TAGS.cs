/*
 * Tag name strings, each equal to its field name. Ten are static readonly. UICoinPos, Star and
 * LoseObj are const, so they fit where a compile-time constant is required, such as switch cases
 * or attribute arguments.
 */
using UnityEngine;

public class TAGS
{
    public static readonly string Room = "Room";
    public static readonly string Arrow = "Arrow";
    public static readonly string Stone = "Stone";

    public static readonly string MidStone = "MidStone";
    public static readonly string DefenseA = "DefenseA";
    public static readonly string PlayerA = "PlayerA";

    public static readonly string PlayerB = "PlayerB";
    public static readonly string Enemy = "Enemy";
    /// <summary>
    /// WorldToUIMove defaults to the same text.
    /// </summary>
    public const string UICoinPos = "UICoinPos";
    internal static readonly string DeadObject = "DeadObject";
    internal static readonly string Obstacle = "Obstacle";
    internal const string Star = "Star";
    internal const string LoseObj = "LoseObj";
}
