/*
 * Serializable record of a chosen car type and color, stored by SaveLoadData.
 */
using System;


[Serializable]
public class Car
{
	public static Car currentCar;
	public CarManager.CarType carType;
	public CarManager.CarColors carColor;
}
