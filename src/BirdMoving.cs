/*
 * Flies a bird forward at speed while isMoving is false, and now and then starts a 250-frame turn
 * at rotateSpeed degrees per second. rotating stops turns from overlapping.
 */
using UnityEngine;
using System.Collections;

public class BirdMoving : MonoBehaviour {
	public bool isMoving;
	public bool rotating;
	public float speed = 5.0f;
	public float rotateSpeed = 10f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!isMoving) {
			transform.Translate (Vector3.forward*Time.deltaTime*speed);
			if (Random.Range (0, 8000) < 10)
				StartCoroutine (shrakRotation ());
		}
	}

	IEnumerator shrakRotation(){
		
		if (!rotating) {
			
			rotating = true;
			int count = 250;

			while (count > 0) {
				count -= 1;

				transform.Rotate (Vector3.up * Time.deltaTime * rotateSpeed);

				if (count == 0)
					rotating = false;

				yield return 0;
			}
		}
	}
}
