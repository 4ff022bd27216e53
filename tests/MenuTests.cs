/*
 * Drives the menu, settings, credits, quit and pause screens through the text commands of
 * World.Run, which sends messages to UIManager, presses keys, advances frames or seconds and shows
 * the screen, and checks the text it returns, sound lines included. Each test starts from
 * World.FreshDataFolder and then World.ToMainMenu or World.ToRun, so settings saved by one test do
 * not leak into the next. Later checks in a test depend on the screen state that the earlier
 * commands left behind.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SoundTogglesSwitchTheirSpritesMuteThePlayersAndAreRememberedAtTheNextStart()
	{
		World.FreshDataFolder();
		World.ToMainMenu();
		// Both toggles are pressed inside settings, and the shown text names the sprite each
		// toggle now displays.
		string toggled = World.Run("send UIManager SettingsOn", "send UIManager SFXToggle", "send UIManager BGMToggle", "show");
		Assert.Contains("SFX: Sound_off", toggled);
		Assert.Contains("Music: Music_off", toggled);
		// With SFX muted, pressing Play must log no buttonClick sound, and with music muted the
		// run's BGM starts at volume 0.
		string muted = World.Run("send UIManager SettingsOff", "send UIManager Play");
		Assert.DoesNotContain("buttonClick", muted);
		Assert.Contains("sound: BGM x1 vol 0", muted);

		// Going back to the main menu starts the menu again, so these checks prove that the muted
		// settings were saved: the menu music opens at volume 0 and both toggles still show off.
		string again = World.ToMainMenu() + World.Run("send UIManager SettingsOn", "show");
		Assert.Contains("sound: MENU_MUSIC x1 vol 0", again);
		Assert.Contains("SFX: Sound_off", again);
		Assert.Contains("Music: Music_off", again);
		// A second SFX press turns sound back on, so the control flips both ways and is not a
		// one-way mute.
		Assert.Contains("SFX: Sound_on", World.Run("send UIManager SFXToggle", "show"));
	}

	[Fact]
	public void CreditsOpenFromSettingsScrollByThemselvesAndCloseBackToSettings()
	{
		World.FreshDataFolder();
		World.ToMainMenu();
		string open = World.Run("send UIManager SettingsOn", "send UIManager Credits", "show");
		Assert.Contains("CreditsText", open);
		Assert.DoesNotContain("PlayButton", open);
		Assert.DoesNotContain("SFX:", open);
		// The credits object is held directly so that its height can be read between runs of time.
		Transform credits = GameObject.Find("CreditsText").transform;
		float start = credits.position.y;
		World.Run("seconds 2");
		Assert.True(credits.position.y > start);
		// After 30 more seconds the scroll must have stopped, because two further seconds leave
		// the height unchanged, and it must have reached at least 2.7.
		World.Run("seconds 30");
		float end = credits.position.y;
		World.Run("seconds 2");
		Assert.Equal(end, credits.position.y);
		Assert.True(end >= 2.7f);

		string closed = World.Run("send UIManager CreditsOff", "show");
		Assert.Contains("SFX: Sound_on", closed);
		Assert.DoesNotContain("CreditsText", closed);
	}

	[Fact]
	public void MenuAndMissionsDrawersSlideOpenAndShut()
	{
		World.FreshDataFolder();
		World.ToMainMenu();
		// Each drawer message toggles its drawer: the first send slides MenuDrawer to y -150 and
		// MissionsDrawer to x 300, and the second send, further down, brings both back to the
		// origin.
		Assert.Contains("MenuDrawer (0.0, -150.0, 0.0)", World.Run("send UIManager AnimateDrawer", "seconds 1", "list MenuDrawer"));
		Assert.Contains("MissionsDrawer (300.0, 0.0, 0.0)", World.Run("send UIManager AnimateMissionsDrawer", "seconds 1", "list MissionsDrawer"));
		Assert.Contains("MenuDrawer (0.0, 0.0, 0.0)", World.Run("send UIManager AnimateDrawer", "seconds 1", "list MenuDrawer"));
		Assert.Contains("MissionsDrawer (0.0, 0.0, 0.0)", World.Run("send UIManager AnimateMissionsDrawer", "seconds 1", "list MissionsDrawer"));
	}

	[Fact]
	public void BackClosesSettingsAndCreditsPausesARunAndInTheMenuShowsTheQuitPanel()
	{
		World.FreshDataFolder();
		World.ToMainMenu();
		// Back steps out one screen at a time: from credits to settings (SFX toggle shown), then
		// out of settings, then in the bare menu it opens the quit panel.
		Assert.Contains("SFX:", World.Run("send UIManager SettingsOn", "send UIManager Credits", "key Escape", "show"));
		Assert.DoesNotContain("SFX:", World.Run("key Escape", "show"));
		Assert.Contains("QuitText", World.Run("key Escape", "show"));
		Assert.DoesNotContain("QuitText", World.Run("send UIManager HideQuitPanel", "show"));
		// Escape opens the quit panel again, and QuitGame then asks the engine to quit.
		World.Run("key Escape", "send UIManager QuitGame");
		Assert.True(Engine.QuitRequested);

		World.FreshDataFolder();
		// A fresh run is needed here because, during a run, Back pauses instead of quitting: the
		// pause screen shows its SFX toggle and time stops.
		World.ToRun();
		Assert.Contains("PauseSFX: Sound_on", World.Run("key Escape", "show"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ABackKeyHeldDownClosesOneScreenOnly()
	{
		World.FreshDataFolder();
		World.ToMainMenu();
		World.Run("send UIManager SettingsOn", "send UIManager Credits");
		// The key is both pressed and held for 30 frames; only credits may close, so settings
		// stays up and the quit panel never appears.
		Input.Held.Add(KeyCode.Escape);
		Input.Down.Add(KeyCode.Escape);
		string held = World.Run("frames 30", "show");
		// Held is emptied so that the key is not still down for later commands.
		Input.Held.Clear();
		Assert.Contains("SFX:", held);
		Assert.DoesNotContain("QuitText", held);
	}

	[Fact]
	public void ARunPausesByButtonBackKeyOrBackgroundAndResumes()
	{
		World.FreshDataFolder();
		World.ToRun();
		Assert.Contains("PauseMusic: Music_on", World.Run("send UIManager OnPause", "show"));
		// While paused, a full second of simulated time must not move the car.
		float z = World.Player.transform.position.z;
		World.Run("seconds 1");
		Assert.Equal(z, World.Player.transform.position.z);
		World.Run("send UIManager OnResume", "seconds 1");
		// After resuming, one second must carry the car more than 10 units, and the pause screen
		// is gone.
		Assert.True(World.Player.transform.position.z > z + 10);
		Assert.DoesNotContain("PauseMusic", World.Run("show"));

		// Sending the app to the background pauses the run as the button does; Escape then resumes
		// it and time runs at 1 again.
		Assert.Contains("PauseMusic", World.Run("background", "show"));
		Assert.Equal(0f, Time.timeScale);
		Assert.DoesNotContain("PauseMusic", World.Run("key Escape", "show"));
		Assert.Equal(1f, Time.timeScale);
	}
}
