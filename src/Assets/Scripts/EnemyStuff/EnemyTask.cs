/*
 * Leaf tasks that the enemy Sequencer runs in order, each working on the agent's EnemyBehaviour.
 */
using UnityEngine;

public class Eat : Task
{
	public Eat () : base()
	{
		name = "EatTask";
	}
	
	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		base.run (agent);
		EnemyBehaviour enemy = (EnemyBehaviour) agent.GetComponent("EnemyBehaviour");
		// Damage happens at most once per maxEatingTimer (1.6 s), and only when the first seen
		// person is the Heavy; each bite takes 2 from GameInfo.heavyHealt.
		if(enemy.eating && enemy.eatingTimer > enemy.maxEatingTimer && enemy.viewPeople[0].tag == "Heavy")
		{
			GameInfo.Instance.heavyHealt -= 2.0f;
			enemy.eatingTimer = 0;
		}
		return BehaResult.Success;
	}
}

public class MoveToward : Task
{
	public MoveToward () : base()
	{
		name = "MoveTowardTask";
	}
	
	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		base.run (agent);
		EnemyBehaviour enemy = agent.GetComponent("EnemyBehaviour") as EnemyBehaviour;
		// Chases the first seen person, whom SeeSomeone has confirmed exists; y is reset to the
		// enemy's own height so pursuit stays level.
		enemy.SetTarget(enemy.viewPeople[0].transform.position);
		enemy.target.y = enemy.transform.position.y;
		return BehaResult.Success;
	}
}

public class SeeSomeone : Task
{
	public SeeSomeone () : base()
	{
		name = "SeeSomeoneTask";
	}
	
	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		base.run (agent);
		EnemyBehaviour enemy = agent.GetComponent("EnemyBehaviour") as EnemyBehaviour;
		if(enemy.viewPeople.Count == 0)
		{
			// Stopping and failing here halts the Sequencer, so the enemy stays put.
			enemy.Stop();
			return BehaResult.Failure;
		}
		return BehaResult.Success;
	}
}

public class StopWhenTouching : Task
{
	public StopWhenTouching () : base()
	{
		name = "StopWhenTouchingTask";
	}
	
	override public BehaResult run(UnityEngine.MonoBehaviour agent)
	{
		base.run (agent);
		EnemyBehaviour enemy = agent.GetComponent("EnemyBehaviour") as EnemyBehaviour;
		// Failure when not touching stops the Sequencer, so Eat runs only while in contact; Stop
		// also overrides the target MoveToward set this frame.
		if(enemy.eating)
		{
			enemy.Stop();
			return BehaResult.Success;
		}
		return BehaResult.Failure;
	}
}
