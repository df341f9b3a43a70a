// Stand-in for the ChartboostSDK ad service: no ad is shown, and no ad view is ever visible.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string name;

		CBLocation (string name)
		{
			this.name = name;
		}

		public static readonly CBLocation Startup = new CBLocation ("Startup");

		public override string ToString ()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		public static void cacheMoreApps (CBLocation location)
		{
		}

		public static void showMoreApps (CBLocation location)
		{
			Debug.Log ("Chartboost: more apps at " + location + " (ad service stand-in: nothing shown)");
		}
	}

	public static class CBExternal
	{
		public static bool onBackPressed ()
		{
			return false;
		}

		public static bool isAnyViewVisible ()
		{
			return false;
		}
	}
}
