/*
 * Shows the building named by saves.CurrentBuildingID and acts on it. OpenMenu pauses the game,
 * sets PopOpen, finds the building and calls SetupMenu, which fills the title, info text, counts
 * and prices from the building's fields. The upgrade and hire buttons forward straight to that
 * building, so OpenMenu must run before any of them.
 */
using UnityEngine;

public class BuildingMenu : MonoBehaviour {

	public Save_score saves;
	public AreaManager AM;
	public UILabel TitleLabel;
	public UILabel InfoLabel;
	public UILabel GangsterAmmount;
	public UILabel GangsterLevel;
	public UILabel ProducingMoneyLabel;
	public UILabel BuildingLevel;
	public UILabel HireCost;
	public UILabel UpgradeGunCost;
	public UILabel UpgradeBuildingCost;
	public UILabel BuildingGangsterAmmount;

	AreaBuildingScript TempBuilding;

	// Use this for initialization
	void Start () {
		this.gameObject.SetActive(false);
	}

	public void SetupMenu () {
		// Runs before any field is read, so the labels show the building as CheckProduction leaves
		// it.
		TempBuilding.CheckProduction ();
		//Resident
		if (TempBuilding.BuildingType == 1) {
			TitleLabel.text = "Resident";
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Restaurant
		if (TempBuilding.BuildingType == 2) {
			TitleLabel.text = "Restaurant";
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Casino
		if (TempBuilding.BuildingType == 3) {
			TitleLabel.text = "Casino";
			InfoLabel.text = "This is a casino.\nEach day you will get an additional spin! ";
		}
		//Hotel
		if (TempBuilding.BuildingType == 4) {
			TitleLabel.text = "Hotel";
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Garage
		if (TempBuilding.BuildingType == 5) {
			TitleLabel.text = "Garage";
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Brewery
		if (TempBuilding.BuildingType == 6) {
			TitleLabel.text = "Brewery";
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Grosery Store
		if (TempBuilding.BuildingType == 7) {
			TitleLabel.text = "Grosery Store";
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Gun Shop
		if (TempBuilding.BuildingType == 8) {
			TitleLabel.text = "Gun Shop";
			InfoLabel.text = "This is a gun shop.\nWith this building you are able\nto upgrade your gangsters.";
		}
		//Bank
		if (TempBuilding.BuildingType == 9) {
			TitleLabel.text = "Bank";
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Pharmacy
		if (TempBuilding.BuildingType == 10) {
			TitleLabel.text = "Pharmacy";
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}

		// The level is shown out of 3, e.g. 2/3 for a BuildingLevel of 2.
		BuildingLevel.text = TempBuilding.BuildingLevel + "/3";
		GangsterAmmount.text = "" + TempBuilding.Guards;
		GangsterLevel.text = "" + TempBuilding.GuardsLevel;
		ProducingMoneyLabel.text = "" + TempBuilding.ProducingMoney;

		// The guard count appears twice: bare in GangsterAmmount, and out of 5 here, e.g. 4/5.
		BuildingGangsterAmmount.text = "" + TempBuilding.Guards + "/5";
		// Prices get a dollar sign in front, e.g. a GuardCost of 250 shows as $250.
		HireCost.text =  "$" + TempBuilding.GuardCost;
		UpgradeGunCost.text = "$" + TempBuilding.GuardUpgradeCost;
		UpgradeBuildingCost.text = "$" + TempBuilding.UpgradeCost;
	}

	/// <summary>
	/// These forwards do not call SetupMenu themselves, so the labels keep the values read at the
	/// last open.
	/// </summary>
	public void UpgradeBuildingIG () {
		TempBuilding.UpgradeBuildingIG ();
	}

	public void UpgradeBuildingSS () {
		TempBuilding.UpgradeBuildingSS ();
	}

	public void BuyGuard () {
		TempBuilding.BuyGuard ();
	}

	public void UpgradeGuardIG () {
		TempBuilding.UpgradeGuardsIG ();
	}

	public void UpgradeGuardSS () {
		TempBuilding.UpgradeGuardsSS ();
	}

	public void OpenMenu () {
		saves.Pause = true;
		PlayerPrefs.SetInt("PopOpen",1);
		this.gameObject.SetActive(true);

		TempBuilding = GameObject.Find("Building_ID_" + saves.CurrentBuildingID).GetComponent<AreaBuildingScript>();

		SetupMenu ();
	}

	public void CloseMenu () {
		saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen",0);
		this.gameObject.SetActive(false);
	}
}
