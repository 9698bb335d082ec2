using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks a random sideways wind on a fixed interval after an initial delay and adds it to the
/// global 2D gravity.
/// </summary>
public class WindController : MonoBehaviour
{
    public float WindMax = 10;
    public float ChangeWindDuration = 2;
    public float DelayTime = 100;

    public float CurrentWind;
    
    private WaitForSeconds changeWait;

    void Start()
    {
        // Cached once, so changing ChangeWindDuration after Start has no effect on the interval.
        changeWait = new WaitForSeconds(ChangeWindDuration);
    }

    private void Force()
    {
        float angle = 0;
        Rigidbody rb = GetComponent<Rigidbody>();
        Transform target = null;
        Vector3 targetPos = target.position;
        float gravityForce = Physics.gravity.magnitude;
        float theta = angle * Mathf.Deg2Rad;

        // projectile target position
        var targetXZPos = new Vector3(targetPos.x, 0.0f, targetPos.z);
        // projectile xz position
        var projXZPos = new Vector3(transform.position.x, 0.0f, transform.position.z);

        // xz distance between projectile and target
        float distance = Vector3.Distance(targetXZPos, projXZPos);

        // y distance between projectile and target
        float yOffset = transform.position.y - targetPos.y;

        //initialVelocity
        float initialVelocity = (1 / Mathf.Cos(theta)) * Mathf.Sqrt((0.5f * gravityForce * Mathf.Pow(distance, 2)) / (distance * Mathf.Tan(theta) + yOffset));

        Vector3 velocity = new Vector3(0, initialVelocity * Mathf.Sin(theta), initialVelocity * Mathf.Cos(theta));

        // rotate the velocity vector in the direction of the target
        Vector3 finalVelocity = Quaternion.AngleAxis(Vector3.Angle(Vector3.forward, targetXZPos - projXZPos), Vector3.up) * velocity;

        rb.velocity = finalVelocity;
    }

    public void StartWind()
    {
        StartCoroutine(WindRoutine());
    }

    public void EndWind()
    {
        StopAllCoroutines();
        Physics2D.gravity = new Vector2(0, Physics2D.gravity.y);
    }

    /// <summary>
    /// Each step sets the sideways part of Physics2D.gravity to the current wind, and EndWind
    /// clears it.
    /// </summary>
    private IEnumerator WindRoutine()
    {
        yield return new WaitForSeconds(DelayTime);

        while (true)
        {
            // Equal odds of blowing left or right.
            float oneOrNegativeOne = UnityEngine.Random.value > 0.5f ? -1 : 1;

            // Float Range, so the magnitude lies in [1, WindMax]; with WindMax 10 the wind falls
            // in -10..-1 or 1..10.
            CurrentWind = oneOrNegativeOne * UnityEngine.Random.Range(1, WindMax);

            Physics2D.gravity = new Vector2(CurrentWind, Physics2D.gravity.y);

            yield return changeWait;
        }
    }
}
