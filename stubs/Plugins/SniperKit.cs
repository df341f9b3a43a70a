// Stand-in for the sniper kit the boat and weapon scripts were adapted from: only the members the
// scripts call. The shot is worked out for real: the nearest live shark in line with the gun.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterMotor : MonoBehaviour {
	public float boostMults = 1f;
}

public static class MouseLock {
	public static bool MouseLocked;
}

public class AS_Environment {
}

/// <summary>A touch area of the screen; OnDragDirection is this frame's finger movement inside it.</summary>
[Serializable]
public class TouchScreenVal {
	public Rect ButtonArea;

	public void Draw () {
	}

	public Vector2 OnDragDirection (bool clamp) {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.GetTouch (i);
			if (ButtonArea.Contains (t.position))
				return t.deltaPosition;
		}
		return Vector2.zero;
	}
}

/// <summary>The bullet-follow camera, enabled while a shot is shown.</summary>
public class AS_ActionCamera : MonoBehaviour {
	public Camera actionCamera;
}

public class GunHanddle : MonoBehaviour {
	public static GunHanddle instance;
	public int hitCoins = 5;
	public float aimAngle = 3f;
	public AS_ActionCamera actionCamera;
	static readonly string[] sharkTags = { "Shark", "AttackShark", "WhiteShark" };
	readonly HashSet<GameObject> deadSharks = new HashSet<GameObject> ();

	void Awake () {
		instance = this;
	}

	/// <summary>Fires along the gun's forward axis at the nearest live shark within aimAngle degrees of it.</summary>
	public void Shoot () {
		GameObject hit = null;
		float nearest = float.MaxValue;
		foreach (Component c in Engine.components (typeof(Transform))) {
			GameObject shark = c.gameObject;
			if (Array.IndexOf (sharkTags, shark.tag) < 0 || !shark.activeInHierarchy || deadSharks.Contains (shark))
				continue;
			Vector3 line = shark.transform.position - transform.position;
			if (Vector3.Angle (transform.forward, line) <= aimAngle && line.magnitude < nearest) {
				nearest = line.magnitude;
				hit = shark;
			}
		}
		if (hit != null)
			deadSharks.Add (hit);
		StartCoroutine (showShot (hit));
	}

	IEnumerator showShot (GameObject hit) {
		actionCamera.actionCamera.enabled = true;
		yield return new WaitForSeconds (1f);
		actionCamera.actionCamera.enabled = false;
		if (hit) {
			hit.SendMessage ("sharkDie");
			GameUI.instance.hitted = true;
			GameUI.instance.increaseScore (hitCoins, hit.tag);
			GameUI.instance.selectShootSuccessText ();
		}
		GameManager.instance.releaseButtons ();
		GameUI.instance.checkGameOver ();
		GameUI.instance.AsActionCameraCompleted ();
	}
}
