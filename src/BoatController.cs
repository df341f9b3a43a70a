/*
 * Turns aim input into a smoothed local rotation for FPSmain, or for this transform when FPSmain
 * is unset. Aim only stores the latest direction. Update, only while exactly one touch is down,
 * adds that direction to target angles, eases the real angles toward the targets, clamps yaw and
 * pitch and applies them on top of the starting rotation. The same branch records how far the boat
 * rotated and moved since the previous applied update.
 */
using UnityEngine;

public class BoatController : MonoBehaviour {

	public CharacterMotor motor;
	[HideInInspector]
	public Vector3 direction;
	
	[HideInInspector]
	public Vector3 rotationDif; //for bullet pierce effect
	
	[HideInInspector]
	public Vector3 positionDif;
	
	public float sensitivityXMult = 1.0f;
	public float sensitivityYMult = 1.0f;

	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	public float minimumX = -360F;
	public float maximumX = 360F;
	public float minimumY = -60F;
	public float maximumY = 60F;
	float rotationX = 0F;
	float rotationY = 0F;
	//if rotationX or Y gets locked up
	float rotationXtemp = 0F;
	float rotationYtemp = 0F;
	public float delayMouse = 3F; //smoothness of mouse

	Vector2 mouseDirection;
	Quaternion originalRotation;
	public GameObject boat;
	public GameObject FPSmain;
	public Camera GunView;

	Vector3 lastRotation;
	Vector3 lastPosition;

	public bool Noise = false;
	public float noiseX = 0.1f;
	public float noiseY = 0.1f;
	private float noisedeltaX = 0; //effect when moving
	private float noisedeltaY = 0;
	private float breathHolderValtarget = 1;
	private float breathHolderVal = 1;

	private float stunY;
	
	Vector3 localCameraPositionTemp;
	Quaternion localCameraRotationTemp;

	// Use this for initialization
	void Start () {
		motor = GetComponent<CharacterMotor> ();

		if(GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
		// Later rotations are built on this starting local rotation instead of replacing it.
		originalRotation = transform.localRotation;
	}
	
	public void Boost(float mult){
		motor.boostMults = mult;
	}
	public void Aim(Vector2 direction){
		mouseDirection = direction;
	}
	// Update is called once per frame
	void Update () {

		if (Input.touchCount == 1) {

            // boostMults eases toward 1 by deltaTime of the gap; for example 2 becomes 1.98 at
            // deltaTime 0.02.
            motor.boostMults += (1 - motor.boostMults) * Time.deltaTime;
			// The recoil offset loses a twentieth of its value each frame.
			stunY += (0-stunY)/20; //for demo only - recoil effect reset


			if(Noise) {
				//noise effect that moves aim randomly
				noisedeltaX += ((Mathf.Cos(Time.time)*Random.Range(-10,10)/5*noiseX)-noisedeltaX)/100*Time.timeScale;
				noisedeltaY += ((Mathf.Sin(Time.time)*Random.Range(-10,10)/5*noiseY)-noisedeltaY)/100*Time.timeScale;
			} else {
				noisedeltaX = 0;
				noisedeltaY = 0;
			}
			
			rotationXtemp += mouseDirection.x * sensitivityX * sensitivityXMult + noisedeltaX*breathHolderVal;
			rotationYtemp += mouseDirection.y * sensitivityY * sensitivityYMult + noisedeltaY*breathHolderVal;
			
			//mives toward temp var
			rotationX += (rotationXtemp-rotationX)/delayMouse*Time.timeScale;
			rotationY += (rotationYtemp-rotationY)/delayMouse*Time.timeScale;
			
			// A full turn either way resets both the angle and its target to 0.
			if (rotationX >= 360f) {
				rotationX = 0f;
				rotationXtemp = 0f;
			}
			if (rotationX <= -360f) {
				rotationX = 0f;
				rotationXtemp = 0f;
			}
			rotationX = ClampAngle (rotationX, minimumX, maximumX);
			rotationY = ClampAngle (rotationY, minimumY, maximumY);
			// Clamping the pitch target as well keeps it from drifting past the limits, so
			// reversing the input acts at once.
			rotationYtemp = ClampAngle (rotationYtemp, minimumY, maximumY);
			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			Quaternion yQuaternion = Quaternion.AngleAxis (rotationY+stunY, Vector3.left);

            if (FPSmain){
				FPSmain.transform.localRotation = originalRotation * xQuaternion * yQuaternion;
			} else {
				transform.localRotation = originalRotation * xQuaternion * yQuaternion;
			}
			
			//breathes
			breathHolderVal += (breathHolderValtarget-breathHolderVal)/10;
			// These differences are only updated inside the one-touch branch, so after a gap they
			// span every frame since the last touch.
			rotationDif = boat.transform.rotation.eulerAngles - lastRotation;
			positionDif = boat.transform.localPosition - lastPosition;
			lastRotation = boat.transform.rotation.eulerAngles;
			lastPosition = boat.transform.localPosition;
		}
	}
		
	//to aim the boat
	private static float ClampAngle (float angle, float min, float max) {
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
	
}
