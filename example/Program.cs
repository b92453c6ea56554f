// The start: does the engine's part for one game scene. It builds the scene as the engine would
// load it, runs the engine stand-in's frame loop, and turns typed lines into the player's clicks
// and key presses.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program {

	/// <summary>
	/// The one Save_score of the scene, shared by reference: BuildScene creates it before any menu
	/// or building, because Menu and Building copy this field into their own fields when they are
	/// made.
	/// </summary>
	static Save_score saves;

	static void Main () {
		// One frame runs right after the scene is built, so every behaviour gets Awake and Start
		// before the first typed command. For example, AdsHandler subscribes to purchases in its
		// Awake.
		BuildScene ();
		Engine.Frame ();
		string line;
		// Reading stops when the game calls Application.Quit or when input ends. A failing command
		// prints its error and the loop goes on with the next line.
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			try {
				Command (line.Trim ());
			} catch (Exception e) {
				Console.WriteLine ("Cannot do \"" + line + "\": " + e.Message);
			}
		}
	}

	static void Command (string line) {
		// Words are split on single spaces, so the word positions used below assume one space
		// between words.
		string[] words = line.Split (' ');
		if (line == "") {
			return;
		} else if (words[0] == "wait") {
			// "wait 1.5" runs Math.Round(1.5 / 0.02) = 75 frames.
			Engine.Run (float.Parse (words[1], CultureInfo.InvariantCulture));
		} else if (words[0] == "key") {
			// The key counts as released only during the single frame run next, so Input.GetKeyUp
			// sees it in that frame's Update and nowhere else.
			Engine.ReleaseKey (Enum.Parse<KeyCode> (words[1]));
			Engine.Frame ();
		} else if (words[0] == "show") {
			// The object name is everything after "show ", so it may contain spaces.
			Show (Named (line.Substring (5)));
		} else if (words[0] == "set") {
			// Form: "set <object name> <field> <value>". The field is the second-to-last word and
			// the name is the words between, so names with spaces work. For example, "set Saves
			// Money 300" gives name "Saves", field "Money" and value 300.
			string field = words[words.Length - 2];
			// The first component on the object with a public field of that name is taken. If no
			// component has one, First throws and the main loop reports the command.
			Component c = Named (string.Join (" ", words, 1, words.Length - 3)).GetComponents<Component> ().First (k => k.GetType ().GetField (field) != null);
			FieldInfo f = c.GetType ().GetField (field);
			// Value first guesses int, float, bool or string, and ChangeType then converts that to
			// the field's own type, such as float for an int typed as "20".
			f.SetValue (c, Convert.ChangeType (Value (words[words.Length - 1]), f.FieldType, CultureInfo.InvariantCulture));
		} else if (line.Contains ('.')) {
			// "<object name>.<Method> [arg]": the player's click or press, as the UI sends it.
			int dot = line.IndexOf ('.');
			// Splitting into at most two parts keeps an argument with spaces whole, as in
			// "TextPopUp.SendText hello there".
			string[] call = line.Substring (dot + 1).Split (' ', 2);
			Named (line.Substring (0, dot)).SendMessage (call[0], call.Length > 1 ? Value (call[1]) : null);
		} else {
			Console.WriteLine ("Unknown command: " + line);
		}
	}

	static GameObject Named (string name) {
		// OrderBy is stable and false sorts before true, so an active object wins over an inactive
		// one of the same name. Inactive objects can still be found, unlike with GameObject.Find.
		GameObject g = Engine.Objects.OrderBy (o => !o.activeSelf).FirstOrDefault (o => o.name == name);
		if (g == null) {
			throw new ArgumentException ("no object named " + name);
		}
		return g;
	}

	static object Value (string text) {
		// Order matters: "3" becomes int, "2.5" becomes float, "true" becomes bool, and anything
		// else stays a string.
		if (int.TryParse (text, out int i)) {
			return i;
		}
		if (float.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) {
			return f;
		}
		if (bool.TryParse (text, out bool b)) {
			return b;
		}
		return text;
	}

	static void Show (GameObject g) {
		Console.WriteLine (g.name + (g.activeSelf ? " (active)" : " (inactive)") + " at " + g.transform.position);
		foreach (Component c in g.GetComponents<Component> ()) {
			// Public fields come first, then public properties declared by the component's own
			// class, so inherited ones such as name and transform are left out.
			var values = c.GetType ().GetFields ().Select (f => f.Name + " = " + Shown (f.GetValue (c)))
				.Concat (c.GetType ().GetProperties (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select (p => p.Name + " = " + Shown (p.GetValue (c))));
			Console.WriteLine ("  " + c.GetType ().Name + ": " + string.Join (", ", values));
		}
	}

	static string Shown (object value) {
		// Engine objects print by name, and null prints as "none" whether or not it is an engine
		// object.
		return value is UnityEngine.Object o ? (o ? o.name : "none") : value == null ? "none" : value.ToString ();
	}

	static GameObject Make (string name, GameObject parent = null) {
		var g = new GameObject (name);
		if (parent != null) {
			g.transform.parent = parent.transform;
		}
		return g;
	}

	static AudioClip Sound (string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// A menu under "UI Root", named after its script, with the saves and a label object named
	/// after each UILabel field.
	/// </summary>
	static T Menu<T> (GameObject root) where T : Component, new() {
		T menu = Make (typeof (T).Name, root).AddComponent<T> ();
		foreach (FieldInfo f in typeof (T).GetFields ()) {
			// Only fields whose type is exactly UILabel or Save_score are filled. Each label gets
			// its own child object named after the field.
			if (f.FieldType == typeof (UILabel)) {
				f.SetValue (menu, Make (f.Name, menu.gameObject).AddComponent<UILabel> ());
			}
			if (f.FieldType == typeof (Save_score)) {
				f.SetValue (menu, saves);
			}
		}
		return menu;
	}

	static void Building (int id, int type, int guards, int guardsLevel, bool owned) {
		AreaBuildingScript building = Make ("Building_ID_" + id).AddComponent<AreaBuildingScript> ();
		building.saves = saves;
		building.BuildingID = id;
		building.BuildingType = type;
		building.Guards = guards;
		building.GuardsLevel = guardsLevel;
		building.Owned = owned;
	}

	static GameObject Marker (string name, string tag, float z) {
		GameObject marker = Make (name);
		marker.tag = tag;
		marker.transform.position = new Vector3 (0, 0, z);
		return marker;
	}

	static void BuildScene () {
		GameObject mainCamera = Make ("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera> ();
		Make ("FlareCamera").AddComponent<Camera> ();

		saves = Make ("Saves").AddComponent<Save_score> ();
		saves.Money = 5000;
		saves.AttackSquadMembers = 10;

		GameObject root = Make ("UI Root");
		HUD_CameraScript hud = root.AddComponent<HUD_CameraScript> ();
		hud.POPSoundSource = root.AddComponent<AudioSource> ();
		hud.SearchSound = Sound ("SearchSound");
		AttackMenu attackMenu = Menu<AttackMenu> (root);
		// The wait menu is a child of UI Root, not of the attack menu, and starts hidden.
		attackMenu.WaitAMomentMenu = Make ("WaitAMomentMenu", root);
		attackMenu.WaitAMomentMenu.SetActive (false);
		hud.AttackMenu = attackMenu.gameObject;
		hud.AttackCompletedMenu = Menu<AttackCompletedMenu> (root).gameObject;
		hud.BuildingMenu = Menu<BuildingMenu> (root).gameObject;
		hud.HireGangstersMenu = Menu<HireGangstersMenu> (root).gameObject;
		Menu<BombMenu> (root);
		Menu<BuyAdsAwayMenu> (root);
		hud.TextPopUp = Make ("TextPopUp", root);
		hud.TextPopUpLabel = Make ("TextPopUpLabel", hud.TextPopUp).AddComponent<UILabel> ();
		// The popup and its label exist from the start but stay hidden until
		// HUD_CameraScript.OpenTextPopUp shows them.
		hud.TextPopUp.SetActive (false);

		Building (1, 3, 2, 1, false);
		Building (2, 8, 5, 3, false);
		Building (3, 1, 1, 1, true);

		GameObject loadMasterObject = Make ("LoadMaster");
		LoadMaster loadMaster = loadMasterObject.AddComponent<LoadMaster> ();
		loadMaster.saves = saves;
		loadMaster.loadingScreen = Make ("AdLoadingScreen", loadMasterObject);
		loadMaster.loadingScreen.SetActive (false);
		loadMaster.blackScreen = Make ("BlackScreen", loadMasterObject);
		loadMaster.blackScreen.SetActive (false);
		Make ("AdsHandler").AddComponent<AdsHandler> ();
		Make ("StartAppBackPlugin").AddComponent<StartAppBackPlugin> ();
		GameObject customizeMenuScript = Make ("CustomizeMenuScript");
		CustomizeMenu customizeMenu = customizeMenuScript.AddComponent<CustomizeMenu> ();
		customizeMenu.BuySoundSource = customizeMenuScript.AddComponent<AudioSource> ();
		customizeMenu.BuySound = Sound ("BuySound");

		GameObject curtain = Make ("LoadingScreen");
		LoadingScreen loadingScreen = curtain.AddComponent<LoadingScreen> ();
		loadingScreen.TransitionSound = Sound ("TransitionSound");
		loadingScreen.UpperScreen = Make ("UpperScreen", curtain);
		loadingScreen.UpperScreen.AddComponent<UITexture> ();
		loadingScreen.LowerScreen = Make ("LowerScreen", curtain);
		loadingScreen.LowerScreen.AddComponent<UITexture> ();
		GameObject flag = Make ("Flag");
		flag.AddComponent<Animation> ();
		flag.AddComponent<LoopAnimation> ();

		GameObject playerCar = Make ("PlayerCar");
		playerCar.AddComponent<CarController> ();
		playerCar.AddComponent<TestCarScript> ();
		// Collider radius 2: with WP_TR's default 0.5, the car and that marker touch once they are
		// less than 2.5 apart. They start at distance 20.
		playerCar.AddComponent<Collider> ().radius = 2;
		GameObject testCar = Make ("TestCar");
		testCar.tag = "TestAI";
		TestCarAI carAI = testCar.AddComponent<TestCarAI> ();
		testCar.AddComponent<LODGroup> ();
		testCar.AddComponent<Collider> ().radius = 2;
		carAI.LOD_0 = Make ("LOD_0", testCar);
		carAI.LOD_1 = Make ("LOD_1", testCar);
		// TestCar is set up and then hidden. Named and show can still reach it because they
		// include inactive objects.
		testCar.SetActive (false);
		TrafficController traffic = Make ("TrafficController").AddComponent<TrafficController> ();
		traffic.ShowAiCarDistance = 60;
		traffic.PlayerGameObject = playerCar;
		traffic.TestCar = testCar;
		// Both waypoints carry the same tag and lie on the z axis at 10 and 200 from the origin,
		// where the player car starts.
		Marker ("NearWaypoint", "TestWaypoints", 10);
		Marker ("FarWaypoint", "TestWaypoints", 200);
		Marker ("WP_TR", "Untagged", 20).AddComponent<Collider> ();
	}
}
