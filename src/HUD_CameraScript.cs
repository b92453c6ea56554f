using UnityEngine;

/// <summary>
/// On "UI Root": holds the menus and sounds the scripts reach through it, and the text popup.
/// </summary>
public class HUD_CameraScript : MonoBehaviour {

	public GameObject BuildingMenu;
	public GameObject AttackMenu;
	public GameObject AttackCompletedMenu;
	public GameObject HireGangstersMenu;
	public AudioSource POPSoundSource;
	public AudioClip SearchSound;
	public GameObject TextPopUp;
	public UILabel TextPopUpLabel;

	string PopUpAction = "";

	public void OpenTextPopUp (string text, string action) {
		TextPopUpLabel.text = text;
		PopUpAction = action;
		TextPopUp.SetActive (true);
	}

	/// <summary>
	/// The popup's button; "GoToShop" closes the curtain into the Shop scene.
	/// </summary>
	public void CloseTextPopUp () {
		TextPopUp.SetActive (false);

		if (PopUpAction == "GoToShop") {
			PlayerPrefs.SetInt ("LoadSceneNumber", 6);
			GameObject.Find ("LoadingScreen").GetComponent<LoadingScreen> ().OpenClose (2);
		}
	}
}
