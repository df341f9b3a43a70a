/*
 * Adds a bought amount of coins or diamonds to the UIDatabase totals and writes both totals back.
 * It then re-enters the shop and refreshes the store's totals display.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using P31.RestKit;

public class CoinsAndDiamondsPurchase : MonoBehaviour {
	public Store storeOBj;
	// Use this for initialization
	void Start () {
	
	}
	public void coinsButtonClicked(int no_Of_Coins){
		// Both totals are read so that the one not being changed is passed back as it was.
		int totalCoins = UIDatabase.instance.totalCoins;
		int totalDiamonds = UIDatabase.instance.totalDiamonds;
		totalCoins += no_Of_Coins;
		UIDatabase.instance.setCoinsAndDiamonds (totalCoins, totalDiamonds);
		MainUI.instance.enterToShop ();
		storeOBj.GetComponent<Store> ().setTotalCoinsAndDiamondsDisplay ();
	}
	public void diamondsButtonClicked(int no_Of_Diamonds){
		int totalCoins = UIDatabase.instance.totalCoins;
		int totalDiamonds = UIDatabase.instance.totalDiamonds;
		totalDiamonds += no_Of_Diamonds;
		UIDatabase.instance.setCoinsAndDiamonds (totalCoins, totalDiamonds);
		MainUI.instance.enterToShop ();
		storeOBj.GetComponent<Store> ().setTotalCoinsAndDiamondsDisplay ();


	}
}
