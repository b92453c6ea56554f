/*
 * Lets the player attack the building named by saves.CurrentBuildingID. OpenMenu pauses the game,
 * sets PopOpen and shows the building type as the title. Attack shows a wait overlay, and five
 * seconds later AttackTimer hides it and calls the building's PlayerAttack. While the Attacking
 * flag is set, both a second Attack and Retreat are ignored.
 */
using UnityEngine;
using System.Collections;

public class AttackMenu : MonoBehaviour {

	public Save_score saves;
	public AreaManager AM;
	public UILabel TitleLabel;
	public UILabel InfoLabel;
	public UILabel GangsterAmmount;
	public UILabel GangsterLevel;
	public UILabel ProducingMoneyLabel;
	public GameObject WaitAMomentMenu;

	AreaBuildingScript TempBuilding;

	bool Attacking;

	// Use this for initialization
	void Start () {
		this.gameObject.SetActive(false);
	}

	public void SetupMenu () {

		//Resident
		if (TempBuilding.BuildingType == 1) {
			TitleLabel.text = "Resident";
		}
		//Restaurant
		if (TempBuilding.BuildingType == 2) {
			TitleLabel.text = "Restaurant";
		}
		//Casino
		if (TempBuilding.BuildingType == 3) {
			TitleLabel.text = "Casino";
		}
		//Hotel
		if (TempBuilding.BuildingType == 4) {
			TitleLabel.text = "Hotel";
		}
		//Garage
		if (TempBuilding.BuildingType == 5) {
			TitleLabel.text = "Garage";
		}
		//Brewery
		if (TempBuilding.BuildingType == 6) {
			TitleLabel.text = "Brewery";
		}
		//Grosery Store
		if (TempBuilding.BuildingType == 7) {
			TitleLabel.text = "Grosery Store";
		}
		//Gun Shop
		if (TempBuilding.BuildingType == 8) {
			TitleLabel.text = "Gun Shop";
		}
		//Bank
		if (TempBuilding.BuildingType == 9) {
			TitleLabel.text = "Bank";
		}
		//Pharmacy
		if (TempBuilding.BuildingType == 10) {
			TitleLabel.text = "Pharmacy";
		}
	}

	public void Attack () {
		if (Attacking == false) {
			// With no squad members nothing starts, and a hint popup asks the player to hire
			// gangsters.
			if (saves.AttackSquadMembers > 0) {
				Attacking = true;
				HUD_CameraScript hud = GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ();
				hud.POPSoundSource.PlayOneShot (hud.SearchSound);
				WaitAMomentMenu.SetActive (true);
				StartCoroutine (AttackTimer ());
			} else {
				Debug.Log ("You dant have any gangsters");
				GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("You need more gangsters! Now press the gangster button on top to hire some gangsters!", "");
			}
		}
	}

	public void Retreat () {
		// Keeping the menu open while Attacking keeps its object active. Unity stops coroutines
		// when their object is deactivated, so this lets AttackTimer still reach PlayerAttack.
		if (Attacking == false) {
			CloseMenu ();
		}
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

	IEnumerator AttackTimer () {
		yield return new WaitForSeconds(5);
		WaitAMomentMenu.SetActive(false);
		// The flag is cleared before PlayerAttack runs, so Attack and Retreat are accepted again
		// from that point on.
		Attacking = false;
		TempBuilding.PlayerAttack ();
	}
}
