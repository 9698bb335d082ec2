/*
 * Base for pickups: Collected stores the collecting unit in controllUnit, hides the item and plays
 * the collect sound.
 */
using UnityEngine;

public class BaseItem : MonoBehaviour
{
    public ItemType Type;

    Rigidbody2D rib;

    [HideInInspector]
    public BaseUnit controllUnit;

    void Awake()
    {
        rib = GetComponent<Rigidbody2D>();
    }

    public virtual void Collected(BaseUnit unit)
    {
        controllUnit = unit;
        gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.PlayOneShot("collectItem");
    }
}
