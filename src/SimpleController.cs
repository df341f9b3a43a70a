/*
 * Moves the object along world x and z with the arrow keys at Speed units per second. Opposite
 * keys cancel each other, and diagonal movement is about 1.41 times faster.
 */
using UnityEngine;

public class SimpleController : MonoBehaviour {

	public float Speed = 3f;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKey(KeyCode.UpArrow))
		{
			transform.position += new Vector3(0.0f, 0.0f, 1.0f) * Speed * Time.deltaTime;
		}
		
		if (Input.GetKey(KeyCode.DownArrow))
		{
			transform.position += new Vector3(0.0f, 0.0f, -1.0f) * Speed * Time.deltaTime;	
		}
		
		
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			transform.position += new Vector3(-1.0f, 0.0f, 0.0f) * Speed * Time.deltaTime;	
		}
		
		if (Input.GetKey(KeyCode.RightArrow))
		{
			transform.position += new Vector3(1.0f, 0.0f, 0.0f) * Speed * Time.deltaTime;	
		}
	}
}
