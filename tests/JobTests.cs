/*
 * Drives each gameplay job end to end. Every test builds its objects with Build and runs one
 * Engine.Frame before the first message. It then sends the messages a click or button would,
 * advances time with Engine.Run, and checks labels, saves and active states. The constructor
 * resets the engine and points Console at a fresh StringWriter, so printed sounds and ad output
 * can be asserted through log. Timed steps are checked on both sides of their wait: the attack
 * menu is still open at 4.9 seconds and resolved after 5.1.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of shared/JOBS.md, driven through messages and the frame loop.
/// </summary>
public class JobTests {

	/// <summary>
	/// Collects everything written to Console during one test; xUnit builds a new instance for each
	/// test, so the log starts empty every time.
	/// </summary>
	readonly StringWriter log = new StringWriter ();

	public JobTests () {
		// Reset comes before anything is built, so objects from an earlier test can't be found by
		// GameObject.Find here; tests run one at a time because this world is shared.
		Engine.Reset ();
		Console.SetOut (log);
	}

	[Fact]
	public void AttackOnRivalBuildingIsResolvedAfterTheWait () {
		// 5000 money and 10 gangsters at squad level 2 against a casino (ID 1, type 3) with 2
		// level-1 guards; the win is expected to cost one gangster, leaving 9, and to clear the
		// guards to 0.
		Save_score saves = Build.Saves (5000, 10);
		saves.AttackSquadLevel = 2;
		HUD_CameraScript hud = Build.Hud (saves);
		AreaBuildingScript casino = Build.Building (saves, 1, 3, 2, 1, false);
		// One frame runs before any message, so every built script has been through the frame loop
		// once.
		Engine.Frame ();

		casino.gameObject.SendMessage ("OnClick");
		Assert.Equal ("Casino", hud.AttackMenu.GetComponent<AttackMenu> ().TitleLabel.text);
		hud.AttackMenu.SendMessage ("Attack");
		Assert.Contains ("Sound: SearchSound", log.ToString ());
		Assert.True (GameObject.Find ("WaitAMomentMenu").activeSelf);
		// 4.9 seconds is just short of the wait, so the attack menu must still be up; the extra
		// 0.2 crosses it and the result menu takes over.
		Engine.Run (4.9f);
		Assert.True (hud.AttackMenu.activeSelf);
		Engine.Run (0.2f);

		Assert.False (hud.AttackMenu.activeSelf);
		Assert.Equal ("You won!", hud.AttackCompletedMenu.GetComponent<AttackCompletedMenu> ().TitleLabel.text);
		Assert.True (casino.Owned);
		Assert.Equal (0, casino.Guards);
		Assert.Equal (9, saves.AttackSquadMembers);
		hud.AttackCompletedMenu.SendMessage ("OpenBuildingMenu");
		Assert.True (hud.BuildingMenu.activeSelf);
	}

	[Fact]
	public void LostAttackShowsBothLossesAndContinuesToTheAttackMenu () {
		// Only 4 gangsters against 5 level-3 guards: all 4 are expected lost, 2 guards killed
		// leaving 3, and the building stays unowned.
		Save_score saves = Build.Saves (5000, 4);
		saves.AttackSquadLevel = 2;
		HUD_CameraScript hud = Build.Hud (saves);
		AreaBuildingScript gunShop = Build.Building (saves, 2, 8, 5, 3, false);
		Engine.Frame ();

		gunShop.gameObject.SendMessage ("OnClick");
		hud.AttackMenu.SendMessage ("Attack");
		Engine.Run (5.1f);

		AttackCompletedMenu result = hud.AttackCompletedMenu.GetComponent<AttackCompletedMenu> ();
		Assert.Equal ("You lost!", result.TitleLabel.text);
		Assert.Equal ("4", result.GangstersLost.text);
		Assert.Equal ("2", result.gangstersKilled.text);
		Assert.StartsWith ("This is a gun shop.", result.InfoLabel.text);
		Assert.False (gunShop.Owned);
		Assert.Equal (3, gunShop.Guards);
		Assert.Equal (0, saves.AttackSquadMembers);
		// After a loss the same button goes back to the attack menu instead of opening the
		// building menu.
		hud.AttackCompletedMenu.SendMessage ("OpenBuildingMenu");
		Assert.True (hud.AttackMenu.activeSelf);
		Assert.False (hud.BuildingMenu.activeSelf);
	}

	[Fact]
	public void OwnedBuildingMenuShowsTheBuildingAndBuysWithMoney () {
		Save_score saves = Build.Saves (5000, 0);
		HUD_CameraScript hud = Build.Hud (saves);
		// An owned Resident (type 1) at level 1 with 1 of 5 guards; its labels read income 100,
		// guard $500, guard upgrade $750, building upgrade $1000.
		AreaBuildingScript resident = Build.Building (saves, 3, 1, 1, 1, true);
		Engine.Frame ();

		resident.gameObject.SendMessage ("OnClick");
		BuildingMenu menu = hud.BuildingMenu.GetComponent<BuildingMenu> ();
		Assert.Equal ("Resident", menu.TitleLabel.text);
		Assert.Equal ("1/3", menu.BuildingLevel.text);
		Assert.Equal ("1/5", menu.BuildingGangsterAmmount.text);
		Assert.Equal ("100", menu.ProducingMoneyLabel.text);
		Assert.Equal ("$500", menu.HireCost.text);
		Assert.Equal ("$750", menu.UpgradeGunCost.text);
		Assert.Equal ("$1000", menu.UpgradeBuildingCost.text);

		hud.BuildingMenu.SendMessage ("BuyGuard");
		hud.BuildingMenu.SendMessage ("UpgradeBuildingIG");
		hud.BuildingMenu.SendMessage ("UpgradeGuardIG");
		Assert.Equal ("2/5", menu.BuildingGangsterAmmount.text);
		Assert.Equal ("2/3", menu.BuildingLevel.text);
		Assert.Equal ("200", menu.ProducingMoneyLabel.text);
		Assert.Equal ("2", menu.GangsterLevel.text);
		// Each purchase is paid once: 5000 - 500 - 1000 - 750 leaves 2750, and income doubles to
		// 200 with the building level.
		Assert.Equal (5000 - 500 - 1000 - 750, saves.Money);
	}

	[Fact]
	public void WatchingAnAdUpgradesTheBuildingAndGuardsForFree () {
		Save_score saves = Build.Saves (5000, 0);
		HUD_CameraScript hud = Build.Hud (saves);
		AreaBuildingScript resident = Build.Building (saves, 3, 1, 1, 1, true);
		Build.LoadMaster (saves);
		Engine.Frame ();
		resident.gameObject.SendMessage ("OnClick");

		// The SS variants go through an ad instead of money; each upgrade lands within 3.1
		// seconds, and Money stays at 5000.
		hud.BuildingMenu.SendMessage ("UpgradeBuildingSS");
		Engine.Run (3.1f);
		hud.BuildingMenu.SendMessage ("UpgradeGuardSS");
		Engine.Run (3.1f);

		Assert.Equal (2, resident.BuildingLevel);
		Assert.Equal ("2/3", hud.BuildingMenu.GetComponent<BuildingMenu> ().BuildingLevel.text);
		Assert.Equal (2, resident.GuardsLevel);
		Assert.Equal (5000, saves.Money);
	}

	[Fact]
	public void BombAndAssassinStopAFamilyForTheirDays () {
		Save_score saves = Build.Saves (5000, 0);
		HUD_CameraScript hud = Build.Hud (saves);
		BombMenu bombMenu = Build.Object<BombMenu> ("BombMenu", saves);
		Engine.Frame ();

		// Bomb2 costs 1000 (5000 to 4000) and sets FD2 to 1; with IsBomb off the menu reads as the
		// assassin, and Bomb4 costs 2000 and sets FD4 to 3.
		bombMenu.gameObject.SendMessage ("OpenMenu");
		bombMenu.gameObject.SendMessage ("Bomb2");
		Assert.Equal (4000, saves.Money);
		Assert.Equal (1, PlayerPrefs.GetInt ("FD2"));

		bombMenu.gameObject.SendMessage ("CloseMenu");
		bombMenu.IsBomb = false;
		bombMenu.gameObject.SendMessage ("OpenMenu");
		Assert.StartsWith ("Send an assassin", bombMenu.Title.text);
		bombMenu.gameObject.SendMessage ("Bomb4");
		Assert.Equal (2000, saves.Money);
		Assert.Equal (3, PlayerPrefs.GetInt ("FD4"));

		// A second strike on family 4 while FD4 is set is refused: no money is taken and the
		// pop-up names the 3 days.
		bombMenu.gameObject.SendMessage ("Bomb4");
		Assert.Equal (2000, saves.Money);
		Assert.Equal ("This family already has bin attacked, their operation are stopped for 3 days.", hud.TextPopUpLabel.text);
	}

	[Fact]
	public void UnpaidNoAdsPurchaseClosesTheMenuAndAdsStay () {
		Save_score saves = Build.Saves (0, 0);
		LoadMaster loadMaster = Build.LoadMaster (saves);
		BuyAdsAwayMenu menu = Build.Object<BuyAdsAwayMenu> ("BuyAdsAwayMenu", saves);
		Engine.Frame ();

		menu.gameObject.SendMessage ("OpenMenu");
		// The purchase isn't paid here, yet the menu still closes; DisableAds stays 0 and the next
		// advertisement still prints StartApp output.
		menu.gameObject.SendMessage ("BuyAdsAway");
		Assert.False (menu.gameObject.activeSelf);
		loadMaster.gameObject.SendMessage ("ShowAdvertisement");
		Engine.Run (3.1f);

		Assert.Equal (0, PlayerPrefs.GetInt ("DisableAds"));
		Assert.Contains ("StartApp:", log.ToString ());
		Assert.False (loadMaster.blackScreen.activeSelf);
	}

	[Fact]
	public void RewardAdRunsLoadingThenBlackScreenThenGrantsTheReward () {
		Save_score saves = Build.Saves (0, 0);
		Build.Hud (saves);
		LoadMaster loadMaster = Build.LoadMaster (saves);
		Engine.Frame ();

		// Reward 2 shows the loading screen, which gives way to the black screen by 1.6 seconds;
		// that is gone by 3.2, and 2500 money is granted. Reward 4 raises AttackSquadLevel to 2
		// instead.
		loadMaster.gameObject.SendMessage ("ShowAdvertisementReward", 2);
		Assert.True (loadMaster.loadingScreen.activeSelf);
		Engine.Run (1.6f);
		Assert.True (loadMaster.blackScreen.activeSelf);
		Assert.False (loadMaster.loadingScreen.activeSelf);
		Engine.Run (1.6f);
		Assert.False (loadMaster.blackScreen.activeSelf);
		Assert.Equal (2500, saves.Money);

		loadMaster.gameObject.SendMessage ("ShowAdvertisementReward", 4);
		Engine.Run (3.1f);
		Assert.Equal (2, saves.AttackSquadLevel);
	}

	[Fact]
	public void CurtainOpensByItselfAndClosesIntoTheChosenScene () {
		Build.Curtain ();
		Camera flare = GameObject.Find ("FlareCamera").camera;
		// The flare camera is off after the first frame and back on once the curtain has opened
		// and played TransitionSound within 4 seconds.
		Engine.Frame ();
		Assert.False (flare.enabled);

		Engine.Run (4);
		Assert.Contains ("Sound: TransitionSound", log.ToString ());
		Assert.True (flare.enabled);

		// LoadSceneNumber 1 selects CustomizeMenu as the scene loaded when OpenClose(2) closes the
		// curtain; the flare camera goes off again.
		PlayerPrefs.SetInt ("LoadSceneNumber", 1);
		GameObject.Find ("LoadingScreen").SendMessage ("OpenClose", 2);
		Engine.Frame ();
		Assert.False (flare.enabled);
		Assert.Equal ("CustomizeMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ShopPopUpClosesTheCurtainIntoTheShop () {
		HUD_CameraScript hud = Build.Hud (Build.Saves (0, 0));
		Build.Curtain ();
		Engine.Frame ();

		// The second argument says where closing the pop-up leads; with "GoToShop", closing it
		// brings the curtain down into Shop on the next frame.
		hud.OpenTextPopUp ("You do not have enough money!", "GoToShop");
		Assert.True (hud.TextPopUp.activeSelf);
		Assert.Equal ("You do not have enough money!", hud.TextPopUpLabel.text);
		hud.gameObject.SendMessage ("CloseTextPopUp");
		Assert.False (hud.TextPopUp.activeSelf);
		Engine.Frame ();
		Assert.Equal ("Shop", Application.loadedLevelName);
	}

	[Fact]
	public void LoopAnimationLoopsTheAnimation () {
		GameObject flag = new GameObject ("Flag");
		Animation animation = flag.AddComponent<Animation> ();
		flag.AddComponent<LoopAnimation> ();
		Engine.Frame ();
		Assert.Equal (WrapMode.Loop, animation.wrapMode);
	}

	[Fact]
	public void BackKeyShowsTheLoadedAdThenQuits () {
		new GameObject ("StartAppBackPlugin").AddComponent<StartAppBackPlugin> ();
		Engine.Frame ();

		// The first Escape release shows the ad and doesn't quit; only the second release quits.
		Engine.ReleaseKey (KeyCode.Escape);
		Engine.Frame ();
		Assert.False (Application.quit);
		Assert.Contains ("StartApp: ad shown", log.ToString ());

		Engine.ReleaseKey (KeyCode.Escape);
		Engine.Frame ();
		Assert.True (Application.quit);
	}

	[Fact]
	public void TrafficSpawnsACarPerWaypointAndDrivesOnlyTheNearOne () {
		GameObject player = new GameObject ("PlayerCar");
		GameObject testCar = new GameObject ("TestCar") { tag = "TestAI" };
		TestCarAI prefab = testCar.AddComponent<TestCarAI> ();
		testCar.AddComponent<LODGroup> ();
		testCar.AddComponent<Collider> ().radius = 2;
		prefab.LOD_0 = new GameObject ("LOD_0");
		prefab.LOD_1 = new GameObject ("LOD_1");
		prefab.LOD_0.transform.parent = prefab.LOD_1.transform.parent = testCar.transform;
		testCar.SetActive (false);
		TrafficController traffic = new GameObject ("TrafficController").AddComponent<TrafficController> ();
		traffic.PlayerGameObject = player;
		traffic.TestCar = testCar;
		// The Near waypoint at z 10 is within the 60-unit show distance of the player at the
		// origin, and Far at z 200 isn't; each waypoint gets a car, CarID 0 and 1, and only the
		// near car's AI is enabled.
		traffic.ShowAiCarDistance = 60;
		new GameObject ("Near") { tag = "TestWaypoints" }.transform.position = new Vector3 (0, 0, 10);
		new GameObject ("Far") { tag = "TestWaypoints" }.transform.position = new Vector3 (0, 0, 200);
		new GameObject ("WP_TR").AddComponent<Collider> ().transform.position = new Vector3 (0, 0, 20);

		Engine.Run (1.2f);
		TestCarAI[] cars = GameObject.FindGameObjectsWithTag ("TestAI").Select (c => c.GetComponent<TestCarAI> ()).OrderBy (c => c.CarID).ToArray ();
		Assert.Equal (new[] { 0, 1 }, cars.Select (c => c.CarID));
		Assert.True (cars[0].enabled);
		Assert.False (cars[1].enabled);

		// Within 5 seconds the near car meets the WP_TR collider at z 20, ends at a heading of
		// about 90 degrees and moves past x 5, while the far car stays at z 200.
		Engine.Run (5);
		Assert.InRange (cars[0].transform.eulerAngles.y, 89.5f, 90.5f);
		Assert.True (cars[0].transform.position.x > 5);
		Assert.Equal (200, cars[1].transform.position.z);
	}

	[Fact]
	public void CarButtonsSteerAndDriveThePlayerCar () {
		GameObject car = new GameObject ("PlayerCar");
		CarController controller = car.AddComponent<CarController> ();
		car.AddComponent<TestCarScript> ();
		Engine.Frame ();

		// Gas with left steering for one second moves the car forward on z and brings its heading
		// below zero; braking then lowers CurrentSpeed.
		car.SendMessage ("GasPressed");
		car.SendMessage ("GoLeftPressed");
		Engine.Run (1);
		Assert.True (car.transform.position.z > 0);
		Assert.True (car.transform.eulerAngles.y < 0);

		float speed = controller.CurrentSpeed;
		car.SendMessage ("BrakePressed");
		Engine.Run (0.5f);
		Assert.True (controller.CurrentSpeed < speed);
	}
}
