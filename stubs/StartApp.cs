// Stand-in for the StartApp ad SDK: no ad network can be reached, so it holds at most one loaded
// ad and prints when it loads or shows one.
using UnityEngine;

namespace StartApp {
	public static class StartAppWrapper {
		internal static bool adLoaded;

		public static void loadAd () {
			adLoaded = true;
			Debug.Log ("StartApp: ad loaded");
		}

		public static void showAd () {
			Debug.Log (adLoaded ? "StartApp: ad shown" : "StartApp: no ad loaded");
			adLoaded = false;
		}

		/// <summary>Shows the held ad and takes the back press; false when there is none.</summary>
		public static bool onBackPressed (string gameObjectName) {
			if (!adLoaded) {
				return false;
			}
			showAd ();
			return true;
		}
	}
}
