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
		Forget();
		UnityEngine.Random.seed = 7;
		return dir;
	}

	// Starts the program on the data folder as it is, as a new start of the app would.
	public static void Start()
	{
		Forget();
		Program.Start();
	}

	// A new start holds nothing in memory: no objects, and saved data only as the files give it.
	public static void Forget()
	{
		Engine.Reset();
		SaveLoadData.savedGame = new Car();
		SaveLoadData.savedGun = new Gun();
		SaveLoadData.savedData = new UserData();
	}

	public static string Run(params string[] lines)
	{
		return string.Join("\n", lines.Select(Program.Run));
	}

	// From a fresh start through the splash to the game scene's main menu.
	public static string ToMainMenu()
	{
		Start();
		return Run("seconds 11", "press", "frames 2");
	}

	// From the main menu into a run, once the cutscene has faded into the HUD.
	public static void ToRun()
	{
		ToMainMenu();
		Run("send UIManager Play", "seconds 4");
	}

	// Calls a script's own method, private ones too, as a message or an event would.
	public static object Call(object target, string method, params object[] args)
	{
		return target.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
			| System.Reflection.BindingFlags.NonPublic).Invoke(target, args);
	}

	public static UIManager UI { get { return Find<UIManager>("UIManager"); } }
	public static ObjectPool Pool { get { return Camera.main.GetComponent<ObjectPool>(); } }

	// Puts a pooled object where a script of the game would, and lets a frame see it.
	public static Transform Place(Transform t, Vector3 at)
	{
		t.gameObject.SetActive(true);
		t.position = at;
		return t;
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static CarController Player { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<CarController>(); } }
}
