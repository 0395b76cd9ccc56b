using UnityEngine;

public class RagdollForce : MonoBehaviour {
	 
	public Vector3 startingVelocity = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
		
		foreach(Rigidbody body in rigidbodies)
		{
			// Every Rigidbody here and in children gets the same velocity, once, at start.
			body.velocity = startingVelocity;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
