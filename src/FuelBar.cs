/*
 * Turns the needle from 90° at empty to -90° at full, redrawing only when the value changes.
 */
using UnityEngine;

public class FuelBar : MonoBehaviour {

	public float Value
	{
		get{return fuel;}
		set
		{
			if(fuel!=value)
			{
				fuel	=	value;
				
				UpdateFuel();
			}
		}
	}

	private	float fuel;

	private void UpdateFuel()
	{
		transform.eulerAngles	=	new Vector3(0,0,90 - (180 * Value));
	}
}
