/*
 * Desktop aim: locks the mouse on Start and, each frame, passes the Mouse X and Mouse Y axes to
 * Aim on the BoatController attached to the same GameObject.
 */
using UnityEngine;

public class BoatInputController : MonoBehaviour {

	GunHanddle gunHanddle;

	private BoatController FPSmotor;
	
	void Start () {
		MouseLock.MouseLocked = true;
	}

	void Awake () {
		FPSmotor = GetComponent<BoatController>();
	}
	
	// Update is called once per frame
	void Update () {
		FPSmotor.Aim(new Vector2(Input.GetAxis("Mouse X"),Input.GetAxis("Mouse Y")));

	}
}
