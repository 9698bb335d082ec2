using UnityEngine;

/// <summary>
/// Moves the object up and down between its starting y minus Delta and plus Delta, at Speed units
/// per second. The direction flips whenever a step would cross a limit, and the position is clamped
/// inside the limits.
/// </summary>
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
		LowY = transform.position.y - Delta;
		HighY = transform.position.y + Delta;
		sign = MoveUpFirst ? 1 : -1;
	}

	void Update()
	{
		y = transform.position.y + sign * Speed * Time.deltaTime;
		if (y > HighY || y < LowY) sign = -sign;
		transform.position= new Vector3(transform.position.x, Mathf.Clamp(y, LowY, HighY), transform.position.z);

	}
}
