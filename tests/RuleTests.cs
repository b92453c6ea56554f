/*
 * Checks the refusals and edge cases the jobs rest on: missing gangsters, short money, upgrade
 * caps, a click while a pop-up is open, and scene numbers out of range. It also covers the curtain
 * clearing a leftover black screen, a paid ads removal, car markers and traffic timing. Each test
 * resets the engine and builds its own objects. Tests that read printed output point Console at
 * their own StringWriter.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and refusals that the jobs rest on.
/// </summary>
public class RuleTests {

	public RuleTests () {
		// Reset before building, so objects from other tests can't be found here.
		Engine.Reset ();
	}

	[Fact]
	public void AttackIsRefusedWithoutGangstersAndRetreatDuringTheWait () {
		Save_score saves = Build.Saves (0, 0);
		HUD_CameraScript hud = Build.Hud (saves);
		AreaBuildingScript casino = Build.Building (saves, 1, 3, 2, 1, false);
		Engine.Frame ();
		casino.gameObject.SendMessage ("OnClick");

		// With 0 gangsters, Attack is refused with a pop-up and the wait menu stays off. With 10,
		// Retreat during the wait leaves the attack menu up, and the result menu still appears
		// after 5.1 seconds.
		hud.AttackMenu.SendMessage ("Attack");
		Assert.StartsWith ("You need more gangsters!", hud.TextPopUpLabel.text);
		Assert.False (hud.AttackMenu.GetComponent<AttackMenu> ().WaitAMomentMenu.activeSelf);

		saves.AttackSquadMembers = 10;
		hud.AttackMenu.SendMessage ("Attack");
		hud.AttackMenu.SendMessage ("Retreat");
		Assert.True (hud.AttackMenu.activeSelf);
		Engine.Run (5.1f);
		Assert.True (hud.AttackCompletedMenu.activeSelf);
	}

	[Fact]
	public void ShortMoneyOffersTheShopAndCapsStopPurchases () {
		Save_score saves = Build.Saves (400, 0);
		HUD_CameraScript hud = Build.Hud (saves);
		AreaBuildingScript resident = Build.Building (saves, 3, 1, 1, 1, true);
		BombMenu bombMenu = Build.Object<BombMenu> ("BombMenu", saves);
		Engine.Frame ();
		resident.gameObject.SendMessage ("OnClick");

		// 400 is below every price ($1000, $500, $750), so each button shows the shop message; the
		// label is cleared first so each message is the one that button produced.
		foreach (string button in new[] { "UpgradeBuildingIG", "BuyGuard", "UpgradeGuardIG" }) {
			hud.TextPopUpLabel.text = "";
			hud.BuildingMenu.SendMessage (button);
			Assert.Equal ("You do not have enough money!", hud.TextPopUpLabel.text);
		}
		// Bomb3 is refused the same way, and FD3 stays 0.
		bombMenu.gameObject.SendMessage ("Bomb3");
		Assert.Equal ("You do not have enough money!", hud.TextPopUpLabel.text);
		Assert.Equal (0, PlayerPrefs.GetInt ("FD3"));

		// At level 3 and 5 guards both caps are reached, so even with 10000 the two buys change
		// nothing, and GuardsLevel is still 1 from the refused upgrade.
		saves.Money = 10000;
		resident.BuildingLevel = 3;
		resident.Guards = 5;
		hud.BuildingMenu.SendMessage ("UpgradeBuildingIG");
		hud.BuildingMenu.SendMessage ("BuyGuard");
		Assert.Equal (3, resident.BuildingLevel);
		Assert.Equal (5, resident.Guards);
		Assert.Equal (10000, saves.Money);
		Assert.Equal (1, resident.GuardsLevel);
	}

	[Fact]
	public void BuildingClickIsIgnoredWhileAPopUpIsOpen () {
		Save_score saves = Build.Saves (0, 0);
		HUD_CameraScript hud = Build.Hud (saves);
		AreaBuildingScript casino = Build.Building (saves, 1, 3, 2, 1, false);
		Engine.Frame ();

		// PopOpen 1 marks a pop-up as open; the click then neither opens the attack menu nor sets
		// CurrentBuildingID.
		PlayerPrefs.SetInt ("PopOpen", 1);
		casino.gameObject.SendMessage ("OnClick");
		Assert.False (hud.AttackMenu.activeSelf);
		Assert.Equal (0, saves.CurrentBuildingID);
	}

	[Fact]
	public void LoadSceneNumberOutsideOneToSixLoadsNothingAndFourLoadsThePreviousScene () {
		LoadingScreen curtain = Build.Curtain ();
		Engine.Frame ();
		// 7 is outside 1 to 6, so closing the curtain loads nothing and loadedLevelName stays
		// empty; switching to 4 makes the next frame load the PreviousScene value.
		PlayerPrefs.SetInt ("LoadSceneNumber", 7);
		PlayerPrefs.SetString ("PreviousScene", "level_selection");
		curtain.OpenClose (2);
		Engine.Run (1);
		Assert.Equal ("", Application.loadedLevelName);

		PlayerPrefs.SetInt ("LoadSceneNumber", 4);
		Engine.Frame ();
		Assert.Equal ("level_selection", Application.loadedLevelName);
	}

	[Fact]
	public void FadingCurtainClosesTheBlackScreenThatTheAdButtonLeftUp () {
		LoadMaster loadMaster = Build.LoadMaster (Build.Saves (0, 0));
		LoadingScreen curtain = Build.Curtain ();
		// With NoMovement set, the black screen raised by ShowAdButton is still up at 1.9 seconds
		// and closed by 4.4.
		curtain.NoMovement = true;
		Engine.Frame ();
		loadMaster.ShowAdButton ();
		Engine.Run (1.9f);
		Assert.True (loadMaster.blackScreen.activeSelf);

		Engine.Run (2.5f);
		Assert.False (loadMaster.blackScreen.activeSelf);
	}

	[Fact]
	public void CompletedNoAdsPurchaseTurnsAdsOff () {
		Save_score saves = Build.Saves (0, 0);
		LoadMaster loadMaster = Build.LoadMaster (saves);
		BuyAdsAwayMenu menu = Build.Object<BuyAdsAwayMenu> ("BuyAdsAwayMenu", saves);
		Engine.Frame ();
		// testPays makes the purchase complete, so DisableAds becomes 1 and the later
		// advertisement prints nothing from StartApp.
		Unibiller.testPays = true;

		menu.gameObject.SendMessage ("BuyAdsAway");
		Assert.Equal (1, PlayerPrefs.GetInt ("DisableAds"));
		// The writer is swapped in only after buying, so the assert sees only what the
		// advertisement request printed.
		var log = new StringWriter ();
		Console.SetOut (log);
		loadMaster.gameObject.SendMessage ("ShowAdvertisement");
		Engine.Run (3.1f);
		Assert.DoesNotContain ("StartApp:", log.ToString ());
	}

	[Fact]
	public void CarMarkersTurnLeftOrGoStraightAndResetClearsTheTurn () {
		GameObject car = new GameObject ("TestCar");
		TestCarAI ai = car.AddComponent<TestCarAI> ();
		ai.LOD_0 = new GameObject ("LOD_0");
		ai.LOD_1 = new GameObject ("LOD_1");
		Collider left = new GameObject ("WP_TL").AddComponent<Collider> ();
		Engine.Frame ();
		ai.DisableCarSwitch (true);

		// A marker hit right after start is ignored; after 0.6 seconds the same WP_TL marker
		// starts a turn with dirNum -1.
		car.SendMessage ("OnTriggerEnter", left);
		Assert.False (ai.Turning);
		Engine.Run (0.6f);
		car.SendMessage ("OnTriggerEnter", left);
		Assert.True (ai.Turning);
		Assert.Equal (-1, ai.dirNum);

		// ResetCar clears Turning and TakeWP; a WP_GF marker 0.6 seconds later keeps the car
		// straight with dirNum 0.
		ai.ResetCar ();
		Assert.False (ai.Turning);
		Assert.False (ai.TakeWP);
		Engine.Run (0.6f);
		car.SendMessage ("OnTriggerEnter", new GameObject ("WP_GF").AddComponent<Collider> ());
		Assert.False (ai.Turning);
		Assert.Equal (0, ai.dirNum);
		Assert.False (ai.TakeWP);
	}

	[Fact]
	public void CarStopsWhileAnotherCarIsCloseBehind () {
		TestCarAI[] cars = new TestCarAI[2];
		for (int i = 0; i < 2; i++) {
			GameObject car = new GameObject ("TestCar") { tag = "TestAI" };
			// Car 0 starts at z 0 and car 1 at z 5; after 1.5 seconds car 1 must be below z 11 and
			// car 0 past z 7.
			car.transform.position = new Vector3 (0, 0, 5 * i);
			cars[i] = car.AddComponent<TestCarAI> ();
			cars[i].CarID = i;
			cars[i].LOD_0 = cars[i].LOD_1 = new GameObject ("LOD");
		}
		Engine.Frame ();
		foreach (TestCarAI car in cars) car.DisableCarSwitch (true);

		Engine.Run (1.5f);
		Assert.True (cars[1].transform.position.z < 11);
		Assert.True (cars[0].transform.position.z > 7);
	}

	[Fact]
	public void TrafficChecksFindNoCarsWhileASpawnOutlastsTheirSecond () {
		GameObject testCar = new GameObject ("TestCar") { tag = "TestAI" };
		TestCarAI prefab = testCar.AddComponent<TestCarAI> ();
		prefab.LOD_0 = prefab.LOD_1 = testCar;
		testCar.SetActive (false);
		TrafficController traffic = new GameObject ("TrafficController").AddComponent<TrafficController> ();
		traffic.PlayerGameObject = testCar;
		traffic.TestCar = testCar;
		// Sixty waypoints mean sixty spawns, with the prefab itself as the player; after 1.3
		// seconds the log must show no exception.
		for (int i = 0; i < 60; i++) new GameObject ("Waypoint") { tag = "TestWaypoints" };
		var log = new StringWriter ();
		Console.SetOut (log);

		Engine.Run (1.3f);
		Assert.DoesNotContain ("Exception", log.ToString ());
	}
}
