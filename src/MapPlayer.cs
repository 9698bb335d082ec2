/*
 * Drives the bow. DragInput's drag vector, scaled by XPower and clamped to MaxPower, sets the
 * bow-hand angle, the string pull and a preview arc. On release, the held arrow is fired with that
 * speed along the drag and the next arrow is loaded. Drags are ignored while timeScale is 0 or
 * shooting is disabled, and releases shorter than MinToShoot are dropped. The ArrowNumber setter
 * announces each change through a static event.
 */
using UnityEngine;

public class MapPlayer : MonoBehaviour {

	public static event System.Action<int> OnArrowNumberChanged=a=>{};
	public static event System.Action FirstShooted;

	[SerializeField] Transform bowHand;
	[SerializeField] Transform arrowHolder;
	[SerializeField] GameObject arrowPrefab;

	[Space]
	[Range(0,100)]
	[SerializeField] float MaxPower=100f;
	[SerializeField] float XPower=3;
	[SerializeField] float MinToShoot=0.3f;

	[SerializeField]ArcLine arcLine;

	public int ArrowNumber
	{
		get{return arrowNumber;}
		set{ arrowNumber=value; OnArrowNumberChanged (value);}
	}

	DragInput dragInput;
	Animator ani;
	BowString bowString;

	MapArrow currentArrow;
	int arrowNumber;
	float bowPower=0;

	bool isGamePause
	{
		get{return Time.timeScale==0;}
	}

	bool canShoot=false;

	void Awake()
	{
		dragInput = FindObjectOfType<DragInput> ();
		bowString = FindObjectOfType<BowString> ();
		dragInput.OnShoot += DragInput_OnShoot;
		dragInput.OnDrag += DragInput_OnDrag;
		ani=GetComponent<Animator> ();
		StopArcLine ();
	}

	public void Update ()
	{
		// Runs every frame so the string follows bowPower, which drops to 0 after each shot.
		bowString.UpdateLine (bowPower);
	}

	public void SetCanShoot(bool canShot)
	{
		this.canShoot = canShot;
	}

	void DragInput_OnShoot (Vector2 direction)
	{
		StopArcLine ();
		// A drag of magnitude 0.2 is below 0.3, so it fires nothing; the arc is already hidden and
		// the arrow stays loaded.
		if(direction.magnitude<MinToShoot)
		{
			return;
		}
		if(isGamePause || !canShoot)
		{
			return;
		}
		Shoot (direction);
		RunIdle ();
		InsertArrow ();
		bowPower = 0;
	}

	void DragInput_OnDrag (Vector2 direciton)
	{
		if(isGamePause || !canShoot)
		{
			return;
		}
		if(currentArrow!=null)
		{
			if(ani.isActiveAndEnabled)
			{
				// The Animator is switched off so it does not drive the bow hand that
				// UpdateBowHand rotates; RunIdle turns it back on after a shot.
				ani.enabled = false;
			}
			UpdateBowHand (direciton);

			// The pull as a 0-1 share: magnitude 10, XPower 3 and MaxPower 100 give 0.3. BowString
			// clamps anything above 1.
			bowPower = direciton.magnitude * XPower / MaxPower;
			UpdateArcLine (direciton);
		}
	}

	void UpdateArcLine(Vector2 direciton)
	{
		if(!arcLine.gameObject.activeInHierarchy)
		{
			arcLine.gameObject.SetActive (true);
		}
		var power = GetPower(direciton);
		float angle=Mathf.Atan2 (direciton.y,direciton.x) * Mathf.Rad2Deg;
		arcLine.UpdateArc (currentArrow.transform.position,power,angle,Physics2D.gravity.y,currentArrow.GravityScale);
	}

	void StopArcLine()
	{
		if(arcLine.gameObject.activeInHierarchy)
		{
			arcLine.gameObject.SetActive (false);
		}
	}

	void UpdateBowHand(Vector2 direction)
	{
		float angle=Mathf.Atan2 (direction.y,direction.x) * Mathf.Rad2Deg;

		// A drag pointing right (0°) gives a hand angle of 90°; a drag pointing up (90°) gives 0°.
		float handAngle = 90 - angle;
		bowHand.transform.localRotation = Quaternion.Euler (0, 0, handAngle);
	}

	void Shoot(Vector2 direction)
	{
		if(currentArrow!=null)
		{
			// Checked for null because, unlike OnArrowNumberChanged, this event has no empty
			// default handler.
			if(FirstShooted!=null)
			{
				FirstShooted ();
			}

			ArrowNumber--;
			// A drag of magnitude 50 with XPower 3 gives 150, which is clamped to 100 before
			// scaling the unit direction.
			var speed=GetPower(direction)*direction.normalized;
			currentArrow.Shoot (speed);
			Singleton<SoundManager>.Instance.PlayOneShot ("shoot");
		}
		// Cleared in every case, so only InsertArrow can provide the next arrow.
		currentArrow = null;
	}

	float GetPower(Vector2 direction)
	{
		return Mathf.Clamp(direction.magnitude * XPower,0,MaxPower);
	}

	public void InsertArrow()
	{
		// At zero no arrow is created, so currentArrow stays null and drags do nothing.
		if(ArrowNumber==0)
		{
			return;
		}

		// false keeps the prefab's local pose relative to the holder.
		var go=Instantiate (arrowPrefab,arrowHolder,false);
		currentArrow = go.GetComponent<MapArrow> ();
	}

	void RunIdle()
	{
		if(!ani.isActiveAndEnabled)
		{
			ani.enabled = true;
		}
	}
}
