// A stand-in for the Unity engine, which cannot run here: rigidbodies and sphere colliders.
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionY = 4,
		FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public RigidbodyConstraints constraints;

		/// <summary>
		/// Velocity changes at once, not at Unity's next physics step.
		/// </summary>
		public void AddForce(Vector3 force)
		{
			velocity += force / mass * Time.deltaTime;
		}

		public void AddTorque(Vector3 torque)
		{
			angularVelocity += torque / mass * Time.deltaTime;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	// Centred on its transform.
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public Collider collider;
		public Transform transform;
	}
}
