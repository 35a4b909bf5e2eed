using UnityEngine;

public class Ball : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// Plays on any collision; needs an AudioSource on this GameObject.
	/// </summary>
	void OnCollisionEnter(){
		GetComponent<AudioSource>().Play();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
