/*
 * Shows only the saved gun among this object's children. Start rebuilds Guns from the children,
 * replacing any serialized array, and LoadCurrentGun then switches on exactly one of the first
 * four.
 */
using UnityEngine;

public class LoadAndUpdateGun : MonoBehaviour {


	[SerializeField]
	private GameObject[] Guns;
	GunManager.GunType currType;

	void Start () {

		Guns = new GameObject[this.transform.childCount];
		
		for(int i = 0;i < this.transform.childCount;i++)
		{
			Guns[i] = this.transform.GetChild(i).gameObject;
		}

		LoadCurrentGun();

	}
	
	void LoadCurrentGun()
	{
		// SaveLoadData rereads the save files and returns Pistol if they can't be loaded.
		currType = SaveLoadData.GetGunType();

		// Children must be ordered Pistol, Shotgun, AK47, MachineGun. With fewer than four,
		// indexing Guns throws.
		switch(currType)
		{
			case GunManager.GunType.Pistol :
					Guns[0].SetActive(true);
					Guns[1].SetActive(false);
					Guns[2].SetActive(false);
					Guns[3].SetActive(false);
					break;
				
			case GunManager.GunType.Shotgun :
					Guns[0].SetActive(false);
					Guns[1].SetActive(true);
					Guns[2].SetActive(false);
					Guns[3].SetActive(false);
					break;

			case GunManager.GunType.AK47 :
					Guns[0].SetActive(false);
					Guns[1].SetActive(false);
					Guns[2].SetActive(true);
					Guns[3].SetActive(false);
					break;

			case GunManager.GunType.MachineGun :
					Guns[0].SetActive(false);
					Guns[1].SetActive(false);
					Guns[2].SetActive(false);
					Guns[3].SetActive(true);
					break;
		}
	}
	
}
