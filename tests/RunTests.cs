/*
 * Plays whole runs through World.Run and checks what the player sees and hears: the HUD labels and
 * bars, steering, shooting, nitro, waves and road sets, enemies, damage, power-ups, coins, game
 * over and restart. Objects are placed straight onto or near the car through the spawners and the
 * pool, so each effect comes within a few frames instead of waiting for a wave. Times given in
 * seconds are scaled game time, so a change to timeScale also changes how far a test gets in the
 * same command.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	/// <summary>
	/// Gets the text of the named UILabel, which the tests parse as numbers.
	/// </summary>
	static string Label(string name) { return World.Find<UILabel>(name).text; }

	[Fact]
	public void DrivingShowsSpeedFuelAndDistanceAndTiltSteersWithinTheRoad()
	{
		World.FreshDataFolder();
		World.ToRun();
		World.Run("seconds 2");
		int speed = int.Parse(Label("Speed")), dist = int.Parse(Label("Distance"));
		// After two seconds the speed must read 50 to 64 and the rpm arrow 25 to 32, and fuel must
		// already be below full.
		Assert.InRange(speed, 50, 64);
		Assert.True(World.Find<FuelBar>("FuelArrow").Value < 1f);
		Assert.InRange(World.Find<RpmBar>("RpmArrow").Value, 25f, 32f);
		Transform cam = Camera.main.transform;
		// The camera trails 12 units behind the car in z, checked to whole units; a height other
		// than 4 shows that it moves as well.
		Assert.Equal(World.Player.transform.position.z - 12f, cam.position.z, 0);
		Assert.NotEqual(4f, cam.position.y);

		// A gentle tilt steers without a screech, keeps the distance rising and brings x to
		// between 3 and 6.5.
		string steer = World.Run("tilt 0.3", "seconds 1");
		Assert.DoesNotContain("SWIFT_SCREECH", steer);
		Assert.True(int.Parse(Label("Distance")) > dist);
		Assert.InRange(World.Player.transform.position.x, 3f, 6.5f);
		// A hard tilt screeches on each of the five frames at volume 0.1 and leaves a skid trail;
		// two seconds later x lies between -6.5 and -5, kept within the road.
		string hard = World.Run("tilt -0.6", "frames 5");
		Assert.Contains("sound: SWIFT_SCREECH x5 vol 0.1", hard);
		Assert.True(GameObject.Find("SkidLeft").GetComponent<TrailRenderer>().enabled);
		World.Run("seconds 2");
		Assert.InRange(World.Player.transform.position.x, -6.5f, -5f);
	}

	[Fact]
	public void EachShotFiresAPooledBulletAndCountsTheAmmoDownToNone()
	{
		World.FreshDataFolder();
		World.ToRun();
		// Two shots sent at once leave only one bullet and bring the count from 10 to 9, so a
		// second shot made too soon is ignored.
		string first = World.Run("send UIManager OnShoot", "send UIManager OnShoot", "list PBullet", "frames 5", "show");
		Assert.Contains("sound: shortgun x1", first);
		Assert.Single(first.Split('\n'), l => l.StartsWith("PlayerBullet"));
		Assert.Contains("ShootCount: \"X9\"", first);
		// Thirteen frames between shots let each of the remaining nine fire, reaching X0 and the
		// empty button sprite; a shot after that makes no sound.
		for (int i = 0; i < 9; i++) World.Run("frames 13", "send UIManager OnShoot");
		string empty = World.Run("frames 5", "show", "send UIManager OnShoot");
		Assert.Contains("ShootCount: \"X0\"", empty);
		Assert.Contains("ShootButton: bullets_off", empty);
		Assert.DoesNotContain("shortgun", empty);
	}

	[Fact]
	public void ThreeNitrosSpeedTheCarForTwoSecondsThenTheNoBoostSound()
	{
		World.FreshDataFolder();
		World.ToRun();
		CameraFollow follow = Camera.main.GetComponent<CameraFollow>();
		float speed = World.Player.Speed;
		// A boost sets Boost mode, adds more than 3 to the speed and pulls the camera back past
		// 12.5.
		Assert.Contains("sound: boost x1", World.Run("send UIManager OnBoost", "seconds 1", "show"));
		Assert.Equal(CarController.CarMode.Boost, World.Player.currentMode);
		Assert.True(World.Player.Speed > speed + 3f);
		Assert.True(follow.CamDistance > 12.5f);
		// About 2.5 seconds in, the car is back in Normal mode and the nos bar shows part of its
		// fill.
		Assert.Contains("BoostValue: nos_fill, fill 0.47", World.Run("seconds 1.5", "show"));
		Assert.Equal(CarController.CarMode.Normal, World.Player.currentMode);
		// Two more boosts, spaced out, use up all three, so a fourth only plays noBoost.
		World.Run("seconds 0.5", "send UIManager OnBoost", "seconds 3", "send UIManager OnBoost", "seconds 3");
		Assert.Equal(0, World.Player.Get_BoostCount);
		Assert.Contains("sound: noBoost x1", World.Run("send UIManager OnBoost"));
	}

	[Fact]
	public void AWaveAt50MetresPlacesObstaclesAndEnemiesAheadAndRoadSetsLoop()
	{
		World.FreshDataFolder();
		World.ToRun();
		// Road set 02 starts at z -50; after five seconds set 01 has moved on to z 150, so the
		// sets are reused ahead of the car.
		Assert.Contains("R_set_02(Clone) (0.0, 0.0, -50.0)", World.Run("list R_set_02(Clone)"));
		World.Run("seconds 5");
		float z = World.Player.transform.position.z;
		Assert.True(z > 50f);
		Assert.Contains("R_set_01(Clone) (0.0, 0.0, 150.0)", World.Run("list R_set_01(Clone)"));
		string enemy = World.Run("list Enemy").Split('\n').Single(l => l.Length > 0);
		// The enemy must sit in one of the three lanes, x -4.5, 0 or 4.5, at z 160 to 179.9, and
		// the obstacles at z 240 to 269.9, further on.
		Assert.Matches(@"\((-4\.5|0\.0|4\.5), 0\.9, 1[67]\d\.\d\)", enemy);
		string obstacle = World.Run("list ObstacleB", "list ObstacleP");
		Assert.Matches(@"\((-4\.5|0\.0|4\.5), 0\.0, 2[4-6]\d\.\d\)", obstacle);
	}

	[Fact]
	public void BulletsWreckAnEnemyThatCountsAsBashedAndEverySecondWreckSlowsTime()
	{
		World.FreshDataFolder();
		World.ToRun();
		Transform player = World.Player.transform;
		AICarSpawner spawner = World.Player.GetComponent<AICarSpawner>();
		for (int wreck = 1; wreck <= 2; wreck++)
		{
			AIController enemy = World.Pool.GetEnemyCarInstance_bash().GetComponent<AIController>();
			// A bash car is placed in lane 2, 30 units ahead; four player bullets with no car
			// speed are dropped on it two frames apart, the second leaving it damaged and the
			// fourth wrecking it.
			spawner.GenerateBashCar(2, player.position + Vector3.forward * 30);
			string hits = "";
			for (int i = 0; i < 4; i++)
			{
				Transform bullet = World.Pool.GetBulletInstance("PBullet");
				bullet.GetComponent<Bullet>().carSpeed = 0;
				World.Place(bullet, enemy.transform.position);
				hits += World.Run("frames 2");
				if (i == 1) Assert.Equal("enemy_damaged", enemy.transform.GetChild(0).GetComponent<MeshFilter>().mesh.name);
			}
			Assert.Contains("sound: bulletHit", hits);
			Assert.Contains("sound: CAR_BLAST x1", hits);
			Assert.Equal(wreck, World.UI.carsBashed);
			// Each wreck counts as bashed, and the second halves timeScale; after six more seconds
			// time is back at 1 and a shield is on.
			Assert.Equal(wreck == 2 ? 0.5f : 1f, Time.timeScale);
			World.Run(wreck == 1 ? "seconds 3" : "seconds 6");
			// Three seconds after the first wreck the car has gone back to the pool.
			if (wreck == 1) Assert.False(enemy.gameObject.activeSelf);
		}
		Assert.Equal(1f, Time.timeScale);
		Assert.True(World.Player.GetComponent<PowerUpsController>().isSheildOn);
	}

	[Fact]
	public void AShootingEnemyAheadFiresAtThePlayerAndACarLeftBehindIsCleared()
	{
		World.FreshDataFolder();
		World.ToRun();
		AICarSpawner spawner = World.Player.GetComponent<AICarSpawner>();
		World.Pool.GetEnemyCarInstance_shoot();
		// A shooting car 35 units ahead must bring health to 0.9 within a second without any bump
		// sound, so the damage comes from its bullets.
		spawner.GenerateShootCar(2, World.Player.transform.position + Vector3.forward * 35);
		string shot = World.Run("seconds 1");
		Assert.DoesNotContain("CAR_BANG_BOOT", shot);
		Assert.Equal(0.9f, World.Player.Surya_Health, 3);

		AIController behind = World.Pool.GetEnemyCarInstance_bash().GetComponent<AIController>();
		// A bash car placed 10 units behind is switched off within two seconds without being
		// counted as a dead enemy.
		spawner.GenerateBashCar(1, World.Player.transform.position - Vector3.forward * 10);
		World.Run("seconds 2");
		Assert.False(behind.gameObject.activeSelf);
		Assert.False(behind.enemyDead);
	}

	/// <summary>
	/// Drops n enemy bullets on the car one by one, giving each two frames to hit; carSpeed -20 is
	/// set on each before it is placed.
	/// </summary>
	static void EnemyBullets(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Transform bullet = World.Pool.GetBulletInstance("EBullet");
			bullet.GetComponent<Bullet>().carSpeed = -20;
			World.Place(bullet, World.Player.transform.position);
			World.Run("frames 2");
		}
	}

	[Fact]
	public void EnemyBulletsAndBumpsCostHealthAndObstaclesWreckTheCarUnlessShielded()
	{
		World.FreshDataFolder();
		World.ToRun();
		EnemyBullets(6);
		string hud = World.Run("frames 5", "show");
		// After six hits the health bar shows 0.45, the face turns to medium and the body mesh is
		// damaged.
		Assert.Contains("HealthBar: health_bar, fill 0.45", hud);
		Assert.Contains("FaceMedium", hud);
		Assert.Equal("car_damaged", World.Player.transform.GetChild(0).GetComponent<MeshFilter>().mesh.name);

		float health = World.Player.Surya_Health;
		World.Pool.GetEnemyCarInstance_bash();
		// A bash car placed right on the car in lane 2 must give a bump sound, lower health and
		// sparks within three frames.
		World.Player.GetComponent<AICarSpawner>().GenerateBashCar(2, World.Player.transform.position);
		Assert.Contains("sound: CAR_BANG_BOOT", World.Run("frames 3"));
		Assert.True(World.Player.Surya_Health < health);
		Assert.NotEmpty(World.Run("list Sparks(Clone)"));

		// With a shield on, a barricade on the car does no harm; ten seconds later the shield is
		// over, and a traffic vehicle then ends the run, with the game over screen up 1.5 seconds
		// after.
		World.Player.GetComponent<PowerUpsController>().OnSheildEquip();
		World.Player.GetComponent<ObstacleSpawner>().PlaceBarricade(World.Player.transform.position, 2);
		World.Run("seconds 1.5");
		Assert.False(World.Player.isDead);
		World.Run("seconds 10");
		World.Player.GetComponent<ObstacleSpawner>().PlaceTraffic(World.Player.transform.position, 2);
		World.Run("frames 3");
		Assert.True(World.Player.isDead);
		Assert.Contains("GameOverDistance", World.Run("seconds 1.5", "show"));
	}

	[Fact]
	public void APowerUpAppearsAtEachRoadTriggerAndPickingItUpRefillsOrShields()
	{
		World.FreshDataFolder();
		World.ToRun();
		// Exactly one power-up is already on the road when the run starts.
		Assert.Single(World.Run("list powerUp").Split('\n'), l => l.Contains("powerup_"));
		CarController car = World.Player;
		PowerUpsController powers = car.GetComponent<PowerUpsController>();
		// Petrol, one bullet, one boost and some health are used up first so that each pickup
		// below has something to restore.
		car.CarPetrol = 0.2f;
		World.Run("send UIManager OnShoot", "send UIManager OnBoost");
		car.Surya_Health = 0.4f;
		foreach (var type in new[] { PowerUpsController.powerUp_types.fuel, PowerUpsController.powerUp_types.ammo,
			PowerUpsController.powerUp_types.recovery, PowerUpsController.powerUp_types.nos, PowerUpsController.powerUp_types.sheild })
		{
			// Each type is placed on the car and must be picked up, with its sound, within three
			// frames.
			powers.PlacePowerUp(car.transform.position, type);
			Assert.Contains("sound: power_Pick_Up x1", World.Run("frames 3"));
		}
		Assert.True(car.CarPetrol > 0.99f);
		Assert.Equal(10, car.Get_BulletCount);
		Assert.Equal(1f, car.Surya_Health);
		Assert.Equal(3, car.Get_BoostCount);
		Assert.True(powers.isSheildOn);
		Renderer shield = GameObject.FindGameObjectWithTag("Sheild").renderer;
		// Shortly after five seconds the shield must blink, so within 30 single frames its
		// renderer is off at least once; five seconds later it has ended and no shield object is
		// listed.
		World.Run("seconds 5.1");
		bool blinked = false;
		for (int i = 0; i < 30; i++) { World.Run("frames 1"); blinked |= !shield.enabled; }
		Assert.True(blinked);
		World.Run("seconds 5");
		Assert.False(powers.isSheildOn);
		Assert.Empty(World.Run("list Sheild"));
	}

	[Fact]
	public void ObstaclesPassedAreClearedAndCountedIntoTheCoins()
	{
		World.FreshDataFolder();
		World.ToRun();
		ObstacleSpawner spawner = World.Player.GetComponent<ObstacleSpawner>();
		// A barricade in lane 1 and a pothole in lane 3 are placed 10 units ahead and a traffic
		// vehicle 15 units behind; within three seconds all three are cleared and counted once
		// each.
		Vector3 ahead = World.Player.transform.position + Vector3.forward * 10;
		spawner.PlaceBarricade(ahead, 1);
		spawner.PlacePotHole(ahead, 3);
		spawner.PlaceTraffic(ahead - Vector3.forward * 25, 3);
		World.Run("seconds 3");
		Assert.Empty(World.Run("list ObstacleB", "list ObstacleP", "list Traffic").Trim());
		Assert.Equal(1, spawner.barricadeObstaclesAvoided);
		Assert.Equal(1, spawner.potholeObstaclesAvoided);
		Assert.Equal(1, spawner.trafficAvoided);
		// Coins are 20 for the barricade plus 30 for the traffic vehicle; the pothole adds
		// nothing.
		Assert.Contains("Coins: \"50\"", World.Run("show"));
	}

	[Fact]
	public void NoFuelEndsTheRunAndItsCoinsAddToTheSavedTotalWithTheHighScore()
	{
		World.FreshDataFolder();
		SaveLoadData.SetCoins(100);
		World.ToRun();
		// Two vehicles passed earn 60 coins; petrol of 0.0005 runs out within two frames, and 1.1
		// seconds later the game over screen shows.
		World.Player.GetComponent<ObstacleSpawner>().trafficAvoided = 2;
		World.Run("seconds 4");
		World.Player.CarPetrol = 0.0005f;
		string over = World.Run("frames 2", "seconds 1.1", "show");
		Assert.Contains("GameOverCoins: \"60\"", over);
		Assert.Contains("GameOverCarsBashed: \"0\"", over);
		int dist = int.Parse(World.Find<UILabel>("GameOverDistance").text);
		Assert.True(dist > 0);
		Assert.Equal(0f, Time.timeScale);
		// The run's 60 coins are added to the saved 100, and the distance becomes the high score.
		Assert.Equal(160, SaveLoadData.GetCoins());
		Assert.Equal(dist, SaveLoadData.GetHighScore());
	}

	[Fact]
	public void PlayAgainResetsPoolsCarAndCountsAndMainMenuReloads()
	{
		World.FreshDataFolder();
		World.ToRun();
		// Six seconds give a run with a shot fired, bullets and obstacles about, before a traffic
		// crash ends it.
		World.Run("seconds 6", "send UIManager OnShoot");
		World.UI.carsBashed = 3;
		World.Player.GetComponent<ObstacleSpawner>().PlaceTraffic(World.Player.transform.position, 2);
		World.Run("seconds 1.5");
		// PlayAgain must empty the pools on the road, put the car back to z -161.4, and reset
		// bashed cars, health, ammo and death.
		World.Run("send UIManager PlayAgain");
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(World.Run("list Traffic", "list Enemy", "list ObstacleB", "list ObstacleP", "list PBullet").Trim());
		Assert.Equal(-161.4f, World.Player.transform.position.z, 0);
		Assert.Equal(0, World.UI.carsBashed);
		Assert.Equal(1f, World.Player.Surya_Health);
		Assert.Equal(10, World.Player.Get_BulletCount);
		Assert.False(World.Player.isDead);
		Assert.DoesNotContain("GameOverDistance", World.Run("seconds 4", "show"));
		// The car still steers after the restart.
		World.Run("tilt 0.3", "seconds 1");
		Assert.True(World.Player.transform.position.x > 2f);

		// MainMenu reloads the menu with time running at 1 again.
		World.Run("send UIManager MainMenu", "frames 2");
		Assert.Contains("PlayButton", World.Run("show"));
		Assert.Equal(1f, Time.timeScale);
	}
}
