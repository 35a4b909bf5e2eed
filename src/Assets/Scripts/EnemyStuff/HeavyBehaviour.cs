/*
 * Heavy unit that each frame runs a behaviour tree, then moves through MovingEntity. The tree
 * shoots at or flees from enemies in range, and otherwise heads for the goal. Trigger callbacks
 * keep HeavyInfo.EnemyShootable current for the tasks, and Shoot spawns bullets behind a cooldown.
 * When destroyed, it prints tree statistics and game totals.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeavyBehaviour : MovingEntity
{
	
	public BulletMoving bulletPrefab;
	private Task tree ;
	
	
	//------------------------TIMER
	float timeNow;
	float timeBetweenShoot = 2;

	float timerHealing;
	float timerMaxHealing = 1.0f;
	
	int bulletShot = 0;
	
	List<float> averageHealth = new List<float>();
	
	// Use this for initialization
	void Start ()
	{
		seek = false;
		target = transform.position;
		this.arrive = false;
		
		// Starting above the cooldown lets the first shot fire at once.
		timeNow = timeBetweenShoot + 1;
		// HeavyTask leaf tasks reach this unit through HeavyInfo, so this must be set before the
		// tree runs.
		HeavyInfo.Instance.heavyBehaviour = this;
		
		timerHealing = timerMaxHealing;
		
		// The tree is Selector(Sequencer(SeeEnemy, Selector(MoveAway, Sequencer(Stop,
		// ShootEnnemy))), MoveTowardsGoal). With a living enemy in range, it flees if one is
		// within 3 units and otherwise stops and shoots; if that branch fails, it heads for the
		// goal.
		tree = new Selector ();
		
		
		Task see = new Sequencer();
		see.Add (new SeeEnemyTask());
		Task fightOrRun = new Selector();
		fightOrRun.Add(new MoveAwayTask());
		Task fight = new Sequencer();
		fight.Add (new StopTask());
		fight.Add(new ShootEnnemyTask() );
		fightOrRun.Add (fight);
		see.Add(fightOrRun);
		tree.children.Add(see);
		
		tree.children.Add (new MoveTowardsGoalTask () );
		
		print (tree.Print ());
		
	}
	
	override public void Update ()
	{
		timeNow += Time.deltaTime;
		
		timerHealing+= Time.deltaTime;
		
		tree.run (this);
		// Health is sampled once per frame for the average printed in OnDestroy.
		averageHealth.Add(GameInfo.Instance.heavyHealt );
		if(GameInfo.Instance.heavyHealt < 0)
		{
			print ("The game is lost!");
			Application.Quit();
		}
		
		base.Update ();
	}
	
	void OnDestroy()
	{
		print (tree.PrintStats());
		print ("Time in Total: " + GameInfo.Instance.timeElapse.ToString());
		print ("Bullets shot: " + bulletShot.ToString());
		
		
		float aver = 0.0f;
		foreach(float item in averageHealth)
		{
			aver += item;
		}
		print("Number of enemies killed: " + GameInfo.Instance.enemiesKilled.ToString());
		// This is the mean of the per-frame samples.
		print ("Average Health: " + (aver /averageHealth.Count).ToString());
	}
	
	public void Shoot(Vector3 destination)
	{
		// A 2-second cooldown between shots.
		if(timeNow < timeBetweenShoot)
		{
			return;
		}
		timeNow = 0;
		Vector3 dir = destination - transform.position;
		dir.Normalize ();
		// The bullet spawns 1.5 units along the aim direction and starts at full speed toward the
		// target.
		BulletMoving bullet = (BulletMoving)Instantiate (bulletPrefab, transform.position + dir * 1.5f, Quaternion.identity);
		bullet.shooter = gameObject;
		
		bullet.SetTarget (destination);
		bullet.Velocity = dir * bullet.maxSpeed;
		bullet.Force = dir * bullet.maxForce;
		
		
		GameInfo.Instance.bullets.Add (bullet);
		timeNow = 0;
		bulletShot ++;
	}
	
	void OnTriggerEnter(Collider other)
	{
		
	}
	void OnTriggerStay(Collider other)
	{
		if(other.tag =="Enemy" )
			if(! other.isTrigger)
			if(! HeavyInfo.Instance.EnemyShootable.Contains(other.gameObject))
		{
			
			HeavyInfo.Instance.EnemyShootable.Add(other.gameObject);
		}
	}
	void OnTriggerExit( Collider other)
	{
		if(other.tag == "Enemy")
			HeavyInfo.Instance.EnemyShootable.Remove(other.gameObject);
	}
	
	void OnCollisionEnter(Collision col)
	{
		if(col.collider.name == "Item")
		{
			print ("You have won the game");
			// Destroying this component triggers OnDestroy, which prints the stats.
			Destroy(this);
			Application.Quit();
			Destroy(col.collider.gameObject);
		}
	}
}
