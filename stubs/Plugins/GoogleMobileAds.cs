// Stand-in for the GoogleMobileAds ad service: the types the banner interface names, and an
// interstitial that shows nothing but says so.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}

	public class AdRequest
	{
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class InterstitialAd
	{
		readonly string adUnitId;

		public InterstitialAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request)
		{
		}

		public void Show ()
		{
			Debug.Log ("Interstitial " + adUnitId + " (ad service stand-in: nothing shown)");
		}
	}
}
