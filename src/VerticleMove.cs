using UnityEngine;

public class VerticleMove : MonoBehaviour {

	[SerializeField] bool MoveUpFirst=true;
	[SerializeField] float Delta=2;
	[SerializeField] float Speed=1;
	float sign=1;
	Vector3 starPos;
	float HighY,LowY;
	float y;

	void Awake()
	{
		// Bounds and direction are worked out once, from the position in Awake.
		LowY = transform.position.y - Delta;
		HighY = transform.position.y + Delta;
		sign = MoveUpFirst ? 1 : -1;
	}

	void Update()
	{
		transform.position= new Vector3(Mathf.PingPong(Time.time, 3),transform.position.y, transform.position.z);

	}
}
