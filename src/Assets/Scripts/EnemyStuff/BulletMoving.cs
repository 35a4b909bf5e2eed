/*
 * Projectile that flies on in a straight line and removes itself after one second or on hitting an
 * Enemy.
 */
using UnityEngine;

public class BulletMoving : MovingEntity
{

	public GameObject shooter;
	float timerToDie;
	public BulletMoving()
	{
	}
	// Use this for initialization
	public void Start ()
	{
	}
	
	override public void Update ()
	{
		// The timer advances before movement, so the lifetime counts from the first frame.
		timerToDie += Time.deltaTime;
		
		base.Update ();
		
		if (timerToDie > 1.0f) {
			Destroy (this.gameObject);
		}
	}
	
	void OnCollisionEnter(Collision col)
	{
		if(col.collider.tag == "Enemy" )
		{
			Destroy(this.gameObject);
		}
	}
	
	public override void SetTarget(Vector3 Target)
	{
		target = Target;
		target -= this.transform.position;
		target.Normalize();
		// Pushes the aim point to 100 units from the bullet along the aim direction, so the bullet
		// keeps flying past the target instead of slowing at it.
		target *= 100.0f;
		target += this.transform.position;
		this.arrive = false;
		this.seek = true;
	}
	
}
