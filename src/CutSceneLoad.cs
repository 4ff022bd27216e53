/*
 * Shows the cut-scene car that matches a car type. The type maps to an index into Cars, that entry
 * is switched on and every other entry is switched off.
 */
using UnityEngine;

public class CutSceneLoad : MonoBehaviour {

	[SerializeField]
	private GameObject[] Cars;
	[SerializeField]
	private GameObject cutSceneSurya;
	private int index;
	
	public void LoadCarAndColor(CarManager.CarType type, CarManager.CarColors col) 
	{
		// A type not listed here leaves index at its previous value.
		switch(type)
		{
			case CarManager.CarType.Swift : 
					index = 0;
					break;

			case CarManager.CarType.Honda : 
					index = 1;
					break;

			case CarManager.CarType.Bmw : 
					index = 2;
					break;
			
			case CarManager.CarType.SportsSedan : 
					index = 3;
					break;

			case CarManager.CarType.Hummer : 
					index = 4;
					break;
		}


		
		for(int i = 0;i < Cars.Length; i++)
		{
			if(index == i)
			{
				// The Hummer slot, index 4, also hides cutSceneSurya.
				if(index == 4)
				{
					cutSceneSurya.SetActive(false);
				}

				Cars[i].SetActive(true);

			}
			else
			{
				Cars[i].SetActive(false);
			}

		}
			
	}
	
}
