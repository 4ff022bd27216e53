/*
 * Switches on the player car that matches the saved selection among this object's children, resets
 * that car's run and obstacle tallies, and applies the saved color. Start caches each child's
 * CarManager and the CutScene object's CutSceneLoad, then reads type and color from
 * SaveLoadController._instance. It then calls LoadCurrentCarType, which ends by calling
 * LoadCurrentColor. The color step relies on damageController, which is only assigned inside the
 * car loop, so it must run after that loop.
 */
using UnityEngine;

public class LoadAndUpdateCar : MonoBehaviour {

	private CarManager[] childCars;
	int carsCount;
	int selected;
	CarManager.CarType currentCar;
	CarManager.CarColors currentColor;
	/// <summary>
	/// Five colors with three textures each for normal cars (Red 0-2, Blue 3-5, Purple 6-8, Green
	/// 9-11, Yellow 12-14): the main texture plus the other two passed to SetDamageTextures. After
	/// these come one texture per color for the Hummer at indices 15-19.
	/// </summary>
	public Texture2D[] carTextures;
	[SerializeField]
	private Material commonMat;
	CutSceneLoad cutSceneManager;
	CarDamageController damageController;

	void Start()
	{
		// childCars follows child order, so the index of a CarManager here matches its sibling
		// index.
		carsCount = transform.childCount;
		childCars = new CarManager[carsCount];

		for(int i =0; i< transform.childCount; i++)
		{
			childCars[i] = transform.GetChild(i).GetComponent<CarManager>();
		}

		cutSceneManager = GameObject.Find("CutScene").GetComponent<CutSceneLoad>();

		
		currentCar = SaveLoadController._instance.GetCarType();
		currentColor = SaveLoadController._instance.GetCarColor();

		LoadCurrentCarType();
	}

	public void LoadCurrentCarType()
	{
		for(int i = 0; i<carsCount; i++)
		{
			if(childCars[i].currType == currentCar)
			{
				// Only an inactive match is switched on, and selected changes only then, so a car
				// that is already active keeps the earlier selected value.
				if(!childCars[i].gameObject.activeInHierarchy)
				{
					childCars[i].gameObject.SetActive(true);
					selected = i;
				}
				
				// The matching car's Runner waves and ObstacleSpawner tallies are reset on every
				// call, whether or not the car was already active.
				childCars[i].GetComponent<Runner>().ResetVariables();
				childCars[i].GetComponent<ObstacleSpawner>().barricadeObstaclesAvoided = 0;
				childCars[i].GetComponent<ObstacleSpawner>().potholeObstaclesAvoided = 0;
				childCars[i].GetComponent<ObstacleSpawner>().trafficAvoided = 0;
				// If no child matches currentCar, damageController is not assigned here.
				damageController = childCars[i].GetComponent<CarDamageController>();
			}
			else
			{
				childCars[i].gameObject.SetActive(false);
			}
		}

		LoadCurrentColor();
	}

	private void LoadCurrentColor()
	{
		// The cut scene receives the same type and color before the textures are swapped.
		cutSceneManager.LoadCarAndColor(currentCar,currentColor);


		switch(currentColor)
		{
		case CarManager.CarColors.Red : 

				
				// Example: Blue on a Honda sets the main texture to carTextures[3] and damage
				// textures 3, 4, 5. Blue on a Hummer passes carTextures[16] to all three slots.
				if(currentCar != CarManager.CarType.Hummer)
				{
					commonMat.mainTexture = carTextures[0];
					damageController.SetDamageTextures(carTextures[0],carTextures[1],carTextures[2]);
				}
				else
				{
					commonMat.mainTexture = carTextures[15];
					damageController.SetDamageTextures(carTextures[15],carTextures[15],carTextures[15]);
				}
				break;

		case CarManager.CarColors.Blue :
				
				if(currentCar != CarManager.CarType.Hummer)
				{
					commonMat.mainTexture = carTextures[3];
					damageController.SetDamageTextures(carTextures[3],carTextures[4],carTextures[5]);
				}
				else
				{
					commonMat.mainTexture = carTextures[16];
					damageController.SetDamageTextures(carTextures[16],carTextures[16],carTextures[16]);
				}
				break;	
			
		case CarManager.CarColors.Purple:

					
				if(currentCar != CarManager.CarType.Hummer)
				{
					commonMat.mainTexture = carTextures[6];
					damageController.SetDamageTextures(carTextures[6],carTextures[7],carTextures[8]);
				}
				else
				{
					commonMat.mainTexture = carTextures[17];
					damageController.SetDamageTextures(carTextures[17],carTextures[17],carTextures[17]);
				}
				break;
			
				
		case CarManager.CarColors.Green :

			
				if(currentCar != CarManager.CarType.Hummer)
				{
					commonMat.mainTexture = carTextures[9];
					damageController.SetDamageTextures(carTextures[9],carTextures[10],carTextures[11]);
				}
				else
				{
					commonMat.mainTexture = carTextures[18];
					damageController.SetDamageTextures(carTextures[18],carTextures[18],carTextures[18]);
				}
				break;
			
		case CarManager.CarColors.Yellow : 

					
				if(currentCar != CarManager.CarType.Hummer)
				{
					commonMat.mainTexture = carTextures[12];
					damageController.SetDamageTextures(carTextures[12],carTextures[13],carTextures[14]);
				}
				else
				{
					commonMat.mainTexture = carTextures[19];
					damageController.SetDamageTextures(carTextures[19],carTextures[19],carTextures[19]);
				}
				break;
		}
	}
	
}
