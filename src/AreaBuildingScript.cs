using UnityEngine;

/// <summary>
/// A building of the area, on an object named "Building_ID_" plus its id: a click opens its menu,
/// the building menu's buttons buy here, and an attack on it is resolved here.
/// </summary>
public class AreaBuildingScript : MonoBehaviour {

	public Save_score saves;
	public int BuildingID;
	public int BuildingType = 1;
	public int BuildingLevel = 1;
	public int Guards;
	public int GuardsLevel = 1;
	public bool Owned;
	public int ProducingMoney;

	public int UpgradeCost { get { return 1000 * BuildingLevel; } }
	public int GuardCost { get { return 500; } }
	public int GuardUpgradeCost { get { return 750 * GuardsLevel; } }

	public void CheckProduction () {
		ProducingMoney = 100 * BuildingLevel;
	}

	/// <summary>
	/// Ignored while a menu has "PopOpen" set.
	/// </summary>
	public void OnClick () {
		if (PlayerPrefs.GetInt ("PopOpen") == 1) {
			return;
		}
		saves.CurrentBuildingID = BuildingID;

		if (Owned) {
			GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().BuildingMenu.GetComponent<BuildingMenu> ().OpenMenu ();
		} else {
			GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().AttackMenu.GetComponent<AttackMenu> ().OpenMenu ();
		}
	}

	public void UpgradeBuildingIG () {
		if (BuildingLevel < 3) {
			if (saves.Money >= UpgradeCost) {
				saves.DecreaseMoney (UpgradeCost);
				Upgraded ();
			} else {
				GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("You do not have enough money!", "GoToShop");
			}
		}
	}

	public void BuyGuard () {
		if (Guards < 5) {
			if (saves.Money >= GuardCost) {
				saves.DecreaseMoney (GuardCost);
				Guards += 1;
				Refresh ();
			} else {
				GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("You do not have enough money!", "GoToShop");
			}
		}
	}

	public void UpgradeGuardsIG () {
		if (saves.Money >= GuardUpgradeCost) {
			saves.DecreaseMoney (GuardUpgradeCost);
			UpgradeGuardsNow ();
		} else {
			GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("You do not have enough money!", "GoToShop");
		}
	}

	/// <summary>
	/// Upgrades after an ad instead of money; LoadMaster grants the reward through TempBuilding.
	/// </summary>
	public void UpgradeBuildingSS () {
		if (BuildingLevel < 3) {
			saves.TempBuilding = this;
			LoadMaster.instance.StartCoroutine (LoadMaster.instance.ShowAdvertisementReward (1));
		}
	}

	public void UpgradeGuardsSS () {
		LoadMaster.instance.StartCoroutine (LoadMaster.instance.ShowAdvertisementReward (3));
	}

	public void Upgraded () {
		BuildingLevel += 1;
		CheckProduction ();
		Refresh ();
	}

	public void UpgradeGuardsNow () {
		GuardsLevel += 1;
		Refresh ();
	}

	/// <summary>
	/// Attack is squad size times squad level against guards times guard level; each side loses
	/// what the other's strength covers, and a win takes the building.
	/// </summary>
	public void PlayerAttack () {
		int attack = saves.AttackSquadMembers * saves.AttackSquadLevel;
		int defence = Guards * GuardsLevel;
		bool won = attack > defence;
		int lost = Mathf.Min (saves.AttackSquadMembers, defence / saves.AttackSquadLevel);
		int killed = Mathf.Min (Guards, attack / GuardsLevel);

		saves.AttackSquadMembers -= lost;
		Guards -= killed;
		if (won) {
			Owned = true;
		}

		HUD_CameraScript hud = GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ();
		hud.AttackMenu.GetComponent<AttackMenu> ().CloseMenu ();
		hud.AttackCompletedMenu.GetComponent<AttackCompletedMenu> ().OpenMenu (killed, lost, won);
	}

	// Shows a change at once while the building menu is open.
	void Refresh () {
		GameObject menu = GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().BuildingMenu;
		if (menu.activeSelf) {
			menu.GetComponent<BuildingMenu> ().SetupMenu ();
		}
	}
}
