/*
 * Exercises the store from end to end: opening it from the main menu or after a run, reading
 * prices and locks, buying through the confirm and cancel dialogs, the coin pack screen, and
 * checking that what was bought and chosen is what the next run drives. Store and ToMainMenu begin
 * from a new data folder, so the only coins and lists present are those saved before the start.
 * Printed captures console output, where the ad, analytics and billing calls are written, so tests
 * can assert on them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StoreTests
{
	// From a fresh start with these coins saved, through the main menu into the store.
	static void Store(int coins)
	{
		World.FreshDataFolder();
		SaveLoadData.SetCoins(coins);
		World.ToMainMenu();
		World.Run("send UIManager LoadStore", "frames 3");
	}

	// Traffic placed ahead in the player's lane: the crash ends the run a few seconds on.
	static void PlaceCrash()
	{
		World.Player.GetComponent<ObstacleSpawner>().PlaceTraffic(World.Player.transform.position + new Vector3(0, 0, 6), 2);
	}

	// What the ad, analytics and billing stand-ins print while the commands run.
	static string Printed(params string[] commands)
	{
		// Console.Out is swapped for a StringWriter and restored in finally, so a command that
		// throws does not leave later output captured.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try { World.Run(commands); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	[Fact]
	public void TheStoreOpensWithTheRunsCoinsShowsItsItemsSwitchesTabsAndTurnsTheGarageCamera()
	{
		World.FreshDataFolder();
		SaveLoadData.SetCoins(500);
		World.ToRun();
		ObstacleSpawner spawner = World.Player.GetComponent<ObstacleSpawner>();
		// Traffic is placed twice, 20 units behind the player, with 30 frames after each
		// placement, and then a crash; the game over screen is expected to show 60 coins, which
		// added to the 500 saved gives the store's 560.
		for (int i = 0; i < 2; i++)
		{
			spawner.PlaceTraffic(World.Player.transform.position - new Vector3(0, 0, 20), 1);
			World.Run("frames 30");
		}
		PlaceCrash();
		Assert.Contains("GameOverCoins: \"60\"", World.Run("seconds 3", "show"));
		World.Run("send UIManager MainMenu", "frames 2", "send UIManager LoadStore", "frames 3");

		string cars = World.Run("seconds 1", "show");
		Assert.Equal("StoreScene", Application.loadedLevelName);
		// The default Swift is the equipped car and has no lock, while the Honda keeps one; gun
		// items stay hidden until the guns tab is tapped.
		foreach (string shown in new[] { "TotalCoins: \"560\"", "CarHeading: Heading_Hatch_Back", "CarCost: \"Equipped\"", "Cost: \"2500\"", "HondaButton: car_1" })
			Assert.Contains(shown, cars);
		Assert.Null(GameObject.Find("SwiftButton/Lock"));
		Assert.NotNull(GameObject.Find("HondaButton/Lock"));
		Assert.Equal(0.5f, World.Find<UISlider>("Handling").value, 3);
		Assert.DoesNotContain("PistolButton", cars);

		string guns = World.Run("tap GunsTab", "show");
		foreach (string shown in new[] { "GunHeading: Heading_Pistol", "Bullets: \"10\"", "Recoil: \"Low\"", "ShotgunButton: gun_1" })
			Assert.Contains(shown, guns);
		Assert.DoesNotContain("SwiftButton", guns);
		Assert.Contains("SwiftButton", World.Run("tap CarsTab", "show"));

		Transform cam = GameObject.Find("GarageCamera").transform;
		float yaw = cam.eulerAngles.y;
		World.Run("seconds 1");
		// Left alone, the garage camera turns by 0.6 radians a second, which is 0.6 × 57.3 ≈ 34.4
		// degrees; adding 360 before the modulo keeps the expected yaw within 0 to 360, so a yaw
		// of 10 expects about 335.6, compared to whole degrees.
		Assert.Equal((yaw + 360f - 0.6f * 57.3f) % 360f, cam.eulerAngles.y, 0);
		yaw = cam.eulerAngles.y;
		// A drag of 100 is expected to raise the yaw by more than 2 degrees, against the direction
		// of the drift.
		World.Run("drag 100");
		Assert.True(cam.eulerAngles.y > yaw + 2f);
	}

	[Fact]
	public void ALockedCarAsksItsPriceAndYesUnlocksEquipsPaysAndSaves()
	{
		// 12000 coins less the 10000 asked for the Honda leaves 2000, and the purchase also equips
		// the Honda and sets its slot in the saved cars list.
		Store(12000);
		string asked = World.Run("send StoreUiManager Car2", "send StoreUiManager PurchaseSelectedCar", "show");
		Assert.Contains("Labeltext: \"Are you sure you want to buy for 10000 coins ?\"", asked);

		string bought = World.Run("send StoreUiManager ConfirmYes", "show");
		Assert.Contains("TotalCoins: \"2000\"", bought);
		Assert.Contains("CarCost: \"Equipped\"", bought);
		Assert.Null(GameObject.Find("HondaButton/Lock"));
		Assert.Equal(2000, SaveLoadData.GetCoins());
		Assert.Equal(CarManager.CarType.Honda, SaveLoadData.GetCarType());
		Assert.Equal(new List<int> { 1, 1, 0, 0, 0 }, SaveLoadData.GetCarsList());
	}

	[Fact]
	public void NoCancelsTooFewCoinsLeadsToTheCoinPacksAndBackClosesTheDialogs()
	{
		// 600 coins cover the 500 blue colour but not the 20000 shotgun; an open dialog hides the
		// item buttons behind it, and ConfirmNo or Escape closes it without spending.
		Store(600);
		string asked = World.Run("send StoreUiManager BlueLock", "show");
		Assert.Contains("for 500 coins ?", asked);
		Assert.DoesNotContain("SwiftButton", asked);
		string cancelled = World.Run("send StoreUiManager ConfirmNo", "show");
		Assert.DoesNotContain("Labeltext", cancelled);
		Assert.Contains("TotalCoins: \"600\"", cancelled);
		Assert.NotNull(GameObject.Find("blueButton/Lock"));

		string needed = World.Run("tap GunsTab", "send StoreUiManager ShortGunLock", "show");
		Assert.Contains("Labeltext: \"Coins required = 20000\n Buy coins in store screen.\"", needed);
		Assert.DoesNotContain("PistolButton", needed);
		string back = World.Run("key Escape", "show");
		Assert.DoesNotContain("Labeltext", back);
		Assert.Contains("PistolButton", back);

		// Moving from the insufficient coins dialog to the packs closes the dialog; Escape then
		// closes the packs, and the saved coins stay at 600 throughout.
		string packs = World.Run("send StoreUiManager MachineGunLock", "send StoreUiManager InsufficientScreenToInAppScreen", "show");
		Assert.Contains("CoinPack1: coin_pack_1", packs);
		Assert.DoesNotContain("Labeltext", packs);
		Assert.DoesNotContain("CoinPack1", World.Run("key Escape", "show"));
		Assert.Equal(600, SaveLoadData.GetCoins());
	}

	[Fact]
	public void EachCoinPackAsksBillingForItsProductAndAddsNoCoins()
	{
		// With billing answering not purchased, each of the six packs names its own product and
		// the coin total stays at 100.
		Store(100);
		Assert.Contains("CoinPack6: coin_pack_6", World.Run("send StoreUiManager OnInAppBtnClick", "show"));
		for (int p = 1; p <= 6; p++)
			Assert.Matches("billing: .*coinpack" + p + " not purchased", Printed("send StoreUiManager CoinPack" + p));
		Assert.Contains("TotalCoins: \"100\"", World.Run("show"));
		Assert.Equal(100, SaveLoadData.GetCoins());
	}

	[Fact]
	public void TheCarColorAndGunBoughtAndChosenInTheStoreAreTheOnesDriven()
	{
		// Buying the sports sedan, the green colour and the AK47 costs 95000 of the 100000;
		// selecting the still locked Honda and blue afterwards leaves the saved choice as it is,
		// so the run drives the sedan in green with the AK47.
		Store(100000);
		World.Run("send StoreUiManager Car4", "send StoreUiManager PurchaseSelectedCar", "send StoreUiManager ConfirmYes",
			"send StoreUiManager GreenLock", "send StoreUiManager ConfirmYes", "send StoreUiManager ColorGreen",
			"tap GunsTab", "send StoreUiManager AkGunLock", "send StoreUiManager ConfirmYes", "send StoreUiManager Gun3",
			"tap CarsTab", "send StoreUiManager Car2", "send StoreUiManager ColorBlue");
		Assert.Contains("TotalCoins: \"5000\"", World.Run("show"));
		// Leaving the store hides the banner and requests an interstitial on the way to the game
		// scene.
		string game = Printed("send StoreUiManager LoadGame", "frames 3");
		Assert.Contains("ads: banner hidden", game);
		Assert.Contains("ads: interstitial requested", game);
		Assert.Equal("GameScene", Application.loadedLevelName);

		string driven = World.Run("send UIManager Play", "seconds 4", "list Player", "list Guns");
		Assert.Contains("SportsSedan (0.0", driven);
		Assert.Contains("car_green", driven);
		Assert.Contains("[AK47]", driven);
		Assert.True(World.Player.rigidbody.velocity.z > 1f);
	}

	[Fact]
	public void EachLockAsksThePriceItsLabelShows()
	{
		// With no coins, every lock opens the insufficient dialog, whose required amount must
		// equal the cost label on that lock; the purchase dialog is checked only from the second
		// car on.
		Store(0);
		string[] cars = { "Car1", "Car2", "Car3", "Car4", "Car5" };
		for (int i = 0; i < 5; i++)
		{
			World.Run("send StoreUiManager " + cars[i]);
			string cost = GameObject.Find("yellowButton/Lock/Cost").GetComponent<UILabel>().text;
			Assert.Contains("Coins required = " + cost + "\n", World.Run("send StoreUiManager YellowLock", "show"));
			World.Run("key Escape");
			if (i == 0) continue;
			cost = World.Find<UILabel>("CarCost").text;
			Assert.Contains("Coins required = " + cost + "\n", World.Run("send StoreUiManager PurchaseSelectedCar", "show"));
			World.Run("key Escape");
		}
	}

	[Fact]
	public void TheStoreOpensOnTheSavedCarColorAndGunWithTheSavedLocks()
	{
		World.FreshDataFolder();
		SaveLoadData.SetCarsList(new List<int> { 1, 0, 1, 0, 0 });
		SaveLoadData.SetPurchaseList(new List<bool> { true, false, true, false, false });
		SaveLoadData.SetBmwColList(new List<int> { 1, 0, 0, 1, 0 });
		SaveLoadData.SetGunsList(new List<int> { 1, 0, 1, 0 });
		SaveLoadData.SetCarDetails(CarManager.CarType.Bmw, CarManager.CarColors.Green);
		SaveLoadData.SetGun(GunManager.GunType.AK47);
		World.ToMainMenu();
		// The store takes its opening state from the saved files: the Bmw equipped in green with
		// its lock and the green lock gone, the Honda still locked, and blue priced at 2500.
		string cars = World.Run("send UIManager LoadStore", "frames 3", "show", "list Cars");
		Assert.Contains("CarHeading: Heading_Sports", cars);
		Assert.Contains("CarCost: \"Equipped\"", cars);
		Assert.Contains("car_green [Bmw]", cars);
		Assert.Null(GameObject.Find("BmwButton/Lock"));
		Assert.NotNull(GameObject.Find("HondaButton/Lock"));
		Assert.Null(GameObject.Find("greenButton/Lock"));
		Assert.Equal("2500", GameObject.Find("blueButton/Lock/Cost").GetComponent<UILabel>().text);

		string guns = World.Run("tap GunsTab", "show", "list Guns");
		Assert.Contains("GunHeading: Heading_AK_47", guns);
		Assert.Contains("Recoil: \"Medium\"", guns);
		Assert.Contains("[AK47]", guns);
		Assert.Null(GameObject.Find("AK47Button/Lock"));
		Assert.NotNull(GameObject.Find("ShotgunButton/Lock"));

		World.Run("send StoreUiManager LoadGame", "frames 3");
		// Changing the saved gun between visits shows that the store reopens on the current saved
		// gun, not the one it showed last.
		SaveLoadData.SetGun(GunManager.GunType.Bazooka);
		Assert.Contains("GunHeading: Heading_Bazooka", World.Run("send UIManager LoadStore", "frames 3", "tap GunsTab", "show"));
	}

	[Fact]
	public void AHummerIsLoadedWithItsOwnTexturesAndNoDriverInTheCutscene()
	{
		World.FreshDataFolder();
		SaveLoadData.SetCarDetails(CarManager.CarType.Hummer, CarManager.CarColors.Yellow);
		SaveLoadData.SetGun(GunManager.GunType.MachineGun);
		World.ToMainMenu();
		// A Hummer loads with suv textures, and its cutscene list ends at IntroCamera with no
		// driver object after it, unlike the Honda's.
		string loaded = World.Run("list Player", "list CutScene", "list Guns");
		Assert.Contains("Hummer (0.0", loaded);
		Assert.Contains("suv_yellow", loaded);
		Assert.Contains("[CutSceneHummer, Director, IntroCamera]", loaded);
		Assert.Contains("[MachineGun]", loaded);
	}

	[Fact]
	public void AdsAndAnalyticsFollowTheSessionTheRunPauseGameOverAndPlayAgain()
	{
		World.FreshDataFolder();
		World.Start();
		// Reaching the menu brings analytics and an interstitial; the banner appears only once the
		// run starts, is not shown again on pause but is on resume, and is hidden on the crash's
		// game over.
		string menu = Printed("seconds 11", "press", "frames 2");
		Assert.Contains("analytics: session started", menu);
		Assert.Contains("ads: interstitial requested", menu);
		Assert.Contains("ads: banner shown at 240, 430", Printed("send UIManager Play", "seconds 4"));
		Assert.DoesNotContain("ads:", Printed("send UIManager OnPause"));
		Assert.Contains("ads: banner shown", Printed("send UIManager OnResume"));
		PlaceCrash();
		Assert.Contains("ads: banner hidden", Printed("seconds 3"));
		Assert.NotNull(GameObject.Find("GameOverCoins"));
		string again = Printed("send UIManager PlayAgain");
		Assert.Contains("analytics: event ClickedPlayAgain", again);
		Assert.Contains("ads: interstitial requested", again);
	}
}
