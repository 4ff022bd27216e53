/*
 * Places power-up pickups from the pool and applies their effect when the car touches one. A
 * pickup's type is stored in its object name when it is placed, and OnTriggerEnter reads that name
 * back to choose the effect. Each effect updates the car's components and increases a counter on
 * the UIManager. The shield turns on a visual effect that a timer turns off after ten seconds.
 */
using UnityEngine;

public class PowerUpsController : MonoBehaviour {

	[SerializeField]
	private Transform
					powerUp;

	private CarController
					carScript;

	private CarBoostController
					boostScript;
	private ShootController
					shootScript;
	private CarDamageController
					carDamageScript;

	private UIManager
					uimanagerScript;

	public Texture[] power_Tex;

	ObjectPool
				objectPoolScript;



	[SerializeField]
	Transform sheild_Fx;
	
	public bool isSheildOn;
	
	BlinkManager blinkManagerScript;
		
	/// <summary>
	/// The enum's order is also the index into power_Tex: sheild 0, fuel 1, recovery 2, ammo 3, nos
	/// 4.
	/// </summary>
	public enum powerUp_types{sheild,fuel,recovery,ammo,nos};

	void Start () {

		isSheildOn = false;
		carScript = gameObject.GetComponent<CarController> ();
		boostScript = gameObject.GetComponent<CarBoostController> ();
		shootScript = gameObject.GetComponent<ShootController> ();
		carDamageScript = gameObject.GetComponent<CarDamageController> ();

		uimanagerScript = GameObject.Find ("UIManager").GetComponent<UIManager> ();
		objectPoolScript=Camera.main.GetComponent<ObjectPool>();

		// The shield effect is found by its tag and hidden at start, so it becomes visible only
		// after a shield pickup.
		sheild_Fx = GameObject.FindGameObjectWithTag ("Sheild").transform;

		//get blink script
		blinkManagerScript =	sheild_Fx.GetComponent<BlinkManager>();

		if(sheild_Fx!=null)
			sheild_Fx.gameObject.SetActive(false);
	}

	public void PlacePowerUp(Vector3 pos,powerUp_types powerUp){
		Transform temp=objectPoolScript.GetPowerUp();
		temp.gameObject.SetActive(true);
		temp.position=pos;
		// Sets the pickup's texture from power_Tex using the enum value as the index.
		temp.FindChild("Power_up").renderer.material.mainTexture=power_Tex[(int)powerUp];

		switch(powerUp){
		case powerUp_types.ammo:
			// The name carries the type through to OnTriggerEnter, whose switch matches these same
			// strings.
			temp.name="ammo";
			break;
		case powerUp_types.fuel:
			temp.name="fuel";
			break;
		case powerUp_types.nos:
			temp.name="nos";
			break;
		case powerUp_types.recovery:
			temp.name="recovery";
			break;
		case powerUp_types.sheild:
			temp.name="sheild";
			break;
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag.Equals ("powerUp")) {
			// Deactivating the pickup returns it to the pool before its effect is applied.
			other.gameObject.SetActive(false);
			//play power up sound
			SoundHandler._instance.Play("Sounds/SFX/power_Pick_Up",false,1f,false);
			switch(other.name){
			case "sheild":
				OnSheildEquip();
				break;
			case "fuel":
				FillTheFuelBar();
				break;
			case "recovery":
				RecoverHealth();
				break;
			case "ammo":
				RefillTheAmmo();
				break;
			case "nos":
				RefillTheNitro();
				break;
			}
		}
	}

	public void OnSheildEquip() {
		// Cancelling the pending timer restarts the ten-second duration: a shield picked up at t=0
		// and again at t=6 turns off at t=16.
		CancelInvoke("DisableSheild");
		if(sheild_Fx!=null) {
			if(sheild_Fx.renderer.isVisible){
				blinkManagerScript.ResetBlink();
			}
			sheild_Fx.gameObject.SetActive(true);
			isSheildOn=true;
		}

		uimanagerScript.shieldCount++;

		Invoke("DisableSheild",10f);
	}

	public void DisableSheild(){
		sheild_Fx.gameObject.SetActive(false);
		isSheildOn=false;
	}

	/// <summary>
	/// Reports whether the shield's renderer is visible, which is separate from the isSheildOn
	/// flag.
	/// </summary>
	public bool isSheildEffectOn() {
		if(sheild_Fx.renderer.isVisible){
			return true;
		}
		
		return false;
	}
	
	private void FillTheFuelBar(){
		carScript.CarPetrol=1f;
		uimanagerScript.fuelCount++;
	}
	
	private void RecoverHealth(){
		carDamageScript.ChangeMesh(CarDamageController.damage_types.noDamage);
		carScript.Surya_Health=1f;
		uimanagerScript.healthCount++;
	}
	
	private void RefillTheAmmo(){
		uimanagerScript.ammoCount++;
		shootScript.BulletCount = ShootController.MAX_BULLET_COUNT;
	}
	
	private void RefillTheNitro(){
		boostScript.BoostCount = CarBoostController.MAX_BOOST_COUNT;
		uimanagerScript.OnBoostPowerUp();
		uimanagerScript.nitrosCount++;
	}
	
	/// <summary>
	/// Restores nitro, ammo, fuel and health, and increases each of their UI counters. It does not
	/// turn on the shield.
	/// </summary>
	public void RefillAll(){
		RefillTheNitro ();
		RefillTheAmmo ();
		FillTheFuelBar ();
		RecoverHealth ();
	}
}
