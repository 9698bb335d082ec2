/*
 * Spawns blood and heal particle prefabs and parents them to a given transform so they follow it.
 * Each call creates a new object; nothing here pools or removes them.
 */
using UnityEngine;

public class ParticleFactory : MonoBehaviour
{
    public static ParticleFactory Instance;
    [SerializeField] private GameObject bloodParticlePrefab;
    [SerializeField] private GameObject healthParticlePrefab;
    private void Awake()
    {
        Instance = this;
    }

    public void MakeBlood(Transform parent,Vector3 position, Vector2 direction)
    {
        GameObject go = Instantiate(bloodParticlePrefab);
        go.transform.position = position;
        // The position is set in world space first, and SetParent keeps it, so the effect starts
        // at the given point and then moves with the parent.
        go.transform.SetParent(parent);
        
    }

    public void MakeHealth(Transform unitTransform)
    {
        GameObject go = Instantiate(healthParticlePrefab);
        go.transform.position = unitTransform.position;
        go.transform.SetParent(unitTransform);
    }
}
