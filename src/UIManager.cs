/*
 * Runs the menus and the in-game HUD of a driving game. Start reads the sound settings, finds the
 * car and its spawners by tag or name, shows only the main menu, and schedules UpdateHUD to
 * repeat. UpdateHUD copies the car's distance, speed, fuel, health and bullets onto labels, works
 * out coins and checks the three mission slots. Button handlers switch panels, set Time.timeScale
 * to pause or resume, and record currScreen, which BackKeyHandler reads to decide what Escape
 * does. The count field makes the HUD and banner setup in CinematicFadeOut happen once per run,
 * and PlayAgain resets it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {

	private CarController carScript;
	[SerializeField]
	private UISprite sfx_sprite;
	[SerializeField]
	private UISprite bgm_sprite;
	[SerializeField]
	private UISprite sfx_sprite_pause;
	[SerializeField]
	private UISprite bgm_sprite_pause;

	[SerializeField]
	private UILabel distLabel;
	[SerializeField]
	private UILabel coinsLabel;
	[SerializeField]
	private RpmBar rmpArrow;
	[SerializeField]
	private FuelBar fuelArrow;
	[SerializeField]
	private UISprite warningFuelSprite;
	[SerializeField]
	private TweenColor warningFuel;
	[SerializeField]
	private UILabel speedLabel;
	[SerializeField]
	private Transform pausePanel;
	[SerializeField]
	private Transform gameOverPanel;
	[SerializeField]
	private Transform settingsPanel;
	[SerializeField]
	private Transform creditsPanel;
	[SerializeField]
	private Transform quitPanel;
	[SerializeField]
	private Transform mainmenuPanel;
	[SerializeField]
	private Transform inGamePanel;
	[SerializeField]
	private Transform mainMenuPanel;

	[SerializeField]
	private UILabel gg_distLabel;
	[SerializeField]
	private UILabel gg_carsBashed;
	[SerializeField]
	private UILabel gg_coins;
	[SerializeField]
	private Transform CutScene;

	[SerializeField]
	private UISprite suryaHealthBar;
	[SerializeField]
	private GameObject normalSuryaHud;
	[SerializeField]
	private GameObject mediumSuryaHud;
	[SerializeField]
	private GameObject lowSuryaHud;

	[SerializeField]
	private UILabel missionAchievedLabel;


	[SerializeField]
	private Transform shootButton;
	/// <summary>
	/// These four are set in Start from the shoot and boost buttons and their first children.
	/// </summary>
	private UISprite shootButtonSprite;
	private UILabel shootCountLabel;
	[SerializeField]
	private UILabel highScoreLabel;

	[SerializeField]
	private Transform boostButton;
	private UISprite boostButtonSprite;
	private UISprite boostValue;
	[SerializeField]
	private TweenColor cinematicFadeSprite;
	[SerializeField]
	private TweenPosition tweenMenuDrawer;
	[SerializeField]
	private TweenPosition tweenMissionsDrawer;
	[SerializeField]
	private TweenPosition tweenMissionCompleted;
	
	private ObjectPool objPoolScript;
	private CutSceneController cutSceneControl;



	private bool isPaused; 
	private bool isSFXOn;
	private bool isBGMOn;
	/// <summary>
	/// dist and coins keep the values from the latest UpdateHUD tick, and GameOver shows and saves
	/// exactly those values.
	/// </summary>
	private int dist;
	private int speed;
	public bool isPlayStarted;
	public bool playClicked;

	/// <summary>
	/// This is reset to zero in Start and PlayAgain. It adds 50 coins each and drives the CarBashed
	/// mission.
	/// </summary>
	public int carsBashed;
	[SerializeField]
	private bool isfromPauseScreen;
	[SerializeField]
	private GameObject loadingPanel;
	private PowerUpsController powerUpManagerScript;
	private AICarSpawner aiCarSpawnerScript;
	private ObstacleSpawner obstacleSpawnerScript;
	private int coins;
	private Animation coinsFxAnim;
	private MissionsManager missionManager;
	/// <summary>
	/// Public pickup tallies. CheckIfMissionIsAchieved reads the fuel, shield, nitros, ammo and
	/// health counts. Its obstacle missions read the spawner's own counters.
	/// </summary>
	public int fuelCount;
	public int shieldCount;
	public int nitrosCount;
	public int ammoCount;
	public int healthCount;
	public int potholesCount;
	public int trafficCount;
	public int barricadesCount;



	private CurrentScreen currScreen = CurrentScreen.MainMenu;
	/// <summary>
	/// This is true while UpdateBoostSprite drains the meter plus one more second. OnBoost ignores
	/// presses during that time.
	/// </summary>
	private bool usingNos;
	private bool isMenuOpened;
	private bool isMissionsOpened;

	/// <summary>
	/// BackKeyHandler handles only Settings, CreditsPanel, PausePanel, MainMenu and InGame, so
	/// Escape does nothing on the other screens.
	/// </summary>
	enum CurrentScreen
	{
		MainMenu,
		Settings,
		PausePanel,
		CreditsPanel,
		InGame,
		QuitGame,
		GameOver,
		CutScene,

	}

	void Awake()
	{
				AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");

	}

	// Use this for initialization
	void Start () {
		isfromPauseScreen = false;
		carsBashed = 0;
		isPlayStarted = false;
		isPaused = false;
		
		// A key that was never saved reads as 0, so effects and music start on. A stored 1 means
		// off.
		int sfx = PlayerPrefs.GetInt ("SFX_OFF");
		if (sfx == 0) {
						isSFXOn = true;
				} else
						isSFXOn = false;

				int bgm = PlayerPrefs.GetInt ("BGM_OFF");
		if (bgm == 0) {
						isBGMOn = true;
				} else
						isBGMOn = false;

		// isfromPauseScreen was just cleared, so these set the settings-panel icons and pass the
		// mute state to both sound players. UpdateBGM uses SoundManager._instance directly, so
		// that object must already exist.
		UpdateSFX (isSFXOn);
		UpdateBGM (isBGMOn);
		// Child 0 of each button holds its count label or fill sprite.
		shootCountLabel = shootButton.GetChild (0).GetComponent<UILabel> ();
		shootButtonSprite = shootButton.GetComponent<UISprite> ();
		boostValue = boostButton.GetChild (0).GetComponent<UISprite> ();
		boostButtonSprite = boostButton.GetComponent<UISprite> ();
		// This replaces the inspector-assigned health bar with the object tagged suryaHealth.
		suryaHealthBar = GameObject.FindGameObjectWithTag ("suryaHealth").GetComponent<UISprite>();
		pausePanel.gameObject.SetActive (false);
		gameOverPanel.gameObject.SetActive (false);
		settingsPanel.gameObject.SetActive (false);
		creditsPanel.gameObject.SetActive (false);
		inGamePanel.gameObject.SetActive(false);
		quitPanel.gameObject.SetActive (false);
		mainMenuPanel.gameObject.SetActive (true);
		cutSceneControl =GameObject.Find ("CutScene").GetComponentInChildren<CutSceneController> ();
		carScript = GameObject.FindGameObjectWithTag ("Player").GetComponent<CarController> ();
		aiCarSpawnerScript = GameObject.FindGameObjectWithTag ("Player").GetComponent<AICarSpawner> ();
		// The repeat interval is fixed once from the current frame time. For example, a 0.02 s
		// frame gives an update every 0.1 s. Invoke runs on scaled time, so the updates stop while
		// timeScale is 0.
		InvokeRepeating ("UpdateHUD", 0.0f, Time.deltaTime * 5f);
		objPoolScript = Camera.main.GetComponent<ObjectPool> ();
		obstacleSpawnerScript = GameObject.FindGameObjectWithTag ("Player").GetComponent<ObstacleSpawner> ();
		highScoreLabel.text = SaveLoadData.GetHighScore().ToString ();
		mediumSuryaHud.gameObject.SetActive (false);
		lowSuryaHud.gameObject.SetActive (false);
		count = 0;
		SoundManager._instance.PlayBG ("Sounds/BGM/MENU_MUSIC", true, true);
		currScreen = CurrentScreen.MainMenu;
		missionManager = GameObject.Find ("MissionsManager").GetComponent<MissionsManager> ();
	}


	void DisableCutScene()
	{
		// Freezes all scaled-time work, including the HUD updates and the coroutine waits.
		Time.timeScale = 0;

	}
	public void OnShoot()
	{
		carScript.ShootCar ();
	}
	public void OnBoost()
	{
		// The coroutine runs to its first yield immediately, so it checks the boost count before
		// BoostCar runs.
		if (!usingNos) {
			StartCoroutine(UpdateBoostSprite());
			carScript.BoostCar();		
		}
		
	}
	void UpdateHUD()
	{

		
		// Distance is the car's world z truncated to a whole number, so it counts from the z
		// origin.
		dist = (int)(carScript.transform.position.z);


		// All three slots are checked on every tick. A completion sets missionAchieved, and after
		// that the check does nothing until something clears the flag, so at most one success is
		// shown.
		CheckIfMissionIsAchieved (missionManager.mission1Type);
		CheckIfMissionIsAchieved (missionManager.mission2Type);
		CheckIfMissionIsAchieved (missionManager.mission3Type);
        distLabel.text = dist.ToString ();
// Coins are rebuilt from running totals each tick, not added up over time. For example, 3 cars, 2
// barricades and 4 vehicles avoided give 150 + 40 + 120 = 310.
coins = (50*carsBashed) +( 20 * obstacleSpawnerScript.barricadeObstaclesAvoided)+ (30 *obstacleSpawnerScript.trafficAvoided);
		coinsLabel.text = coins.ToString ();
		fuelArrow.Value = carScript.CarPetrol;
		// While fuel stays below 0.3, the low-fuel sound is requested on every tick. Otherwise the
		// warning sprite is hidden by setting its alpha to zero.
		if (fuelArrow.Value < 0.3f) {
			warningFuel.enabled = true;
			SoundHandler._instance.Play("Sounds/SFX/FUEL_GETTING_LOW",false,1.0f,false);
						
				} else {
			warningFuelSprite.color =new Color(1f,1f,1f,0f);
			warningFuel.enabled = false;
				}

		rmpArrow.Value = carScript.Speed;
		// The cast happens before doubling, so a speed of 12.7 shows as 24.
		speed = (int)(carScript.Speed)*2;
		speedLabel.text =speed.ToString ();



        // Maps health 0–1 onto a fill of 0.18–0.85. For example, a health of 0.5 gives 0.515.
        suryaHealthBar.fillAmount = 0.18f + (0.67f * carScript.Surya_Health);
		// A health of exactly 0.5 or exactly 0.3 matches no branch, so the previous face stays
		// shown.
		if (carScript.Surya_Health > 0.5f) {
			normalSuryaHud.gameObject.SetActive(true);
			mediumSuryaHud.gameObject.SetActive(false);
			lowSuryaHud.gameObject.SetActive(false);
		
				} else if (carScript.Surya_Health < 0.5f && carScript.Surya_Health > 0.3f) {
			normalSuryaHud.gameObject.SetActive(false);
			mediumSuryaHud.gameObject.SetActive(true);
			lowSuryaHud.gameObject.SetActive(false);
				} else if(carScript.Surya_Health <0.3) {
			normalSuryaHud.gameObject.SetActive(false);
			mediumSuryaHud.gameObject.SetActive(false);
			lowSuryaHud.gameObject.SetActive(true);
				}




		shootCountLabel.text = "X" + carScript.Get_BulletCount;
		UpdateShootSprite ();
		



		
	}
	void Update()
	{
		// On Android the back button arrives as Escape.
		if (Input.GetKeyDown (KeyCode.Escape)) {
						BackKeyHandler ();
				}
	}
	void HideMissionAchievedHud()
	{
		tweenMissionCompleted.PlayReverse ();
	}
	/// <summary>
	/// Targets scale with the mission manager's per-slot counts. Distance needs count × 1000 m and
	/// every other type needs count × 10, so missions1Count 2 means 2000 m. The slot passed to
	/// ChangeMission is fixed by type: distance, shield, health and barricades use slot 1; cars,
	/// ammo and potholes use slot 2; fuel, nitros and traffic use slot 3.
	/// </summary>
	void CheckIfMissionIsAchieved(MissionsType.type missionType)
	{
		if (!missionManager.missionAchieved) {
						switch (missionType) {
		case MissionsType.type.DistanceCovered:
			if (dist >= missionManager.missions1Count * 1000) {
				missionAchievedLabel.text = "You Have Sucessfully travelled " + (missionManager.missions1Count * 1000) + " m";
				missionManager.ChangeMission (1);
				missionManager.missionAchieved = true;
				// The banner slides in, and the one-second Invoke reverses it. Being scaled time,
				// that delay stalls while paused.
				tweenMissionCompleted.PlayForward ();
				Invoke ("HideMissionAchievedHud", 1f);
			}
				break;
		case MissionsType.type.CarBashed:
			if (carsBashed >= missionManager.missions2Count * 10) {
				missionAchievedLabel.text = "You Have Sucessfully Bashed " + (missionManager.missions2Count * 10) + " Cars";
				missionManager.ChangeMission (2);
				missionManager.missionAchieved = true;
				tweenMissionCompleted.PlayForward ();
				Invoke ("HideMissionAchievedHud", 1f);
			}
				break;
		case MissionsType.type.FuelPowerUp:
			if (fuelCount >= missionManager.missions3Count * 10) {
				missionAchievedLabel.text = "You Have Sucessfully Collected " + (missionManager.missions3Count * 10) + " Fuel Powerups";
				missionManager.ChangeMission (3);
				missionManager.missionAchieved = true;
				tweenMissionCompleted.PlayForward ();
				Invoke ("HideMissionAchievedHud", 1f);
			}
				break;
		case MissionsType.type.ShieldPowerUp:
			if (shieldCount >= missionManager.missions1Count * 10) {
				missionAchievedLabel.text = "You Have Sucessfully Collected " + (missionManager.missions1Count * 10) + " Shield Powerups";
				missionManager.ChangeMission (1);
				missionManager.missionAchieved = true;
				tweenMissionCompleted.PlayForward ();
				Invoke ("HideMissionAchievedHud", 1f);
			}
				break;
		case MissionsType.type.AmmoPowerUp:
			if (ammoCount >= missionManager.missions2Count * 10) {
				missionAchievedLabel.text = "You Have Sucessfully Collected " + (missionManager.missions2Count * 10) + " Ammo Powerups";
				missionManager.ChangeMission (2);
				missionManager.missionAchieved = true;
				tweenMissionCompleted.PlayForward ();
				Invoke ("HideMissionAchievedHud", 1f);
			}
				break;
		case MissionsType.type.NitrosPowerUp:
			if (nitrosCount >= missionManager.missions3Count * 10) {
				missionAchievedLabel.text = "You Have Sucessfully Collected " + (missionManager.missions3Count * 10) + " Nitros Powerups";
				missionManager.ChangeMission (3);
				missionManager.missionAchieved = true;
				tweenMissionCompleted.PlayForward ();
				Invoke ("HideMissionAchievedHud", 1f);
			}
				break;
		case MissionsType.type.RegainHealthPowerUp:
			if (healthCount >= missionManager.missions1Count * 10) {
				missionAchievedLabel.text = "You Have Sucessfully Collected " + (missionManager.missions1Count * 10) + " Health Powerups";
				missionManager.ChangeMission (1);
				missionManager.missionAchieved = true;
				tweenMissionCompleted.PlayForward ();
				Invoke ("HideMissionAchievedHud", 1f);
			}
				break;
		case MissionsType.type.AvoidPotHoles:
			if (obstacleSpawnerScript.potholeObstaclesAvoided >= missionManager.missions2Count * 10) {
				missionAchievedLabel.text = "You Have Sucessfully Avoided " + (missionManager.missions2Count * 10) + " PotHoles";
				missionManager.ChangeMission (2);
				missionManager.missionAchieved = true;
				tweenMissionCompleted.PlayForward ();
				Invoke ("HideMissionAchievedHud", 1f);
			}
				break;
		case MissionsType.type.AvoidTraffic:
			if (obstacleSpawnerScript.trafficAvoided >= missionManager.missions3Count * 10) {
				missionAchievedLabel.text = "You Have Sucessfully avoided " + (missionManager.missions3Count * 10) + " Vehicles";
				missionManager.ChangeMission (3);
				missionManager.missionAchieved = true;
				tweenMissionCompleted.PlayForward ();
				Invoke ("HideMissionAchievedHud", 1f);
			}
				break;
		case MissionsType.type.AvoidBarricades:
			if (obstacleSpawnerScript.barricadeObstaclesAvoided >= missionManager.missions1Count * 10) {
				missionAchievedLabel.text = "You Have Sucessfully avoided " + (missionManager.missions1Count * 10) + " Barricades";
				missionManager.ChangeMission (1);
				missionManager.missionAchieved = true;
				tweenMissionCompleted.PlayForward ();
				Invoke ("HideMissionAchievedHud", 1f);
			}
				break;
						
						}
				}

	}
	void UpdateShootSprite()
	{
		if (carScript.Get_BulletCount > 0) {
						shootButtonSprite.spriteName = "bullets_on";
				} else
						shootButtonSprite.spriteName = "bullets_off";
	}
	/// <summary>
	/// If no boost charge is left, the coroutine does nothing and usingNos stays false. Otherwise
	/// 100 steps of 0.0023 drain 0.23, one charge's share of the fill used by FillBoost. This takes
	/// at least one second, and the one-second wait after it keeps boosting locked.
	/// </summary>
	IEnumerator UpdateBoostSprite()
	{
		if (carScript.Get_BoostCount > 0) {
						boostButtonSprite.spriteName = "Nos_on";
						usingNos = true;
						for(int i = 0;i<100;i++)
						{
							boostValue.fillAmount -=0.0023f;
							yield return new WaitForSeconds(0.01f);
						}
						yield return new WaitForSeconds(1.0f);
						usingNos = false;
				} 
		yield return 0;
	}
	public void OnBoostPowerUp()
	{
		StartCoroutine ("FillBoost");
	}
	/// <summary>
	/// The fill target is 0.23 per charge: 1 charge gives 0.23, 2 give 0.46 and 3 give 0.70. The
	/// fill rises 0.023 per step and is clamped at the target, so going from 0.23 to 0.46 takes 10
	/// steps. Any other count leaves the fill unchanged, and only a full three charges switch the
	/// icon on.
	/// </summary>
	IEnumerator FillBoost()
	{
				if (carScript.Get_BoostCount == 3) {
						boostButtonSprite.spriteName = "Nos_on";
						while (boostValue.fillAmount < 0.70f) {
								boostValue.fillAmount += 0.023f;
								if (boostValue.fillAmount > 0.70f) {
										boostValue.fillAmount = 0.70f;
								}
								yield return new WaitForSeconds (0.01f);
						}

				} else if (carScript.Get_BoostCount == 2) {
						while (boostValue.fillAmount < 0.46f) {
								boostValue.fillAmount += 0.023f;
								if (boostValue.fillAmount > 0.46f) {
										boostValue.fillAmount = 0.46f;
								}
								yield return new WaitForSeconds (0.01f);
						}

				} else if (carScript.Get_BoostCount == 1) {
						while (boostValue.fillAmount < 0.23f) {
								boostValue.fillAmount += 0.023f;
								if (boostValue.fillAmount > 0.23f) {
										boostValue.fillAmount = 0.23f;
								}
								yield return new WaitForSeconds (0.01f);
						}

				}
		yield return 0;

	}
	/// <summary>
	/// Setting isfromPauseScreen first makes later sound toggles edit the pause-panel icons.
	/// </summary>
	public void OnPause()
	{
		
		isfromPauseScreen = true;
		Time.timeScale = 0f;
		pausePanel.gameObject.SetActive (true);
		isPaused = true;
		currScreen = CurrentScreen.PausePanel;

	}
	/// <summary>
	/// Restores the normal time scale stopped by OnPause, which lets the HUD updates and coroutines
	/// run again.
	/// </summary>
	public void OnResume()
	{	
		AdMobAndroid.hideBanner (false);
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		Time.timeScale = 1.0f;
		pausePanel.gameObject.SetActive (false);
		isPaused = false;
		currScreen = CurrentScreen.InGame;
	}
	/// <summary>
	/// The preference is saved before the icons and mute state are refreshed, so the choice
	/// survives a restart.
	/// </summary>
	public void SFXToggle()
	{
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		if (isSFXOn) {
						isSFXOn = false;
						PlayerPrefs.SetInt ("SFX_OFF", 1);
				} else if (!isSFXOn) {
						isSFXOn = true;
						PlayerPrefs.SetInt ("SFX_OFF", 0);
				}
		UpdateSFX (isSFXOn);
	}
	void UpdateSFX(bool isOn)
	{
		// Both spriteName and the button's normalSprite are set, so the icon stays correct after
		// hover or press states end.
		if (isOn) {
						if (isfromPauseScreen) {
								sfx_sprite_pause.spriteName = "Sound_on";
								sfx_sprite_pause.GetComponent<UIButton>().normalSprite = "Sound_on";
						} else {
								sfx_sprite.spriteName = "Sound_on"; 
								sfx_sprite.GetComponent<UIButton>().normalSprite = "Sound_on";
						}
				} else {
						if (isfromPauseScreen) {
								sfx_sprite_pause.spriteName = "Sound_off"; 
								sfx_sprite_pause.GetComponent<UIButton>().normalSprite = "Sound_off";
						} else {
								sfx_sprite.spriteName = "Sound_off";
								sfx_sprite.GetComponent<UIButton>().normalSprite = "Sound_off";
						}
				}
		// Mute is the opposite of on.
		SoundHandler._instance.IsMuteEnabled (!isOn);
	}
	void UpdateBGM(bool isOn)
	{
		if (isOn) {
						if (isfromPauseScreen) {
								bgm_sprite_pause.spriteName = "Music_on"; 
								bgm_sprite_pause.GetComponent<UIButton>().normalSprite = "Music_on";
						} else {
								bgm_sprite.spriteName = "Music_on"; 
								bgm_sprite.GetComponent<UIButton>().normalSprite = "Music_on";

						}
				} else {
						if (isfromPauseScreen) {
								bgm_sprite_pause.spriteName = "Music_off"; 
								bgm_sprite_pause.GetComponent<UIButton>().normalSprite = "Music_off";
						} else {
								bgm_sprite.spriteName = "Music_off"; 
								bgm_sprite.GetComponent<UIButton>().normalSprite = "Music_off";
						}
				}
		SoundManager._instance.IsMuteEnabled (!isOn);
	}
	public void BGMToggle()
	{
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		if (isBGMOn) {
						isBGMOn = false;
						PlayerPrefs.SetInt ("BGM_OFF", 1);
				} else if (!isBGMOn) {
						isBGMOn = true;
						PlayerPrefs.SetInt ("BGM_OFF", 0);
				}
		UpdateBGM (isBGMOn);
	}
	/// <summary>
	/// These redraw the icons of whichever panel is about to appear, because each update changes
	/// only one panel's sprites.
	/// </summary>
	public void FromPauseScreen()
	{
		isfromPauseScreen = true;
		UpdateBGM (isBGMOn);
		UpdateSFX (isSFXOn);
	}
	public void FromSettingScreen()
	{
		
		isfromPauseScreen = false;
		UpdateBGM (isBGMOn);
		UpdateSFX (isSFXOn);
		currScreen = CurrentScreen.Settings;
	}
	/// <summary>
	/// Turning off kinematic lets the car's physics run. currScreen stays CutScene, so Escape does
	/// nothing until CinematicFadeOut sets InGame.
	/// </summary>
	public void Play()
	{
		currScreen = CurrentScreen.CutScene;
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		SoundManager._instance.PlayBG("Sounds/BGM/BGM",true,true);
		carScript.rigidbody.isKinematic = false;
		mainMenuPanel.gameObject.SetActive (false);
		playClicked = true;
		mainmenuPanel.gameObject.SetActive (false);
		// Starts every clip of the opening cut scene.
		for (int i = 0; i < cutSceneControl.startClips.Length; i++) {
			cutSceneControl.startClips[i].Play();		
				}
	}

	/// <summary>
	/// GameOver left timeScale at 0, so it is restored here. Clearing count lets the next
	/// CinematicFadeOut set up the HUD again, and stopping the clips makes Play start them from the
	/// beginning.
	/// </summary>
	public void PlayAgain()
	{	
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
		FlurryAndroid.logEvent ("ClickedPlayAgain");
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		carsBashed = 0;
		objPoolScript.ResetPools ();
		carScript.ResetCarState ();
		Time.timeScale = 1.0f;
		count = 0;
		gameOverPanel.gameObject.SetActive (false);
		inGamePanel.gameObject.SetActive(false);
		for (int i = 0; i < cutSceneControl.startClips.Length; i++) {
						cutSceneControl.startClips[i].Stop();		
				}
		Play ();

	}
	public void MainMenu()
	{
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		// Time.timeScale is global and stays set across scene loads, so it is reset before the
		// reload.
		Time.timeScale = 1.0f;
		Application.LoadLevel ("GameScene");
	}
	/// <summary>
	/// The labels take the dist and coins values from the last HUD tick, and freezing time stops
	/// any further ticks.
	/// </summary>
	public void GameOver()
	{
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		gg_distLabel.text = dist.ToString ();
		gg_carsBashed.text = carsBashed.ToString ();
		gg_coins.text = coins.ToString ();
		Time.timeScale = 0f;
		gameOverPanel.gameObject.SetActive (true);
		isPlayStarted = false;
		AdMobAndroid.hideBanner (true);
		currScreen = CurrentScreen.GameOver;
		SaveLoadData.SetCoins (coins, true);
		SaveLoadData.SetScore (dist);

	}
	public void SettingsOn()
	{
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		// currScreen is set again after the panel is shown, which has no extra effect.
		currScreen = CurrentScreen.Settings;
		settingsPanel.gameObject.SetActive (true);
		currScreen = CurrentScreen.Settings;
	}
	public void SettingsOff()
	{
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		settingsPanel.gameObject.SetActive (false);
	}
	public void Credits()
	{
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		settingsPanel.gameObject.SetActive (false);
		mainmenuPanel.gameObject.SetActive (false);
		creditsPanel.gameObject.SetActive (true);
		currScreen = CurrentScreen.CreditsPanel;
	}
	public void CreditsOff()
	{
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		settingsPanel.gameObject.SetActive (true);
		mainmenuPanel.gameObject.SetActive (true);
		creditsPanel.gameObject.SetActive (false);
		currScreen = CurrentScreen.Settings;
	}
	public void Home()
	{
		// Sets only the screen flag and panels, and leaves time and sound as they are.
		currScreen = CurrentScreen.MainMenu;
		settingsPanel.gameObject.SetActive (false);
		mainmenuPanel.gameObject.SetActive (true);
	}

	public void AnimateDrawer()
	{
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		// The direction is chosen from the old flag, and then the flag flips, so each press
		// alternates between opening and closing.
		if (!isMenuOpened) {
						tweenMenuDrawer.PlayForward ();
				} else {
						tweenMenuDrawer.PlayReverse ();
				}
		isMenuOpened = !isMenuOpened;
	}
	public void AnimateMissionsDrawer()
	{
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		if (!isMissionsOpened) {
						tweenMissionsDrawer.PlayForward ();
				} else {
						tweenMissionsDrawer.PlayReverse ();
				}
		isMissionsOpened = !isMissionsOpened;
	}
	public void CinematicFadeOut()
	{
		// Only the first call after Start or PlayAgain shows the HUD and creates the banner. Every
		// call still sets InGame and turns on the car controls.
		count++;
		if (count == 1) {
						inGamePanel.gameObject.SetActive(true);
						cinematicFadeSprite.PlayReverse ();
		Camera.main.cullingMask = 2817;	
		float density = AdMobAndroid.getScreenDensity();	
		// Centres the banner at the bottom of the screen. At density 2 on a 1080 × 1920 screen it
		// is placed at x = 540 − 320 = 220 and y = 1920 − 100 = 1820.
		AdMobAndroid.createBanner(AdMobAndroidAd.Banner,Screen.width/2-(160*density),Screen.height-(50*density));	
						
				}
		currScreen = CurrentScreen.InGame;
		isPlayStarted = true;
		carScript.TurnOnControls ();
	}

	public void CinematicFadeIn()
	{
		cinematicFadeSprite.PlayForward ();
	}
	/// <summary>
	/// Counts calls to CinematicFadeOut since the last reset.
	/// </summary>
	int count = 0;
	public void LoadStore()
	{

		float density = AdMobAndroid.getScreenDensity ();
		// Here the banner is placed at the screen origin rather than at the bottom centre.
		AdMobAndroid.createBanner(AdMobAndroidAd.Banner,0,0);
				
		SoundHandler._instance.Play ("Sounds/SFX/buttonClick", false, 1f, false);
		// The loading panel stays up until the new scene replaces this one.
		loadingPanel.SetActive (true);
		StartCoroutine (LoadStoreAsync ());
	}
	IEnumerator LoadStoreAsync()
	{
		// Yielding the AsyncOperation resumes the coroutine only after the store scene has
		// finished loading.
		AsyncOperation async = Application.LoadLevelAsync ("StoreScene");
		yield return async;
		Debug.Log ("Loading complete");
	}
	public void TurnOffHealthBar()
	{

	}
	public void TurnOnHealthBar()
	{

	}
	void OnApplicationPause(bool isPaused) {
		// The app pauses itself only during play. The GameOver test adds nothing once the screen
		// is known to be InGame.
		if (isPaused && currScreen == CurrentScreen.InGame && currScreen != CurrentScreen.GameOver) {
						OnPause ();
				}
	}
	void ShowQuitPanel()
	{
		quitPanel.gameObject.SetActive (true);
	}
	public void HideQuitPanel()
	{
		quitPanel.gameObject.SetActive (false);
	}
	public void QuitGame()
	{
		Application.Quit ();
	}
	public void FacebookLogin()
	{
		  
	}
	public void TwitterLogin()
	{
                 
	}
	/// <summary>
	/// Each case matches the on-screen back button for that screen. On the main menu, Escape asks
	/// for confirmation instead of quitting directly.
	/// </summary>
	void BackKeyHandler()
	{
		switch (currScreen) {
		case CurrentScreen.Settings:
			currScreen = CurrentScreen.MainMenu;
			SettingsOff();
			break;
		case CurrentScreen.CreditsPanel:
			currScreen = CurrentScreen.Settings;
			CreditsOff();
			break;
		case CurrentScreen.PausePanel:
			OnResume();
			break;
		case CurrentScreen.MainMenu:
			ShowQuitPanel();
			break;
		case CurrentScreen.InGame:
			OnPause();
			break;
				}
	}
}
