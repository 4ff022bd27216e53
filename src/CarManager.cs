using UnityEngine;

public class CarManager : MonoBehaviour {

	//Handling ability of the car
	public float handlingValue;

	//Strength of the car
	public float strenthValue;


	//Number of nitros available
	public float nitrosValue;

	//Mileage of the car
	public float mileageValue;

	//Cost of the product.
	public string costValue;

	//Damage factor
	public float damageFactor;

	//Bool value for the product. If its purchased or Not.
	public bool isPurchased;

	public enum CarType {Swift, Honda, Bmw, SportsSedan, Hummer}
	public CarType currType;

	public enum CarColors {Red, Blue, Purple, Green, Yellow}
	public CarColors currColor;

	public Texture2D[] carTextures;

	public void ChangeColor(CarColors col)
	{
		switch (col) 
		{
		case CarColors.Red:
			this.transform.GetChild(0).GetComponent<MeshRenderer>().renderer.sharedMaterial.mainTexture = carTextures[0];
			break;
		case CarColors.Blue:
			this.transform.GetChild(0).GetComponent<MeshRenderer>().renderer.sharedMaterial.mainTexture = carTextures[1];
			break;
		case CarColors.Purple:
			this.transform.GetChild(0).GetComponent<MeshRenderer>().renderer.sharedMaterial.mainTexture = carTextures[2];
			break;
		case CarColors.Green:
			this.transform.GetChild(0).GetComponent<MeshRenderer>().renderer.sharedMaterial.mainTexture = carTextures[3];
			break;
		case CarColors.Yellow:
			this.transform.GetChild(0).GetComponent<MeshRenderer>().renderer.sharedMaterial.mainTexture = carTextures[4];
			break;
		}
		
	}
	

}
