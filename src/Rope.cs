/*
 * A rope between two end points. Awake centres the object between them, draws the line and adds a
 * thin trigger box spanning their vertical gap. When an arrow enters the box, the rope hides its
 * line, both ends and itself, then raises OnRopeBreak.
 */
using UnityEngine;

public class Rope : MonoBehaviour {

	public static event System.Action OnRopeBreak;

	[SerializeField] Transform startPos,endPos;
	[SerializeField] LineRenderer line;

	void Awake()
	{
		transform.position = (startPos.position + endPos.position) / 2;
		SetUp ();
		CreatLineBox ();

	}

	void SetUp()
	{
		line.SetPosition (0,startPos.position);
		line.SetPosition (1,endPos.position);
	}

	void CreatLineBox()
	{
		var boxColider=gameObject.AddComponent<BoxCollider2D> ();
		boxColider.isTrigger = true;

		float width = 0.1f;
		// Only the vertical gap counts, so the box suits an upright rope; ends at y 1 and y 5 give
		// height 4.
		float height = Mathf.Abs ((endPos.position - startPos.position).y);

		boxColider.size = new Vector2 (width,height);
		boxColider.offset = Vector2.zero;

	}

	void BreakLine()
	{
		line.gameObject.SetActive (false);
		startPos.gameObject.SetActive (false);
		endPos.gameObject.SetActive (false);
		gameObject.SetActive (false);
		if(OnRopeBreak!=null)
		{
			OnRopeBreak ();
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag(TAGS.Arrow))
		{
			BreakLine ();
		}
	}


}
