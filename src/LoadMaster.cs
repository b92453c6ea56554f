/*
 * Keeps one persistent instance that covers ad requests with timed screens: the loading screen
 * shows for 1.5 seconds, then a black screen while an ad is loaded unless the DisableAds pref
 * equals 1, then 1.5 more seconds. Each coroutine swallows any exception from the ad call so the
 * timing still completes. The reward variant then grants one of four rewards. The scene-transition
 * variant leaves the black screen up, and LoadingScreen's fade-in later closes it through the
 * static instance.
 */
using UnityEngine;
using System.Collections;

public class LoadMaster : MonoBehaviour 
{
	public static LoadMaster instance;
	public GameObject loadingScreen;
	public GameObject blackScreen;
	public Save_score saves;
	private int testInt;
	private int checkBlackScreen;
	
	void Awake()
	{
		// Each Awake overwrites the static field, so the most recently awakened copy is the one
		// other scripts reach.
		instance = this;
		instance.checkBlackScreen = 0;
		// Keeps this object alive across scene loads so the black screen can stay up over a scene
		// change.
		DontDestroyOnLoad (instance);
	}
	
	/// <summary>
	/// Uses the scene-transition variant, so the black screen is still shown when the coroutine
	/// ends.
	/// </summary>
	public void ShowAdButton()
	{
		StartCoroutine(ShowAdvertisementSceneTransition());
	}
	
	public void ShowLoadingScreen()
	{
		instance.loadingScreen.SetActive(true);	
	}
	
	public void CloseLoadingScreen()
	{
		instance.loadingScreen.SetActive(false);	
	}
	
	public void ShowBlackScreen()
	{
		instance.blackScreen.SetActive(true);	
	}
	
	public void CloseBlackScreen()
	{
		instance.blackScreen.SetActive(false);	
	}
	
	public IEnumerator ShowAdvertisement()
	{
		ShowLoadingScreen();
		yield return new WaitForSeconds(1.5f);
		ShowBlackScreen();
		CloseLoadingScreen();
		try{
		if(PlayerPrefs.GetInt("DisableAds") != 1)
		{
			AdsHandler.Instance.LoadAd();
		}
		}catch{}
		yield return new WaitForSeconds(1.5f);
		instance.checkBlackScreen = 1;
		CloseBlackScreen();
	}
	
	public IEnumerator ShowAdvertisementSceneTransition()
	{
		ShowLoadingScreen();
		yield return new WaitForSeconds(1.5f);
		ShowBlackScreen();
		CloseLoadingScreen();
		try{
		if(PlayerPrefs.GetInt("DisableAds") != 1)
		{
			AdsHandler.Instance.LoadAd();
		}
		}catch{}
		yield return new WaitForSeconds(1.5f);
		instance.checkBlackScreen = 1;
	}
	
	public IEnumerator ShowAdvertisementReward(int reward)
	{
		ShowLoadingScreen();
		yield return new WaitForSeconds(1.5f);
		ShowBlackScreen();
		CloseLoadingScreen();
		try{
		if(	PlayerPrefs.GetInt("DisableAds") != 1)
		{
			
			AdsHandler.Instance.LoadAd();
	
		}
		}catch{}
		yield return new WaitForSeconds(1.5f);
		instance.checkBlackScreen = 1;
		
		CloseBlackScreen();
		// 1 upgrades the saved temporary building, 2 adds 2500 money, and both play the buy sound.
		// 3 upgrades guards on the building named from the current ID, so ID 7 finds
		// "Building_ID_7". 4 upgrades gangsters through the HUD's hire menu. Any other value
		// grants nothing.
		switch(reward)
		{
		case 1:
			saves.TempBuilding.Upgraded();
			GameObject.Find("CustomizeMenuScript").GetComponent<CustomizeMenu>().BuySoundSource.PlayOneShot(GameObject.Find("CustomizeMenuScript").GetComponent<CustomizeMenu>().BuySound);
			break;
		case 2:
			saves.AddMoney(2500);
			GameObject.Find("CustomizeMenuScript").GetComponent<CustomizeMenu>().BuySoundSource.PlayOneShot(GameObject.Find("CustomizeMenuScript").GetComponent<CustomizeMenu>().BuySound);
			break;
		case 3:
			GameObject.Find("Building_ID_"+saves.CurrentBuildingID).GetComponent<AreaBuildingScript>().UpgradeGuardsNow();
			break;
		case 4:
			GameObject.Find("UI Root").GetComponent<HUD_CameraScript>().HireGangstersMenu.GetComponent<HireGangstersMenu>().UpgradeGangsters();
			break;
		}
		
		yield return new WaitForSeconds(0f);
	}
}
