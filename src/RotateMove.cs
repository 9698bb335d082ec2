/*
 * Spins the object about z at angleSpeed degrees per second.
 */
using UnityEngine;

public class RotateMove : MonoBehaviour {

	[SerializeField] float angleSpeed;
	
	void Update () {
		transform.Rotate (new Vector3(0,0,angleSpeed*Time.deltaTime));
	}
}
