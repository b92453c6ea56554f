using UnityEngine;

/// <summary>
/// Shows StartApp ads for LoadMaster and keeps the "no ads" purchase: a completed pack_8 sets
/// DisableAds, which LoadMaster reads before every ad.
/// </summary>
public class AdsHandler : MonoBehaviour {

	public static AdsHandler Instance;

	void Awake () {
		Instance = this;
		Unibiller.onPurchaseCompleted += PurchaseCompleted;
	}

	void PurchaseCompleted (string id) {
		if (id == "pack_8") {
			PlayerPrefs.SetInt ("DisableAds", 1);
		}
	}

	/// <summary>
	/// Shows the ad StartApp holds and loads the next one.
	/// </summary>
	public void LoadAd () {
		StartApp.StartAppWrapper.showAd ();
		StartApp.StartAppWrapper.loadAd ();
	}
}
