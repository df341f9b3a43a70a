/*
 * Runs the upgrade store panel. Each time the panel is enabled, it resets the scroll bar and loads
 * coin and diamond totals from UIDatabase. It then paints each item row up to its level in
 * updateStates and selects the gun row. Selecting a row reads the row's item id, fetches that
 * item's coin and diamond price, and shows either the buy panel or the success panel. Buying
 * checks the prices against the cached totals, writes the new totals back and asks UIDatabase to
 * upgrade the item. refreshShopPanel then reloads the levels and reselects the held item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class Store : MonoBehaviour {

	//Sprite array
	public Sprite[] gunImage;
	public Sprite[] timeImage;
	public Sprite[] boatImage;
	public Sprite[] arrowImage;
	public Sprite[] spearImage;
	public GameObject gunIcon;
	public GameObject timeIcon;
	public GameObject boatIcon;
	public GameObject arrowIcon;
	public GameObject spearIcon;
	//ScrollView
	public Scrollbar storeScrollBar;
	//Other Elements
	public static Store instance;
	public Button startButton;
	public Text showPanelTitleTex;
	public Text showPanelInformation;
	/// <summary>
	/// Rows by index are 0 gun, 1 time, 2 boat, 3 arrow and 4 spear. In each row, children 0-2 are
	/// level images and child 3 is a Text that receives the item id.
	/// </summary>
	public GameObject[] storeItems;//Empty GameObject as Buttontemplates
	/// <summary>
	/// Parallel to storeItems and at least as long. Each value is how many level images of that row
	/// are lit, from 0 to 3.
	/// </summary>
	public int[] updateStates;
	/// <summary>
	/// Parallel to storeItems; each id is written into child 3 of its row and later read back when
	/// that row is selected.
	/// </summary>
	public string[] dbItemIds;
	/// <summary>
	/// Price of the currently selected item, set by ItemButtonClicked and checked by
	/// buyButtonClicked.
	/// </summary>
	public int buyCoins;
	public int buyDiamonds;
	public Text showPanelCoinsText;
	public Text coinsShowText;
	public Text diamondShowText;
	/// <summary>
	/// ItemButtonClicked looks up the upgrade value from this text, and only setShowPanelTitle
	/// writes it. So the title must be set before a row is selected.
	/// </summary>
	public Text BuyButtonId;
	/// <summary>
	/// Last selected id object. refreshShopPanel selects it again, so it must have been set first;
	/// OnEnable does this through the gun row.
	/// </summary>
	public GameObject tempHoldingItem;
	public Text totalCoinsDisplay;
	public Text totalDiamondsDisplay;
	public GameObject coinsError;
	public GameObject diamondsError;
	/// <summary>
	/// Cached totals loaded by setTotalCoinsAndDiamondsDisplay and reduced locally on each purchase
	/// before being saved.
	/// </summary>
	public int totalCoins;
	public int totalDiamonds;
	//Panel contains
	public GameObject buyPanel;
	public GameObject successPanel;
	public GameObject lockPanel;
	/// <summary>
	/// Cleared in OnDisable, so the first Update after each enable sets the scroll bar to 0 once
	/// more, in addition to the resets in OnEnable.
	/// </summary>
	public bool setZero;
	void Start () {
		instance = this;

	}
	void Update(){
		if (!setZero) {
			setZero = true;
			storeScrollBar.value = 0;
		}
	}
	/// <summary>
	/// Order matters here. Totals load before anything else. setShowPanelTitle must run before
	/// ItemButtonClicked, because that method reads BuyButtonId.
	/// </summary>
	void OnEnable(){
		storeScrollBar.value = 0;
		StartCoroutine (resetScrollbar ());
		setTotalCoinsAndDiamondsDisplay ();
		arrangeItems ();
		setShowPanelTitle ("Gun");
		// The gun is shown selected on open: its id text (child 3), title and highlight.
		ItemButtonClicked (storeItems [0].transform.GetChild (3).gameObject);
		deactivateAllButtons (storeItems[0]);
		UIDatabase.instance.totalScenesUnlocked = 0;
	}
	/// <summary>
	/// Restores the buy panel and hides the lock panel, so the next open does not start on a lock
	/// message.
	/// </summary>
	void OnDisable(){
		setZero = false;
		storeScrollBar.value = 0;
		lockPanel.SetActive (false);
		buyPanel.SetActive (true);
	}
	//Set Text display element to Store Panel
	public void setShowPanelTitle(string title){
		showPanelTitleTex.text = title;
		BuyButtonId.text = title;
	}
	public void setShowPanelInformation(string information){
		showPanelInformation.text = information;
	}
	/// <summary>
	/// The price lookup returns coins at index 0 and diamonds at index 1. Upgrade values 0, 1 and 2
	/// show the buy panel; 3 or more show the success panel.
	/// </summary>
	public void ItemButtonClicked(GameObject idObjec){
		lockPanel.SetActive (false);
		//Set Buy Panel data to display
		tempHoldingItem = idObjec;
		string nameTextDB = idObjec.GetComponent<Text> ().text;
		int[] coinDiamond = UIDatabase.instance.getCoinsAndDiamonds (nameTextDB);
		buyCoins = coinDiamond [0];
		buyDiamonds = coinDiamond [1];
		coinsShowText.text = buyCoins.ToString ();
		diamondShowText.text = buyDiamonds.ToString ();
		if (UIDatabase.instance.getCurrentItemUpdateValue(BuyButtonId.text) < 3) {
			successPanel.SetActive (false);
			buyPanel.SetActive (true);
		} else {
			successPanel.SetActive (true);
			buyPanel.SetActive (false);
				
		}
	}
	/// <summary>
	/// Coins are checked first, so when both are short only the coin error shows. An equal amount
	/// is allowed: 100 coins against a price of 100 leaves 0. buyID's Text must hold the item id
	/// passed to updateItem.
	/// </summary>
	public void buyButtonClicked(GameObject buyID){
		if (buyCoins > totalCoins) {
			coinsError.SetActive (true);
		} else if (buyDiamonds > totalDiamonds) {
			diamondsError.SetActive (true);
		} else {
			
			totalCoins = totalCoins - buyCoins;
			totalDiamonds = totalDiamonds - buyDiamonds;
			UIDatabase.instance.setCoinsAndDiamonds (totalCoins, totalDiamonds);
			setTotalCoinsAndDiamondsDisplay ();
			UIDatabase.instance.updateItem (buyID.GetComponent<Text> ().text);
		}
	}
	/// <summary>
	/// Runs for every storeItems row, so updateStates and dbItemIds must be at least that long.
	/// Rows beyond index 4 hit the default case and are left unchanged.
	/// </summary>
	public void arrangeItems(){
		for (int x = 0; x < storeItems.Length; x++) {
			getDatabaseList (x, updateStates [x]);
		}
	}
	/// <summary>
	/// Sets images 0 to level-1 to opaque white and leaves the icon on sprite level-1. For example,
	/// level 2 lights children 0 and 1 and shows sprite 1. Level 0 changes no image or icon, and
	/// lower images are never dimmed here. level must stay within 0-3, because child 3 is the id
	/// Text and each sprite array needs level entries.
	/// </summary>
	public void getDatabaseList(int id, int level){
		switch (id) {
		case 0:
			for (int x = 0; x < level; x++) {
				storeItems [0].transform.GetChild (x).GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				gunIcon.GetComponent<Image> ().sprite = gunImage [x];
			}
			storeItems [0].transform.GetChild (3).GetComponent<Text> ().text = dbItemIds [0];
			break;
		case 1:
			for (int x = 0; x < level; x++) {
				storeItems [1].transform.GetChild (x).GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				timeIcon.GetComponent<Image> ().sprite = timeImage [x];
			}
			storeItems [1].transform.GetChild (3).GetComponent<Text> ().text = dbItemIds [1];
			break;
		case 2:
			for (int x = 0; x < level; x++) {
				storeItems [2].transform.GetChild (x).GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				boatIcon.GetComponent<Image> ().sprite = boatImage [x];
			}
			storeItems [2].transform.GetChild (3).GetComponent<Text> ().text = dbItemIds [2];
			break;
		case 3:
			for (int x = 0; x < level; x++) {
				storeItems [3].transform.GetChild (x).GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				arrowIcon.GetComponent<Image> ().sprite = arrowImage [x];
			}
			storeItems [3].transform.GetChild (3).GetComponent<Text> ().text = dbItemIds [3];
			break;
		case 4:
			for (int x = 0; x < level; x++) {
				storeItems [4].transform.GetChild (x).GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				spearIcon.GetComponent<Image> ().sprite = spearImage [x];
			}
			storeItems [4].transform.GetChild (3).GetComponent<Text> ().text = dbItemIds [4];
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// ColorBlock is a struct, so each copy must be assigned back to the Button. Every row gets
	/// grey normal and highlight colours, then the given row is set back to white. That row must
	/// have a Button.
	/// </summary>
	public void deactivateAllButtons(GameObject currentGameObject){
		for (int i = 0; i < storeItems.Length; i++) {
			ColorBlock cb = storeItems [i].GetComponent<Button> ().colors;
			cb.normalColor = Color.grey;
			storeItems [i].GetComponent<Button> ().colors = cb;
			ColorBlock cbHightlight = storeItems [i].GetComponent<Button> ().colors;
			cbHightlight.highlightedColor = Color.grey;
			storeItems [i].GetComponent<Button> ().colors = cbHightlight;
		}
		ColorBlock cbCurrent = currentGameObject.GetComponent<Button> ().colors;
		cbCurrent.normalColor = Color.white;
		currentGameObject.GetComponent<Button> ().colors = cbCurrent;
		ColorBlock cbHightlightCurrent = currentGameObject.GetComponent<Button> ().colors;
		cbHightlightCurrent.highlightedColor = Color.white;
		currentGameObject.GetComponent<Button> ().colors = cbHightlightCurrent;
	}
	/// <summary>
	/// The database is updated first so arrangeItems paints the new levels, then the held item is
	/// selected again to refresh its price and panels.
	/// </summary>
	public void refreshShopPanel(){
		UIDatabase.instance.setUpdateShopItems ();
		arrangeItems ();
		ItemButtonClicked (tempHoldingItem);
	}
	public void setTotalCoinsAndDiamondsDisplay(){
		int[] totalCoinsAndDiamonds = UIDatabase.instance.getTotalCoinsAndDiamonds ();
		totalCoinsDisplay.text = totalCoinsAndDiamonds[0].ToString ();
		totalCoins = totalCoinsAndDiamonds [0];
		totalDiamondsDisplay.text = totalCoinsAndDiamonds [1].ToString ();
		totalDiamonds = totalCoinsAndDiamonds [1];
	}
	/// <summary>
	/// Only scenes 2 and 3 have locks, and an unlock value of 0 means locked. In that case the buy
	/// panel is swapped for the lock panel with a message. Any other scene number, or an unlocked
	/// one, leaves the panels as they are.
	/// </summary>
	public void checkLevelUnlocked(int sceneLevel){
		switch (sceneLevel) {
		case 2:
			if (UIDatabase.instance.getUnlockLevelValue (2) == 0) {
				buyPanel.SetActive (false);
				lockPanel.SetActive (true);
				lockPanel.transform.GetChild (0).GetComponent<Text> ().text = "Unlock Spear Weapon..!!";
			}
			break;
		case 3:
			if (UIDatabase.instance.getUnlockLevelValue (3) == 0) {
				buyPanel.SetActive (false);
				lockPanel.SetActive (true);
				lockPanel.transform.GetChild (0).GetComponent<Text> ().text = "Unlock Bow and Arrow Weapon..!!";
			}
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Status 1 to 3 chooses sprite status-1; for example, status 2 shows index 1. Any other status
	/// leaves the icon unchanged.
	/// </summary>
	public void changeUpdatedImage(int status, GameObject iconObject, Sprite[] updateImages){
			switch (status) {
			case 1:
			iconObject.GetComponent<Image> ().sprite = updateImages [status - 1];
				break;
			case 2:
				iconObject.GetComponent<Image> ().sprite = updateImages [status - 1];
				break;
			case 3:
				iconObject.GetComponent<Image> ().sprite = updateImages [status - 1];
				break;
			default:
				break;
			}
	}
	/// <summary>
	/// The value is set as soon as the coroutine starts, in the same frame as OnEnable. The
	/// coroutine then ends on the next frame.
	/// </summary>
	IEnumerator resetScrollbar(){
		storeScrollBar.value = 0;
		yield return 0;
	}
}
