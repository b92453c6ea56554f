/*
 * A popup that pauses the game while open. BuyAdsAway starts a Unibiller purchase of product
 * pack_8 and closes the popup at once, without waiting for the result.
 */
using UnityEngine;

public class BuyAdsAwayMenu : MonoBehaviour {
	
	public Save_score saves;
	public AreaManager AM;

	// Use this for initialization
	void Start () {
		this.gameObject.SetActive(false);
	}

	public void BuyAdsAway () {
		Unibiller.initiatePurchase ("pack_8", "");
		CloseMenu ();
	}

	public void OpenMenu () {
		saves.Pause = true;
		PlayerPrefs.SetInt("PopOpen",1);
		this.gameObject.SetActive(true);
	}

	public void CloseMenu () {
		saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen",0);
		this.gameObject.SetActive(false);
	}
}
