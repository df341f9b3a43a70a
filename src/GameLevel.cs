/*
 * Drives the level-select panel. On enable it unlocks as many level buttons as levelsCleared and
 * scrolls the list toward its end once more than ten are unlocked. Choosing a level records it as
 * the current play level and maps the stored PLS value and the level's effect band to one of nine
 * scenes. It then stores the band under PLE and loads that scene after three seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameLevel : MonoBehaviour {

	public GameObject[] levels;

	public Sprite buttonOn;

	public Sprite buttonOff;

	public Scrollbar levelScrollbar;

	void OnEnable()
	{
		unlockLevels (DataBaseManagement.instance.levelsCleared);
		if (DataBaseManagement.instance.levelsCleared > 10)
			increment ();
		else
			levelScrollbar.value = 0f;
	}

	/// <summary>
	/// Locks every button first, then unlocks the first levl of them; levl must not exceed
	/// levels.Length. Child 0 is shown only on unlocked buttons.
	/// </summary>
	public void unlockLevels(int levl)
	{
		print ("Yes" + levl);
		for (int i = 0; i < levels.Length; i++) {
			levels [i].GetComponent<Button> ().enabled  = false;
			levels [i].GetComponent<Image> ().sprite = buttonOff;
			levels[i].transform.GetChild (0).gameObject.SetActive (false);
		}

		for (int i = 0; i < levl; i++) {
			levels [i].GetComponent<Button> ().enabled  = true;
			levels [i].GetComponent<Image> ().sprite = buttonOn;
			levels[i].transform.GetChild (0).gameObject.SetActive (true);
		}
		gameObject.SetActive (true);
	}

	public void levelButtonClick(int selectedLevel)
	{
		print ("Scene loading");
		DataBaseManagement.instance.updateCurrentPlayLevel (selectedLevel);
		selectEnvironmentScene(PlayerPrefs.GetInt("PLS"),selectedLevel);
	}

	IEnumerator loadScene(int sc)
	{
		// WaitForSeconds counts scaled time, so the delay is three seconds of game time.
		yield return new WaitForSeconds (3f);
		SceneManager.LoadScene (sc);
	}

	public void homeButtonClicked()
	{
		// Time scale carries over between scenes, so it is reset to 1 before loading scene 0.
		Time.timeScale = 1;
		SceneManager.LoadScene (0);
	}

	public void selectEnvironmentScene(int env, int level)
	{
		// The key joins the environment digit and the effect band. Example: env 2 and level 9 give
		// effect 2, key "22", PLE 2 and scene 5; the scene is (env - 1) * 3 + effect. Keys outside
		// the nine cases load nothing.
		string envi = env.ToString () + getEnvironmentEffect (level).ToString ();
		print ("My selected Envi" + envi);
		switch (envi) {
		case "11":
			PlayerPrefs.SetInt ("PLE", 1);	//Light
			StartCoroutine(loadScene(1));
			break;
		case "12":
			PlayerPrefs.SetInt ("PLE", 2);	//Medium
			StartCoroutine(loadScene(2));
			break;
		case "13":
			PlayerPrefs.SetInt ("PLE", 3);	//Dark
			StartCoroutine(loadScene(3));
			break;
		case "21":
			PlayerPrefs.SetInt ("PLE", 1);	//Light
			StartCoroutine(loadScene(4));
			break;
		case "22":
			PlayerPrefs.SetInt ("PLE", 2);	//Medium
			StartCoroutine(loadScene(5));
			break;
		case "23":
			PlayerPrefs.SetInt ("PLE", 3);	//Dark
			StartCoroutine(loadScene(6));
			break;
		case "31":
			PlayerPrefs.SetInt ("PLE", 1);	//Light
			StartCoroutine(loadScene(7));
			break;
		case "32":
			PlayerPrefs.SetInt ("PLE", 2);	//Medium
			StartCoroutine(loadScene(8));
			break;
		case "33":
			PlayerPrefs.SetInt ("PLE", 3);	//Dark
			StartCoroutine(loadScene(9));
			break;
		}
	}

	//Environment Effect Levels
	public int getEnvironmentEffect(int selectedLevel)
	{
		// Levels 1-6 give 1, 7-12 give 2 and 13-18 give 3. Level 19 gives 2 and level 20 gives 3
		// through get19To20; any other value gives 0.
		int index = 0;
		if (selectedLevel >= 1 && selectedLevel <= 6) 
		{
			index = 1;
		} 
		else if (selectedLevel >= 7 && selectedLevel <= 12) 
		{
			index = 2;
		} 
		else if (selectedLevel >= 13 && selectedLevel <= 18) 
		{
			index = 3;
		} 
		else 
		{
			index = get19To20 (selectedLevel);
		}
		return index;
	}

	public int get19To20(int level)
	{
		int index = 0;
		switch (level) {
		case 19:
			index = 2;
			break;
		case 20:
			index = 3;
			break;
		}
		return index;
	}

	public void increment()
	{
		StartCoroutine(IncreaseScrollRect());
	}

	public void decrement()
	{
		StartCoroutine(decreaseScrollRect());
	}

	IEnumerator IncreaseScrollRect()
	{
		// Adds deltaTime each frame, so a full sweep from 0 takes about one second. Scrollbar
		// clamps value at 1, which ends the loop.
		while (levelScrollbar.value < 1f) {
			levelScrollbar.value +=  Time.deltaTime;
			yield return 0;
		}
	}

	IEnumerator decreaseScrollRect()
	{
		while (levelScrollbar.value > 0f) {
			levelScrollbar.value -=  Time.deltaTime;
			yield return 0;
		}
	}

	IEnumerator levelScrollBarMethod()
	{
		levelScrollbar.value = 0.98f;
		yield return 0;
	}

}
