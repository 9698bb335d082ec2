/*
 * Declares two classes, Const and KEYS, that hold no members.
 */
using UnityEngine;

public class Const
{
}

public class KEYS
{
}
