/*
 * Drives the game's scripts through the host's player loop and checks what they do in play, from
 * the manager's enemy grid and the Heavy's shooting to enemy damage and the end of the game. Each
 * test loads a small scene with Player.Load, clones enemies or bullets into it from Scene's
 * templates, and steps it with Frames or Player.Run at 0.02 s a frame. It then reads script
 * fields, GameInfo.Instance and the printed text.
 */
using System;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	[Fact]
	public void GameManagerPutsSixteenEnemiesOnTheGridCountsFramesAndShowsTheHealth()
	{
		Player.Load(Scene.Build());
		Frames(1);
		// Changed between frames so that the second frame's box text differs; GUI.Box here prints
		// only changed text, so the health shows up in that frame's output.
		GameInfo.Instance.heavyHealt = 42;
		string shown = Frames(1);

		Assert.Equal(16, GameInfo.Instance.enemies.Count);
		// Enemy 4i+j stands at x = 2i+8, z = 4j-6.5: for i = 1 and j = 2 that is index 6, at (10,
		// 1.2, 1.5).
		for (int i = 0; i < 4; ++i)
			for (int j = 0; j < 4; ++j)
				Assert.Equal(new Vector3(2 * i + 8, 1.2f, 4 * j - 6.5f), ((GameObject)GameInfo.Instance.enemies[4 * i + j]).transform.position);
		// Two frames of 0.02 s give a count of 2 and 0.04 s elapsed.
		Assert.Equal(2, GameInfo.Instance.nbInteration);
		Assert.Equal(0.04f, GameInfo.Instance.timeElapse, 5);
		Assert.Contains("42", shown);
	}

	[Fact]
	public void TheHeavyPrintsItsTreeHeadsForTheGoalAndMovesAwayFromTheNearestEnemyInSight()
	{
		GameObject heavy = Scene.Heavy(new Vector3(0, 0.5f, 0), Scene.Bullet());
		HeavyBehaviour behaviour = heavy.GetComponent<HeavyBehaviour>();
		Player.Load(heavy);
		Assert.StartsWith("Selector: (Sequencer: (SeeEnemyTask, Selector: (MoveAwayTask", Frames(1));
		Assert.Equal(new Vector3(23, 0.5f, 0), behaviour.target);

		GameObject near = Enemy(new Vector3(2, 1.2f, 0));
		GameObject far = Enemy(new Vector3(-2.5f, 1.2f, 0));
		Frames(2);
		Vector3 position = heavy.transform.position;
		// The nearer enemy, about 2.1 units away against 2.6 for the other, decides: the target is
		// the Heavy's position pushed on by its offset from that enemy, plus 20 along z.
		Assert.Equal(position - near.transform.position + position + new Vector3(0, 0, 20), behaviour.target);

		// In sight but beyond its radius of 3: the Heavy stops and shoots.
		near.transform.position = new Vector3(3.2f, 1.2f, 0);
		far.transform.position = new Vector3(-50, 1.2f, 0);
		Frames(2);
		Assert.Single(GameInfo.Instance.bullets);
		Assert.Equal(Vector3.zero, behaviour.Velocity);
	}

	[Fact]
	public void ShootEnnemyTaskFiresAtTheNearestEnemyOnceInTwoSeconds()
	{
		GameObject heavy = Scene.Heavy(new Vector3(0, 0.5f, 0), Scene.Bullet());
		HeavyBehaviour behaviour = heavy.GetComponent<HeavyBehaviour>();
		Player.Load(heavy);
		GameObject enemy = Enemy(new Vector3(2, 1.2f, 0));
		Frames(2);
		Vector3 toward = enemy.transform.position - heavy.transform.position;
		toward.Normalize();

		Assert.Equal(BehaResult.Success, new ShootEnnemyTask().run(behaviour));
		// The second run, at the same moment, fires nothing, as the single bullet below shows.
		new ShootEnnemyTask().run(behaviour);
		BulletMoving bullet = (BulletMoving)Assert.Single(GameInfo.Instance.bullets);
		// The bullet starts 1.5 units along the aim, heads for a point 100 units farther on, and
		// starts at its full speed and force of 5 in that direction.
		Assert.Equal(heavy.transform.position + toward * 1.5f, bullet.transform.position);
		Assert.True((bullet.transform.position + toward * 100 - bullet.target).magnitude < 1e-3f);
		Assert.Equal(toward * bullet.maxSpeed, bullet.Velocity);
		Assert.Equal(toward * bullet.maxForce, bullet.Force);
		// 101 frames are 2.02 s, just past the two-second wait, so Shoot fires again.
		Frames(101);
		behaviour.Shoot(Vector3.zero);
		Assert.Equal(2, GameInfo.Instance.bullets.Count);
	}

	[Fact]
	public void ABulletSeeksItsTargetAndIsGoneAfterOneSecond()
	{
		GameObject heavy = Scene.Heavy(new Vector3(0, 0.5f, 0), Scene.Bullet());
		Player.Load(heavy);
		Frames(1);
		heavy.GetComponent<HeavyBehaviour>().Shoot(new Vector3(0, 0.5f, 10));
		GameObject bullet = GameObject.FindGameObjectWithTag("Bullet");
		// 45 frames are 0.9 s after the shot, and the same bullet is still there, moving along z
		// toward the aimed point; 10 more frames take it past one second, and then it is gone.
		Frames(45);
		Assert.Same(bullet, GameObject.FindGameObjectWithTag("Bullet"));
		Assert.InRange(bullet.transform.position.z, 4, 10);
		Frames(10);
		Assert.Null(GameObject.FindGameObjectWithTag("Bullet"));
	}

	[Theory]
	[InlineData("Heavy", 2)]
	[InlineData("Player", 0)]
	public void AnEnemyChasesWhatItSeesStopsWhenAloneAndEatsOnlyTheHeavy(string tag, float bite)
	{
		// The prey is only a body with a collider; when tagged Player it is still chased, but the
		// enemy's bites cost no health.
		GameObject prey = Scene.Body(tag, new Vector3(0, 0.5f, 0), 0.6f);
		Player.Load(prey);
		GameObject enemy = Enemy(new Vector3(3, 1.2f, 0));
		EnemyBehaviour behaviour = enemy.GetComponent<EnemyBehaviour>();
		Frames(1);
		// The target takes the prey's x and z at the enemy's own height of 1.2.
		Assert.Equal(new Vector3(0, 1.2f, 0), behaviour.target);
		Frames(20);
		Assert.True(enemy.transform.position.x < 3);
		prey.transform.position = new Vector3(50, 0.5f, 0);
		Frames(1);
		Assert.Empty(behaviour.viewPeople);
		Assert.Equal(Vector3.zero, behaviour.Velocity);

		prey.transform.position = new Vector3(0, 0.5f, 0);
		// Capped at 1000 frames so that the loop ends even if the enemy never eats.
		for (int i = 0; i < 1000 && !behaviour.eating; i++)
			Frames(1);
		Assert.Equal(Vector3.zero, behaviour.Velocity);
		Assert.Equal(1.2f, enemy.transform.position.y);
		Assert.Equal(100 - bite, GameInfo.Instance.heavyHealt);
		// 75 frames, 1.5 s, bring no second bite; 10 more, 1.7 s in all, do.
		Frames(75);
		Assert.Equal(100 - bite, GameInfo.Instance.heavyHealt);
		Frames(10);
		Assert.Equal(100 - 2 * bite, GameInfo.Instance.heavyHealt);
	}

	static void Hit(GameObject enemy)
	{
		// The clone starts 0.5 from the enemy's centre, inside the 0.2 + 0.6 reach of the two
		// bodies, so the next frame reports the contact.
		UnityEngine.Object.Instantiate(Scene.Bullet(), enemy.transform.position + new Vector3(0.5f, 0, 0), Quaternion.identity);
		Frames(1);
	}

	[Fact]
	public void ABulletHitTakesThirtyHealthAndTurnsTheEnemyOnTheHeavy()
	{
		GameObject heavy = Scene.Body("Heavy", new Vector3(20, 0.5f, 0), 0.6f);
		Player.Load(heavy);
		GameObject enemy = Enemy(new Vector3(0, 1.2f, 0));
		EnemyBehaviour behaviour = enemy.GetComponent<EnemyBehaviour>();
		Frames(1);
		Assert.Empty(behaviour.viewPeople);
		Hit(enemy);
		Assert.Equal(70, behaviour.Health);
		Assert.Equal(heavy, Assert.Single(behaviour.viewPeople));
		Assert.Null(GameObject.FindGameObjectWithTag("Bullet"));
	}

	[Fact]
	public void AnEnemyDiesOnlyBelowZeroHealthIsCountedAndKnockedAway()
	{
		Player.Load(Scene.Body("Heavy", new Vector3(20, 0.5f, 0), 0.6f));
		GameObject enemy = Enemy(new Vector3(0, 1.2f, 0));
		EnemyBehaviour behaviour = enemy.GetComponent<EnemyBehaviour>();
		Frames(1);
		// From 30, the first hit leaves exactly 0 and the enemy lives; the second drops it below
		// zero; a third hit on the dead enemy still leaves one kill counted.
		behaviour.Health = 30;
		Hit(enemy);
		Assert.True(behaviour.alive);
		Hit(enemy);
		Assert.False(behaviour.alive);
		Hit(enemy);
		Assert.Equal(1, GameInfo.Instance.enemiesKilled);
		// The hit came from the +x side, and the dead enemy is knocked along -x faster than 5
		// units a second.
		Assert.Equal(RigidbodyConstraints.None, enemy.GetComponent<Rigidbody>().constraints);
		Assert.True(enemy.GetComponent<Rigidbody>().velocity.x < -5);
	}

	[Theory]
	[InlineData(true, "You have won the game", "100")]
	[InlineData(false, "The game is lost!", "-1")]
	public void TheGameEndsOnTheItemOrBelowZeroHealthWithTheStatistics(bool item, string end, string averageHealth)
	{
		GameObject heavy = Scene.Heavy(new Vector3(18, 0.5f, 0), Scene.Bullet());
		GameObject goal = new GameObject("Item");
		goal.transform.position = new Vector3(23, 0.5f, 0);
		goal.AddComponent<SphereCollider>();
		// Without the item, the health is set below zero before the first frame, so the game is
		// lost at once.
		Player.Load(item ? new GameObject[] { heavy, goal } : new GameObject[] { heavy });
		if (!item)
			GameInfo.Instance.heavyHealt = -1;
		string printed = Output(() => Player.Run(0.02f, 60));

		// Two parts after the split mean that the end message is printed exactly once.
		Assert.Equal(2, printed.Split(end).Length);
		Assert.Contains("Selector- ", printed);
		Assert.Contains("Time in Total: ", printed);
		Assert.Contains("Bullets shot: 0", printed);
		Assert.Contains("Number of enemies killed: 0", printed);
		// The statistics close the output: with no damage taken the average health is 100, and
		// with the health held at -1 it is -1.
		Assert.EndsWith("Average Health: " + averageHealth + Environment.NewLine, printed);
	}

	[Fact]
	public void AMovingEntityArrivesUnderItsCapsAndStops()
	{
		GameObject mover = new GameObject("Mover");
		mover.AddComponent<Rigidbody>();
		MovingEntity entity = mover.AddComponent<MovingEntity>();
		entity.maxForce = 2;
		Player.Load(mover);
		entity.SetTarget(new Vector3(5, 0, 0));
		float fastest = 0;
		for (int i = 0; i < 1000 && !entity.arrive; i++) {
			Frames(1);
			fastest = Math.Max(fastest, mover.GetComponent<Rigidbody>().velocity.magnitude);
		}
		Assert.True(entity.arrive);
		Assert.True((entity.target - mover.transform.position).magnitude < 2);
		Assert.True(fastest < entity.maxSpeed * 1.05f);

		entity.SetTarget(Vector3.zero);
		Frames(10);
		entity.Stop();
		Vector3 stopped = mover.transform.position;
		Frames(10);
		Assert.Equal(stopped, mover.transform.position);
		Assert.True(entity.arrive);
	}

	[Fact]
	public void TheBlobShadowHangsThreeUnitsAboveItsParentLookingDownAlongItsForward()
	{
		GameObject heavy = Scene.Body("Heavy", new Vector3(1, 0.5f, 2), 0.6f);
		heavy.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0), Vector3.up);
		GameObject shadow = Scene.Shadow(heavy);
		Player.Load(heavy, shadow);
		Frames(1);
		Assert.Equal(new Vector3(1, 3.5f, 2), shadow.transform.position);
		// Forward is minus up, so the shadow faces straight down, and its own up points along the
		// Heavy's forward, +x.
		Assert.True((shadow.transform.forward + Vector3.up).magnitude < 1e-5f);
		Assert.True((shadow.transform.rotation * Vector3.up - new Vector3(1, 0, 0)).magnitude < 1e-5f);
	}

	[Fact]
	public void TheBallPlaysItsSoundOnACollision()
	{
		GameObject[] scene = Scene.Build();
		Player.Load(scene);
		Assert.Contains("(sound) Ball plays", Frames(150));
		Assert.True(scene[3].GetComponent<AudioSource>().isPlaying);
	}
}
