/*
 * Serializable record of the selected gun type, stored by SaveLoadData.
 */
using System;


[Serializable]
public class Gun{

	public static Gun currentGun;
	public GunManager.GunType gunType;
	
}
