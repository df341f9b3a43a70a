/*
 * Drives the level-select screen. On enable it reads the cleared count from UIDatabase.instance,
 * lights that many level buttons and positions the scrollbar. A level click stores the chosen
 * level, and the scene kept under the PLS preference, in the database. It then maps scene and
 * level to a build index and loads it after a delay. The arrow buttons animate the scrollbar and
 * swap which arrow is clickable at either end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UILevel : MonoBehaviour {
	public GameObject[] levels;
	public Sprite buttonOn;
	public Sprite buttonOff;
	public Button nextButton;
	public Button prevButton;
	public Scrollbar levelScrollbar;
	public GameObject unlockAllLevelsButton;
	void OnEnable(){
		// UIDatabase.instance must be set before this runs; levelsCleared is whatever the database
		// last loaded.
		unlockLevels (UIDatabase.instance.levelsCleared);
		// With more than 10 cleared, the view is placed near the end of the list.
		if (UIDatabase.instance.levelsCleared > 10) {
			levelScrollbar.value = .98f;
		} else {
			levelScrollbar.value = 0f;
		}
		if (UIDatabase.instance.levelsCleared >= 20) {
			unlockAllLevelsButton.SetActive (false);
		} else {
			unlockAllLevelsButton.SetActive (true);
		}
	}
	/// <summary>
	/// Locks every button first, then enables the first levl buttons, so levl must not exceed
	/// levels.Length and 0 leaves all locked. Child 0 of a button is shown only while it is
	/// unlocked.
	/// </summary>
	public void unlockLevels(int levl){
		for (int i = 0; i < levels.Length; i++) {
			levels [i].GetComponent<Button> ().enabled = false;
			levels [i].GetComponent<Image> ().sprite = buttonOff;
			levels [i].transform.GetChild (0).gameObject.SetActive (false);
		}
		for(int i = 0 ; i < levl ; i++){
			levels [i].GetComponent<Button> ().enabled = true;
			levels [i].GetComponent<Image> ().sprite = buttonOn;
			levels [i].transform.GetChild (0).gameObject.SetActive (true);
		}
	}
	public void levelButtonClick(int selectedLevel){
		print ("Scene loading");
		UIDatabase.instance.updateCurrentPlayLevel (selectedLevel);
		UIDatabase.instance.updateCurrentPlayScene (PlayerPrefs.GetInt ("PLS"));
		selectEnvironmentScene (PlayerPrefs.GetInt ("PLS"), selectedLevel );
	}
	public void selectEnvironmentScene(int env , int level ){
		// Joins two digits. Env 2 with level 9 gives effect 2, so the key is "22", which stores
		// PLE 2 and loads build index 5. A level outside 1..20 gives effect 0, a key with no case,
		// so nothing loads.
		string scene = env.ToString () + getEnvironmentEffect (level).ToString ();
		print ("My selected Envi" + scene);
		// For env 1 to 3 the build index is (env - 1) * 3 + effect, and PLE always gets the effect
		// digit.
		switch(scene){
		case "11":
			print ("Gun Mountain");
			PlayerPrefs.SetInt ("PLE", 1);
			StartCoroutine (loadScene(1));
			break;
		case "12":
			print ("Gun ISland");
			PlayerPrefs.SetInt ("PLE", 2);
			StartCoroutine (loadScene(2));
			break;
		case "13":
			print ("Gun Snow");
			PlayerPrefs.SetInt ("PLE", 3);
			StartCoroutine (loadScene(3));
			break;
		case "21":
			PlayerPrefs.SetInt ("PLE", 1);
			StartCoroutine (loadScene(4));
			break;
		case "22":
			PlayerPrefs.SetInt ("PLE", 2);
			StartCoroutine (loadScene(5));
			break;
		case "23":
			PlayerPrefs.SetInt ("PLE", 3);
			StartCoroutine (loadScene(6));
			break;
		case "31":
			PlayerPrefs.SetInt ("PLE", 1);
			StartCoroutine(loadScene(7));
			break;
		case "32":
			PlayerPrefs.SetInt ("PLE", 2);
			StartCoroutine(loadScene(8));
			break;
		case "33":
			PlayerPrefs.SetInt ("PLE", 3);
			StartCoroutine(loadScene(9));
			break;
		}
	}
	/// <summary>
	/// Levels 1-6, 7-12 and 13-18 map to 1, 2 and 3; 19 and 20 map to 2 and 3; anything else maps
	/// to 0.
	/// </summary>
	public int getEnvironmentEffect(int selectedLevel){
		int levelValue = 0;
		if (selectedLevel >= 1 && selectedLevel <= 6) {
			levelValue = 1;
		} else if(selectedLevel >= 7 && selectedLevel <= 12){
			levelValue = 2;
		} else if(selectedLevel >= 13 && selectedLevel <= 18){
			levelValue = 3;
		}else{
			levelValue = get19To20 (selectedLevel);
		}
		return levelValue;
	}
	public int get19To20(int level){
		int value = 0;
		switch(level){
		case 19:
			value = 2;
			break;
		case 20:
			value = 3;
			break;
		}
		return value;
	}
	IEnumerator loadScene(int sc){
		// The coroutine runs on this component, so deactivating its GameObject before the three
		// seconds pass cancels the load.
		yield return new WaitForSeconds(3);
		SceneManager.LoadScene (sc);
	}
	public void increment(){
		StartCoroutine (IncreaseScrollRect ());
	}
	public void decrement(){
		StartCoroutine (decreaseScrollRect ());
	}
	/// <summary>
	/// Adds deltaTime each frame, so a full sweep from 0 to 1 takes about one second; the arrows
	/// flip once the end is reached.
	/// </summary>
	IEnumerator IncreaseScrollRect(){
		while(levelScrollbar.value < 1){
			levelScrollbar.value += Time.deltaTime;
			if(levelScrollbar.value >= 1){
				nextButton.interactable = false;
				prevButton.interactable = true;
			}
			yield return 0;
		}
	}
	IEnumerator decreaseScrollRect(){
		while(levelScrollbar.value > 0){
			levelScrollbar.value -= Time.deltaTime;
			if(levelScrollbar.value <= 0){
				nextButton.interactable = true;
				prevButton.interactable = false;
			}
			yield return 0;
		}
	}
	/// <summary>
	/// Every int falls into one case: 1 or more counts as the end and 0 or less as the start.
	/// </summary>
	public void OnVlaueChange(int value){
		if (value >= 1) {
			nextButton.interactable = false;
			prevButton.interactable = true;
		}
		if (value <= 0) {
			nextButton.interactable = true;
			prevButton.interactable = false;
		}
	}
}
