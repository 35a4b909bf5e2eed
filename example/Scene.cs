// The host's part: builds in code the scene that Unity would load, and runs it on the stand-in's player loop.
using UnityEngine;

public static class Scene
{
	// An object with a rigidbody and a solid sphere for its body.
	public static GameObject Body(string name, Vector3 position, float radius)
	{
		GameObject body = new GameObject(name);
		// The name doubles as the tag, so FindGameObjectWithTag finds a body by the same string it
		// was named with.
		body.tag = name;
		body.transform.position = position;
		body.AddComponent<Rigidbody>();
		body.AddComponent<SphereCollider>().radius = radius;
		return body;
	}

	/// <summary>
	/// Adds a second, wider sphere marked as a trigger, so overlaps with it reach the scripts as
	/// OnTrigger messages, not as collisions.
	/// </summary>
	public static void Sight(GameObject body, float radius)
	{
		SphereCollider sight = body.AddComponent<SphereCollider>();
		sight.radius = radius;
		sight.isTrigger = true;
	}

	public static GameObject Enemy()
	{
		GameObject enemy = Body("Enemy", Vector3.zero, 0.6f);
		Sight(enemy, 4);
		EnemyBehaviour behaviour = enemy.AddComponent<EnemyBehaviour>();
		behaviour.maxSpeed = 2.5f;
		behaviour.maxForce = 2;
		return enemy;
	}

	public static GameObject Bullet()
	{
		GameObject bullet = Body("Bullet", Vector3.zero, 0.2f);
		BulletMoving moving = bullet.AddComponent<BulletMoving>();
		moving.maxSpeed = 5;
		moving.maxForce = 5;
		return bullet;
	}

	/// <summary>
	/// Freezing Y keeps the Heavy at its starting height while its velocity moves it; bulletPrefab
	/// takes the template's script, so cloning it returns the clone's script.
	/// </summary>
	public static GameObject Heavy(Vector3 position, GameObject bullet)
	{
		GameObject heavy = Body("Heavy", position, 0.6f);
		heavy.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
		Sight(heavy, 3);
		HeavyBehaviour behaviour = heavy.AddComponent<HeavyBehaviour>();
		behaviour.bulletPrefab = bullet.GetComponent<BulletMoving>();
		behaviour.maxSpeed = 2;
		behaviour.maxForce = 2;
		return heavy;
	}

	public static GameObject Shadow(GameObject parent)
	{
		GameObject shadow = new GameObject("BlobShadow");
		shadow.AddComponent<BlobShadowController>();
		shadow.transform.parent = parent.transform;
		return shadow;
	}

	/// <summary>
	/// The bullet and the enemy made here are templates handed to the scripts, not part of the
	/// returned scene; tests rely on the array's order, with the manager at index 2 and the ball at
	/// 3.
	/// </summary>
	public static GameObject[] Build()
	{
		GameObject bullet = Bullet();
		GameObject heavy = Heavy(new Vector3(0, 0.5f, 0), bullet);
		GameObject shadow = Shadow(heavy);

		GameObject manager = new GameObject("GameManager");
		GameManager game = manager.AddComponent<GameManager>();
		game.enemyPrefab = Enemy();
		game.bulletPrefab = bullet;

		GameObject ball = new GameObject("Ball");
		ball.transform.position = new Vector3(4, 0.5f, 0);
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<AudioSource>();
		ball.AddComponent<Ball>();

		GameObject item = new GameObject("Item");
		item.transform.position = new Vector3(23, 0.5f, 0);
		item.AddComponent<SphereCollider>();
		return new GameObject[] { heavy, shadow, manager, ball, item };
	}

	/// <summary>
	/// At 0.02 s a frame, 300 seconds is at most 15000 frames, and fewer if the game quits.
	/// </summary>
	static void Main()
	{
		Player.Load(Build());
		Player.Run(0.02f, 300);
	}
}
