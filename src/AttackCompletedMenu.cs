/*
 * Shows the result popup after an attack on the building whose ID is held in
 * saves.CurrentBuildingID. OpenMenu pauses the game, sets the PopOpen flag, looks up that building
 * and stores the outcome, and then SetupMenu fills the labels from them. OpenBuildingMenu closes
 * this popup and hands over to the building menu after a win or to the attack menu after a loss.
 */
using UnityEngine;

public class AttackCompletedMenu : MonoBehaviour {

	public Save_score saves;
	public AreaManager AM;
	public UILabel TitleLabel;
	public UILabel InfoLabel;
	public UILabel GangstersLost;
	public UILabel gangstersKilled;

	AreaBuildingScript TempBuilding;
	bool AttackWon;

	// Use this for initialization
	void Start () {
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Needs TempBuilding and AttackWon from OpenMenu first. Types 1 to 10 each set InfoLabel: 3
	/// and 8 have their own text and the rest share the ordinary text. Any other type leaves
	/// InfoLabel as the previous call left it.
	/// </summary>
	public void SetupMenu (int GangstersKilled, int LostGangsters) {
		GangstersLost.text = "" + LostGangsters;
		gangstersKilled.text = "" + GangstersKilled;

		if(AttackWon){
			TitleLabel.text = "You won!";
		}else{
			TitleLabel.text = "You lost!";
		}

		//Resident
		if (TempBuilding.BuildingType == 1) {
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Restaurant
		if (TempBuilding.BuildingType == 2) {
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Casino
		if (TempBuilding.BuildingType == 3) {
			InfoLabel.text = "This is a casino.\nEach day you will get an additional spin! ";
		}
		//Hotel
		if (TempBuilding.BuildingType == 4) {
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Garage
		if (TempBuilding.BuildingType == 5) {
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Brewery
		if (TempBuilding.BuildingType == 6) {
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Grosery Store
		if (TempBuilding.BuildingType == 7) {
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Gun Shop
		if (TempBuilding.BuildingType == 8) {
			InfoLabel.text = "This is a gun shop.\nWith this building you are able\nto upgrade your gangsters.";
		}
		//Bank
		if (TempBuilding.BuildingType == 9) {
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
		//Pharmacy
		if (TempBuilding.BuildingType == 10) {
			InfoLabel.text = "This is an ordinary Building.\nThere are no additional bonuses.";
		}
	}

	public void Retreat () {
		CloseMenu ();
	}

	public void OpenMenu (int GangstersKilled, int GangstersLost, bool won) {
		saves.Pause = true;
		PlayerPrefs.SetInt("PopOpen",1);
		this.gameObject.SetActive(true);

		// The building object must be named Building_ID_ plus the ID, e.g. Building_ID_7 for ID 7.
		// If no such object exists, Find returns null and GetComponent throws.
		TempBuilding = GameObject.Find("Building_ID_" + saves.CurrentBuildingID).GetComponent<AreaBuildingScript>();
		AttackWon = won;
		SetupMenu (GangstersKilled, GangstersLost);
	}

	public void CloseMenu () {
		saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen",0);
		this.gameObject.SetActive(false);
	}

	public void OpenBuildingMenu () {
		// Closing first matters: CloseMenu clears Pause and PopOpen, and the next menu's OpenMenu
		// sets them again, so the new popup ends up with the game paused.
		CloseMenu ();

		if (AttackWon == true) {
			GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().BuildingMenu.GetComponent<BuildingMenu> ().OpenMenu ();
		} else {
			GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().AttackMenu.GetComponent<AttackMenu> ().OpenMenu ();
		}
	}
}
