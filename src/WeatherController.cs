/*
 * Shows one randomly chosen weather particle effect and pushes it sideways by a force whose sign
 * sets the direction.
 */
using UnityEngine;

public class WeatherController : MonoBehaviour
{
    public static WeatherController Instance;
    [SerializeField]
    private GameObject[] particles;
    int current;
    int WaveChangeRange = 8;
    private ParticleSystem currentParticle;
    void Awake()
    {
        Instance = this;
        currentParticle = MakeRandomParticles();
        currentParticle.gameObject.SetActive(true);
    }

    private ParticleSystem MakeRandomParticles()
    {
        // particles needs at least one entry; only the chosen one is left active.
        current = Random.Range(0, particles.Length);
        for (int i = 0; i < particles.Length; i++)
        {
            if (i == current)
            {
                particles[i].SetActive(true);
            }
            else
            {
                particles[i].SetActive(false);
            }
        }
        return particles[current].GetComponent<ParticleSystem>();
    }

    public void SetFore(float xForce)
    {
        // GetComponentInChildren also searches the object itself, so child may be currentParticle.
        var child = currentParticle.GetComponentInChildren<ParticleSystem>();
        if (child != null)
        {
            SetVelocityParticle(xForce, child);
        }
        SetVelocityParticle(xForce, currentParticle);
    }

    private static void SetVelocityParticle(float xForce, ParticleSystem ps)
    {
        var fol = ps.forceOverLifetime;
        AnimationCurve animCurve = new AnimationCurve();
        animCurve.AddKey(0, 0.1f);
        animCurve.AddKey(0.75f, 1f);

        // A negative force turns the system 180 degrees about y and uses the force's magnitude:
        // xForce -3 gives rotation 180 and multiplier 3.
        int offset = 0;
        if (xForce < 0)
        {
            offset = 180;
        }
        var rotation = ps.transform.localEulerAngles;
        rotation.y = offset;
        ps.transform.localEulerAngles = rotation;
        fol.xMultiplier = Mathf.Abs(xForce);
    }
}
