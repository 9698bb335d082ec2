/*
 * Static helpers for random picks, child component lookup, aiming angles, transform reset and the
 * launch speed needed to hit a point.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Util
{
    public static T RadomFromList<T>(List<T> list)
    {
        // The int overload of Random.Range excludes its max, so any index from 0 to Count - 1 can
        // come back.
        int randomIndex = UnityEngine.Random.Range(0, list.Count);
        return (list[randomIndex]);
    }
    public static T[] GetAllTypeInChild<T>(Transform parent)
    {
        return parent.GetComponentsInChildren<T>(false);
    }
    public static float GetAngleFromDirection(Vector2 direction, bool forPlayerB)
    {
        if (forPlayerB)
        {
            // Atan2(x, y) measures the angle from straight up, so (1, 1) gives 45. Player B
            // negates x, mirroring this to -45.
            return Mathf.Atan2(-direction.x, direction.y) * Mathf.Rad2Deg;
        }
        else
        {
            return Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
        }
    }

    public static void ResetTransform(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
        t.localRotation = Quaternion.identity;
    }

    public static T GetRandomFormEnum<T>()
    where T : struct, IConvertible
    {
        // The generic constraint cannot demand an enum, so this runtime check rejects other
        // structs.
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentException("T must be an enumerated type");
        }
        var values = Enum.GetValues(typeof(T));
        int index = UnityEngine.Random.Range(0, values.Length);
        return (T)values.GetValue(index);
    }

    public static float CalculateExactlyVelocity(Vector2 source, Vector2 target, float alpha, float gravityScale)
    {
        //g*l^2/2*cos^2(a)*(h-tan(a)*l)
        float distance = Mathf.Abs(source.x - target.x);
        float hight = target.y - source.y;
        float angle = alpha * Mathf.Deg2Rad;
        // This solves the arc h = tan(a) l + g l²/(2 v² cos²a) for v, giving v² = g l² / (2 cos²a
        // (h - tan(a) l)). With negative gravity, the target must lie below the straight launch
        // line for the ratio to be positive.
        float upper = Physics2D.gravity.y * gravityScale * distance * distance;
        float down = 2 * Mathf.Cos(angle) * Mathf.Cos(angle) * (hight - Mathf.Tan(angle) * distance);
        float up = Mathf.Sqrt(upper / down);
        return up;
    }
}
