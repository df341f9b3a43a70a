/*
 * Connects the menu UI to a database through the ConnectDBTest component on the same object. It
 * reads and writes the unlocked level per scene, the level and scene about to be played, shop
 * upgrade levels and item IDs, and the coin and diamond totals. Awake publishes the component as a
 * static instance, so other scripts such as the level screen reach it without a reference. Start
 * loads the shop rows into the Store and refreshes the currency labels. Most reads loop the
 * returned reader and keep the last row's values; the shop read collects every row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIDatabase : MonoBehaviour {
	public ConnectDBTest db;
	public Store shop;
	/// <summary>
	/// Set in Awake, so the last UIDatabase to wake wins; readers such as UILevel.OnEnable need
	/// that Awake to have run first.
	/// </summary>
	public static UIDatabase instance;
	/// <summary>
	/// Filled by setUnlockLevelsValues for one scene; UILevel uses it as the count of level buttons
	/// to enable.
	/// </summary>
	public int levelsCleared;
	public int currentPlayingLevel;
	public Text totalCoinsText;
	public Text totalDiamondsText;
	public int totalCoins;
	public int totalDiamonds;
	public GameObject blankScreen2;
	public GameObject blankScreen3;
	public GameObject unlockAllWeaponsButton;
	public GameObject unlockAllLevelsButton;
	/// <summary>
	/// Parallel lists: index i of each holds one ShopItems row, in the order the reader returns
	/// them.
	/// </summary>
	public List<int> itemsUpdateLevel = new List <int>();
	public List<string> itemsID = new List <string>();
	public List<string> itemsName = new List <string>();
	public int totalScenesUnlocked;
	/// <summary>
	/// Awake runs before any Start, so other scripts' Start methods can already query through
	/// instance and db.
	/// </summary>
	void Awake(){
		db = gameObject.GetComponent<ConnectDBTest> ();
		instance = this;
	}
	void Start(){
		setUpdateShopItems ();
		setTotalCoinsAndDiamondsDisplay ();
	}
	public void setUnlockLevelsValues(int sc){
		// The scene number is joined into the filter text; if no row matches, levelsCleared keeps
		// its previous value.
		System.Data.IDataReader reader = db.fetchFromDatabase ("'MainTable'", new string[]{"Level"}, "Scene=" + sc);
		while (reader.Read ()) {
			levelsCleared = reader.GetInt32 (0);
		}
		reader.Close ();
		reader = null;
	}
	public int getUnlockedLevels(){
		return levelsCleared;
	}
	public void updateCurrentPlayLevel(int targetLevel){
		db.updateSingleFieldtoDatabse ("'CurrentTable'", new string[]{"Level=" + targetLevel}, "");
	}
	public void updateCurrentPlayScene(int targetScene){
		db.updateSingleFieldtoDatabse ("'CurrentTable'", new string[]{"Scene=" + targetScene}, "");
	}
	public void setUpdateShopItems(){
		// Clearing first keeps repeated calls from appending the same rows again.
		itemsName.Clear ();
		itemsUpdateLevel.Clear ();
		itemsID.Clear ();
		System.Data.IDataReader reader = db.fetchFromDatabase ("'ShopItems'", new string[]{ "Item", "UpdateLevel", "ItemId"}, null);
		while (reader.Read ()) {
			itemsName.Add (reader.GetString (0));
			itemsUpdateLevel.Add (reader.GetInt32 (1));
			itemsID.Add(reader.GetString (2));
		}
		// ToArray hands the Store copies, so later list changes reach it only when this runs
		// again.
		shop.updateStates = itemsUpdateLevel.ToArray ();
		shop.dbItemIds = itemsID.ToArray ();
		reader.Close ();
		reader = null;
	}
	public int[] getCoinsAndDiamonds(string id){
		int[] val = new int[3];
		System.Data.IDataReader reader = db.fetchFromDatabase ("'StoreItems'", new string[]{ "Coins", "Diamonds" }, "ItemId='" + escapeSql (id) + "'");
		while (reader.Read ()) {
			val [0] = reader.GetInt32 (0);
			val[1] = reader.GetInt32 (1);
		}
		reader.Close ();
		reader = null;
		return val;
	}
	public void updateItem(string idName){
		int val = 0;
		// Each branch reads the stored level, adds one, writes it back with the item's ID prefix
		// and redraws the shop. For example, Gun at level 2 becomes level 3 with ItemId G3. An
		// unknown name does nothing.
		switch(idName){
		case "Gun":
			val = getCurrentItemUpdateValue ("Gun");
			val++;
			setUpdateValue ("Gun", val, "G");
			shop.refreshShopPanel ();
			shop.changeUpdatedImage (val, shop.gunIcon, shop.gunImage);
		break;
		case "Time":
			val = getCurrentItemUpdateValue ("Time");
			val++;
			setUpdateValue ("Time", val, "T");
			shop.refreshShopPanel ();
			shop.changeUpdatedImage (val, shop.timeIcon, shop.timeImage);
		break;
		case "Boat":
			val = getCurrentItemUpdateValue ("Boat");
			val++;
			setUpdateValue ("Boat", val, "B");
			shop.refreshShopPanel ();
			shop.changeUpdatedImage (val, shop.boatIcon, shop.boatImage);
		break;
		case "Spear":
			val = getCurrentItemUpdateValue ("Spear");
			val++;
			setUpdateValue ("Spear", val, "SP");
			shop.refreshShopPanel ();
			shop.changeUpdatedImage (val, shop.spearIcon, shop.spearImage);
		break;
		case "Arrow":
			val = getCurrentItemUpdateValue ("Arrow");
			val++;
			setUpdateValue ("Arrow", val, "AR");
			shop.refreshShopPanel ();
			shop.changeUpdatedImage (val, shop.arrowIcon, shop.arrowImage);
		break;
		}
	}
	public int getCurrentItemUpdateValue(string name){
		int val = 0;
		System.Data.IDataReader reader = db.fetchFromDatabase ("'ShopItems'", new string[]{"UpdateLevel"}, "Item='" + escapeSql (name) + "'");
		while (reader.Read ()) {
			val = reader.GetInt32 (0);
		}
		reader.Close ();
		reader = null;
		return val;
	}
	public void setUpdateValue(string name, int value, string id){
		// UpdateLevel and ItemId are written in two separate statements; ItemId is the prefix
		// followed by the new level.
		db.updateFieldstoDatabse ("'ShopItems'", new string[]{"UpdateLevel=" + value}, "Item='" + escapeSql (name) + "'");
		string tempValue = id + value.ToString ();
		db.updateFieldstoDatabse ("'ShopItems'", new string[]{ "ItemId='" + escapeSql (tempValue) + "'" }, "Item='" + escapeSql (name) + "'");
	}
	static string escapeSql(string value){
		// Doubles single quotes so that a'b becomes a''b inside the quoted SQL literal; null is
		// returned as null.
		return value == null ? null : value.Replace ("'", "''");
	}
	public int[] getTotalCoinsAndDiamonds(){
		int[] val = new int[2];
		System.Data.IDataReader reader = db.fetchFromDatabase ("'Store'", new string[]{ "TotalCoins", "TotalDiamonds"}, null);
		while (reader.Read ()) {
			val [0] = reader.GetInt32 (0);
			val[1] = reader.GetInt32 (1);
		}
		reader.Close ();
		reader = null;
		return val;
	}
	public void setCoinsAndDiamonds(int newCoins, int newDiamonds){
		// The totals are written in two statements, and the labels are then re-read from the
		// database rather than taken from the arguments.
		db.updateSingleFieldtoDatabse ("'Store'", new string[]{"TotalCoins=" + newCoins}, "");
		db.updateSingleFieldtoDatabse ("'Store'", new string[]{"TotalDiamonds=" + newDiamonds}, "");
		setTotalCoinsAndDiamondsDisplay ();
	}
	public void setTotalCoinsAndDiamondsDisplay(){
		int[] values = getTotalCoinsAndDiamonds ();
		totalCoins = values [0];
		totalDiamonds = values [1];
		totalCoinsText.text = totalCoins.ToString ();
		totalDiamondsText.text = totalDiamonds.ToString ();
	}
	/// <summary>
	/// Runs the same query as setUnlockLevelsValues but returns the value without touching
	/// levelsCleared; it returns 0 when no row matches.
	/// </summary>
	public int getUnlockLevelValue(int sc){
		int levelValue = 0;
		System.Data.IDataReader reader = db.fetchFromDatabase ("'MainTable'", new string[]{ "Level" }, "Scene="+sc);
		while (reader.Read ()) {
			levelValue = reader.GetInt32 (0);
		}
		reader.Close ();
		reader = null;
		return levelValue;
	}
	public void scenUnlock(int scene){
		// Level 1 is enough to open the scene, because unlockScene tests for a value above 0.
		int level = 1;
		db.updateFieldstoDatabse ("'MainTable'", new string[]{ "Level="+level }, "Scene="+scene);
		unlockAllWeaponsButton.SetActive (false);
	}
	public void levelsUnlock(int scene){
		// 20 matches the count UILevel tests with >= 20 when it hides the unlock-all-levels
		// button.
		int level = 20;
		db.updateFieldstoDatabse ("'MainTable'", new string[]{ "Level="+level }, "Scene="+scene);
		unlockAllLevelsButton.SetActive (false);
	}
	public void unlockScene(int scenLevel){
		// Only scenes 2 and 3 have cover screens. A stored level above 0 hides the cover and makes
		// the parent's Button clickable, so each cover's parent must carry a Button.
		switch(scenLevel){
		case 2:
			if (getUnlockLevelValue (2) > 0) {
				blankScreen2.SetActive (false);
				blankScreen2.transform.parent.GetComponent<Button> ().interactable = true;
				unlockAllWeaponsButton.SetActive (false);
			}
			break;
		case 3:
			if (getUnlockLevelValue (3) > 0) {
				blankScreen3.SetActive (false);
				blankScreen3.transform.parent.GetComponent<Button> ().interactable = true;
				unlockAllWeaponsButton.SetActive (false);
			}
			break;
		default:
			break;
		}
	}
}
