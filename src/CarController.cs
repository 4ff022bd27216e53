/*
 * Drives the player car: each frame Update turns device tilt into a lateral lane target
 * (direction.x, kept within -6..6), eases the transform toward it, turns and spins the wheels and
 * feeds the animator. FixedUpdate then pushes the rigidbody forward with a force built from
 * speedFactor, which UpdateThrottle derives from the speed level. Enemy collisions and bullet,
 * traffic and obstacle triggers lower health. UpdateDamage then swaps the damage look and, below
 * 0.1, PlayDeadAnimation stops the car, sets isDead and calls GameOver a second later. Start must
 * cache the sibling components before any other method runs.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
	
	#region Public Members
	
	public bool isDead				=	false;
	
	public Transform frontLeft,frontRight,rearRight,rearLeft;
	
	public Transform frontLeftT, frontRightT;
	
	private float reloadTime		=	0.2f;  // reload time of bullets

	private float petrol			=	1.0f;  // the petrol avaiable in the car input between 0&1

	private float health			=	1.0f;  // health of the car input between 0&1

	/// <summary>
	/// Scales the device's x tilt for both steer and the animator Direction; a tilt of 0.4 gives
	/// steer 1.0.
	/// </summary>
	public float acclerometerSenstivity = 2.5f;
	
	/// <summary>
	/// Scales how fast the lane target moves: with steer 1 and a 0.02 s frame, direction.x moves 1
	/// × 10 × 0.02 = 0.2 units.
	/// </summary>
	public float senstivityFactor		=	10f;

	public float maxSteer				=	30f;

	public float directionDampTime		=	0.5f;

	public float maxEnginePower		=	2500f;

	public float range = 10.0f;
		
	#endregion
	public enum CarMode
	{
		Normal,
		Boost
	};
	/// <summary>
	/// UpdateThrottle maps each level to a speedFactor, from 18 for VEasy up to 40 for Difficult.
	/// </summary>
	private enum CarSpeedLevel
	{
		VEasy,
		Easy,
		Medium,
		Hard,
		Difficult,

	};
	
	#region Private Members
	private Animator carAnim;
	
	private float bodyMass;
	
	private float throttle			=	0;
	private float throttleForce		=	0;
	private float currentEnginePower=	0;	
	
	private float steer				=	0f;
	
	/// <summary>
	/// Only x is used, as the lane target.
	/// </summary>
	private Vector3 direction;
	
	private float speed				=	0;
	private float torque			=	0f;

	private float steerAngle		=	0f;
	
	private Transform[] wheelTransforms;
	
	private Vector3 rotationVector;
	
	private float animDirection		=	0f;

	
	private float xpos				=	0;

	private float lastShotTime		=	0;
	
	private bool isWithInLimits		=	false;
	private bool stopCarPhysics		=	false;
	private bool hitByTraffic		=	false;
	private bool fuelFinished		=	false;
	[SerializeField]
	private CarSpeedLevel currentSpeed;
	private float speedFactor		=	0f;
	
	
	private ShootController shootControl;
	private CarBoostController boostControl;
	private SparksController sparkControl;
	private SkidMarksController skidmarkControl;

	private CarDamageController carDamageControl;
	private AIController npcCarScript	=	null;
	private SuryaAnimController suryaControl;
	private UIManager uiManagerScript;
	private PowerUpsController powerUpsScript;
	private Runner runnerScript;
	private Camera slowMoCam;
	private Animation slowMotionAnim;
	private bool controlsOn			=	false;

	private GameObject[] muzzle;

	
	private CarManager carType;	

	public CarMode currentMode;

	public RaycastHit hit;

	[SerializeField]
	private AnimationClip[] clips;

	private int leftHitNameHash;
	#endregion
	
	#region Public Properties
	
	public float Speed
	{
		get {return speed;}
		set {speed = value;}
	}
	
	public float ThrottleForce
	{
		get {return throttleForce;}
		set {throttleForce = value;}
	}
	/// <summary>
	/// Negative values are stored as 0; there is no upper clamp.
	/// </summary>
	public float CarPetrol 
	{
		get {return petrol;}
		
		set 
		{
			if(value <0)
			{
				petrol = 0;
			}
			else
				petrol = value;
		}
	}
	
	public float Surya_Health
	{
		get{return health;}
		
		set 
		{
			if(value < 0)
				value = 0;
			
			health = value;
			
		}
	}
	
	#endregion
	
	#region Public Methods
	
	/// <summary>
	/// Fires only when more than reloadTime (0.2 s) has passed since the last shot and bullets
	/// remain. The car's forward velocity is handed to the shot, and the shot time restarts the
	/// cooldown.
	/// </summary>
	public void ShootCar()
	{
		if(Time.time > (lastShotTime + reloadTime) && (shootControl.BulletCount > 0))
		{
			shootControl.Shoot(rigidbody.velocity.z,true);
			lastShotTime		=	Time.time;
			suryaControl.PlayShootAnim(Time.time);

		}
	}
	
	public int Get_BulletCount
	{
		get
		{
			return shootControl.BulletCount;
		}
	}
	
	public void BoostCar()
	{
		if(boostControl.BoostCount > 0)
		{
			boostControl.Boost(carAnim);
			boostControl.BoostCount--;
		}
		else
		{
			SoundHandler._instance.Play("Sounds/SFX/noBoost", false, 1);
		}
	}
	
	public int Get_BoostCount
	{
		get
		{
			return boostControl.BoostCount;
		}
	}
	
	/// <summary>
	/// Marking the shield on makes the collision and trigger handlers skip player damage while slow
	/// motion runs.
	/// </summary>
	public void TurnOnSlowMotionCam()
	{
		slowMotionAnim.Play();
		slowMoCam.enabled = true;
		powerUpsScript.isSheildOn = true;
	}

	public void TurnOffSlowMotionCam()
	{
		slowMotionAnim.Stop();
		slowMoCam.enabled = false;
		powerUpsScript.OnSheildEquip();
	}

	/// <summary>
	/// Readies the car for a new run. It clears the death flags, puts the car at the fixed start
	/// point with Normal mode and the Easy level, and re-enables the box collider that
	/// PlayDeadAnimation disables. Controls are left off, so TurnOnControls must follow before
	/// steering works.
	/// </summary>
	public void ResetCarState()
	{
		hitByTraffic		=	false;
		fuelFinished		=	false;
		isDead				=	false;
		currentEnginePower	=	0;
		speedFactor			=	0;
		throttle			=	0;

		transform.position	=	new Vector3(0, 0.8593574f, -161.4f);

		TurnOffControls();

		currentMode			=	CarMode.Normal;
		currentSpeed		=	CarSpeedLevel.Easy;

		carAnim.SetBool("playAgain",true);

		UpdateThrottle();

		carAnim.GetComponent<BoxCollider>().enabled = true;

		powerUpsScript.RefillAll();

		uiManagerScript.TurnOnHealthBar();
		uiManagerScript.ammoCount		=	0;
		uiManagerScript.fuelCount		=	0;
		uiManagerScript.barricadesCount	=	0;
		uiManagerScript.carsBashed		=	0;
		uiManagerScript.potholesCount	=	0;
		uiManagerScript.healthCount		=	0;
		uiManagerScript.nitrosCount		=	0;
		uiManagerScript.trafficCount	=	0;
	}

	#endregion
	
	//////////////////////////////////////////////////////
	
	#region Car Logic
	
	void Start () 
	{
		// Caches every collaborator used by Update and the collision handlers, so the named
		// objects, tags and sibling components must exist.
		carType = GetComponent<CarManager>();
		TurnOffControls();

		slowMoCam = GetComponentInChildren<Camera>();
		slowMoCam.enabled = false;
		slowMotionAnim = slowMoCam.transform.parent.GetComponent<Animation>();

		uiManagerScript = GameObject.Find("UIManager").GetComponent<UIManager>();

		shootControl = gameObject.GetComponent<ShootController>();
		boostControl = gameObject.GetComponent<CarBoostController>();
		sparkControl = gameObject.GetComponent<SparksController>();
		skidmarkControl = GetComponent<SkidMarksController>();
		powerUpsScript = gameObject.GetComponent<PowerUpsController>();
		runnerScript = gameObject.GetComponent<Runner>();
		
		carDamageControl		=	GetComponent<CarDamageController>();

		carAnim					=	gameObject.GetComponentInChildren<Animator>();

		suryaControl			=	GameObject.FindGameObjectWithTag("surya").GetComponent<SuryaAnimController>();
		
		rigidbody.centerOfMass	=	new Vector3(0,-0.5f,0.2f);
		
		// The lane target starts at the car's own position, so the first frame does not jump
		// sideways.
		direction				=	transform.position;
		
		wheelTransforms			=	new Transform[4];
		
		wheelTransforms[0]		=	frontLeft;
		wheelTransforms[1]		=	frontRight;
		wheelTransforms[2]		=	rearLeft;
		wheelTransforms[3]		=	rearRight;
		
		currentMode				=	CarMode.Normal;
		currentSpeed			=	CarSpeedLevel.Easy;

		muzzle				=	new GameObject[2];

		if(carType.currType != CarManager.CarType.Hummer)
			muzzle = GameObject.FindGameObjectsWithTag("Muzzle");
		
		UpdateThrottle();
	}
	
	/// <summary>
	/// Input sets steer and the lane target first. Engine power then comes from the last fixed
	/// step's throttle, the transform is moved, and finally the speed level becomes speedFactor for
	/// the next FixedUpdate.
	/// </summary>
	void Update()
	{		
		UpdateUserInput();
		
		CalculateEnginePower();
		
		UpdateCarPhysics();

		UpdateThrottle();

		suryaControl.SuryaAnimUpdate();

		if(uiManagerScript.isPlayStarted)
			runnerScript.UpdateWaves();

		if(uiManagerScript.isPlayStarted)
			UpdateFuel();
		
		if(carAnim!=null)
		{
			if(controlsOn)
			{
				if(Input.acceleration.x > 0.3f || Input.acceleration.x < 0.3f )
				{
					animDirection	=	Input.acceleration.x * acclerometerSenstivity;	
				}

				//to neutralize car animation. when it has reached lane boundaries.
				if(direction.x == -6f || direction.x == 6f)
				{
					// The clamps in UpdateUserInput set exactly ±6, so this exact comparison
					// matches whenever the car sits on a lane edge.
					animDirection	=	0f;
				}

				carAnim.SetFloat("Direction", animDirection,directionDampTime,Time.deltaTime);
			}
		}

		// Once a transition starts these bools are cleared, so a hit, death or restart plays once
		// instead of firing again.
		if(carAnim.IsInTransition(0))
		{
			carAnim.SetBool("CarHitRight",false);
			carAnim.SetBool("CarHitLeft",false);
			carAnim.SetBool("hitTraffic",false);
			carAnim.SetBool("dead",false);
			carAnim.SetBool("playAgain",false);
		}
	}
	private float clipTime;
	private float stopTime;

	/// <summary>
	/// Runs on every contact frame with an enemy. It drops to VEasy (speedFactor 18) and eases the
	/// lane target toward direction.x + wantedX, clamped to ±6. stopTime grows at twice real time,
	/// so with a 1 s clip the car returns to Easy after 0.5 s of contact.
	/// </summary>
	private void TransfromCar()
	{
		currentSpeed = CarSpeedLevel.VEasy;

		clipTime	= clips[0].length;
		
		direction.x = Mathf.Lerp(direction.x,Mathf.Clamp(wantedX + direction.x,-6f,6f),Time.deltaTime * clips[0].length);
		
		stopTime	+= Time.deltaTime * 2.0f;
		if(stopTime > clipTime)
		{
			currentSpeed = CarSpeedLevel.Easy;
			stopTime = 0;
			carHit = false;
		}
	}


	void CalculateEnginePower()
	{
		currentEnginePower	=	throttle*maxEnginePower;
	}
	
	/// <summary>
	/// Runs every Update, so a speedFactor of 0 set on death is restored on the next frame; the car
	/// then stops only through the isDead checks in FixedUpdate.
	/// </summary>
	void UpdateThrottle()
	{		
		switch(currentSpeed)
		{
		case CarSpeedLevel.VEasy:
		{
			speedFactor = 18f;
		}
			break;
		case CarSpeedLevel.Easy:
		{
			speedFactor = 20f;
		}
			break;
		case CarSpeedLevel.Medium:
		{
			speedFactor = 30f;
		}
			break;
		case CarSpeedLevel.Hard:
		{
			speedFactor = 35f;
		}
			break;
		case CarSpeedLevel.Difficult:
		{
			speedFactor = 40f;
		}
			break;
		}



	}
	
	/// <summary>
	/// Steer is refreshed only above speed 5 with controls on; otherwise the previous value stays.
	/// The lane target moves by steer × frame time × senstivityFactor, and at an edge it snaps to
	/// ±6 and steer is zeroed.
	/// </summary>
	void UpdateUserInput()
	{
		if(Speed > 5.0f && controlsOn && (Input.acceleration.x > 0.2f || Input.acceleration.x < 0.2f))
		{
			steer	=	Input.acceleration.x*acclerometerSenstivity;
		}
		
		//if direction(Lane) exceeds the maximum and minmum then commit movement change.
		if(direction.x >= -6.0f && direction.x <=6.0f)
		{
			direction	+= steer*Vector3.right*Time.deltaTime*senstivityFactor;
			
			// Steering above 0.98, a tilt of about 0.39, leaves skid marks and plays the screech.
			if(Mathf.Abs(steer) > .98f)
			{
				skidmarkControl.ShowSkidMarks();
				SoundHandler._instance.Play("Sounds/SFX/SWIFT_SCREECH", false, 0.1f);
			}
				
			if(direction.x >=	6.0f)
			{
				direction.x		=	6.0f;
				steer = 0;
			}
			else if (direction.x <= -6.0f)
			{
				direction.x		=	-6.0f;
				steer = 0;
			}	
		}
		
		// Lerp clamps its factor to 1; at 0.02 s per frame the car covers 40% of the remaining gap
		// each frame.
		xpos		=	Mathf.Lerp(transform.position.x,direction.x,Time.deltaTime*20f);
		
		steerAngle	=	steer*maxSteer;
		
		frontLeftT.localEulerAngles		=	new Vector3(0, steerAngle, 0);
		
		frontRightT.localEulerAngles	=	new Vector3(0, steerAngle, 0);
		
		// Spin in degrees grows with forward speed: 10 m/s at 0.02 s gives 4° per frame.
		rotationVector		=	Vector3.right*rigidbody.velocity.z*Time.deltaTime*20;
		
		wheelTransforms[0].Rotate(rotationVector);
		wheelTransforms[1].Rotate(rotationVector);
		wheelTransforms[2].Rotate(rotationVector);
		wheelTransforms[3].Rotate(rotationVector);

		if(carType.currType != CarManager.CarType.Hummer)
		{
			if(suryaControl.isShooting)
				muzzle[0].renderer.enabled = true;
			else
				muzzle[0].renderer.enabled = false;
		}

	}
	
	/// <summary>
	/// Drains (1 - mileage) × 0.05 per second, so mileage 0.5 empties a full tank in 40 s.
	/// fuelFinished makes the death run only once.
	/// </summary>
	private void UpdateFuel()
	{
		CarPetrol -=  Mathf.Clamp01(((1 - carType.mileageValue) * 0.05f) * Time.deltaTime);
		
		// fuel completed
		if(CarPetrol <= 0.001f && !fuelFinished)
		{
			speedFactor		=	0.0f;
			fuelFinished = true;
			PlayDeadAnimation();

		}
	}

	public void RefillFuel()
	{
		CarPetrol = 1;
	}
	#endregion


	/// <summary>
	/// Eases the body yaw toward steerAngle and applies only the eased x, leaving y and z to the
	/// rigidbody.
	/// </summary>
	void UpdateCarPhysics()
	{
		Quaternion steering		=	Quaternion.Lerp(transform.rotation,Quaternion.Euler(new Vector3(0f,steerAngle,0f)),10*Time.deltaTime);
		
		transform.rotation		=	steering;
		
		transform.position		=	new Vector3(xpos,transform.position.y,transform.position.z);
	}
	
	/// <summary>
	/// Inside FixedUpdate Time.deltaTime equals the fixed step. Take speedFactor 20 and a 0.02 s
	/// step: throttle is 0.4, which gives engine power 1000 and a force of 1000 × mass, scaled by
	/// 0.02 to 20 × mass.
	/// </summary>
	private void FixedUpdate()
	{
		throttle			=	Time.deltaTime*speedFactor;

		throttleForce		=	Mathf.Sign(throttle)*currentEnginePower*rigidbody.mass;
		
		speed				=	rigidbody.velocity.magnitude;

		if(currentMode == CarMode.Normal && !isDead)
		{
			rigidbody.AddForce(transform.forward*Time.fixedDeltaTime*throttleForce,ForceMode.Force);
		}
		
		else if(currentMode == CarMode.Boost && !isDead)
		{
			
			rigidbody.AddForce(transform.forward*Time.fixedDeltaTime*throttleForce*boostControl.BoostFactor,ForceMode.VelocityChange);
		}
		
	}
	
	/// <summary>
	/// The first contact normal's x sign picks the hit side, plays it on both cars and sets wantedX
	/// for the shove in TransfromCar. A negative z also plays the enemy's back hit, and a newly
	/// cached enemy gets a random slow speed of 0.9–1.2.
	/// </summary>
	void OnCollisionStay(Collision other)
	{
		if(other.collider.tag.Equals("Enemy"))
		{
			if(npcCarScript==null || npcCarScript.transform != other.transform)
			{
				npcCarScript = other.transform.GetComponent<AIController>();
				npcCarScript.slowSpeed = Random.Range(0.9f,1.2f);
			}


			if(other.contacts[0].normal.x < 0f)
			{
				PlayCarHit(true);
				npcCarScript.PlayHitLeft();
				wantedX = -10f;
			}

			if(other.contacts[0].normal.x > 0f)
			{
				PlayCarHit(false);
				npcCarScript.PlayHitRight();
				wantedX = 10f;
			}

			if(other.contacts[0].normal.z < 0f)
			{
				npcCarScript.PlayHitBack();
			}
			
			npcCarScript.UpdateDamage();

			carHit = true;

			TransfromCar();
			sparkControl.GenerateSparks(other.contacts[0].point);
		}
	}
	
	
	/// <summary>
	/// Each new enemy collision costs that enemy strenthValue health. Without a shield, and while
	/// the enemy is alive, the player also loses damageFactor / (strenthValue × 20); for example
	/// 0.1 / (2 × 20) = 0.0025.
	/// </summary>
	void OnCollisionEnter(Collision other)
	{
		if(!powerUpsScript.isSheildOn && other.transform.tag.Equals("Enemy"))
		{
			
			if(npcCarScript==null || npcCarScript.transform != other.transform){
				npcCarScript = other.transform.GetComponent<AIController>();
			}
			
			npcCarScript.AIHealth -= carType.strenthValue;
			npcCarScript.UpdateDamage();

			SoundHandler._instance.Play("Sounds/SFX/CAR_BANG_BOOT",false);
			
			if(!npcCarScript.enemyDead)
			{
				Surya_Health -= carType.damageFactor/(carType.strenthValue * 20);
			}
			
			UpdateDamage();
		}
		else
		if(other.transform.tag.Equals("Enemy"))
		{
			if(npcCarScript==null || npcCarScript.transform != other.transform){
				npcCarScript = other.transform.GetComponent<AIController>();
			}

			npcCarScript.AIHealth -= carType.strenthValue;
			npcCarScript.UpdateDamage();

			SoundHandler._instance.Play("Sounds/SFX/CAR_BANG_BOOT",false);
		}
	}
	
	/// <summary>
	/// Clearing the cache makes the next contact look up the AI script again and re-roll its slow
	/// speed.
	/// </summary>
	void OnCollisionExit(Collision other)
	{
		npcCarScript = null;
	}
	
	
	/// <summary>
	/// (0.3, 0.5] gives partial damage and (0.1, 0.3) full damage. Below 0.1 the car blasts and
	/// dies; a health of exactly 0.3 or 0.1 matches no branch.
	/// </summary>
	private void UpdateDamage()
	{
		if(Surya_Health <= 0.5f && Surya_Health > 0.3f)
		{
			carDamageControl.ChangeMesh(CarDamageController.damage_types.partialDamage);
		}

		else if(Surya_Health < 0.3f && Surya_Health > 0.1f)
		{
			carDamageControl.ChangeMesh(CarDamageController.damage_types.fullDamage);

		}
		else if(Surya_Health < 0.1f)
		{
			carDamageControl.ChangeMesh(CarDamageController.damage_types.blast);
			
			PlayDeadAnimation();
		}

	}

	/// <summary>
	/// Traffic deaths set hitTraffic, fuel deaths set no animation bool, and other deaths set dead.
	/// GameOver is invoked one second later.
	/// </summary>
	private void PlayDeadAnimation()
	{
		speedFactor = 0;
		carAnim.GetComponent<BoxCollider>().enabled = false;
		TurnOffControls();
		if(hitByTraffic)
		{
			carAnim.SetBool("hitTraffic",true);
		}
		else if(!fuelFinished)
		{
			carAnim.SetBool("dead",true);
		}
		isDead			=	true;

		Invoke("GameOver",1f);
	}

	public void TurnOnControls()
	{
		controlsOn = true;
	}

	public void TurnOffControls()
	{
		controlsOn = false;
	}

	private void GameOver()
	{
		uiManagerScript.GameOver();
	}

	private void PlayCarHit(bool isRight)
	{
		if(isRight)
		{
			carAnim.SetBool("CarHitRight",true);
		}
		else
		{
			carAnim.SetBool("CarHitLeft",true);
		}
	}
	

	private Vector3 p1,p2;

	private bool carHit = false;
	private float wantedX;
	//////////////////////////
	public Material mat;

	private Transform shape;
	/// <summary>
	/// Shows a capsule covering a sphere of the given radius swept from the p1–p2 segment along dir
	/// for distance. The primitive is built once without its collider and reused on later calls.
	/// </summary>
	private void RenderVolume(Vector3 p1, Vector3 p2, float radius, Vector3 dir, float distance) {
		if(!shape) {
			shape = GameObject.CreatePrimitive(PrimitiveType.Capsule).transform;
			Destroy(shape.collider);
			shape.renderer.material = mat;
		}
		
		Vector3 s;
		// Welp, capsules are scaled 2x in their xz plane in Unity. No idea why.
		float d = 2.0f * radius;
		s.x = d;
		
		// Cylinder is 2 units high by default
		s.y = Vector3.Distance(p2, p1) + d;
		
		s.z = distance + d;
		
		shape.localScale = s;
		shape.position = ((p1 + p2) + (dir.normalized * distance)) / 2.0f;
		shape.rotation = Quaternion.LookRotation(dir, (p2 - p1));
		shape.renderer.enabled = true;
	}	

	
	/// <summary>
	/// An enemy bullet is deactivated and, without a shield, costs damageFactor health. Traffic and
	/// both obstacle tags drop health straight to 0 and flag hitByTraffic, so UpdateDamage ends the
	/// run with the traffic animation.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.tag.Equals("EBullet"))
		{
			other.gameObject.SetActive(false);
			
			
			if(!powerUpsScript.isSheildOn)
			{
				Surya_Health -= carType.damageFactor;
				
				UpdateDamage();
			}

		}
		else if(other.tag.Equals("Traffic") || other.tag.Equals("ObstacleP") || other.tag.Equals("ObstacleB"))
		{
			if(!powerUpsScript.isSheildOn)
			{
				Surya_Health = 0f;
				
				hitByTraffic = true;
				
				UpdateDamage();
			}		
		}
	}

}
