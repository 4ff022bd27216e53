using System;
using System.IO;
using UnityEngine;

// Gives each test a data folder of its own and a player with nothing loaded.
public static class World
{
	public static string FreshDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "car-runner-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
		Engine.Reset();
		SaveLoadData.savedGame = new Car();
		SaveLoadData.savedGun = new Gun();
		SaveLoadData.savedData = new UserData();
		return dir;
	}
}
