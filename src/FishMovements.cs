/*
 * Makes an object wander around its start position. It picks a random point within maxDist on the
 * start's horizontal plane, moves there at one unit per second while turning toward it, and picks
 * a new point once within 0.1 units. A collision replaces the target with a point along the
 * contact normal.
 */
using UnityEngine;

public class FishMovements : MonoBehaviour {

	public Vector3 startingPoint;
	public float maxDist;
	public  Vector3 rndShift;


	void Start ()
	{
		startingPoint = transform.position;
		rndShift = startingPoint + maxDist * Random.insideUnitSphere;
		rndShift.y = startingPoint.y;
	}
	
	void Update ()
	{
		if (Vector3.Distance (transform.position, rndShift) > 0.10f) 
		{
			transform.position = Vector3.MoveTowards (transform.position, rndShift, Time.deltaTime);
			Quaternion lookRotation = Quaternion.LookRotation (rndShift - transform.position);
			// Lerp by deltaTime covers only part of the turn each frame, so the heading changes
			// gradually.
			transform.rotation = Quaternion.Lerp (transform.rotation, lookRotation, Time.deltaTime);
		} 
		else 
		{
			rndShift = startingPoint + maxDist * Random.insideUnitSphere;
			rndShift.y = startingPoint.y;
		}
	}


	void OnCollisionEnter (Collision collision) 
	{
		Debug.Log ("Collision");
		foreach (ContactPoint contact in collision.contacts)
		{
			// The last contact decides the target: maxDist from the start along its normal, at the start height.
			rndShift = startingPoint + maxDist * contact.normal;
			rndShift.y = startingPoint.y;
		}
	}
}
