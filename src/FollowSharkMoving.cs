using UnityEngine;
using System.Collections;

public class FollowSharkMoving : MonoBehaviour {

	public float moveSpeed;
	public float slowDownTime = 3f;

	void Update () {
		transform.Translate (Vector3.forward * Time.deltaTime * moveSpeed);
	}

	public void decreaseSpeed () {
		StartCoroutine (slowDown ());
	}

	// Eases the speed down to zero so the shark drops behind the boat.
	IEnumerator slowDown () {
		float startSpeed = moveSpeed;
		float t = 0;
		while (t < slowDownTime) {
			t += Time.deltaTime;
			moveSpeed = startSpeed * (1 - Mathf.Clamp (t / slowDownTime, 0, 1));
			yield return 0;
		}
		moveSpeed = 0;
	}
}
