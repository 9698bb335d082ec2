/*
 * Draws the bow string as a three-point line (left tip, pulled middle, right tip) and moves the
 * hand IK target to that middle point whenever UpdateLine is called.
 */
using UnityEngine;

public class BowString : MonoBehaviour {

	[SerializeField] Transform leftBow,rightBow;
	[SerializeField] Transform handIK;
	[SerializeField] Transform ArrowHolder;
	[Range(0,1)] public float power=0.5f;

	[SerializeField] float MaxDelta;

	[SerializeField] LineRenderer line;

	void Awake()
	{
		line.positionCount = 3;
	}

	public void UpdateLine(float power01)
	{
		power01=Mathf.Clamp01 (power01);

		// This is the midpoint of the tips, pushed against transform.right; power 0.5 with
		// MaxDelta 2 moves it 1 unit back.
		Vector3 pos=(leftBow.position+rightBow.position)/2+(Vector3.zero-transform.right)*power01*MaxDelta;
		handIK.transform.position=pos;

		line.SetPosition (0,leftBow.position);
		line.SetPosition (1,pos);
		line.SetPosition (2,rightBow.position);

	}

}
