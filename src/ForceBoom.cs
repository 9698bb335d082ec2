/*
 * An explosion object that, on creation, hits each BaseUnit whose hip lies within Range, plays a
 * sound and destroys itself 0.4 s later.
 */
using UnityEngine;

public class ForceBoom : MonoBehaviour
{
    [Range(10, 100)]
    public float ForceMagnitude;

    [SerializeField]
    float Range = 3f;

    void Awake()
    {
        MakeEffectToUnit();
        Destroy(gameObject, 0.4f);
        Singleton<SoundManager>.Instance.PlayOneShot("explosion");
    }

    void MakeEffectToUnit()
    {
        var list = FindObjectsOfType<BaseUnit>();
        foreach (var unit in list)
        {
            // The check is strictly less than, so a hip exactly Range away is not affected.
            if (Vector2.Distance(unit.hipTranforms.position, transform.position) < Range)
            {
                unit.TakeBoomEffect(this);
            }
        }
    }
}
