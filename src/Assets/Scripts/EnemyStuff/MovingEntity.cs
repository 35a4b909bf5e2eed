/*
 * Steering-based mover: each Update adds an arrive force toward target, clamps and integrates it,
 * brakes when idle, and writes the velocity to the rigidbody. SetTarget starts seeking and Stop
 * halts. The arrive flag reports settling near the target, which callers poll.
 */
using UnityEngine;
using System;

public class MovingEntity : MonoBehaviour {

	public Vector3 target;
	public bool seek;

	protected Vector3 force;
	protected Vector3 heading;
	protected Vector3 velocity;
	public float mass = 1;
	
	public float maxSpeed = 1;
	public float maxForce = 1;
	
	/// <summary>
	/// Divides the distance to give the desired speed, and sets the idle braking step of
	/// 1/slowfactor.
	/// </summary>
	public double slowfactor = 10;


	public bool arrive = true;
	
	public Vector3 Heading
	{
		get {return heading;}
	}
	
	public Vector3 Force
	{
		get {return force;}
		set {force = value;}
	}
	
	public Vector3 Velocity
	{
		get {return velocity;}
		set {velocity = value;}
	}

	// Update is called once per frame
	virtual public void Update ()
	{
		
		CalculateForce ();
		
		if (force.magnitude > maxForce) {
			force.Normalize ();
			force *= maxForce;
		}
	

		Vector3 accel = force / mass;
		velocity += accel * Time.deltaTime * 2;
		if (velocity.magnitude > maxSpeed) {
			velocity *= maxSpeed / velocity.magnitude;
		}
		
		// Scales velocity by 1 + 2·dt after the clamp; at dt 0.02 that is ×1.04.
		velocity += velocity* 2*Time.deltaTime ;
		
		if (force == Vector3.zero && this.seek == false) {
			Vector3 norm = velocity;
			norm.Normalize ();
			// Idle braking removes 0.1 units of speed per frame when slowfactor is 10.
			velocity -= norm * (float)(1 / slowfactor);
		}
		
		// Speeds under 0.01 snap to zero, so heading is only set while moving.
		if (velocity.magnitude > 0.01) {
			heading = velocity;
			heading.Normalize ();
		} else {
			velocity = Vector3.zero;
			rigidbody.velocity = Vector3.zero;
			heading = Vector3.zero;
		}
		Vector3 final = target - transform.position;
		float distance = final.magnitude;
		// Counts as arrived when speed is under 0.1 within 2 units of the target.
		if (velocity.magnitude < 0.1 && distance < 2.0f) {
			arrive = true;
		} else {
			arrive = false;
		}
		
		
		rigidbody.velocity = velocity;
		
		// Resetting the force keeps it from building up across frames.
		force = Vector3.zero;
	}
	
	virtual public void SetTarget(Vector3 target)
	{
		this.target = target;
		this.arrive = false;
		seek = true;
	}
	public void Stop()
	{
		target = transform.position;
		
		rigidbody.velocity = Vector3.zero;
		velocity = Vector3.zero;
		arrive = true;
		seek = false;
	}
	
	public Vector3 Arrive() {
		Vector3 toTarget = target - (transform.position);
		
		double dist = toTarget.magnitude;
		Vector3 desiredVelocity = Vector3.zero;
		
		if(dist > 0f)
		{
			if(seek)
			{
				// Desired speed shrinks near the target: a distance of 5 with slowfactor 10 gives
				// 0.5, capped at maxSpeed.
				double speed = dist / slowfactor;
				speed = Math.Min(speed, maxSpeed);
				desiredVelocity = toTarget * (float)speed / (float)dist;
				
				// Returns steering, the desired velocity minus the current one; it is zero when
				// not seeking.
				desiredVelocity -= velocity;
			}
		}
		return desiredVelocity;
		
	}
	
	public void CalculateForce()
	{
		force +=  Arrive ();
	}
}
