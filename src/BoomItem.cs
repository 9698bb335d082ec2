/*
 * A pickup that hides itself and spawns its explosion prefab at its own position when any trigger
 * collider enters it.
 */
using UnityEngine;

public class BoomItem : BaseItem
{
    [SerializeField]
    GameObject boomForceParticle;

    public void Explosition()
    {
        Instantiate(boomForceParticle, transform.position, boomForceParticle.transform.rotation);
    }


    void OnTriggerEnter2D(Collider2D col)
    {
        gameObject.SetActive(false);
        Debug.Log("BoomItem Trigger Enter");
        Explosition();
    }
}
