/*
 * Arrow projectile. Shoot detaches it from its parent, turns physics on with the given velocity
 * and shows the trail. While it flies, each physics step turns the graphic to face the velocity. A
 * trigger hit destroys a star, or makes the arrow stick to a room or obstacle and stop. Every
 * hit's tag is broadcast through the static OnCollision event.
 */
using UnityEngine;

using UnityEngine.Events;

internal class MapArrow : MonoBehaviour {

	public static event System.Action <string>OnCollision=a=>{};

	[SerializeField] Transform graphic;
	[SerializeField] GameObject trailder;
	Rigidbody2D rib;
	Collider2D col;

	bool isFlying=false;
	public bool IsStoped=false;
	
	void Awake()
	{
		rib=GetComponent<Rigidbody2D> ();
		col=GetComponent<Collider2D> ();
		trailder.SetActive (false);
	}

	void FixedUpdate()
	{
		if(!isFlying) return;
		UpdateGraphic ();
	}

	void UpdateGraphic()
	{
		float angle=Mathf.Atan2 (rib.velocity.y,rib.velocity.x) * Mathf.Rad2Deg;
		graphic.rotation=Quaternion.Euler(0,0,angle);
	}

	public void Shoot(Vector2 velocity)
	{
		isFlying=true;

		transform.SetParent (null);
		rib.isKinematic = false;
		rib.velocity=velocity;

		trailder.SetActive (true);
	}

	void OnTriggerEnter2D(Collider2D colider)
	{
		if(colider.CompareTag(TAGS.Star))
		{
			colider.GetComponent<Star> ().DestroyByArrow();
		}
		else if(colider.CompareTag(TAGS.Room))
		{
			// Parenting to the hit object makes the stopped arrow move with it.
			transform.SetParent (colider.transform);
			Stop ();
		}

		else if(colider.CompareTag(TAGS.Obstacle))
		{
			transform.SetParent (colider.transform);
			Stop ();
		}
		// This fires for every tag, even unmatched ones. Stop has already run, so listeners see
		// IsStoped set for room and obstacle hits.
		OnCollision(colider.tag);
	}

	void Stop()
	{
		isFlying=false;
		// With its collider off, a stuck arrow triggers no further hits.
		col.enabled=false;
		trailder.SetActive (false);

		StopPhysic ();
		IsStoped = true;
	}

	void StopPhysic()
	{
		rib.velocity=Vector2.zero;
		rib.isKinematic=true;
		rib.angularVelocity=0;
	}

	public float  GravityScale
	{
		get{ return rib.gravityScale;}
	}
}
