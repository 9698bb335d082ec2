/*
 * Turns a left-mouse drag into world-space vectors. Pressing records the start point. Each frame
 * while the button is held, OnDrag reports start minus current point, and the start icon, end icon
 * and line are redrawn. Releasing reports the last vector through OnShoot and hides the graphics.
 */
using UnityEngine;

public class DragInput : MonoBehaviour {

	public event System.Action <Vector2>OnShoot=a=>{};
	public event System.Action <Vector2>OnDrag=a=>{};

	[SerializeField] Transform startIcon;
	[SerializeField] Transform endIcon;
	[SerializeField] LineRenderer line;
	bool isDrag=false;
	Vector3 startPos;
	Vector3 endPos;
	Vector3 direction;

	void Awake()
	{
		HideGraphic ();
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			isDrag=true;
			BeginDrag ();
		}


		if(isDrag)
		{
			UpdateDrag ();
		}

		if(Input.GetMouseButtonUp(0))
		{
			isDrag=false;
			EndDrag ();
		}
	}


	void BeginDrag()
	{
		startPos=ScreenToWorld(Input.mousePosition);
		startIcon.position=startPos;
		ShowGraphic ();
	}

	void EndDrag()
	{
		// The vector points against the drag, so dragging from (0,0) to (-2,-1) gives (2,1).
		direction=startPos-endPos;
		OnShoot (direction);
		HideGraphic ();
	}

	void UpdateDrag()
	{
		endPos=ScreenToWorld(Input.mousePosition);

		direction=startPos-endPos;
		OnDrag (direction);
		UpdateGrapic (endPos);
	}

	void ShowGraphic()
	{
		startIcon.gameObject.SetActive (true);
		endIcon.gameObject.SetActive (true);
		line.gameObject.SetActive (true);
	}

	void UpdateGrapic(Vector3 end)
	{
		endIcon.position=end;

		line.SetPosition (0,startPos);
		line.SetPosition (1,endPos);
	}

	void HideGraphic()
	{
		startIcon.gameObject.SetActive (false);
		endIcon.gameObject.SetActive (false);
		line.gameObject.SetActive (false);
	}

	Vector3 ScreenToWorld(Vector3 screenPos)
	{
		// The Vector2 cast drops z, so every point lies at z 0.
		return (Vector2)Camera.main.ScreenToWorldPoint (screenPos);
	}
}
