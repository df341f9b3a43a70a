/*
 * Builds a level's target pop-up and its in-game target counters. Start first copies the blue,
 * black and white shark targets from DataBaseManagement into this object and into GameUI. It then
 * reads the level number, level time and total target, and lays out one to three icon slots. Shark
 * colours with a nonzero target fill the slots in a fixed order. GameUI's per-colour Text
 * references are pointed at the matching display texts. gameStart hides the pop-up, starts the
 * game through GameManager and unpauses GameUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class Target : MonoBehaviour {
	//Target PopUp PopUpLevel
	public Text targetPopUpLevelText;
	//Target PopUp Images
	public Sprite blueSharkImage;
	public Sprite blackSharkImage;
	public Sprite whiteSharkImage;
	//Displlay target count
	public int targetBlueShark;
	public int targetBlackShark;
	public int targetWhiteShark;
	//Target PopUp
	public GameObject tp1;
	public GameObject tp2;
	public GameObject tp3;
	//Target Display
	public GameObject td1;
	public GameObject td2;
	public GameObject td3;
	//PopUp TextObject
	public Text tpTxt1;
	public Text tpTxt2;
	public Text tpTxt3;
	//Display Text Object
	public Text tdTxt1;
	public Text tdTxt2;
	public Text tdTxt3;
	// Use this for initialization
	void Start () {
		setSharksCount ();
		setTargetPopUpDispay ();
	}
	/// <summary>
	/// Hides the pop-up before starting the game, so the game begins with only the display slots
	/// showing.
	/// </summary>
	public void gameStart(){
		//Close TargetPopUp
		gameObject.SetActive (false);
		GameManager.instance.gameStart ();
		GameUI.instance.gamePaused = false;
		//Start Game
	}
	public void setTargetPopUpDispay(){
		// The total target comes from its own database call and is not summed from the three
		// colour counts.
		int totalTargetCount = DataBaseManagement.instance.getTarget ();
		targetPopUpLevelText.text = DataBaseManagement.instance.getLevel().ToString();
		GameManager.instance.levelTime = DataBaseManagement.instance.getTime ();
		setTargetDisplayImagesAndText ();
		GameUI.instance.totalTarget = totalTargetCount;
	}
	//Set target shark from database
	public void setSharksCount(){
		
		targetBlueShark = DataBaseManagement.instance.targetBlueSharks;
		targetBlackShark = DataBaseManagement.instance.targetBlackSharks;
		targetWhiteShark = DataBaseManagement.instance.targetWhiteSharks;
		GameUI.instance.targetBlueSharks = targetBlueShark;
		GameUI.instance.targetBlackSharks = targetBlackShark;
		GameUI.instance.targetWhiteSharks = targetWhiteShark;


	}
	/// <summary>
	/// Branches are tried in order: all three colours, blue+white, blue+black, black+white, then
	/// single colours; the first match wins. For example, blue 5, black 0, white 3 picks
	/// blue+white. Slot 1 shows 5, slot 2 shows 3, and black points at the unused third text. The
	/// three colours always get three different texts. When all counts are 0, nothing is activated
	/// and GameUI's references stay unchanged.
	/// </summary>
	public void setTargetDisplayImagesAndText(){
		if (targetBlueShark != 0 && targetBlackShark != 0 && targetWhiteShark != 0) {
			//Show Three Images
			//For Target
			tp1.SetActive (true);
			tp2.SetActive (true);
			tp3.SetActive (true);
			//For Display
			td1.SetActive (true);
			td2.SetActive (true);
			td3.SetActive (true);
			//SharkCounts
			setImagesAndText (3, blueSharkImage, blackSharkImage, whiteSharkImage, targetBlueShark, targetBlackShark, targetWhiteShark);
			//Set GameDisplay Objects
			GameUI.instance.blueShrakText = tdTxt1;
			GameUI.instance.blackSharkText = tdTxt2;
			GameUI.instance.whiteSharkText = tdTxt3;
		} else if (targetBlueShark != 0 && targetWhiteShark != 0) {
			//Show Two Images
			tp1.SetActive (true);
			tp2.SetActive (true);
			//For Display
			td1.SetActive (true);
			td2.SetActive (true);
			setImagesAndText (2, blueSharkImage, whiteSharkImage, blackSharkImage, targetBlueShark, targetWhiteShark, targetBlackShark);
			GameUI.instance.blueShrakText = tdTxt1;
			GameUI.instance.whiteSharkText = tdTxt2;
			GameUI.instance.blackSharkText = tdTxt3;
		} else if (targetBlueShark != 0 && targetBlackShark != 0) {
			//Show Two Images
			tp1.SetActive (true);
			tp2.SetActive (true);
			//For Display
			td1.SetActive (true);
			td2.SetActive (true);
			setImagesAndText (2, blueSharkImage, blackSharkImage, whiteSharkImage, targetBlueShark, targetBlackShark, 0);
			GameUI.instance.blueShrakText = tdTxt1;
			GameUI.instance.blackSharkText = tdTxt2;
			GameUI.instance.whiteSharkText = tdTxt3;
		} else if (targetBlackShark != 0 && targetWhiteShark != 0) {
			//Show Two Images
			tp1.SetActive (true);
			tp2.SetActive (true);
			//For Display
			td1.SetActive (true);
			td2.SetActive (true);
			setImagesAndText (2, blackSharkImage, whiteSharkImage, blueSharkImage, targetBlackShark, targetWhiteShark, 0);
			GameUI.instance.blackSharkText = tdTxt1;
			GameUI.instance.whiteSharkText = tdTxt2;
			GameUI.instance.blueShrakText = tdTxt3;
		} else if (targetBlueShark != 0) {
			//Show One Images
			tp1.SetActive (true);
			td1.SetActive (true);
			setImagesAndText (1, blueSharkImage, blackSharkImage, whiteSharkImage, targetBlueShark, 0, 0);
			GameUI.instance.blueShrakText = tdTxt1;
			GameUI.instance.blackSharkText = tdTxt2;
			GameUI.instance.whiteSharkText = tdTxt3;
		} else if (targetBlackShark != 0) {
			//Show One Images
			tp1.SetActive (true);
			td1.SetActive (true);
			setImagesAndText (1, blackSharkImage, blueSharkImage, whiteSharkImage, targetBlackShark, 0, 0);
			GameUI.instance.blackSharkText = tdTxt1;
			GameUI.instance.blueShrakText = tdTxt2;
			GameUI.instance.whiteSharkText = tdTxt3;
		} else if (targetWhiteShark != 0) {
			//Show One Images
			tp1.SetActive (true);
			td1.SetActive (true);
			setImagesAndText (1, whiteSharkImage, blueSharkImage, whiteSharkImage, targetWhiteShark, 0, 0);
			GameUI.instance.whiteSharkText = tdTxt1;
			GameUI.instance.blackSharkText = tdTxt2;
			GameUI.instance.blueShrakText = tdTxt3;
		}
	}
	/// <summary>
	/// op is the number of slots filled, and t1-t3 and tx1-tx3 are given in slot order. Values
	/// beyond op are ignored.
	/// </summary>
	public void setImagesAndText(int op,Sprite t1,Sprite t2, Sprite t3, int tx1, int tx2, int tx3){
		switch(op){
		case 1:
			//Set Image
			tp1.GetComponent<Image> ().sprite = t1;
			//Set Shark Count
			tpTxt1.text = tx1.ToString();
			//Setup Display Popup
			td1.GetComponent<Image>().sprite = t1;
			tdTxt1.text = tx1.ToString ();
			break;
		case 2:
			//Change Target Popup width
			tp1.transform.GetComponent<RectTransform> ().localPosition = new Vector3 (-50, -50, 0);
			//Change Display Popup Width
			td1.transform.GetComponent<RectTransform> ().localPosition = new Vector3 (-95, -80, 0);
			//Set Target PopUp
			tp1.GetComponent<Image> ().sprite = t1;
			tp2.GetComponent<Image> ().sprite = t2;
			//Set Target Text
			tpTxt1.text = tx1.ToString();
			tpTxt2.text = tx2.ToString();
			//Set Display PopUp and Text
			td1.GetComponent<Image>().sprite = t1;
			td2.GetComponent<Image>().sprite = t2;
			tdTxt1.text = tx1.ToString ();
			tdTxt2.text = tx2.ToString ();
			break;
		case 3:
			//Change Target Popup width
			tp1.transform.GetComponent<RectTransform> ().localPosition = new Vector3 (-100, -50, 0);
			//Change Display Popup Width
			td1.transform.GetComponent<RectTransform> ().localPosition = new Vector3 (-183, -80, 0);
			//Set Target PopUp
			tp1.GetComponent<Image> ().sprite = t1;
			tp2.GetComponent<Image> ().sprite = t2;
			tp3.GetComponent<Image> ().sprite = t3;
			//Set Target PopUp Text
			tpTxt1.text = tx1.ToString();
			tpTxt2.text = tx2.ToString();
			tpTxt3.text = tx3.ToString();
			//Set Display PopUp and Text
			td1.GetComponent<Image>().sprite = t1;
			td2.GetComponent<Image>().sprite = t2;
			td3.GetComponent<Image>().sprite = t3;
			tdTxt1.text = tx1.ToString ();
			tdTxt2.text = tx2.ToString ();
			tdTxt3.text = tx3.ToString ();
			break;
		default:
			break;
		}
	}

}
