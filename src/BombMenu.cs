/*
 * Spends money to mark one of three rival families as put out of action; each family is stored
 * under its own PlayerPrefs key: FD2, FD3 or FD4. IsBomb picks the offer: 1000 adds 1 to the key,
 * otherwise 2000 adds 3. Bomb2, Bomb3 and Bomb4 run the same steps on their own key, and every
 * result is reported through the HUD text popup.
 */
using UnityEngine;

public class BombMenu : MonoBehaviour {

	public Save_score saves;
	public AreaManager AM;
	public UILabel Title;
	/// <summary>
	/// Read by SetupMenu and by each Bomb method. Set it before OpenMenu so that the title matches
	/// the price that will be charged.
	/// </summary>
	public bool IsBomb = true;

	// Use this for initialization
	void Start () {
		this.gameObject.SetActive(false);
	}

	public void SetupMenu () {

		if (IsBomb == true) {
			Title.text = "Bomb a family to deactivate it for 1 turn";
		} else {
			Title.text = "Send an assassin to deactivate a family for 3 turn";
		}
	}

	public void Bomb2 () {
		// A key that was never set reads as 0, so a family starts open to attack. Any value above
		// 0 refuses the action and reports that value in days.
		if (PlayerPrefs.GetInt ("FD2") <= 0) {

			if (IsBomb == true) {
				// The balance is checked before DecreaseMoney, so a short balance costs nothing
				// and the popup gets GoToShop as its second argument instead of an empty string.
				if (saves.Money >= 1000) {
					saves.DecreaseMoney (1000);
					// The key was at most 0, so this adds to it: from 0 it becomes 1, and the next
					// call reports 1 day.
					PlayerPrefs.SetInt ("FD2", PlayerPrefs.GetInt ("FD2") + 1);
					GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("The bomb did some damage to the other family and deactivated their operations for 1 day.", "");
				} else {
					GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("You do not have enough money!", "GoToShop");
				}
			} else {
				if (saves.Money >= 2000) {
					saves.DecreaseMoney (2000);
					// Example: with FD2 at 0 and Money at 2500, the check passes, DecreaseMoney is
					// given 2000 and FD2 becomes 3.
					PlayerPrefs.SetInt ("FD2", PlayerPrefs.GetInt ("FD2") + 3);
					GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("The assasin did serious damage to the other family and deactivated their operations for 3 days.", "");
				} else {
					GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("You do not have enough money!", "GoToShop");
				}
			}
		} else {
			GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("This family already has bin attacked, their operation are stopped for " + PlayerPrefs.GetInt ("FD2") + " days.", "");
		}
	}

	public void Bomb3 () {
		// Same steps as Bomb2, on the key FD3.
		if (PlayerPrefs.GetInt ("FD3") <= 0) {

			if (IsBomb == true) {
				if (saves.Money >= 1000) {
					saves.DecreaseMoney (1000);
					PlayerPrefs.SetInt ("FD3", PlayerPrefs.GetInt ("FD3") + 1);
					GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("The bomb did some damage to the other family and deactivated their operations for 1 day.", "");
				} else {
					GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("You do not have enough money!", "GoToShop");
				}
			} else {
				if (saves.Money >= 2000) {
					saves.DecreaseMoney (2000);
					PlayerPrefs.SetInt ("FD3", PlayerPrefs.GetInt ("FD3") + 3);
					GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("The assasin did serious damage to the other family and deactivated their operations for 3 days.", "");
				} else {
					GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("You do not have enough money!", "GoToShop");
				}
			}
		} else {
			GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("This family already has bin attacked, their operation are stopped for " + PlayerPrefs.GetInt ("FD3") + " days.", "");
		}
	}

	public void Bomb4 () {
		// Same steps as Bomb2, on the key FD4.
		if (PlayerPrefs.GetInt ("FD4") <= 0) {

			if (IsBomb == true) {
				if (saves.Money >= 1000) {
					saves.DecreaseMoney (1000);
					PlayerPrefs.SetInt ("FD4", PlayerPrefs.GetInt ("FD4") + 1);
					GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("The bomb did some damage to the other family and deactivated their operations for 1 day.", "");
				} else {
					GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("You do not have enough money!", "GoToShop");
				}
			} else {
				if (saves.Money >= 2000) {
					saves.DecreaseMoney (2000);
					PlayerPrefs.SetInt ("FD4", PlayerPrefs.GetInt ("FD4") + 3);
					GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("The assasin did serious damage to the other family and deactivated their operations for 3 days.", "");
				} else {
					GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("You do not have enough money!", "GoToShop");
				}
			}
		} else {
			GameObject.Find ("UI Root").GetComponent<HUD_CameraScript> ().OpenTextPopUp ("This family already has bin attacked, their operation are stopped for " + PlayerPrefs.GetInt ("FD4") + " days.", "");
		}
	}

	public void OpenMenu () {
		saves.Pause = true;
		PlayerPrefs.SetInt("PopOpen",1);
		this.gameObject.SetActive(true);

		// The title is rebuilt on every open, so a change to IsBomb between opens shows up.
		SetupMenu ();
	}

	public void CloseMenu () {
		saves.Pause = false;
		PlayerPrefs.SetInt("PopOpen",0);
		this.gameObject.SetActive(false);
	}
}
