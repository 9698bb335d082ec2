/*
 * Draws a projectile arc. UpdateArc asks ArcUtil.GetLinePosion for segments + 1 points built from
 * a launch point, a speed, an angle in degrees and scaled gravity. It feeds those points to the
 * LineRenderer and moves one spawned circle onto each point. Awake must run with IsOn set before
 * UpdateArc, because Awake fetches the LineRenderer and spawns the circles. With IsOn off, both
 * steps are skipped and UpdateArc returns at once.
 */
using UnityEngine;

public class ArcLine : MonoBehaviour
{
    [SerializeField]
    bool IsOn;
    [Header("For Testing")]
    [SerializeField]
    private float Velocity = 10;
    [SerializeField]
    float angle = 45;

    [SerializeField]
    int segments = 20;

    [SerializeField]
    float delta = 1;
    [SerializeField]
    GameObject circlePrefab;
    LineRenderer line;
    Transform[] circles;
    void Awake()
    {
        if (!IsOn)
        {
            return;
        }

        line = GetComponent<LineRenderer>();
        line.positionCount = segments + 1;
        InitCircles();
    }

    private void InitCircles()
    {
        circles = new Transform[segments + 1];
        for (int i = 0; i < segments + 1; i++)
        {
            GameObject circle = Instantiate(circlePrefab, transform);
            circles[i] = circle.transform;
        }
    }

    private void UpdateCircle(Vector3[] position)
    {
        for (int i = 0; i < segments + 1; i++)
        {
            circles[i].position = position[i];
        }
    }

    public void UpdateArc(Vector3 source, float Velocity, float angle, float Gravity, float GravityScale)
    {
        if (!IsOn)
        {
            return;
        }

        Vector3[] linePosion = ArcUtil.GetLinePosion(source, Velocity, angle * Mathf.Deg2Rad, segments, Gravity, GravityScale, delta);
        line.SetPositions(linePosion);
        UpdateCircle(linePosion);

    }
}

public class ArcUtil
{
    public static Vector3[] GetLinePosion(Vector3 source, float V, float angle, int segments, float G, float scale, float delta)
    {
        float gravity = G * scale;
        Vector3[] point = new Vector3[segments + 1];
        // The sign of the cosine makes x step left for backward angles; for example, 135 degrees
        // gives -1.
        float direction = Mathf.Sign(Mathf.Cos(angle));
        for (int i = 0; i < segments + 1; i++)
        {
            // x advances by delta per point, so delta 1 with 20 segments spans 20 units
            // horizontally.
            float time = i * delta * direction;
            float t = getT(time, V, angle);
            // getT turns horizontal distance into flight time, x / (V cos angle). The height is
            // then V sin(angle) t + g t²/2, so a negative G bends the arc downward.
            float linePointOffsetY = V * Mathf.Sin(angle) * t + 0.5f * gravity * t * t;
            point[i] = new Vector3(time, linePointOffsetY, 0) + source;
        }
        return point;
    }

    static float getT(float x, float velocity, float angle)
    {
        float up = velocity * Mathf.Cos(angle);
        // A straight-up shot or a zero speed has no horizontal speed, so time 0 keeps every point
        // at source height.
        if (up == 0)
        {
            return 0;
        }
        return x / up;
    }
}
