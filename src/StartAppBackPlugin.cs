using UnityEngine;


public class StartAppBackPlugin : MonoBehaviour
{
	
	void Start ()
	{
			StartApp.StartAppWrapper.loadAd ();
	}

	void Update ()
	{

	if (Input.GetKeyUp (KeyCode.Escape)) {
			string go_name = gameObject.name;
			// The game quits only when the StartApp back handler returns false.
			if (!StartApp.StartAppWrapper.onBackPressed (go_name)) {
				exit ();
			}
		}
	}

	void exit(){

		Application.Quit ();
		
	}
}
