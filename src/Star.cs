/*
 * Removes the star with a particle burst in two cases. Touching a collider tagged Star also
 * triggers the map's loss handling, while DestroyByArrow plays a collect sound instead.
 */
using UnityEngine;


public class Star : MonoBehaviour
{
    [SerializeField] private GameObject particlePrefab;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag(TAGS.Star))
        {
            // Destroy is deferred to the end of the frame, so transform.position can still be read
            // on the next line.
            Destroy(gameObject);
            Instantiate(particlePrefab, transform.position, Quaternion.identity);
            if (MapController.Instance != null)
            {
                MapController.Instance.LoseProcessing();
            }
        }
        
        
    }
    

    public void DestroyByArrow()
    {
        Destroy(gameObject);
        Instantiate(particlePrefab, transform.position, Quaternion.identity);
        SoundManager.Instance.PlayOneShot("collectItem");
    }
}
