/*
 * Drives the app from a new data folder through the splash and the main menu, and checks what the
 * scene shows, which scene is loaded and where the player car sits as time passes and input
 * arrives.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashPlaysItsImagesThenATapOpensTheGameScene()
	{
		World.FreshDataFolder();
		World.Start();
		// Five seconds in, the first logo is fully shown while the third is still transparent, and
		// a press that early leaves the splash scene loaded.
		string early = World.Run("seconds 5", "show", "press", "frames 2");
		Assert.Contains("Logo1: logo_1, fill 1, alpha 1", early);
		Assert.Contains("Logo3: logo_3, fill 1, alpha 0", early);
		Assert.Equal("SplashScene", Application.loadedLevelName);

		World.Run("seconds 6");
		Assert.Equal(1f, World.Find<UILabel>("TapToContinue").color.a);
		World.Run("press", "frames 2");
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Contains("PlayButton: play", World.Run("show"));
	}

	[Fact]
	public void PlayRunsTheCutsceneWithTheSavedCarThenHandsOverTheControls()
	{
		World.FreshDataFolder();
		SaveLoadData.SetCarDetails(CarManager.CarType.Honda, CarManager.CarColors.Blue);
		World.ToMainMenu();
		string cut = World.Run("tilt -0.5", "send UIManager Play", "list CutScene");
		Assert.Contains("sound: BGM x1", cut);
		Assert.Contains("[CutSceneHonda, Director, IntroCamera, CutSceneSurya]", cut);
		Assert.DoesNotContain("Distance:", World.Run("seconds 2", "show"));
		// A tilt during the cutscene must not move the car; only once the HUD appears does a 0.3
		// tilt for one second carry it past x 2.
		Assert.Equal(0f, World.Player.transform.position.x);
		World.Run("tilt 0");

		string hud = World.Run("seconds 2", "show", "list Player");
		Assert.Contains("Distance:", hud);
		Assert.Contains("Honda (0.0", hud);
		Assert.Contains("car_blue", hud);
		World.Run("tilt 0.3", "seconds 1");
		Assert.True(World.Player.transform.position.x > 2f);
	}
}
