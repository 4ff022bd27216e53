using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Gives each test a data folder of its own and a player with nothing loaded, and plays commands
// through the host as the README's start does.
public static class World
{
	public static string FreshDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "car-runner-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
		Engine.Reset();
		Time.timeScale = 1f;
		SaveLoadData.savedGame = new Car();
		SaveLoadData.savedGun = new Gun();
		SaveLoadData.savedData = new UserData();
		return dir;
	}

	// Starts the program on the data folder as it is, as a new start of the app would.
	public static void Start()
	{
		Engine.Reset();
		SaveLoadData.savedGame = new Car();
		SaveLoadData.savedGun = new Gun();
		SaveLoadData.savedData = new UserData();
		Program.Start();
	}

	public static string Run(params string[] lines)
	{
		return string.Join("\n", lines.Select(Program.Run));
	}

	// From a fresh start through the splash to the game scene's main menu.
	public static void ToMainMenu()
	{
		Start();
		Run("seconds 11", "press", "frames 2");
	}

	// From the main menu into a run, once the cutscene has faded into the HUD.
	public static void ToRun()
	{
		ToMainMenu();
		Run("send UIManager Play", "seconds 4");
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static CarController Player { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<CarController>(); } }
}
