/*
 * Runs the pre-game store screen, where the player previews, buys and equips cars, car colors and
 * guns with coins. Start builds default unlock lists, replaces them with any saved lists from
 * SaveLoadData, restores the last car, color, gun and coin count, and then writes the lists back.
 * The car, color and gun button handlers go through SelectCar or SelectGun and then UpdateUI,
 * which animates the stat sliders and saves the equipped car and the current gun. Lock buttons
 * record the clicked item and set purchaseVal; ProcessPurchase then opens a popup, and ConfirmYes
 * runs the matching unlock method, deducts the coins and saves. currScreen and isCarsPanelActive
 * decide where the Escape key and each popup close return to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// State is kept in parallel lists indexed by carsT, carColors and gunsT values, and the selection
/// panels read those lists by child position, so child i of each panel must belong to list index i.
/// </summary>
public class StoreUiManager : MonoBehaviour
{
    // text for coins
    [SerializeField]
    UILabel totalcoins_label;

    // all panels
    [SerializeField]
    GameObject CarSelectionGO;
    [SerializeField]
    GameObject CarColorSelectionGO;
    [SerializeField]
    GameObject GunSelectionGO;

    /// <summary>
    /// Start sizes Cars from this object's child count and fills it in child order, so
    /// SelectCar(id) shows the id-th child.
    /// </summary>
    [SerializeField]
    GameObject carsParent;
    [SerializeField]
    GameObject gunsParent;

    [SerializeField]
    GameObject[] Cars;
    [SerializeField]
    GameObject[] Guns;

    [SerializeField]
    UIToggle car;
    [SerializeField]
    UIToggle gun;

    /// <summary>
    /// Filled in Start with every object tagged "CarsPanel"; all of them are shown or hidden
    /// together.
    /// </summary>
    GameObject[] carSelectionPanels;
    GameObject[] gunSelectionPanels;

    // stats
    [SerializeField]
    UISlider handling;
    [SerializeField]
    UISlider strength;
    [SerializeField]
    UISlider nitros;
    [SerializeField]
    UISlider mileage;

    [SerializeField]
    UILabel carCost;

    [SerializeField]
    UILabel numberOfBullets;
    [SerializeField]
    UILabel recoilRate;

    /// <summary>
    /// The car being previewed, set by SelectCar. Most methods dereference it, so a car must be
    /// selected before any color, lock or UpdateUI call.
    /// </summary>
    CarManager currentCar;
    /// <summary>
    /// The car shown before currentCar; UpdateUI starts the slider tweens from its stats.
    /// </summary>
    CarManager prevCar;

    /// <summary>
    /// Only assigned when the selected car is owned (SelectCar) or has just been bought
    /// (UnlockCar). UpdateUI saves this car, not the previewed one, so it must be set before
    /// UpdateUI runs.
    /// </summary>
    CarManager equippedCar;

    /// <summary>
    /// Stays null until the first SelectGun, and while it is null UpdateUI skips the gun header,
    /// the gun labels and the gun save.
    /// </summary>
    GunManager currentGun;

    // car & gun type sprite
    [SerializeField]
    UISprite carTypeSprite;
    [SerializeField]
    UISprite gunTypeSprite;

    // tweening objects
    TweenSlider tweenHandling;
    TweenSlider tweenStrength;
    TweenSlider tweenNitros;
    TweenSlider tweenMileage;

    // savedData
    SaveLoadController saveControl;

    // background panels
    GameObject[] bgPanel;

    // loading panels;
    GameObject loadingPanel;

    // panel active
    bool isCarsPanelActive;

    // cost of the car/color
    int[] costList = {0, 500, 1000, 1500, 2500,			//swift
					  0, 1000, 2000, 4000, 8000,		//honda
				      0, 2500, 5000, 10000, 15000,		//bmw
					  0, 4000, 8000, 15000, 25000,		//sports
					  0, 8000, 15000, 25000, 40000}; 	//hummer
    /// <summary>
    /// Price of the pending purchase. Lock handlers set it, and the popups, the coin check and
    /// ConfirmYes read it; each new lock click overwrites it.
    /// </summary>
    int purchaseVal;

    // unlocked cars	
    List<int> carsList = new List<int>();		// 0 - car is locked... default = true 
    /// <summary>
    /// Parallel to carsList and indexed the same way; a true entry makes SelectCar equip that car.
    /// </summary>
    List<bool> purchaseList = new List<bool>(); // default is false

    // varible current color car list
    List<int> swiftColorsList = new List<int>();
    /// <summary>
    /// One unlock list per car, five entries in carColors order, where 1 means the color is
    /// unlocked.
    /// </summary>
    List<int> hondaColorsList = new List<int>();
    List<int> bmwColorsList = new List<int>();
    List<int> sportsSedanColorsList = new List<int>();
    List<int> hummerColorsList = new List<int>();


    // gun list
    List<int> gunsList = new List<int>();           // 0 - gun is locked.. default = true


    // total coins to set it dynamically
    int totalcoins;

    /// <summary>
    /// colorsCount (5) is the bound of the first cost-slicing loop in Start.
    /// </summary>
    public enum carColors
    {
        red = 0,
        blue,
        purple,
        green,
        yellow,
        colorsCount
    }

    /// <summary>
    /// Values index carsList, purchaseList and the children of CarSelectionGO.
    /// </summary>
    public enum carsT
    {
        swift = 0,
        honda,
        bmw,
        sportsSedan,
        hummer,
        carCount
    }

    /// <summary>
    /// gunsCount (4) sets the size of the default gunsList and bounds UpdateGunSelectionPanel.
    /// </summary>
    public enum gunsT
    {
        pistol = 0,
        shotGun,
        ak47,
        machineGun,
        gunsCount
    }

	/// <summary>
	/// Recorded by every lock handler so that ConfirmYes knows which unlock method to run.
	/// </summary>
	public enum lockedItemsTypes
	{
		car = 0,
		color,
		gun
	}

    // car & gun cost lists
    List<int> swift_col_costList;
    /// <summary>
    /// Each list is a five-entry slice of costList built in Start, and is passed with its car's
    /// unlock list to UpdateCarColorSelectionPanel to label the locked colors.
    /// </summary>
    List<int> honda_col_costList;
    List<int> bmw_col_costList;
    List<int> sportsSedan_col_costList;
    List<int> hummer_col_costList;

    // lock transform
    Transform lockTransform;

    // ui components
    [SerializeField]
    GameObject confirmationPanel;

    [SerializeField]
    GameObject insufficientCoinsPanel;

    /// <summary>
    /// Prefix of the confirmation text; ShowConfirmationPanel appends the price and " coins ?".
    /// </summary>
    string confirmationString;

    GameObject inAppScreen;

    /// <summary>
    /// Drives BackKeyHandler. Every path that closes a popup or the in-app screen ends in
    /// ShowCarsNGuns, which resets this state to the open tab.
    /// </summary>
    enum CurrentScreen
    {
        CarSelection = 0,
        GunSelection,
        InAppPurchase,
        PopUpDialog
    };

    // gets the clicked carColor
    carColors clickedCarColor;

	lockedItemsTypes clickedLockItem;

    // gets the clickd car
    carsT clickedCar;

    // gets the clicked gun
    gunsT clickedGun;

	// car type and colors data
	Dictionary<CarManager.CarType, List<int>> CarNColor;

    /// <summary>
    /// Starts as CarSelection at the end of Start; changed by tab switches, popups and the in-app
    /// screen.
    /// </summary>
    CurrentScreen currScreen;
    // Use this for initialization
    void Start()
    {
        // Forces normal time on entering the store, whatever time scale the previous scene left
        // behind.
        if (Time.timeScale != 1)
        {
            Time.timeScale = 1f;
        }

        confirmationString = "Are you sure you want to buy for ";
		
        // --------------- set default data --------------
        saveControl = GameObject.Find("SavedObject").GetComponent<SaveLoadController>();


        // The array sizes follow the child counts under each parent, not the enum counts.
        Cars = new GameObject[carsParent.transform.childCount];
        Guns = new GameObject[gunsParent.transform.childCount];

        // Must run after the arrays are allocated, because both fill existing slots by child
        // index.
        GetCars();
        GetGuns();

        // get the lists based on the count
        swift_col_costList = new List<int>();
        honda_col_costList = new List<int>();
        bmw_col_costList = new List<int>();
        sportsSedan_col_costList = new List<int>();
        hummer_col_costList = new List<int>();

        // costList holds five rows of five prices, one row per car in carsT order and one column
        // per carColors value. Each loop copies one row: for example, indices 5 to 9 give the
        // second car's list, so that car's purple price is costList[7] = 2000.
        for (int i = 0; i < (int)carColors.colorsCount; i++)
        {
            swift_col_costList.Add(costList[i]);
        }

        for (int i = 5; i < 10; i++)
        {
            honda_col_costList.Add(costList[i]);
        }

        for (int i = 10; i < 15; i++)
        {
            bmw_col_costList.Add(costList[i]);
        }

        for (int i = 15; i < 20; i++)
        {
            sportsSedan_col_costList.Add(costList[i]);
        }

        for (int i = 20; i < 25; i++)
        {
            hummer_col_costList.Add(costList[i]);
        }

        // Unity's tag lookups return only active objects, so these panels must be active when the
        // scene starts. That is why they are found here, before any of them are hidden.
        carSelectionPanels = GameObject.FindGameObjectsWithTag("CarsPanel");
        gunSelectionPanels = GameObject.FindGameObjectsWithTag("GunsPanel");

        bgPanel = GameObject.FindGameObjectsWithTag("Background");
        loadingPanel = GameObject.FindGameObjectWithTag("Loading");

        inAppScreen = GameObject.FindGameObjectWithTag("inAppScreen");

        // Hidden only after the tag lookups above, since an inactive object would not have been
        // found.
        inAppScreen.gameObject.SetActive(false);
        loadingPanel.gameObject.SetActive(false);
        confirmationPanel.SetActive(false);
        insufficientCoinsPanel.SetActive(false);

        // Each stat slider needs a TweenSlider on the same GameObject; UpdateUI drives these four
        // tweens.
        tweenHandling = handling.gameObject.GetComponent<TweenSlider>();
        tweenStrength = strength.gameObject.GetComponent<TweenSlider>();
        tweenNitros = nitros.gameObject.GetComponent<TweenSlider>();
        tweenMileage = mileage.gameObject.GetComponent<TweenSlider>();

        // The defaults are filled first, so that any list the save holds empty keeps its default
        // when SetUserStoreData runs.
        SetDefaultDataToList();

		// A nonzero value means store data has been saved before; otherwise this is a first run.
		if (SaveLoadData.GetUserStoreData() != 0)
        {
            SetUserStoreData();
			// The car is restored before the gun. During the car restore currentGun is still null,
			// so those UpdateUI calls skip the gun part; LoadLastGunType then calls UpdateUI again
			// with the gun set.
			LoadLastCarDetails (SaveLoadData.GetCarType(), SaveLoadData.GetCarColor());
			LoadLastGunType (SaveLoadData.GetGunType ());
			UpdateCoins (SaveLoadData.GetCoins ());
        }
        else
        {
            // First run: this selects the pistol and the first car. SelectCar(0) equips the first
            // car because purchaseList[0] is true by default.
            SelectGun(0);
			SelectCar (0);
            UpdateCarSelectionPanel();
            UpdateCarColorSelectionPanel(swiftColorsList, swift_col_costList);
            UpdateGunSelectionPanel();
            UpdateCoins(0);
        }

        // saving the values
		
        SaveLoadData.SetCarsList(carsList);
        // Written back on every start in both branches, so first-run defaults become the saved
        // state.
        SaveLoadData.SetPurchaseList(purchaseList);
        SaveLoadData.SetSwiftColList(swiftColorsList);
        SaveLoadData.SetHondaColList(hondaColorsList);
        SaveLoadData.SetBmwColList(bmwColorsList);
        SaveLoadData.SetSportsSedanColList(sportsSedanColorsList);
        SaveLoadData.SetHummerColList(hummerColorsList);
        SaveLoadData.SetGunsList(gunsList);
		
		// add car and color data to the dictionary.
		CarNColor = new Dictionary<CarManager.CarType, List<int>>();

		// Builds entries for car types 0 to 3 only, six flags each. Type 0 gets 1 at entries 0 and
		// 1; every other type gets 1 only at entry 1, so type 2 becomes [0,1,0,0,0,0].
		for(int i=0; i<4; i++){

			List<int> tempCarColorList = new List<int>();
			for(int j=0; j<6; j++){
				
				if(i == 0){
					if( j==0 || j==1)
						tempCarColorList.Add(1);
					else
						tempCarColorList.Add(0);
				}
				else if(j == 1){
					tempCarColorList.Add(1);
				}
				else{
					tempCarColorList.Add(0);
				}
			}
			
			CarNColor.Add((CarManager.CarType)i, tempCarColorList);
		}

        // The store opens on the car tab, so the first back press starts the game.
        currScreen = CurrentScreen.CarSelection;
    }

    void Update()
    {

        // On Android, Unity reports the hardware back button as KeyCode.Escape, so this handles
        // both.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackKeyHandler();
        }
    }

    void BackKeyHandler()
    {
        // Each back press moves one step: a popup or the in-app screen returns to the tab, the gun
        // tab returns to the car tab, and the car tab starts the game.
        switch (currScreen)
        {
            case CurrentScreen.CarSelection:
                LoadGame();
                break;
            case CurrentScreen.GunSelection:
                // switcth to car selection panel
                currScreen = CurrentScreen.CarSelection;
                // CarSelectionPanel also sets the toggles, which keeps them correct when the
                // switch comes from the key rather than a toggle click.
                CarSelectionPanel();
                break;
            case CurrentScreen.InAppPurchase:
                // DisableInAppScreen calls ShowCarsNGuns, which overwrites this value from
                // isCarsPanelActive, so the screen ends on whichever tab was open.
                currScreen = CurrentScreen.CarSelection;
                DisableInAppScreen();
                break;
            case CurrentScreen.PopUpDialog:
                currScreen = CurrentScreen.CarSelection;
                // Which popup is open is not tracked, so both closers run. SetActive(false) on an
                // already hidden panel has no effect, and each closer ends in ShowCarsNGuns.
                ConfirmNo();
                HideInsufficientCoinsPopUp();
                break;
        }
    }

    /// <summary>
    /// Replaces each field with its saved list only when that list is non-empty, so a missing list
    /// keeps the default from SetDefaultDataToList.
    /// </summary>
    void SetUserStoreData()
    {
        if (SaveLoadData.GetCarsList().Count > 0)
        {
            carsList = SaveLoadData.GetCarsList();
        }

        if (SaveLoadData.GetPurchasedList().Count > 0)
        {
            purchaseList = SaveLoadData.GetPurchasedList();
        }

        if (SaveLoadData.GetSwiftColList().Count > 0)
        {
            swiftColorsList = SaveLoadData.GetSwiftColList();
        }

        if (SaveLoadData.GetHondaColList().Count > 0)
        {
            hondaColorsList = SaveLoadData.GetHondaColList();
        }

        if (SaveLoadData.GetBmwColList().Count > 0)
        {
            bmwColorsList = SaveLoadData.GetBmwColList();
        }

        if (SaveLoadData.GetSportsSedanList().Count > 0)
        {
            sportsSedanColorsList = SaveLoadData.GetSportsSedanList();
        }

        if (SaveLoadData.GetHummerList().Count > 0)
        {
            hummerColorsList = SaveLoadData.GetHummerList();
        }

        if (SaveLoadData.GetGunsList().Count > 0)
        {
            gunsList = SaveLoadData.GetGunsList();
        }


    }

    /// <summary>
    /// Appends to the lists, so it relies on them being empty and runs once from Start. The result
    /// is carsList [1,0,0,0,0], purchaseList [true,false,false,false,false], every color list
    /// [1,0,0,0,0] and gunsList [1,0,0,0].
    /// </summary>
    void SetDefaultDataToList()
    {
        for (int i = 0; i < 5; i++)
        {
            // add cars
            if (i == (int)carsT.swift)
            {
                carsList.Add(1);
                purchaseList.Add(true);
            }
            else
            {
                carsList.Add(0);
                purchaseList.Add(false);
            }
        }

        for (int i = 0; i < 5; i++)
        {

            // add colors
            if (i == (int)carColors.red)
            {
                swiftColorsList.Add(1);
                hondaColorsList.Add(1);
                bmwColorsList.Add(1);
                sportsSedanColorsList.Add(1);
                hummerColorsList.Add(1);
            }
            else
            {
                swiftColorsList.Add(0);
                hondaColorsList.Add(0);
                bmwColorsList.Add(0);
                sportsSedanColorsList.Add(0);
                hummerColorsList.Add(0);
            }
        }

        for (int i = 0; i < (int)gunsT.gunsCount; i++)
        {

            // add guns menu
            if (i == (int)gunsT.pistol)
            {
                gunsList.Add(1);
            }
            else
            {
                gunsList.Add(0);
            }
        }
    }

	/// <summary>
	/// Goes through the CarN handlers so that the panels, overlays and tweens all refresh, then
	/// reapplies the saved color, which calls UpdateUI once more. A value that no case matches
	/// leaves that part unchanged.
	/// </summary>
	void LoadLastCarDetails(CarManager.CarType type, CarManager.CarColors col){

		switch(type){
		case CarManager.CarType.Swift :
			Car1 ();
			break;
		case CarManager.CarType.Honda :
			Car2 ();
			break;
		case CarManager.CarType.Bmw :
			Car3 ();
			break;
		case CarManager.CarType.SportsSedan :
			Car4 ();
			break;
		case CarManager.CarType.Hummer :
			Car5 ();
			break;
		}

		switch(col){
		case CarManager.CarColors.Red :
			ColorRed ();
			break;
		case CarManager.CarColors.Green :
			ColorGreen ();
			break;
		case CarManager.CarColors.Purple :
			ColorPurple ();
			break;
		case CarManager.CarColors.Blue :
			ColorBlue ();
			break;
		case CarManager.CarColors.Yellow :
			ColorYellow ();
			break;
		}

	}

	/// <summary>
	/// Maps each saved gun type to its child index under gunsParent; Bazooka maps to 4. UpdateUI
	/// runs afterwards because SelectGun does not refresh the labels.
	/// </summary>
	void  LoadLastGunType(GunManager.GunType type){
	
		switch(type){
		case GunManager.GunType.Pistol :
			SelectGun (0);
			break;
		case GunManager.GunType.Shotgun :
			SelectGun (1);
			break;
		case GunManager.GunType.AK47 :
			SelectGun (2);
			break;
		case GunManager.GunType.MachineGun :
			SelectGun (3);
			break;
		case GunManager.GunType.Bazooka :
			SelectGun (4);
			break;
		}
		UpdateUI ();
	}

    /// <summary>
    /// With addCoins false the argument becomes the new total; with true it is added, so a total of
    /// 1200 and UpdateCoins(300, true) gives 1500. Both paths save the total and refresh the label.
    /// </summary>
    public void UpdateCoins(int remainingCoins, bool addCoins = false)
    {
        if (!addCoins)
        {
            totalcoins = remainingCoins;
            SaveLoadData.SetCoins(totalcoins, false);
            totalcoins_label.text = string.Empty + totalcoins.ToString();
        }
        else
        {
            totalcoins += remainingCoins;
            SaveLoadData.SetCoins(totalcoins, false);
            totalcoins_label.text = string.Empty + totalcoins.ToString();
        }
    }

    /// <summary>
    /// Index i is the i-th child in hierarchy order, which is the index SelectCar and purchaseList
    /// use.
    /// </summary>
    void GetCars()
    {
        for (int i = 0; i < Cars.Length; i++)
        {
            Cars[i] = carsParent.transform.GetChild(i).gameObject;
        }
    }

    /// <summary>
    /// Shows only the child at id and hides the rest. An id outside the array hides every car and
    /// leaves currentCar unchanged.
    /// </summary>
    void SelectCar(int id)
    {
        for (int i = 0; i < Cars.Length; i++)
        {
            if (i == id)
            {
                Cars[i].gameObject.SetActive(true);

                // Reselecting the same car makes prevCar equal currentCar, so the tweens run from
                // the same values to the same values.
                if (currentCar != null)
                {
                    prevCar = currentCar;
                }
                currentCar = Cars[i].gameObject.GetComponent<CarManager>();
                
                // if current car is purchased
                if (purchaseList[i])
                {
                    equippedCar = currentCar;

                    // Overwrites the car's costValue so that the cost label in UpdateUI reads
                    // "Equipped" for owned cars.
                    currentCar.costValue = "Equipped";
                }
            }
            else
            {
                Cars[i].gameObject.SetActive(false);
            }
        }

        // Must follow the assignment above, because ShowSelectedCar reads currentCar.
        ShowSelectedCar();
    }

    // Select the current Color
    void SelectColor()
    {
        // Reapplies the color the car already holds; every branch calls UpdateUI.
        switch (currentCar.currColor)
        {
            case CarManager.CarColors.Red:
                ColorRed();
                break;
            case CarManager.CarColors.Blue:
                ColorBlue();
                break;
            case CarManager.CarColors.Purple:
                ColorPurple();
                break;
            case CarManager.CarColors.Green:
                ColorGreen();
                break;
            case CarManager.CarColors.Yellow:
                ColorYellow();
                break;
        }

    }
    
    void GetGuns()
    {
        for (int i = 0; i < Guns.Length; i++)
        {
            Guns[i] = gunsParent.transform.GetChild(i).gameObject;
        }
    }

    /// <summary>
    /// Changes only which gun is shown and currentGun; callers run UpdateUI themselves.
    /// </summary>
    void SelectGun(int id)
    {
        for (int i = 0; i < Guns.Length; i++)
        {
            if (i == id)
            {
				currentGun = Guns[i].gameObject.GetComponent<GunManager>();
                Guns[i].gameObject.SetActive(true);
            }
            else
            {
                Guns[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stores the color on the car, repaints it and refreshes the stats; the other four color
    /// handlers do the same with their own color.
    /// </summary>
    public void ColorRed()
    {
        currentCar.currColor = CarManager.CarColors.Red;
        currentCar.ChangeColor(CarManager.CarColors.Red);
        UpdateUI();
    }

    public void ColorBlue()
    {
        currentCar.currColor = CarManager.CarColors.Blue;
        currentCar.ChangeColor(CarManager.CarColors.Blue);
        UpdateUI();
    }

    public void ColorPurple()
    {
        currentCar.currColor = CarManager.CarColors.Purple;
        currentCar.ChangeColor(CarManager.CarColors.Purple);
        UpdateUI();
    }

    public void ColorGreen()
    {
        currentCar.currColor = CarManager.CarColors.Green;
        currentCar.ChangeColor(CarManager.CarColors.Green);
        UpdateUI();
    }

    public void ColorYellow()
    {
        currentCar.currColor = CarManager.CarColors.Yellow;
        currentCar.ChangeColor(CarManager.CarColors.Yellow);
        UpdateUI();
    }

    /// <summary>
    /// Animates the four stat sliders from the previous car's values to the current car's, sets the
    /// type headers and labels, then saves the current gun and the equipped car.
    /// </summary>
    void UpdateUI()
    {
        // With no previous car, as on the first display, the sliders tween up from 0.
        if (prevCar != null)
        {
            tweenHandling.from = prevCar.handlingValue;
            tweenStrength.from = prevCar.strenthValue;
            tweenNitros.from = prevCar.nitrosValue;
            tweenMileage.from = prevCar.mileageValue;
        }
        else
        {
            tweenHandling.from = 0;
            tweenStrength.from = 0;
            tweenNitros.from = 0;
            tweenMileage.from = 0;
        }

        tweenHandling.to = currentCar.handlingValue;
        tweenStrength.to = currentCar.strenthValue;
        tweenNitros.to = currentCar.nitrosValue;
        tweenMileage.to = currentCar.mileageValue;

        // Resetting before PlayForward restarts each tween from its new from value, even if an
        // earlier tween is still running.
        tweenHandling.ResetToBeginning();
        tweenStrength.ResetToBeginning();
        tweenNitros.ResetToBeginning();
        tweenMileage.ResetToBeginning();

        tweenHandling.PlayForward();
        tweenStrength.PlayForward();
        tweenNitros.PlayForward();
        tweenMileage.PlayForward();

        switch (currentCar.currType)
        {
            case CarManager.CarType.Swift:
                carTypeSprite.spriteName = "Heading_Hatch_Back";
                break;
            case CarManager.CarType.Honda:
                carTypeSprite.spriteName = "Heading_Sedan";
                break;
            case CarManager.CarType.Bmw:
                carTypeSprite.spriteName = "Heading_Sports";
                break;
            case CarManager.CarType.SportsSedan:
                carTypeSprite.spriteName = "Heading_Sports_Sedan";
                break;
            case CarManager.CarType.Hummer:
                carTypeSprite.spriteName = "Heading_Suv";
                break;
        }
        // Shows the price text, or "Equipped" once SelectCar or UnlockCar has overwritten it.
        carCost.text = currentCar.costValue;
        if (currentGun != null)
        {
            switch (currentGun.currType)
            {
                case GunManager.GunType.Pistol:
                    gunTypeSprite.spriteName = "Heading_Pistol";
                    break;
                case GunManager.GunType.Shotgun:
                    gunTypeSprite.spriteName = "Heading_Shotgun";
                    break;
                case GunManager.GunType.AK47:
                    gunTypeSprite.spriteName = "Heading_AK_47";
                    break;
                case GunManager.GunType.MachineGun:
                    gunTypeSprite.spriteName = "Heading_Machine_Gun";
                    break;
                case GunManager.GunType.Bazooka:
                    gunTypeSprite.spriteName = "Heading_Bazooka";
                    break;
            }

            numberOfBullets.text = currentGun.numberOfBullets.ToString();
            recoilRate.text = currentGun.recoilRate;
            // Saves the gun on every refresh, so the saved gun is always the one last shown.
            SaveLoadData.SetGun(currentGun.currType);
        }

        // Throws if no owned car has been selected yet. Because the equipped car is saved,
        // previewing an unowned car keeps the last owned car as the saved choice.
        SaveLoadData.SetCarDetails(equippedCar.currType, equippedCar.currColor);
    }


    // handles the car and colors
    public void Car1()
    {
        // SelectCar must come first so that currentCar is set before SelectColor and UpdateUI read
        // it. Car2 to Car5 differ only in the index and the list pair they pass.
        SelectCar(0);
        SelectColor();
        UpdateCarSelectionPanel();
        UpdateUI();
        UpdateCarColorSelectionPanel(swiftColorsList, swift_col_costList);
        UpdateGunSelectionPanel();
    }

    // car button calls
    public void Car2()
    {
        SelectCar(1);
        SelectColor();
        UpdateCarSelectionPanel();
        UpdateUI();
        UpdateCarColorSelectionPanel(hondaColorsList, honda_col_costList);
        UpdateGunSelectionPanel();
    }

    public void Car3()
    {
        SelectCar(2);
        SelectColor();
        UpdateCarSelectionPanel();
        UpdateUI();
        UpdateCarColorSelectionPanel(bmwColorsList, bmw_col_costList);
        UpdateGunSelectionPanel();
    }

    public void Car4()
    {
        SelectCar(3);
        SelectColor();
        UpdateCarSelectionPanel();
        UpdateUI();
        UpdateCarColorSelectionPanel(sportsSedanColorsList, sportsSedan_col_costList);
        UpdateGunSelectionPanel();
    }

    public void Car5()
    {
        SelectCar(4);
        SelectColor();
        UpdateCarSelectionPanel();
        UpdateUI();
        UpdateCarColorSelectionPanel(hummerColorsList, hummer_col_costList);
        UpdateGunSelectionPanel();
    }


    // handres the gun class
    public void Gun1()
    {
        // The gun handlers select by child index, refresh the labels, then refresh the gun lock
        // overlays.
        SelectGun(0);
        UpdateUI();
        UpdateGunSelectionPanel();
    }

    public void Gun2()
    {
        SelectGun(1);
        UpdateUI();
        UpdateGunSelectionPanel();
    }

    public void Gun3()
    {
        SelectGun(2);
        UpdateUI();
        UpdateGunSelectionPanel();
    }

    public void Gun4()
    {
        SelectGun(3);
        UpdateUI();
        UpdateGunSelectionPanel();
    }

    public void Gun5()
    {
        // Index 4 is the fifth child of gunsParent, the index LoadLastGunType uses for Bazooka.
        SelectGun(4);
        UpdateUI();
        UpdateGunSelectionPanel();
    }

    // check the toggle if its a car or gun
    public void CheckGunOrCar()
    {
        // Called when a toggle changes; whichever toggle is on decides the tab.
        if (car.value)
        {
            currScreen = CurrentScreen.CarSelection;
            CarSelectionPanel();
        }
        else if (gun.value)
        {
            currScreen = CurrentScreen.GunSelection;
            GunSelectionPanel();
        }
    }

    void CarSelectionPanel()
    {
        // The toggles are set here because this path is also reached from the back key, where no
        // toggle was clicked.
        car.value = true;
        gun.value = false;

        foreach (GameObject go in carSelectionPanels)
        {
            go.SetActive(true);
            // The flag is only updated when at least one panel carries the tag.
            isCarsPanelActive = true;
        }

        foreach (GameObject go in gunSelectionPanels)
        {
            go.SetActive(false);
        }
    }

    void GunSelectionPanel()
    {
        foreach (GameObject go in carSelectionPanels)
        {
            go.SetActive(false);
        }

        foreach (GameObject go in gunSelectionPanels)
        {
            go.SetActive(true);
            isCarsPanelActive = false;
        }
    }

    // loading game
    public void LoadGame()
    {
        // Hides the banner and shows the loading panel before the scene load starts.
        AdMobAndroid.hideBanner(true);
        loadingPanel.SetActive(true);

        // Every store panel is hidden so that only the loading panel stays visible.
        for (int i = 0; i < bgPanel.Length; i++)
        {
            bgPanel[i].SetActive(false);
        }

        for (int i = 0; i < carSelectionPanels.Length; i++)
        {
            carSelectionPanels[i].SetActive(false);
        }

        for (int i = 0; i < gunSelectionPanels.Length; i++)
        {
            gunSelectionPanels[i].SetActive(false);
        }


        StartCoroutine(LoadGameAsync());
    }

    public void OnInAppBtnClick()
    {
        // Hides only the open tab, so ShowCarsNGuns can later restore that same tab.
        HideCarsNGuns();
        inAppScreen.gameObject.SetActive(true);

        currScreen = CurrentScreen.InAppPurchase;
    }

    public void DisableInAppScreen()
    {
        inAppScreen.gameObject.SetActive(false);
        // ShowCarsNGuns also sets currScreen back to the open tab.
        ShowCarsNGuns();
    }

    void HideCarsNGuns()
    {
        // isCarsPanelActive chooses which set of panels to hide, so the other set is left
        // untouched.
        if (isCarsPanelActive)
        {
            foreach (GameObject go in carSelectionPanels)
            {
                go.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject go in gunSelectionPanels)
            {
                go.SetActive(false);
            }
        }
    }

    void ShowCarsNGuns()
    {
        // Every popup and in-app close passes through here, which is how the back-key state
        // returns to the tab.
        currScreen = isCarsPanelActive ? CurrentScreen.CarSelection : CurrentScreen.GunSelection;
        if (isCarsPanelActive)
        {
            foreach (GameObject go in carSelectionPanels)
            {
                go.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject go in gunSelectionPanels)
            {
                go.SetActive(true);
            }
        }
    }

    IEnumerator LoadGameAsync()
    {
        // Requests an interstitial ad, then loads "GameScene" asynchronously and waits for it to
        // finish.
        AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        AsyncOperation async = Application.LoadLevelAsync("GameScene");
        yield return async;
        Debug.Log("Loading complete");
    }

    // On locks triggers
    public void BlueLock()
    {
		// The color price depends on the previewed car, so SetPurchaseValue must run before
		// ProcessPurchase reads purchaseVal.
		clickedLockItem = lockedItemsTypes.color;
        clickedCarColor = carColors.blue;
        SetPurchaseValue();
        ProcessPurchase();
    }

    public void PurpleLock()
    {
		clickedLockItem = lockedItemsTypes.color;
        clickedCarColor = carColors.purple;
        SetPurchaseValue();
        ProcessPurchase();
    }

    public void GreenLock()
    {
		clickedLockItem = lockedItemsTypes.color;
        clickedCarColor = carColors.green;
        SetPurchaseValue();
        ProcessPurchase();
    }

    public void YellowLock()
    {
		clickedLockItem = lockedItemsTypes.color;
        clickedCarColor = carColors.yellow;
        SetPurchaseValue();
        ProcessPurchase();
    }

    public void HondaLock()
    {
		clickedLockItem = lockedItemsTypes.car;
        clickedCar = carsT.honda;
        // Car prices are fixed here rather than taken from costList.
        purchaseVal = 10000;
        ProcessPurchase();
    }

    public void BmwLock()
    {
		clickedLockItem = lockedItemsTypes.car;
        clickedCar = carsT.bmw;
        purchaseVal = 25000;
        ProcessPurchase();
    }

    public void SportsSedanLock()
    {
		clickedLockItem = lockedItemsTypes.car;
        clickedCar = carsT.sportsSedan;
        purchaseVal = 50000;
        ProcessPurchase();
    }

    public void HummerLock()
    {
		clickedLockItem = lockedItemsTypes.car;
        clickedCar = carsT.hummer;
        purchaseVal = 80000;
        ProcessPurchase();
    }

    public void ShortGunLock()
    {
		clickedLockItem = lockedItemsTypes.gun;
        clickedGun = gunsT.shotGun;
        // Gun prices are fixed per handler, as with the cars.
        purchaseVal = 20000;
        ProcessPurchase();
    }

    public void AkGunLock()
    {
		clickedLockItem = lockedItemsTypes.gun;
        clickedGun = gunsT.ak47;
        purchaseVal = 30000;
        ProcessPurchase();
    }

    public void MachineGunLock()
    {
		clickedLockItem = lockedItemsTypes.gun;
        clickedGun = gunsT.machineGun;
        purchaseVal = 50000;
        ProcessPurchase();
    }

    // set values based on car/gun and clicked type
    void SetPurchaseValue()
    {
        // Gives the same numbers as the costList rows: for example, the third car (row 10 to 14)
        // with green, column 3, gives 10000, matching costList[13]. If no case matches,
        // purchaseVal keeps its previous value.
        switch (currentCar.currType)
        {
            case CarManager.CarType.Swift:
                switch (clickedCarColor)
                {
                    case carColors.red:
                        purchaseVal = 0;
                        break;
                    case carColors.blue:
                        purchaseVal = 500;
                        break;
                    case carColors.purple:
                        purchaseVal = 1000;
                        break;
                    case carColors.green:
                        purchaseVal = 1500;
                        break;
                    case carColors.yellow:
                        purchaseVal = 2500;
                        break;
                }
                break;
            case CarManager.CarType.Honda:
                switch (clickedCarColor)
                {
                    case carColors.red:
                        purchaseVal = 0;
                        break;
                    case carColors.blue:
                        purchaseVal = 1000;
                        break;
                    case carColors.purple:
                        purchaseVal = 2000;
                        break;
                    case carColors.green:
                        purchaseVal = 4000;
                        break;
                    case carColors.yellow:
                        purchaseVal = 8000;
                        break;
                }
                break;
            case CarManager.CarType.Bmw:
                switch (clickedCarColor)
                {
                    case carColors.red:
                        purchaseVal = 0;
                        break;
                    case carColors.blue:
                        purchaseVal = 2500;
                        break;
                    case carColors.purple:
                        purchaseVal = 5000;
                        break;
                    case carColors.green:
                        purchaseVal = 10000;
                        break;
                    case carColors.yellow:
                        purchaseVal = 15000;
                        break;
                }
                break;
            case CarManager.CarType.SportsSedan:
                switch (clickedCarColor)
                {
                    case carColors.red:
                        purchaseVal = 0;
                        break;
                    case carColors.blue:
                        purchaseVal = 4000;
                        break;
                    case carColors.purple:
                        purchaseVal = 8000;
                        break;
                    case carColors.green:
                        purchaseVal = 15000;
                        break;
                    case carColors.yellow:
                        purchaseVal = 25000;
                        break;
                }
                break;
            case CarManager.CarType.Hummer:
                switch (clickedCarColor)
                {
                    case carColors.red:
                        purchaseVal = 0;
                        break;
                    case carColors.blue:
                        purchaseVal = 8000;
                        break;
                    case carColors.purple:
                        purchaseVal = 15000;
                        break;
                    case carColors.green:
                        purchaseVal = 25000;
                        break;
                    case carColors.yellow:
                        purchaseVal = 40000;
                        break;
                }
                break;
        }
    }

    // call pop up
    void ProcessPurchase()
    {
        // if sufficient coin then ask the confirmation panel else show a dialog

        if (AreTotalCoinsSufficient())
        {
            // The failing branch needs nothing here, because AreTotalCoinsSufficient opens the
            // insufficient-coins popup itself.
            ShowConfirmationPanel();
        }
    }

    void ShowConfirmationPanel()
    {
        // Setting PopUpDialog means the back key closes this popup.
        currScreen = CurrentScreen.PopUpDialog;

        HideCarsNGuns();
        confirmationPanel.SetActive(true);
        // Finds the label by path under the panel; with purchaseVal 500 it reads "Are you sure you
        // want to buy for 500 coins ?".
        confirmationPanel.transform.Find("PopUpBg/Labeltext").GetComponent<UILabel>().text = confirmationString + purchaseVal.ToString() + " coins ?";
    }

    void ShowInsufficientCoinsPopUp()
    {
        currScreen = CurrentScreen.PopUpDialog;

        HideCarsNGuns();
        insufficientCoinsPanel.SetActive(true);
        // The text has a line break after the required coin count.
        insufficientCoinsPanel.transform.Find("PopUpBg/Labeltext").GetComponent<UILabel>().text = "Coins required = " + purchaseVal.ToString() + "\n Buy coins in store screen.";
    }

    public void HideInsufficientCoinsPopUp()
    {
        ShowCarsNGuns();
        insufficientCoinsPanel.SetActive(false);
    }

    /// <summary>
    /// Moves from the insufficient-coins popup to the in-app screen, so the back key then returns
    /// through DisableInAppScreen to the tab.
    /// </summary>
    public void InsufficientScreenToInAppScreen()
    {
        HideCarsNGuns();
        inAppScreen.gameObject.SetActive(true);
        insufficientCoinsPanel.SetActive(false);

        currScreen = CurrentScreen.InAppPurchase;
    }

    bool AreTotalCoinsSufficient()
    {
        // The comparison is strict, so a balance equal to the price passes: 500 coins buy a
        // 500-coin item and leave 0.
        if (totalcoins < purchaseVal)
        {
            ShowInsufficientCoinsPopUp();
            return false;
        }

        return true;
    }

    // on button press yes/no purchase confirmation
    public void ConfirmYes()
    {
        // The unlock runs before the deduction, so the deduction uses purchaseVal as the unlock
        // method leaves it; UnLockColor reassigns it to the table price.
        switch (clickedLockItem)
        {
            case lockedItemsTypes.car:
                UnlockCar();
                break;
            case lockedItemsTypes.color:
                UnLockColor();
                break;
            case lockedItemsTypes.gun:
                UnLockGun();
                break;
        }

        // update the total coins
        totalcoins -= purchaseVal;
        // Passes the new absolute total, for example 3000 - 1000 = 2000, which is then saved and
        // shown on the label.
        UpdateCoins(totalcoins);
        confirmationPanel.SetActive(false);
        ShowCarsNGuns();
    }

    public void ConfirmNo()
    {
        // Closes the dialog without touching the lists or coins; the next lock click overwrites
        // the pending clicked fields.
        confirmationPanel.SetActive(false);
        ShowCarsNGuns();
    }

    // lock & unlock items
    void UnlockCar()
    {
        // Marks the clicked car owned and equips currentCar. The written index and the equipped
        // car agree when the call comes from PurchaseSelectedCar, which picks the lock method from
        // currentCar's type.
        carsList[(int)clickedCar] = 1;
        purchaseList[(int)clickedCar] = true;
        currentCar.costValue = "Equipped";
        equippedCar = currentCar;
        UpdateCarSelectionPanel();
        UpdateUI();

        // save the data
        SaveLoadData.SetCarsList(carsList);
        SaveLoadData.SetPurchaseList(purchaseList);
    }

    void UnLockGun()
    {
        // Unlocks the gun, refreshes the overlays and saves gunsList; it does not select the gun.
        gunsList[(int)clickedGun] = 1;
        UpdateGunSelectionPanel();

        // save the data
        SaveLoadData.SetGunsList(gunsList);
    }
    
    // Car panel selection
    void UpdateCarSelectionPanel()
    {
        // Child 0 of each car button is its lock overlay, shown while carsList is 0 at that index.
        // carsList needs an entry for every child.
        for (int i = 0; i < CarSelectionGO.transform.childCount; i++)
        {
            if (carsList[i] == 0)
            {
                CarSelectionGO.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                CarSelectionGO.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    // show the border surrounding the equipped car
    void ShowSelectedCar()
    {
        // Highlights the previewed car, not the equipped one: the type maps to a button index, and
        // child 1 of each button is its border.
        int temp = 0;
        switch (currentCar.currType)
        {
            case CarManager.CarType.Swift:
                temp = 0;
                break;
            case CarManager.CarType.Honda:
                temp = 1;
                break;
            case CarManager.CarType.Bmw:
                temp = 2;
                break;
            case CarManager.CarType.SportsSedan:
                temp = 3;
                break;
            case CarManager.CarType.Hummer:
                temp = 4;
                break;
        }

        for (int i = 0; i < CarSelectionGO.transform.childCount; i++)
        {
            if (i == temp)
            {
                CarSelectionGO.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                CarSelectionGO.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    // Handles the click of car 
    public void PurchaseSelectedCar()
    {
        // The first car has no purchase path, since it is owned by default.
        switch (currentCar.currType)
        {
            case CarManager.CarType.Swift:
                break;
            case CarManager.CarType.Honda:
                HondaLock();
                break;
            case CarManager.CarType.Bmw:
                BmwLock();
                break;
            case CarManager.CarType.SportsSedan:
                SportsSedanLock();
                break;
            case CarManager.CarType.Hummer:
                HummerLock();
                break;
        }
    }

    // car color selection lock panel
    void UpdateCarColorSelectionPanel(List<int> carColorList, List<int> costList)
    {
        // The costList parameter is the per-car slice passed in, not the field. Locked colors show
        // their overlay and price; for the second car, a locked purple slot shows "2000".
        for (int i = 0; i < CarColorSelectionGO.transform.childCount; i++)
        {
            if (carColorList[i] == 0)
            {
                CarColorSelectionGO.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
                CarColorSelectionGO.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<UILabel>().text = costList[i].ToString();
            }
            else
            {
                CarColorSelectionGO.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    void UpdateGunSelectionPanel()
    {
        // Loops over gunsCount entries rather than the child count, so GunSelectionGO needs at
        // least that many children.
        for (int i = 0; i < (int)gunsT.gunsCount; i++)
        {
            if (gunsList[i] == 0)
            {
                GunSelectionGO.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                GunSelectionGO.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    void UnLockColor()
    {
        // Unlocks the clicked color on the previewed car's list, resets purchaseVal to the table
        // price for that color, refreshes the overlays and saves that car's list.
        switch (currentCar.currType)
        {
            case CarManager.CarType.Swift:
                swiftColorsList[(int)clickedCarColor] = 1;
                switch (clickedCarColor)
                {
                    case carColors.red:
                        purchaseVal = 0;
                        break;
                    case carColors.blue:
                        purchaseVal = 500;
                        break;
                    case carColors.purple:
                        purchaseVal = 1000;
                        break;
                    case carColors.green:
                        purchaseVal = 1500;
                        break;
                    case carColors.yellow:
                        purchaseVal = 2500;
                        break;
                }
                UpdateCarColorSelectionPanel(swiftColorsList, swift_col_costList);
                SaveLoadData.SetSwiftColList(swiftColorsList);
                break;
            case CarManager.CarType.Honda:
                hondaColorsList[(int)clickedCarColor] = 1;
                switch (clickedCarColor)
                {
                    case carColors.red:
                        purchaseVal = 0;
                        break;
                    case carColors.blue:
                        purchaseVal = 1000;
                        break;
                    case carColors.purple:
                        purchaseVal = 2000;
                        break;
                    case carColors.green:
                        purchaseVal = 4000;
                        break;
                    case carColors.yellow:
                        purchaseVal = 8000;
                        break;
                }
                UpdateCarColorSelectionPanel(hondaColorsList, honda_col_costList);
                SaveLoadData.SetHondaColList(hondaColorsList);
                break;
            case CarManager.CarType.Bmw:
                bmwColorsList[(int)clickedCarColor] = 1;
                switch (clickedCarColor)
                {
                    case carColors.red:
                        purchaseVal = 0;
                        break;
                    case carColors.blue:
                        purchaseVal = 2500;
                        break;
                    case carColors.purple:
                        purchaseVal = 5000;
                        break;
                    case carColors.green:
                        purchaseVal = 10000;
                        break;
                    case carColors.yellow:
                        purchaseVal = 15000;
                        break;
                }
                UpdateCarColorSelectionPanel(bmwColorsList, bmw_col_costList);
                SaveLoadData.SetBmwColList(bmwColorsList);
                break;
            case CarManager.CarType.SportsSedan:
                sportsSedanColorsList[(int)clickedCarColor] = 1;
                switch (clickedCarColor)
                {
                    case carColors.red:
                        purchaseVal = 0;
                        break;
                    case carColors.blue:
                        purchaseVal = 4000;
                        break;
                    case carColors.purple:
                        purchaseVal = 8000;
                        break;
                    case carColors.green:
                        purchaseVal = 15000;
                        break;
                    case carColors.yellow:
                        purchaseVal = 25000;
                        break;
                }
                UpdateCarColorSelectionPanel(sportsSedanColorsList, sportsSedan_col_costList);
                SaveLoadData.SetSportsSedanColList(sportsSedanColorsList);
                break;
            case CarManager.CarType.Hummer:
                hummerColorsList[(int)clickedCarColor] = 1;
                switch (clickedCarColor)
                {
                    case carColors.red:
                        purchaseVal = 0;
                        break;
                    case carColors.blue:
                        purchaseVal = 8000;
                        break;
                    case carColors.purple:
                        purchaseVal = 15000;
                        break;
                    case carColors.green:
                        purchaseVal = 25000;
                        break;
                    case carColors.yellow:
                        purchaseVal = 40000;
                        break;
                }
                UpdateCarColorSelectionPanel(hummerColorsList, hummer_col_costList);
                SaveLoadData.SetHummerColList(hummerColorsList);
                break;
        }
    }

    // in app purchasing


    public void CoinPack1()
    {
        // Only starts a store purchase through GoogleIAB with this product identifier; nothing in
        // this method changes totalcoins.
        GoogleIAB.purchaseProduct("com.privador.lorlevia.coinpack1");

    }

    public void CoinPack2()
    {

        GoogleIAB.purchaseProduct("com.privador.lorlevia.coinpack2");
    }

    public void CoinPack3()
    {
        GoogleIAB.purchaseProduct("com.privador.lorlevia.coinpack3");
    }

    public void CoinPack4()
    {

        GoogleIAB.purchaseProduct("com.privador.lorlevia.coinpack4");
    }

    public void CoinPack5()
    {
        GoogleIAB.purchaseProduct("com.privador.lorlevia.coinpack5");
    }

    public void CoinPack6()
    {
        GoogleIAB.purchaseProduct("com.privador.lorlevia.coinpack6");
    }

}
