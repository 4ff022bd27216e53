// The host's StoreScene: the garage with its cars and guns, the selection panels with their locks,
// the stat bars, the car and gun tabs, the purchase dialogs and the coin-pack screen.
using UnityEngine;

public static partial class Scenes
{
	static void Store()
	{
		Common();
		Transform ui = Make("UI Root").transform;
		StoreUiManager store = Make("StoreUiManager", ui).AddComponent<StoreUiManager>();
		Make("Background", ui, "Background");
		Transform garage = Make("Garage").transform;
		Transform cars = Make("Cars", garage).transform, guns = Make("Guns", garage).transform;
		for (int i = 0; i < 5; i++)
		{
			GameObject car = Make(CarNames[i], cars);
			Renderer(Make("Body", car.transform), "car_red");
			Texture2D[] tex = new Texture2D[5];
			for (int c = 0; c < 5; c++) tex[c] = Tex((i == 4 ? "suv_" : "car_") + ColorNames[c]);
			Add<CarManager>(car, "currType", i, "handlingValue", CarStats[i, 0], "strenthValue", CarStats[i, 1], "nitrosValue", CarStats[i, 2],
				"mileageValue", CarStats[i, 3], "damageFactor", CarStats[i, 4], "costValue", CarStats[i, 5].ToString(), "carTextures", tex);
		}
		string[] recoil = { "Low", "High", "Medium", "Low", "High" };
		for (int i = 0; i < 5; i++)
			Add<GunManager>(Make(i < 4 ? GunNames[i] : "Bazooka", guns), "currType", i, "numberOfBullets", 10, "recoilRate", recoil[i], "costValue", new[] { 0, 20000, 30000, 50000, 90000 }[i]);

		GameObject carPanel = Make("CarSelection", ui, "CarsPanel");
		for (int i = 0; i < 5; i++)
		{
			Transform button = Sprite(CarNames[i] + "Button", carPanel.transform, "car_" + i).transform;
			Sprite("Lock", button, "lock");
			Sprite("Selected", button, "selected_border");
		}
		GameObject colorPanel = Make("ColorSelection", ui, "CarsPanel");
		for (int c = 0; c < 5; c++)
			Label("Cost", Sprite("Lock", Sprite(ColorNames[c] + "Button", colorPanel.transform, "color_" + ColorNames[c]).transform, "lock").transform);
		GameObject gunPanel = Make("GunSelection", ui, "GunsPanel");
		for (int g = 0; g < 4; g++) Sprite("Lock", Sprite(GunNames[g] + "Button", gunPanel.transform, "gun_" + g).transform, "lock");
		Transform stats = Make("CarStats", ui, "CarsPanel").transform, gunStats = Make("GunStats", ui, "GunsPanel").transform;
		UISlider Bar(string n) { GameObject b = Make(n, stats); Tween<TweenSlider>(b, 0.5f); return b.AddComponent<UISlider>(); }
		Transform dialogs = Make("Dialogs", ui).transform;
		GameObject confirm = Make("Confirm", dialogs), notEnough = Make("NotEnoughCoins", dialogs);
		Label("Labeltext", Make("PopUpBg", confirm.transform).transform);
		Label("Labeltext", Make("PopUpBg", notEnough.transform).transform);
		GameObject packs = Make("CoinPacks", ui, "inAppScreen");
		for (int p = 1; p <= 6; p++) Sprite("CoinPack" + p, packs.transform, "coin_pack_" + p);
		Make("Loading", ui, "Loading");
		UIToggle Tab(string n, bool on)
		{
			UIToggle t = Add<UIToggle>(Sprite(n, ui, n.ToLower()).gameObject, "group", 1, "value", on);
			t.onChange.Add(new EventDelegate(store, "CheckGunOrCar"));
			return t;
		}
		Set(store, "totalcoins_label", Label("TotalCoins", ui, "0"), "CarSelectionGO", carPanel, "CarColorSelectionGO", colorPanel,
			"GunSelectionGO", gunPanel, "carsParent", cars.gameObject, "gunsParent", guns.gameObject, "car", Tab("CarsTab", true), "gun", Tab("GunsTab", false),
			"handling", Bar("Handling"), "strength", Bar("Strength"), "nitros", Bar("Nitros"), "mileage", Bar("Mileage"),
			"carCost", Label("CarCost", stats), "numberOfBullets", Label("Bullets", gunStats), "recoilRate", Label("Recoil", gunStats),
			"carTypeSprite", Sprite("CarHeading", stats, ""), "gunTypeSprite", Sprite("GunHeading", gunStats, ""),
			"confirmationPanel", confirm, "insufficientCoinsPanel", notEnough);
		GameObject cam = Make("GarageCamera", null, "MainCamera", new Vector3(0, 2, -6));
		cam.AddComponent<Camera>();
		Add<Camera_Drag>(cam, "rotateSpeed", 2000f);
	}
}
