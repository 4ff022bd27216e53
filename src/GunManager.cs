using UnityEngine;

public class GunManager : MonoBehaviour {

	//Number of bullets used with this gun.
	public int numberOfBullets;

	//Recoil rate of the gun
	public string recoilRate;

	//Cost of the product.
	public int costValue;

	public enum GunType {Pistol, Shotgun, AK47, MachineGun, Bazooka}
	public GunType currType;

}
