using UnityEngine;

using DG.Tweening;

/// <summary>
/// Swaps the two stars' positions back and forth forever once any rope breaks. Each tween's target
/// is read when the break fires, so the stars must be placed before that.
/// </summary>
public class Level40 : MonoBehaviour {

	[SerializeField] float MoveDuration=20;
	[SerializeField] float DelayMove=1;

	[SerializeField] Ease easeType;

	[SerializeField] Transform star1;
	[SerializeField] Transform star2;

	Tween tween1;
	Tween tween2;

	void OnEnable()
	{
		Rope.OnRopeBreak += Rope_OnRopeBreak;
	}

	void OnDisable()
	{
		Rope.OnRopeBreak -= Rope_OnRopeBreak;
	}

	/// <summary>
	/// The first rope break starts the pair of tweens; later breaks start no more. Both stars must
	/// still be there, as each moves to the other's place.
	/// </summary>
	void Rope_OnRopeBreak ()
	{
		Rope.OnRopeBreak -= Rope_OnRopeBreak;
		if(star1!=null && star2!=null)
		{
			// The Yoyo loop with -1 repeats forever, so each tween runs until it is paused or its
			// target is destroyed.
			tween1=star1.DOMove (star2.position,MoveDuration).SetDelay(DelayMove).SetLoops (-1,LoopType.Yoyo).SetEase(easeType);
			tween1.Play ();
			tween2=star2.DOMove (star1.position,MoveDuration).SetDelay(DelayMove).SetLoops (-1,LoopType.Yoyo).SetEase(easeType);
			tween2.Play ();
		}
	}

	public void Pause()
	{
		if(tween1!=null) tween1.Pause ();
		if(tween2!=null) tween2.Pause ();
	}

	public void Resume()
	{
		if(tween1!=null) tween1.Play ();
		if(tween2!=null) tween2.Play ();
	}
}
