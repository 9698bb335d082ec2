/*
 * Explodes once, when an arrow enters its trigger. It shows the explosion, hides the bomb, plays a
 * sound and turns the explosion's collider off after 0.05 s, so the blast only reaches what
 * overlaps it at that moment.
 */
using UnityEngine;
using System.Collections;

public class MapBoom : MonoBehaviour {

	[SerializeField] GameObject explose;
	[SerializeField] GameObject boomGraphic;

	bool isExplosed=false;

	void OnTriggerEnter2D(Collider2D col)
	{
		// Later arrows are ignored once it has exploded.
		if(isExplosed)
		{
			return;
		}

		if(col.CompareTag(TAGS.Arrow))
		{
			Explose ();
		}
	}

	void Explose()
	{
		isExplosed = true;
		explose.SetActive (true);
		StartCoroutine (ActiveBox ());
		boomGraphic.SetActive (false);
		Singleton<SoundManager>.Instance.PlayOneShot ("explosion");
	}

	IEnumerator ActiveBox()
	{
		yield return new WaitForSeconds (0.05f);
		explose.GetComponent<Collider2D> ().enabled = false;
	}
}
