using UnityEngine;

public class SharkSpawner : MonoBehaviour {

	public static SharkSpawner instance;
	public int dbB;
	public int dbBL;
	public int dbW;
	public GameObject[] blueSharks;
	public GameObject[] blackSharks;
	public GameObject[] whiteSharks;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Activates as many of the scene's sharks of each colour as SharkTable gives for the level.
	/// </summary>
	public void unlockAllSharks () {
		unlockSharks (blueSharks, dbB);
		unlockSharks (blackSharks, dbBL);
		unlockSharks (whiteSharks, dbW);
	}

	void unlockSharks (GameObject[] sharks, int count) {
		for (int i = 0; i < sharks.Length && i < count; i++) {
			sharks [i].SetActive (true);
		}
	}
}
