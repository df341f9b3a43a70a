/*
 * Opens the studio's Twitter or Facebook page, using the native app when its Android package is
 * installed and a web address otherwise. The check walks the installed package list through
 * Unity's Java bridge, so both public methods rely on Android classes.
 */
using UnityEngine;

public class FacebookAndTwitter : MonoBehaviour {

	public void Twitter()
	{
		if (checkPackageAppIsPresent("com.twitter.android"))
			Application.OpenURL("twitter://user?user_id=TWITTER_USER_ID");
		else
			Application.OpenURL("http://www.game-studio.example/go/twitter_games");
	}

	public void FacebookLike()
	{
		if (checkPackageAppIsPresent("com.facebook.katana"))
			Application.OpenURL("fb://page/FACEBOOK_PAGE_ID");
		else
			Application.OpenURL("http://www.game-studio.example/go/studiogames");
	}

	void StartPackage(string package)
	{
		AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject launchIntent = packageManager.Call<AndroidJavaObject>
			("getLaunchIntentForPackage",package);
		activity.Call("startActivity",launchIntent); 
	}

	/// <summary>
	/// Asks PackageManager for the installed packages and compares each packageName with the given
	/// name, returning true on the first match. Every call scans the whole list again.
	/// </summary>
	bool checkPackageAppIsPresent(string package)
	{
		AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
		// Flag 0 asks for plain package info, which is enough to read packageName.
		AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages",0);
		int count = appList.Call<int>("size");
		for (int i = 0; i < count; i++)
		{
			AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get",i);
			string packageNew = appInfo.Get<string>("packageName");
			if (packageNew.CompareTo(package) == 0)
				return true;
		}
		return false;
	}

}
