/*
 * Pauses or plays the DOTweenAnimation on the same object, through Pause and Resume or with the
 * Space and R keys.
 */
using UnityEngine;

using DG.Tweening;

public class PauseDoTweenUltil : MonoBehaviour {

	DOTweenAnimation dot;
	void Awake () {
		dot = GetComponent<DOTweenAnimation> ();
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
			Pause ();
		}

		if(Input.GetKeyDown(KeyCode.R))
		{
			Resume ();
		}
	}
	
	public void Pause()
	{
		dot.DOPause ();
	}

	public void Resume()
	{
		dot.DOPlay ();
	}

}
