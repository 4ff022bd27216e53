/*
 * Checks game rules by setting state directly and reading the results: the wave table, free lanes,
 * the choice of power-up, damage meshes, enemy lane changes, mission rotation and coin totals.
 * Private methods are reached through World.Call, and pooled objects are taken from World.Pool
 * before the spawner places them, so the test holds the instance it then inspects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void EachWaveFollowsTheWaveTable()
	{
		World.FreshDataFolder();
		World.ToRun();
		CarController car = World.Player;
		// Rows give the obstacle count and AI car count per wave; the car is put 51 units into
		// each 1000-unit span, so wave 3 is checked at z 3051 and expects 13 obstacles and 4 cars.
		// The last two rows are equal, so the counts stop growing after wave 5.
		int[,] table = { { 3, 3 }, { 5, 4 }, { 6, 3 }, { 13, 4 }, { 14, 4 }, { 24, 4 }, { 24, 4 } };
		for (int wave = 0; wave < 7; wave++)
		{
			car.transform.position = new Vector3(0, 0.86f, 51 + 1000 * wave);
			World.Run("frames 1");
			Assert.Equal(table[wave, 0], car.GetComponent<ObstacleSpawner>().obstaclesCount);
			Assert.Equal(table[wave, 1], car.GetComponent<AICarSpawner>().aiCarCount);
		}
	}

	[Fact]
	public void AFreeLaneIsNeverTheFilledOne()
	{
		World.FreshDataFolder();
		World.ToRun();
		Runner runner = World.Player.GetComponent<Runner>();
		for (int filled = 0; filled <= 3; filled++)
		{
			// Sixty calls gather the lanes GetMeFreeLane can give: with filled 0 no lane is taken
			// and all three appear, while with filled 2 only lanes 1 and 3 may appear.
			var lanes = Enumerable.Range(0, 60).Select(i => (int)World.Call(runner, "GetMeFreeLane", filled)).Distinct().ToList();
			Assert.All(lanes, l => Assert.InRange(l, 1, 3));
			Assert.DoesNotContain(filled, lanes);
			Assert.Equal(filled == 0 ? 3 : 2, lanes.Count);
		}
	}

	[Fact]
	public void APowerUpIsChosenByNeedUnlessRecentlyGiven()
	{
		World.FreshDataFolder();
		World.ToMainMenu();
		CarController car = World.Player;
		Runner runner = car.GetComponent<Runner>();
		// Reads which pooled power-up is next, lets CreatePowerUps place one 300 units ahead, then
		// switches that object off so the car cannot pick it up, and returns its name as it stands
		// after the call.
		string Next()
		{
			Transform p = World.Pool.GetPowerUp();
			World.Call(runner, "CreatePowerUps", car.transform.position + Vector3.forward * 300);
			p.gameObject.SetActive(false);
			return p.name;
		}
		// Low petrol together with one used boost must make fuel the first choice.
		car.CarPetrol = 0.3f;
		World.Run("send UIManager OnBoost");
		Assert.Equal("fuel", Next());
		// Petrol is refilled so fuel is no longer needed; ten shots 13 frames apart then use up
		// the ammo, so ammo comes next.
		car.CarPetrol = 1f;
		for (int i = 0; i < 10; i++) World.Run("frames 13", "send UIManager OnShoot");
		Assert.Equal("ammo", Next());
		// With ammo restored and the car partly damaged, recovery comes next; with no boosts left,
		// nos follows.
		car.GetComponent<ShootController>().BulletCount = 10;
		car.GetComponent<CarDamageController>().curDamageState = CarDamageController.damage_types.partialDamage;
		Assert.Equal("recovery", Next());
		car.GetComponent<CarBoostController>().BoostCount = 0;
		Assert.Equal("nos", Next());
	}

	[Fact]
	public void PlayerAndEnemyDamageFollowTheirHealthThresholds()
	{
		World.FreshDataFolder();
		World.ToRun();
		CarController car = World.Player;
		MeshFilter body = car.transform.GetChild(0).GetComponent<MeshFilter>();
		// Each step sets the health before one enemy bullet lands on the car, and the body mesh
		// must match the health left after that hit: from 0.65 the body stays whole, from 0.55 it
		// is damaged and from 0.35 it is wrecked.
		foreach (var step in new[] { new { from = 0.65f, mesh = "car" }, new { from = 0.55f, mesh = "car_damaged" },
			new { from = 0.35f, mesh = "car_wrecked" } })
		{
			car.Surya_Health = step.from;
			World.Place(World.Pool.GetBulletInstance("EBullet"), car.transform.position);
			World.Run("frames 2");
			Assert.Equal(step.mesh, body.mesh.name);
		}
		Assert.False(car.isDead);
		// One more bullet from 0.15 kills the car and sets the explosion emitting.
		car.Surya_Health = 0.15f;
		World.Place(World.Pool.GetBulletInstance("EBullet"), car.transform.position);
		World.Run("frames 2");
		Assert.True(car.isDead);
		Assert.True(car.transform.Find("Explosion").GetComponent<ParticleEmitter>().emit);

		AIController enemy = World.Pool.GetEnemyCarInstance_shoot().GetComponent<AIController>();
		car.GetComponent<AICarSpawner>().GenerateShootCar(1, car.transform.position + Vector3.forward * 100);
		MeshFilter enemyBody = enemy.transform.GetChild(0).GetComponent<MeshFilter>();
		foreach (var step in new[] { new { health = 0.6f, mesh = "enemy" }, new { health = 0.45f, mesh = "enemy_damaged" },
			new { health = 0.2f, mesh = "enemy_wrecked" } })
		{
			// UpdateDamage is called by hand to apply the new health to the enemy body mesh and
			// the health bar, whose x scale must equal the health to three places.
			enemy.AIHealth = step.health;
			enemy.UpdateDamage();
			Assert.Equal(step.mesh, enemyBody.mesh.name);
			Assert.Equal(step.health, enemy.transform.Find("HealthBar/Bar").localScale.x, 3);
		}
		// Setting AIHealth to zero, with no UpdateDamage call, is expected to change the state to
		// Dead.
		enemy.AIHealth = 0f;
		Assert.Equal(AIController.AICarState.Dead, enemy.currState);
	}

	[Fact]
	public void AnEnemyLeavesItsLaneForAnObstacleAheadOrWhenToldToAvoidIt()
	{
		World.FreshDataFolder();
		World.ToRun();
		CarController car = World.Player;
		AIController enemy = World.Pool.GetEnemyCarInstance_bash().GetComponent<AIController>();
		car.GetComponent<AICarSpawner>().GenerateBashCar(1, car.transform.position + Vector3.forward * 60);
		// A pothole 40 units ahead of the enemy in lane 1 must make it leave that lane within two
		// frames.
		car.GetComponent<ObstacleSpawner>().PlacePotHole(enemy.transform.position + Vector3.forward * 40, 1);
		World.Run("frames 2");
		Assert.NotEqual(AIController.AICarLane.Lane1, enemy.currLane);

		foreach (var lane in new[] { AIController.AICarLane.Lane1, AIController.AICarLane.Lane2, AIController.AICarLane.Lane3 })
		{
			enemy.currLane = lane;
			// With lanes numbered 1 to 3, as the range check below expects, this names the next
			// lane round (1 gives 2, 3 gives 1), so the current lane is not the one avoided and
			// must stay.
			enemy.AvoidLane((int)lane % 3 + 1);
			Assert.Equal(lane, enemy.currLane);
			for (int i = 0; i < 10; i++)
			{
				enemy.currLane = lane;
				// Avoiding its own lane must move the car to one of the other two; the check runs
				// ten times so that more than one outcome is seen.
				enemy.AvoidLane((int)lane);
				Assert.NotEqual(lane, enemy.currLane);
				Assert.InRange((int)enemy.currLane, 1, 3);
			}
		}

		// Told to avoid lane 1 while driving in it, 25 units ahead at x -4.5, the enemy must
		// change lane within 20 frames.
		enemy.laneToAvoid = AIController.AICarLane.Lane1;
		enemy.currLane = AIController.AICarLane.Lane1;
		enemy.currState = AIController.AICarState.MovingForward;
		enemy.transform.position = car.transform.position + new Vector3(-4.5f, 0, 25);
		World.Run("frames 20");
		Assert.NotEqual(AIController.AICarLane.Lane1, enemy.currLane);
	}

	[Fact]
	public void AchievedMissionsRotateThroughTheirSlotAndGrowEachRound()
	{
		World.FreshDataFolder();
		World.ToMainMenu();
		MissionsManager missions = World.Find<MissionsManager>("MissionsManager");
		// Slot 1 cycles shield, health, barricades and then back to distance, each saved as it
		// changes; after a full round, the distance goal grows from 1000 m to 2000 m.
		var expected = new[] { MissionsType.type.ShieldPowerUp, MissionsType.type.RegainHealthPowerUp, MissionsType.type.AvoidBarricades,
			MissionsType.type.DistanceCovered };
		foreach (var type in expected)
		{
			missions.ChangeMission(1);
			Assert.Equal(type, missions.mission1Type);
			Assert.Equal(type, SaveLoadData.GetMissionType(1));
		}
		Assert.Contains("Mission1: \"Travel 2000m in one run\"", World.Run("show"));
		missions.ChangeMission(2);
		Assert.Contains("Mission2: \"Collect 10 Ammo PowerUps in one run\"", World.Run("show"));
		// Slot 2 runs ammo, then potholes, then back to bashing at 20 cars; three changes also
		// bring slot 3 back to fuel at 20.
		missions.ChangeMission(2);
		Assert.Equal(MissionsType.type.AvoidPotHoles, missions.mission2Type);
		missions.ChangeMission(2);
		for (int i = 0; i < 3; i++) missions.ChangeMission(3);
		Assert.Equal(MissionsType.type.DistanceCovered, missions.mission1Type);
		Assert.Equal(MissionsType.type.CarBashed, missions.mission2Type);
		Assert.Equal(MissionsType.type.FuelPowerUp, missions.mission3Type);
		string shown = World.Run("show");
		Assert.Contains("Mission1: \"Travel 2000m in one run\"", shown);
		Assert.Contains("Mission2: \"Bash 20 Enemy Cars in one run\"", shown);
		Assert.Contains("Mission3: \"Collect 20 Fuel PowerUps in one run\"", shown);
	}

	[Fact]
	public void CoinsAre50ABashedCar20ABarricadeAnd30ATrafficVehicle()
	{
		World.FreshDataFolder();
		World.ToRun();
		ObstacleSpawner spawner = World.Player.GetComponent<ObstacleSpawner>();
		// Expected coins are 2 × 50 + 3 × 20 + 1 × 30 = 190; the five potholes add nothing.
		World.UI.carsBashed = 2;
		spawner.barricadeObstaclesAvoided = 3;
		spawner.trafficAvoided = 1;
		spawner.potholeObstaclesAvoided = 5;
		Assert.Contains("Coins: \"190\"", World.Run("frames 6", "show"));
	}
}
