/*
 * Pool marker that tags an object with its BowType and adds nothing else.
 */
using UnityEngine;

public class BowID : PoolType<BowType>
{
}
