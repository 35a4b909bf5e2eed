using UnityEngine;

public class BlobShadowController : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Kept 3 units above the parent, facing down, turning with the parent's forward.
		transform.position = transform.parent.position + Vector3.up * 3.0f;
		transform.rotation = Quaternion.LookRotation(-Vector3.up, transform.parent.forward);
	}
}
