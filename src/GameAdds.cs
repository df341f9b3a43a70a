/*
 * Keeps the last-awakened instance statically and, on request, loads and shows an interstitial ad
 * for interstitialId.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GameAdds : MonoBehaviour {

	public static GameAdds instance;
	public string interstitialId;
	InterstitialAd interstitial;

	void Awake () {
		instance = this;
	}

	public void admobInterstitial () {
		interstitial = new InterstitialAd (interstitialId);
		interstitial.LoadAd (new AdRequest ());
		interstitial.Show ();
	}
}
