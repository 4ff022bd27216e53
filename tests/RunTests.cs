using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	static string Label(string name) { return World.Find<UILabel>(name).text; }

	[Fact]
	public void DrivingShowsSpeedFuelAndDistanceAndTiltSteersWithinTheRoad()
	{
		World.FreshDataFolder();
		World.ToRun();
		World.Run("seconds 2");
		int speed = int.Parse(Label("Speed")), dist = int.Parse(Label("Distance"));
		Assert.InRange(speed, 50, 64);
		Assert.True(World.Find<FuelBar>("FuelArrow").Value < 1f);
		Assert.InRange(World.Find<RpmBar>("RpmArrow").Value, 25f, 32f);
		Transform cam = Camera.main.transform;
		Assert.Equal(World.Player.transform.position.z - 12f, cam.position.z, 0);
		Assert.NotEqual(4f, cam.position.y);

		string steer = World.Run("tilt 0.3", "seconds 1");
		Assert.DoesNotContain("SWIFT_SCREECH", steer);
		Assert.True(int.Parse(Label("Distance")) > dist);
		Assert.InRange(World.Player.transform.position.x, 3f, 6.5f);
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
		string first = World.Run("send UIManager OnShoot", "send UIManager OnShoot", "list PBullet", "frames 5", "show");
		Assert.Contains("sound: shortgun x1", first);
		Assert.Single(first.Split('\n'), l => l.StartsWith("PlayerBullet"));
		Assert.Contains("ShootCount: \"X9\"", first);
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
		Assert.Contains("sound: boost x1", World.Run("send UIManager OnBoost", "seconds 1", "show"));
		Assert.Equal(CarController.CarMode.Boost, World.Player.currentMode);
		Assert.True(World.Player.Speed > speed + 3f);
		Assert.True(follow.CamDistance > 12.5f);
		Assert.Contains("BoostValue: nos_fill, fill 0.47", World.Run("seconds 1.5", "show"));
		Assert.Equal(CarController.CarMode.Normal, World.Player.currentMode);
		World.Run("seconds 0.5", "send UIManager OnBoost", "seconds 3", "send UIManager OnBoost", "seconds 3");
		Assert.Equal(0, World.Player.Get_BoostCount);
		Assert.Contains("sound: noBoost x1", World.Run("send UIManager OnBoost"));
	}

	[Fact]
	public void AWaveAt50MetresPlacesObstaclesAndEnemiesAheadAndRoadSetsLoop()
	{
		World.FreshDataFolder();
		World.ToRun();
		Assert.Contains("R_set_02(Clone) (0.0, 0.0, -50.0)", World.Run("list R_set_02(Clone)"));
		World.Run("seconds 5");
		float z = World.Player.transform.position.z;
		Assert.True(z > 50f);
		Assert.Contains("R_set_01(Clone) (0.0, 0.0, 150.0)", World.Run("list R_set_01(Clone)"));
		string enemy = World.Run("list Enemy").Split('\n').Single(l => l.Length > 0);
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
			Assert.Equal(wreck == 2 ? 0.5f : 1f, Time.timeScale);
			World.Run("seconds 6");
			Assert.False(enemy.gameObject.activeSelf);
		}
		Assert.Equal(1f, Time.timeScale);
		Assert.True(World.Player.GetComponent<PowerUpsController>().isSheildOn);
	}
}
