/*
 * Pool marker tagging an object with its ArrowType, which Arrow.Type reads.
 */
using UnityEngine;

public class ArrowPoolID : PoolType<ArrowType>
{
}
