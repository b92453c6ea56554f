using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in's world is one per process, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Builds the objects a test needs, with the field values the inspector would set.
/// </summary>
static class Build {

	/// <summary>
	/// An object named <paramref name="name"/> with the script, its saves, and a label object
	/// named after each UILabel field.
	/// </summary>
	public static T Object<T> (string name, Save_score saves = null) where T : Component, new() {
		T script = new GameObject (name).AddComponent<T> ();
		foreach (FieldInfo f in typeof (T).GetFields ()) {
			if (f.FieldType == typeof (UILabel)) {
				f.SetValue (script, new GameObject (f.Name).AddComponent<UILabel> ());
			}
			if (f.FieldType == typeof (Save_score)) {
				f.SetValue (script, saves);
			}
		}
		return script;
	}

	public static Save_score Saves (int money, int gangsters) {
		Save_score saves = Object<Save_score> ("Saves");
		saves.Money = money;
		saves.AttackSquadMembers = gangsters;
		return saves;
	}

	public static HUD_CameraScript Hud (Save_score saves) {
		HUD_CameraScript hud = Object<HUD_CameraScript> ("UI Root");
		hud.POPSoundSource = hud.gameObject.AddComponent<AudioSource> ();
		hud.SearchSound = new AudioClip { name = "SearchSound" };
		hud.AttackMenu = Object<AttackMenu> ("AttackMenu", saves).gameObject;
		hud.AttackMenu.GetComponent<AttackMenu> ().WaitAMomentMenu = new GameObject ("WaitAMomentMenu");
		hud.AttackMenu.GetComponent<AttackMenu> ().WaitAMomentMenu.SetActive (false);
		hud.AttackCompletedMenu = Object<AttackCompletedMenu> ("AttackCompletedMenu", saves).gameObject;
		hud.BuildingMenu = Object<BuildingMenu> ("BuildingMenu", saves).gameObject;
		hud.HireGangstersMenu = Object<HireGangstersMenu> ("HireGangstersMenu", saves).gameObject;
		hud.TextPopUp = new GameObject ("TextPopUp");
		hud.TextPopUpLabel = hud.TextPopUp.AddComponent<UILabel> ();
		return hud;
	}

	public static AreaBuildingScript Building (Save_score saves, int id, int type, int guards, int guardsLevel, bool owned) {
		AreaBuildingScript building = Object<AreaBuildingScript> ("Building_ID_" + id, saves);
		building.BuildingID = id;
		building.BuildingType = type;
		building.Guards = guards;
		building.GuardsLevel = guardsLevel;
		building.Owned = owned;
		return building;
	}

	/// <summary>
	/// LoadMaster with its screens, and the AdsHandler and purchase sound it uses.
	/// </summary>
	public static LoadMaster LoadMaster (Save_score saves) {
		LoadMaster loadMaster = Object<LoadMaster> ("LoadMaster", saves);
		loadMaster.loadingScreen = new GameObject ("AdLoadingScreen");
		loadMaster.blackScreen = new GameObject ("BlackScreen");
		loadMaster.loadingScreen.SetActive (false);
		loadMaster.blackScreen.SetActive (false);
		Object<AdsHandler> ("AdsHandler");
		CustomizeMenu customize = Object<CustomizeMenu> ("CustomizeMenuScript");
		customize.BuySoundSource = customize.gameObject.AddComponent<AudioSource> ();
		customize.BuySound = new AudioClip { name = "BuySound" };
		return loadMaster;
	}

	/// <summary>
	/// The curtain with its screens, and the main and flare cameras it uses.
	/// </summary>
	public static LoadingScreen Curtain () {
		GameObject mainCamera = new GameObject ("Main Camera") { tag = "MainCamera" };
		mainCamera.AddComponent<Camera> ();
		new GameObject ("FlareCamera").AddComponent<Camera> ();
		LoadingScreen curtain = Object<LoadingScreen> ("LoadingScreen");
		curtain.TransitionSound = new AudioClip { name = "TransitionSound" };
		curtain.UpperScreen = new GameObject ("UpperScreen");
		curtain.UpperScreen.AddComponent<UITexture> ();
		curtain.LowerScreen = new GameObject ("LowerScreen");
		curtain.LowerScreen.AddComponent<UITexture> ();
		return curtain;
	}
}
