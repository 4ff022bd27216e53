/*
 * Checks the three mission slots as the menu prints them, that reaching a goal during a run shows
 * its message and swaps in that slot's next mission, and that the swap is saved. Save data is
 * written through SaveLoadData before the menu loads whenever a test needs a particular mission
 * set, and World.FreshDataFolder clears it first.
 */
using UnityEngine;
using Xunit;

public class MissionTests
{
	[Fact]
	public void AReachedMissionShowsItsMessageAndTheNextMissionWhichIsSavedForTheNextStart()
	{
		World.FreshDataFolder();
		World.ToMainMenu();
		string menu = World.Run("show");
		Assert.Contains("Mission1: \"Travel 1000m in one run\"", menu);
		Assert.Contains("Mission2: \"Bash 10 Enemy Cars in one run\"", menu);
		Assert.Contains("Mission3: \"Collect 10 Fuel PowerUps in one run\"", menu);

		// Four seconds let the run get going; the car is then moved straight to z 1000 so the
		// distance goal is met without driving there.
		World.Run("send UIManager Play", "seconds 4");
		World.Player.transform.position = new Vector3(0, 0.86f, 1000);
		string reached = World.Run("frames 10", "show");
		Assert.Contains("MissionAchieved: \"You Have Sucessfully travelled 1000 m\"", reached);
		// Once reached, slot 1 moves on to the shield mission, which the next menu load shows.
		Assert.Equal(MissionsType.type.ShieldPowerUp, World.Find<MissionsManager>("MissionsManager").mission1Type);

		World.ToMainMenu();
		Assert.Contains("Mission1: \"Collect 10 Shield PowerUps in one run\"", World.Run("show"));
	}

	[Fact]
	public void AvoidTrafficIsReachedByTrafficThatHasPassedThePlayer()
	{
		World.FreshDataFolder();
		// Types and counters are seeded before the menu loads so that slot 3 holds the traffic
		// mission, which the menu shows as 10 vehicles.
		SaveLoadData.SetMissionType(MissionsType.type.DistanceCovered, 1);
		SaveLoadData.SetMissionType(MissionsType.type.CarBashed, 2);
		SaveLoadData.SetMissionType(MissionsType.type.AvoidTraffic, 3);
		SaveLoadData.SetMission3Count(9);
		SaveLoadData.SaveMission1Counter(1);
		SaveLoadData.SaveMission2Counter(1);
		SaveLoadData.SaveMission3Counter(1);
		World.ToMainMenu();
		Assert.Contains("Mission3: \"Avoid 10 Traffic Vehicles in one run\"", World.Run("show"));
		World.Run("send UIManager Play", "seconds 4");
		ObstacleSpawner spawner = World.Player.GetComponent<ObstacleSpawner>();
		for (int i = 0; i < 10; i++)
		{
			// Each vehicle is placed 20 units behind the car in lane 1, and 30 frames let it be
			// counted as passed before the next one.
			spawner.PlaceTraffic(World.Player.transform.position - new Vector3(0, 0, 20), 1);
			World.Run("frames 30");
		}
		Assert.Equal(10, spawner.trafficAvoided);
		Assert.Contains("MissionAchieved: \"You Have Sucessfully avoided 10 Vehicles\"", World.Run("frames 10", "show"));
	}
}
