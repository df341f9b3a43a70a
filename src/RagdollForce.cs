using UnityEngine;

public class RagdollForce : MonoBehaviour {

	public Vector3 startingVelocity = Vector3.zero;
	// Use this for initialization
	void Start () {
		// Sets the velocity once at start on every child Rigidbody, including one on this object
		// itself.
		foreach(Rigidbody r in gameObject.GetComponentsInChildren<Rigidbody>())
			r.velocity = startingVelocity;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
