// The host's GameScene: the five player cars, the camera with its pools and cleaners, the start
// road, the cutscene, and the NGUI menus and HUD, with the values the scene file would hold.
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] CarNames = { "Swift", "Honda", "Bmw", "SportsSedan", "Hummer" };
	static readonly string[] ColorNames = { "red", "blue", "purple", "green", "yellow" };
	static readonly string[] GunNames = { "Pistol", "Shotgun", "AK47", "MachineGun" };
	// handling, strength, nitros, mileage, damage factor and price of each car
	static readonly float[,] CarStats = {
		{ 0.5f, 0.4f, 0.6f, 0.6f, 0.10f, 0 }, { 0.6f, 0.5f, 0.6f, 0.55f, 0.09f, 10000 }, { 0.75f, 0.6f, 0.7f, 0.5f, 0.08f, 25000 },
		{ 0.85f, 0.7f, 0.8f, 0.45f, 0.07f, 50000 }, { 0.6f, 0.9f, 0.9f, 0.4f, 0.05f, 80000 } };

	static void Game()
	{
		Common();
		Material paint = new Material { name = "car_paint" };
		Texture2D[] carTextures = new Texture2D[20];
		for (int c = 0; c < 5; c++)
		{
			carTextures[c * 3] = Tex("car_" + ColorNames[c]);
			carTextures[c * 3 + 1] = Tex("car_" + ColorNames[c] + "_damaged");
			carTextures[c * 3 + 2] = Tex("car_" + ColorNames[c] + "_wrecked");
			carTextures[15 + c] = Tex("suv_" + ColorNames[c]);
		}
		GameObject cars = Make("Surya Cars");
		Add<LoadAndUpdateCar>(cars, "carTextures", carTextures, "commonMat", paint);
		for (int i = 0; i < 5; i++) PlayerCar(i, cars.transform, paint);

		GameObject cam = Make("Main Camera", null, "MainCamera", new Vector3(0, 4, -175));
		cam.AddComponent<Camera>();
		Engine.PrefabMode = true;
		object[] pool = { "playerBullet", Bullet("PlayerBullet", "PBullet", 0).transform, "enemyBullet", Bullet("EnemyBullet", "EBullet", 1).transform,
			"enemyCar_shoot", EnemyCar("EnemyShootCar", true).transform, "enemyCar_bash", EnemyCar("EnemyBashCar", false).transform,
			"sparksPrefab", Make("Sparks").AddComponent<SparksLifeTime>().transform };
		Engine.PrefabMode = false;
		Add<ObjectPool>(cam, pool);
		Add<CameraFollow>(cam, "distance", 12f);
		cam.AddComponent<CameraShake>();
		GameObject cleaner = Make("ObstaclesCleaner", cam.transform, "eCarCleaner", new Vector3(0, -4, -10));
		GameObject bullets = Make("BulletsCleaner", cam.transform, "Untagged", new Vector3(0, -4, 160));
		foreach (GameObject c in new[] { cleaner, bullets }) { Box(c, new Vector3(30, 20, 2), true); c.layer = Physics.IgnoreRaycastLayer; }
		cleaner.AddComponent<ObstaclesCleaner>();
		bullets.AddComponent<BulletsCleaner>();
		foreach (string p in new[] { "PlayerBulletPool", "EnemyBulletPool", "SparksPool", "TaxisPool", "BusesPool", "BarricadesPool", "PotHolesPool", "RoadSetsToLoop", "PowerUpsPool" }) Make(p);
		Transform enemies = Make("EnemyCarsPool").transform;
		Make("ShootCarsPool", enemies);
		Make("BashCarsPool", enemies);
		GameObject start = (GameObject)Object.Instantiate(Resources.Load("Prefabs/R_set_01"));
		start.name = "StartRoad";
		start.transform.position = new Vector3(0, 0, -250);

		GameObject cutScene = Make("CutScene");
		GameObject[] cutCars = new GameObject[5];
		for (int i = 0; i < 5; i++) Renderer(cutCars[i] = Make("CutScene" + CarNames[i], cutScene.transform), "car_red");
		GameObject director = Make("Director", cutScene.transform);
		Animation clips = Add<Animation>(director, "clip", new AnimationClip { name = "intro", length = 3f,
			events = new[] { new AnimationEvent { time = 3f, functionName = "FadeIn" } } });
		Camera intro = Make("IntroCamera", cutScene.transform).AddComponent<Camera>();
		Add<CutSceneController>(director, "introCam", intro, "startClips", new[] { clips });
		Add<CutSceneLoad>(cutScene, "Cars", cutCars, "cutSceneSurya", Make("CutSceneSurya", cutScene.transform));

		Menus();
	}

	static void PlayerCar(int type, Transform parent, Material paint)
	{
		GameObject car = Make(CarNames[type], parent, "Player", new Vector3(0, 0.8593574f, -161.4f));
		Transform t = car.transform;
		GameObject body = Make("Body", t);
		body.AddComponent<Animator>();
		Box(body, new Vector3(2, 10, 4), false);
		body.AddComponent<MeshFilter>().mesh = new Mesh { name = "car" };
		Add<MeshRenderer>(body, "sharedMaterial", paint);
		Transform[] wheels = new Transform[6];
		string[] wheelNames = { "WheelFL", "WheelFR", "WheelRL", "WheelRR", "SteerFL", "SteerFR" };
		for (int w = 0; w < 6; w++) wheels[w] = Make(wheelNames[w], body.transform).transform;

		GameObject surya = Make("Surya", t, "surya");
		surya.AddComponent<Animator>();
		surya.AddComponent<SuryaAnimController>();
		GameObject guns = Make("Guns", surya.transform);
		foreach (string g in GunNames) Renderer(Make("Muzzle", Make(g, guns.transform).transform, "Muzzle"), "muzzle_flash");
		guns.AddComponent<LoadAndUpdateGun>();
		Make("SlowMoRig", t).AddComponent<Animation>();
		Make("SlowMoCamera", t.Find("SlowMoRig")).AddComponent<Camera>();
		Transform shootPoint = Make("ShootPoint", t, "Untagged", new Vector3(0, 1, 3)).transform;
		GameObject boost = Make("BoostEffect", t);
		ParticleEmitter blur = boost.AddComponent<ParticleEmitter>();
		Transform[] skids = { Make("SkidLeft", t).transform, Make("SkidRight", t).transform };
		foreach (Transform s in skids) s.gameObject.AddComponent<TrailRenderer>();
		Transform smoke1 = Make("Smoke1", t).transform, smoke2 = Make("Smoke2", t).transform;
		smoke1.gameObject.AddComponent<ParticleEmitter>();
		smoke2.gameObject.AddComponent<ParticleEmitter>();
		ParticleEmitter blast = Make("Explosion", t, "ExplosionSuryaCar").AddComponent<ParticleEmitter>();
		GameObject shield = Make("Shield", t, "Sheild");
		Renderer(shield, "shield");
		shield.AddComponent<BlinkManager>();

		Add<Rigidbody>(car, "mass", 1000f, "drag", 0.667f, "isKinematic", true);
		Add<CarManager>(car, "currType", type, "handlingValue", CarStats[type, 0], "strenthValue", CarStats[type, 1],
			"nitrosValue", CarStats[type, 2], "mileageValue", CarStats[type, 3], "damageFactor", CarStats[type, 4]);
		Add<CarController>(car, "frontLeft", wheels[0], "frontRight", wheels[1], "rearLeft", wheels[2], "rearRight", wheels[3],
			"frontLeftT", wheels[4], "frontRightT", wheels[5], "clips", new[] { new AnimationClip { name = "carHit", length = 1f } });
		Add<ShootController>(car, "shootPoint", shootPoint);
		Add<CarBoostController>(car, "boostEffect", boost.transform, "boostFactor", 0.00003f, "motionBlurEffect", blur);
		car.AddComponent<SparksController>();
		Add<SkidMarksController>(car, "leftSkidMark", skids[0], "rightSkidMark", skids[1]);
		Add<CarDamageController>(car, "type_damage", new[] { new Mesh { name = "car" }, new Mesh { name = "car_damaged" }, new Mesh { name = "car_wrecked" } },
			"type_damage_tex", new Texture[3], "carFilter", body.GetComponent<MeshFilter>(), "carRenderer", body.GetComponent<MeshRenderer>(),
			"car_smoke_Fx1", smoke1, "car_smoke_Fx2", smoke2, "carExplosion", blast);
		string[] powers = { "sheild", "fuel", "recovery", "ammo", "nos" };
		Texture[] powerTex = new Texture[5];
		for (int p = 0; p < 5; p++) powerTex[p] = Tex("powerup_" + powers[p]);
		Add<PowerUpsController>(car, "power_Tex", powerTex);
		car.AddComponent<Runner>();
		car.AddComponent<AICarSpawner>();
		car.AddComponent<ObstacleSpawner>();
	}

	static GameObject Bullet(string name, string tag, int type)
	{
		GameObject b = Make(name, null, tag);
		Box(b, new Vector3(0.3f, 10, 1), true);
		b.AddComponent<TrailRenderer>();
		Add<Bullet>(b, "type", type);
		return b;
	}

	static GameObject EnemyCar(string name, bool shooter)
	{
		GameObject car = Make(name, null, "Enemy", new Vector3(0, 0.8593574f, 0));
		Transform t = car.transform;
		GameObject body = Make("Body", t);
		body.AddComponent<Animator>();
		MeshRenderer paint = Renderer(body, shooter ? "enemy_shooter" : "enemy_basher");
		GameObject bar = Make("HealthBar", t, "Untagged", new Vector3(0, 3, 0));
		Transform fill = Make("Bar", bar.transform).transform;
		Renderer(fill.gameObject, "health_bar");
		Transform smoke1 = Make("Smoke1", t).transform, smoke2 = Make("Smoke2", t).transform;
		smoke1.gameObject.AddComponent<ParticleEmitter>();
		smoke2.gameObject.AddComponent<ParticleEmitter>();
		ParticleEmitter blast = Make("Explosion", t).AddComponent<ParticleEmitter>();
		Add<Rigidbody>(car, "mass", 1000f, "drag", 0.667f, "useGravity", false);
		Box(car, new Vector3(2, 10, 4), false);
		Add<CarDamageController>(car, "type_damage", new[] { new Mesh { name = "enemy" }, new Mesh { name = "enemy_damaged" }, new Mesh { name = "enemy_wrecked" } },
			"type_damage_tex", new Texture[] { paint.sharedMaterial.mainTexture, Tex(name + "_damaged"), Tex(name + "_wrecked") },
			"carFilter", body.GetComponent<MeshFilter>(), "carRenderer", paint, "car_smoke_Fx1", smoke1, "car_smoke_Fx2", smoke2, "carExplosion", blast);
		Add<ShootController>(car, "shootPoint", Make("ShootPoint", t, "Untagged", new Vector3(0, 1, -3)).transform);
		Add<AIController>(car, "aiHealthBar", fill, "isShootingCar", shooter);
		return car;
	}

	static void Menus()
	{
		Transform ui = Make("UI Root").transform;
		GameObject managerGo = Make("UIManager", ui);
		UIManager manager = managerGo.AddComponent<UIManager>();
		Transform settings = Make("Settings", ui).transform, pause = Make("Pause", ui).transform, credits = Make("Credits", ui).transform;
		Transform gameOver = Make("GameOver", ui).transform, quit = Make("Quit", ui).transform, hud = Make("InGame", ui).transform;
		Transform main = Make("MainMenu", ui).transform, menu = Make("Menu", main).transform;
		GameObject loading = Make("Loading", ui);
		loading.SetActive(false);
		UISprite Toggle(string n, Transform p, string s) { UISprite sp = Sprite(n, p, s); sp.gameObject.AddComponent<UIButton>(); return sp; }
		GameObject missionsDrawer = Make("MissionsDrawer", menu), menuDrawer = Make("MenuDrawer", menu);
		for (int m = 1; m <= 3; m++) Label("Mission" + m, missionsDrawer.transform, "", "mission" + m);
		Sprite("SettingsButton", menuDrawer.transform, "settings");
		Sprite("StoreButton", menuDrawer.transform, "store");
		Sprite("PlayButton", menu, "play");
		Label("QuitText", quit, "Do you want to quit?");
		GameObject creditsText = Label("CreditsText", credits, "Credits").gameObject;
		creditsText.transform.localPosition = new Vector3(0, -2f, 0);
		creditsText.AddComponent<UIDragScrollView>();
		creditsText.AddComponent<CreditsAutoScroll>();
		GameObject shoot = Sprite("ShootButton", hud, "bullets_on").gameObject;
		Label("ShootCount", shoot.transform, "X10");
		GameObject boost = Sprite("BoostButton", hud, "Nos_on").gameObject;
		Add<UISprite>(Make("BoostValue", boost.transform), "spriteName", "nos_fill", "fillAmount", 0.7f);
		UISprite warning = Sprite("FuelWarning", hud, "fuel_warning");
		GameObject completed = Make("MissionCompleted", hud);
		GameObject fade = Sprite("CinematicFade", ui, "black").gameObject;
		TweenColor fadeTween = FadeIn(fade, 0.5f);
		fadeTween.onFinished.Add(new EventDelegate(manager, "CinematicFadeOut"));
		FadeIn(Sprite("MotionBlur", ui, "motion_blur", "Blur").gameObject, 0.3f);
		Set(manager,
			"sfx_sprite", Toggle("SFX", settings, "Sound_on"), "bgm_sprite", Toggle("Music", settings, "Music_on"),
			"sfx_sprite_pause", Toggle("PauseSFX", pause, "Sound_on"), "bgm_sprite_pause", Toggle("PauseMusic", pause, "Music_on"),
			"distLabel", Label("Distance", hud, "0"), "coinsLabel", Label("Coins", hud, "0"), "speedLabel", Label("Speed", hud, "0"),
			"rmpArrow", Make("RpmArrow", hud).AddComponent<RpmBar>(), "fuelArrow", Make("FuelArrow", hud).AddComponent<FuelBar>(),
			"warningFuelSprite", warning, "warningFuel", Tween<TweenColor>(warning.gameObject, 0.5f, "from", new Color(1, 1, 1, 0), "to", Color.white),
			"pausePanel", pause, "gameOverPanel", gameOver, "settingsPanel", settings, "creditsPanel", credits, "quitPanel", quit,
			"mainmenuPanel", menu, "inGamePanel", hud, "mainMenuPanel", main,
			"gg_distLabel", Label("GameOverDistance", gameOver), "gg_carsBashed", Label("GameOverCarsBashed", gameOver), "gg_coins", Label("GameOverCoins", gameOver),
			"CutScene", GameObject.Find("CutScene").transform,
			"suryaHealthBar", Sprite("HealthBar", hud, "health_bar", "suryaHealth"),
			"normalSuryaHud", Sprite("FaceNormal", hud, "face_normal").gameObject, "mediumSuryaHud", Sprite("FaceMedium", hud, "face_medium").gameObject,
			"lowSuryaHud", Sprite("FaceLow", hud, "face_low").gameObject,
			"missionAchievedLabel", Label("MissionAchieved", completed.transform),
			"shootButton", shoot.transform, "highScoreLabel", Label("HighScore", menu, "0"), "boostButton", boost.transform,
			"cinematicFadeSprite", fadeTween,
			"tweenMenuDrawer", Tween<TweenPosition>(menuDrawer, 0.3f, "from", Vector3.zero, "to", new Vector3(0, -150, 0)),
			"tweenMissionsDrawer", Tween<TweenPosition>(missionsDrawer, 0.3f, "from", Vector3.zero, "to", new Vector3(300, 0, 0)),
			"tweenMissionCompleted", Tween<TweenPosition>(completed, 0.3f, "from", new Vector3(0, 300, 0), "to", Vector3.zero),
			"loadingPanel", loading);
		Make("MissionsManager").AddComponent<MissionsManager>();
	}
}
