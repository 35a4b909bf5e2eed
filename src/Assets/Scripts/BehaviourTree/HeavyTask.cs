/*
 * Leaf tasks for the heavy unit's tree. They read the shared HeavyInfo singleton, whose
 * EnemyShootable list holds enemies in range and whose heavyBehaviour is the unit they move or
 * fire. Each reports Success or Failure to its parent Selector or Sequencer, and each calls
 * base.run first so its visit is counted.
 */
using System;
using UnityEngine;

public class CloseToGoalTask : Task
{
	public CloseToGoalTask () : base()
	{
		name = "CloseToGoalTask";
	}
	
	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		base.run (agent);
		// Always succeeds without acting.
		return BehaResult.Success;
	}
}

public class MoveAwayTask : Task
{
	float radius = 3;
	public MoveAwayTask () : base()
	{
		name = "MoveAwayTask";
	}
	
	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		base.run (agent);

		// Far-off starting point; since only living enemies can replace it, a z still at -1000
		// afterwards is read as no enemy found.
		Vector3 nearestEnemyPosition = new Vector3(-1000,1000,-1000);
		
		foreach (GameObject enemyObject in HeavyInfo.Instance.EnemyShootable)
		{
			EnemyBehaviour enemy = (EnemyBehaviour) enemyObject.GetComponent("EnemyBehaviour");
			if(enemy.alive)
			{		
				// Keeps the nearest living enemy, compared by squared distance.
				if( (agent.transform.position - enemy.transform.position).sqrMagnitude < (agent.transform.position - nearestEnemyPosition).sqrMagnitude )
					nearestEnemyPosition = enemy.transform.position;
			}
		
		}
		// Flees only when the nearest living enemy is within radius 3, compared squared against 9.
		if(nearestEnemyPosition.z != -1000 && (agent.transform.position - nearestEnemyPosition).sqrMagnitude < radius * radius)
		{
			float f = 10;
			Vector2 v2 =  UnityEngine.Random.insideUnitCircle * f;
			
			Vector3 movement = new Vector3(v2.x, v2.y, agent.transform.position.z);
			movement = new Vector3(0.0f,0.0f,20);
			
			// The target is the agent mirrored away from the enemy (2·agent − enemy) plus 20 on z:
			// agent (0,0,0) and enemy (1,0,0) give (−1,0,20).
			HeavyInfo.Instance.heavyBehaviour.SetTarget(agent.transform.position - nearestEnemyPosition + agent.transform.position + movement);
			return BehaResult.Success;
		}
		return BehaResult.Failure;
	}
}

public class MoveRandomTask : Task
{
	float radius = 3;
	public MoveRandomTask () : base()
	{
		name = "MoveRandomTask";
	}
	
	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		base.run (agent);
		// A new point is picked only once the previous one is reached; it lies within 3 units on
		// the x–z plane.
		if(HeavyInfo.Instance.heavyBehaviour.arrive == true)
		{
			Vector2 v2 =  UnityEngine.Random.insideUnitCircle * radius;
			HeavyInfo.Instance.heavyBehaviour.SetTarget(HeavyInfo.Instance.heavyBehaviour.transform.position + new Vector3(v2.x, 0, v2.y) );
		}
		return BehaResult.Success;
	}
}


public class MoveTowardsGoalTask : Task
{
	/// <summary>
	/// Fixed world-space destination.
	/// </summary>
	Vector3 goal = new Vector3(23, 0.5f,0);

	public MoveTowardsGoalTask () : base()
	{
		name = "MoveTowardsGoalTask";
	}
	
	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		base.run (agent);
		HeavyInfo.Instance.heavyBehaviour.SetTarget(goal );
		return BehaResult.Success;
	}
}

public class SeeEnemyTask : Task
{
	float radius = 3;
	public SeeEnemyTask () : base()
	{
		name = "SeeEnemyTask";
	}
	
	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		base.run (agent);
		// Succeeds only if at least one listed enemy is alive.
		if(HeavyInfo.Instance.EnemyShootable.Count > 0)
		{
			bool anyAlive = false;
			foreach (GameObject enemyObject in HeavyInfo.Instance.EnemyShootable)
			{
				EnemyBehaviour enemy = (EnemyBehaviour) enemyObject.GetComponent("EnemyBehaviour");
				if(enemy.alive)
				{
					anyAlive = true;
				}
				
			}
			if(anyAlive)
			{
				return BehaResult.Success;
			}
		}
		return BehaResult.Failure;
	}
}

public class ShootEnnemyTask : Task
{
	public ShootEnnemyTask () : base()
	{
		name = "ShootEnnemyTask";
	}
	
	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		base.run (agent);
		Vector3 nearestEnemyPosition = new Vector3(-1000,1000,-1000);
		
		foreach (GameObject enemyObject in HeavyInfo.Instance.EnemyShootable)
		{
			EnemyBehaviour enemy = (EnemyBehaviour) enemyObject.GetComponent("EnemyBehaviour");
			if(enemy.alive)
			{		
				if( (agent.transform.position - enemy.transform.position).sqrMagnitude < (agent.transform.position - nearestEnemyPosition).sqrMagnitude )
					nearestEnemyPosition = enemy.transform.position;
			}
			
		}
		// Shoot applies its own cooldown, so Success here does not mean a bullet was fired.
		if(nearestEnemyPosition.z != -1000)
		{
			
			HeavyInfo.Instance.heavyBehaviour.Shoot(nearestEnemyPosition);
			return BehaResult.Success;
		}
		return BehaResult.Failure;
	}
}
	   

public class StopTask : Task
{
	public StopTask () : base()
	{
		name = "StopTask";
	}
	
	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		base.run (agent);
		// Halts the unit before ShootEnnemyTask runs in the same sequence.
		HeavyInfo.Instance.heavyBehaviour.Stop();
		return BehaResult.Success;
	}
}
