// The start: plays the Unity player's part. It registers the scenes, loads SplashScene, runs frames
// of 1/60 s and reads the player's commands from standard input, printing what they show and sound.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const float Frame = 1f / 60f;

	public static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.CatchErrors = true;
		Start();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			Console.WriteLine(Run(line));
		}
	}

	public static void Start()
	{
		Scenes.Register();
		Application.LoadLevel("SplashScene");
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.QuitRequested; i++)
		{
			Engine.Frame(Frame);
			Input.Down.Clear();
			Input.MouseDown[0] = Input.MouseUp[0] = false;
			Input.Touches.Clear();
			if (held > 0 && --held == 0) Input.Held.Clear();
		}
	}

	static int held;

	// Runs one command and returns what it printed of the game, then the sounds that played.
	public static string Run(string line)
	{
		string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		var output = new List<string>();
		if (a.Length == 0) return "";
		switch (a[0])
		{
			case "frames": Frames(int.Parse(a[1])); break;
			case "seconds": Frames((int)Math.Round(float.Parse(a[1]) * 60)); break;
			case "tilt": Input.acceleration = new Vector3(float.Parse(a[1]), 0, 0); break;
			case "press":
				Input.MouseDown[0] = true; Frames(1);
				Input.MouseUp[0] = true; Frames(1);
				break;
			case "drag":
				Input.Touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(float.Parse(a[1]), 0) }); Frames(1);
				Input.MouseUp[0] = true; Frames(1);
				break;
			case "key":
				KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), a[1]);
				Input.Held.Add(k); Input.Down.Add(k); held = 5; Frames(5);
				break;
			case "background":
				Engine.Broadcast("OnApplicationPause", true); Frames(1);
				Engine.Broadcast("OnApplicationPause", false); Frames(1);
				break;
			case "send":
			case "tap":
				GameObject go = GameObject.Find(a[1]);
				if (go == null) output.Add("no active object " + a[1]);
				else Engine.Send(go, a[0] == "tap" ? "OnClick" : a[2], null);
				break;
			case "show":
				foreach (UIWidget w in Engine.All<UIWidget>())
				{
					UISprite s = w as UISprite;
					if (s != null) output.Add(s.name + ": " + s.spriteName + ", fill " + s.fillAmount.ToString("0.##") + ", alpha " + s.color.a.ToString("0.##"));
					else output.Add(w.name + ": \"" + ((UILabel)w).text + "\"");
				}
				foreach (UISlider s in Engine.All<UISlider>())
					output.Add(s.name + ": value " + s.value.ToString("0.##"));
				break;
			case "list":
				foreach (GameObject o in Engine.Objects().Where(o => o.activeInHierarchy && (o.tag == a[1] || o.name == a[1])))
				{
					Renderer r = o.GetComponentInChildren<Renderer>();
					string tex = r != null && r.sharedMaterial != null && r.sharedMaterial.mainTexture != null ? r.sharedMaterial.mainTexture.name : "-";
					var kids = o.transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name);
					output.Add(o.name + " " + o.transform.position + " rot " + o.transform.eulerAngles + " " + tex + " [" + string.Join(", ", kids) + "]");
				}
				break;
			default: output.Add("unknown command: " + a[0]); break;
		}
		foreach (var g in Engine.Sounds.GroupBy(s => new { clip = s.Key, vol = s.Value.ToString("0.##") }))
			output.Add("sound: " + g.Key.clip + " x" + g.Count() + " vol " + g.Key.vol);
		Engine.Sounds.Clear();
		return string.Join(Environment.NewLine, output);
	}
}
