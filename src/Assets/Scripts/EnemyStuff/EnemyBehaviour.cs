/*
 * Enemy unit that runs a four-step Sequencer each frame while alive: see someone, move toward
 * them, stop when touching, eat. Physics callbacks feed this state. Triggers keep viewPeople,
 * contact with Heavy or Player sets eating, and bullet hits lower Health until the body is
 * released.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyBehaviour : MovingEntity
{
	private Sequencer tree;
	public bool  eating;
	
	public float Health ;
	public float MaxHealth = 100.0f ;
	public bool alive = true;
	
	
	public float eatingTimer;
	public float maxEatingTimer = 1.6f;
	
	public float totalElapseTime;
	public List<GameObject> viewPeople = new List<GameObject>();
		// Use this for initialization
	void Start ()
	{
		tree = new Sequencer ();
		eating = false;
		this.arrive = true;
		this.seek = false;
		eatingTimer = maxEatingTimer;
		Health = MaxHealth;
		
		// Locks rotation and height while alive; these are cleared on death so the body can
		// tumble.
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
		
		// Order matters, because each later task runs only if the earlier ones do not fail.
		tree.children.Add(new SeeSomeone());
		tree.children.Add(new MoveToward());
		tree.children.Add(new StopWhenTouching());
		tree.children.Add(new Eat());
	}
	
	override public void Update()
	{
		// The timers advance even after death.
		eatingTimer += Time.deltaTime;
		totalElapseTime += Time.deltaTime;
		if(alive)
		{
			
			tree.run(this);
			base.Update(); 

		}
		
	}
	
	void OnCollisionEnter(Collision col)
	{
		
		if(col.collider.tag == "Bullet")
		{
			// A hit makes the enemy see the Heavy even outside trigger range.
			viewPeople.Add(GameObject.FindGameObjectWithTag("Heavy"));
			
			
			// Each hit costs 30: from 100, health goes 70, 40, 10, −20, so death comes on the
			// fourth hit.
			Health -= 30.0f;
			
			// The alive check makes each kill count once.
			if(alive && Health < 0)
			{
				alive = false;
				GameInfo.Instance.enemiesKilled ++;
				
				rigidbody.constraints = RigidbodyConstraints.None;
				
				
				//move the box
				
				Vector3 tow = col.transform.position - transform.position;
				
				tow.Normalize();
				tow *= 500;
				
				// tow points from the enemy to the bullet, so -tow pushes the body away from the
				// bullet.
				rigidbody.AddForce(-tow);
				rigidbody.AddTorque(tow);
			}
			
		}
	}
	void OnCollisionStay(Collision col)
	{
		if(col.collider.tag == "Heavy" || col.collider.tag == "Player")
			eating = true;
		
	}

	void OnCollisionExit(Collision col)
	{
		if(col.collider.tag == "Heavy" || col.collider.tag == "Player")
			eating = false;
		
	}
	
	void OnTriggerExit( Collider other)
	{
		// Only non-trigger colliders of Player or Heavy are tracked.
		if(other.tag =="Player" || other.collider.tag == "Heavy")
			if(! other.isTrigger)
			viewPeople.Remove(other.gameObject);
	}
	
	
	
	void OnTriggerEnter(Collider other)
	{
		
		if(other.collider.tag =="Player" || other.collider.tag == "Heavy")
		{
			if(! other.isTrigger)
			{
				if(!viewPeople.Contains(other.gameObject))
					viewPeople.Add(other.gameObject);
				
			}
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		
		
	}
}
