/*
 * Creates reusable game objects once in Awake and hands them out on request, so gameplay code
 * reuses instances instead of creating and destroying them. For each kind of object, Awake makes a
 * fixed number of copies, parents them under a container found in the scene, and deactivates them.
 * The getters return the first inactive instance in a list, and the caller activates and positions
 * it. Setting an instance inactive again makes it available for reuse. Sparks are the one pool
 * that grows when it is empty. ResetPools deactivates most pools and puts the road sets back in
 * place.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour {
	[SerializeField]
	private Transform
					playerBullet;

	[SerializeField]
	private Transform
					enemyBullet;

	/// <summary>
	/// Container transforms that pooled instances are parented under. Awake overwrites any
	/// inspector value by finding scene objects by name, so those objects must exist before Awake
	/// runs.
	/// </summary>
	[SerializeField]
	private Transform
					playerBulletPool,
					enemyBulletPool;

	[SerializeField]
	private Transform
					enemyCar_shoot;

	[SerializeField]
	private Transform
					enemyCar_bash;

	[SerializeField]
	private Transform
					enemyCarsPool_shoot,
					enemyCarsPool_bash;

	[SerializeField]
	private Transform
					sparksPrefab,
					sparksPool;

	[SerializeField]
	private Transform
					taxisPool,
					busesPool;

	[SerializeField]
	private Transform
					barricadesPool;

	[SerializeField]
	private Transform
					potHolesPool;

	[SerializeField]
	private Transform
					roadsPool;

	[SerializeField]
	private Transform
					powerUpsPool;

	/// <summary>
	/// One list per pool, holding every instance ever created for it; whether an instance is in use
	/// is tracked only by its active state, not by removing it from the list.
	/// </summary>
	private List<Transform>
					playerBulletList,
					enemyBulletList, enemyCarsList_shoot, enemyCarsList_bash, sparksList,
					taxisList,busesList, barricadesList, potHolesList, powerUpsList;

	/// <summary>
	/// The two road sets are not handed out by activity state; they stay active and are only
	/// repositioned by ResetRoadPos.
	/// </summary>
	public List<Transform> roadsList;

	private AICarSpawner aiCarSpawnerScript;
	private LoadAndUpdateCar loadNUpdateScript;
	/// <summary>
	/// numberOfBullets sizes both the player and the enemy bullet pools. Taxis, buses, barricades,
	/// potholes and power-ups use the literal counts 5, 6, 6, 5 and 5 in Awake instead.
	/// </summary>
	private int numberOfBullets = 10;
	private int numberOfEnemyCars_shoot = 4;
	private int numberOfEnemyCars_bash=4;
	private int numberOfSparks = 40;

	void Awake () {
		playerBulletPool = GameObject.Find("PlayerBulletPool").transform;
		enemyBulletPool = GameObject.Find("EnemyBulletPool").transform;
		sparksPool = GameObject.Find("SparksPool").transform;
		taxisPool = GameObject.Find("TaxisPool").transform;
		busesPool = GameObject.Find("BusesPool").transform;
		barricadesPool = GameObject.Find("BarricadesPool").transform;
		potHolesPool = GameObject.Find("PotHolesPool").transform;
		roadsPool = GameObject.Find("RoadSetsToLoop").transform;
		powerUpsPool = GameObject.Find ("PowerUpsPool").transform;

		// Finds the object tagged Player and reads its AICarSpawner component.
		aiCarSpawnerScript=GameObject.FindGameObjectWithTag("Player").transform.GetComponent<AICarSpawner>();

		enemyCarsPool_shoot = GameObject.Find ("EnemyCarsPool/ShootCarsPool").transform;
		enemyCarsPool_bash = GameObject.Find ("EnemyCarsPool/BashCarsPool").transform;

		// Only ResetPools uses this, to reload the current car type after a reset.
		loadNUpdateScript = GameObject.Find("Surya Cars").GetComponent<LoadAndUpdateCar>();

		playerBulletList = new List<Transform>();
		for(int i = 0; i < numberOfBullets; i++) {
				// Each copy is parented and deactivated before it is added, so every list starts
				// out fully available to the getters.
				Transform tempBullet =  Instantiate(playerBullet) as Transform;
				tempBullet.transform.parent=playerBulletPool;
				tempBullet.gameObject.SetActive(false);

				playerBulletList.Add(tempBullet);
		}

		enemyBulletList = new List<Transform>();
		for(int i = 0; i < numberOfBullets; i++) {
			Transform tempBullet =  Instantiate(enemyBullet) as Transform;
			tempBullet.transform.parent=enemyBulletPool;
			tempBullet.gameObject.SetActive(false);
			enemyBulletList.Add(tempBullet);
		}

		enemyCarsList_shoot = new List<Transform>();
		for(int i = 0; i < numberOfEnemyCars_shoot; i++) {
			Transform tempEnemyCar =  Instantiate(enemyCar_shoot) as Transform;
			tempEnemyCar.transform.parent = enemyCarsPool_shoot;
			tempEnemyCar.gameObject.SetActive(false);
			enemyCarsList_shoot.Add(tempEnemyCar);
		}

		enemyCarsList_bash = new List<Transform>();
		for(int i = 0; i < numberOfEnemyCars_bash; i++) {
			Transform tempEnemyCar =  Instantiate(enemyCar_bash) as Transform;
			tempEnemyCar.transform.parent = enemyCarsPool_bash;
			tempEnemyCar.gameObject.SetActive(false);
			enemyCarsList_bash.Add(tempEnemyCar);
		}

		sparksList = new List<Transform>();
		for(int i = 0; i < numberOfSparks; i++) {
			Transform spark =  Instantiate(sparksPrefab) as Transform;
			spark.transform.parent = sparksPool;
			spark.gameObject.SetActive(false);
			sparksList.Add(spark);
		}

		taxisList=new List<Transform>();
		for(int i=0;i<5;i++){
			// Unlike the serialized prefabs above, these are loaded from Resources by path at
			// runtime.
			GameObject temp=Instantiate(Resources.Load("Prefabs/Taxi") as GameObject) as GameObject;
			temp.transform.parent=taxisPool;
			temp.SetActive(false);
			taxisList.Add(temp.transform);
		}

		busesList=new List<Transform>();
		for(int i=0;i<6;i++){
			GameObject temp=Instantiate(Resources.Load("Prefabs/Bus") as GameObject) as GameObject;
			temp.transform.parent=busesPool;
			temp.SetActive(false);
			busesList.Add(temp.transform);
		}

		barricadesList=new List<Transform>();
		for(int i=0;i<6;i++){
			GameObject temp;
			// Alternates the two prefabs: indices 0, 2 and 4 use Barricades1 and indices 1, 3 and
			// 5 use Barricades2, which gives three of each.
			if(i%2==0){
				temp=Instantiate(Resources.Load("Prefabs/Barricades1") as GameObject) as GameObject;
			}else{
				temp=Instantiate(Resources.Load("Prefabs/Barricades2") as GameObject) as GameObject;
			}
			temp.transform.parent=barricadesPool;
			temp.SetActive(false);
			barricadesList.Add(temp.transform);
		}

		potHolesList=new List<Transform>();
		for(int i=0;i<5;i++){
			GameObject temp=Instantiate(Resources.Load("Prefabs/ManHole") as GameObject) as GameObject;
			temp.transform.parent=potHolesPool;
			temp.SetActive(false);
			potHolesList.Add(temp.transform);
		}

		//road Init
		roadsList=new List<Transform>();
		// The road sets are never deactivated; both are added in this order, so each one's list
		// index sets its offset in ResetRoadPos.
		GameObject road1=Instantiate(Resources.Load("Prefabs/R_set_01") as GameObject) as GameObject;
		GameObject road2=Instantiate(Resources.Load("Prefabs/R_set_02") as GameObject) as GameObject;
		road1.transform.parent=roadsPool;
		road2.transform.parent=roadsPool;
		roadsList.Add(road1.transform);
		roadsList.Add(road2.transform);

		ResetRoadPos();
		//	road init end

		powerUpsList=new List<Transform>();
		for(int i=0;i<5;i++){
			GameObject temp=Instantiate(Resources.Load("Prefabs/powerUp") as GameObject) as GameObject;
			temp.gameObject.SetActive(false);
			temp.transform.parent=powerUpsPool;
			powerUpsList.Add(temp.transform);
		}

	}

	/// <summary>
	/// Places road i at x = 100*i and y = 5000, so R_set_01 goes to (0, 5000, 0) and R_set_02 goes
	/// to (100, 5000, 0).
	/// </summary>
	void ResetRoadPos(){
		for (int i = 0; i < roadsList.Count; i++) {
			roadsList[i].position=new Vector3(100*i,5000,0);
		}
	}

	void Start () {
	
	}
	
	/// <summary>
	/// Returns the first inactive power-up, or null when all five are active.
	/// </summary>
	public Transform GetPowerUp(){
		foreach(Transform t in powerUpsList){
			if(!t.gameObject.activeInHierarchy){
				return t;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Only the exact strings "PBullet" and "EBullet" select a pool; any other string returns null,
	/// as does a selected pool whose ten bullets are all active.
	/// </summary>
	public Transform GetBulletInstance(string type) {
		if(type.Equals("PBullet")) {
				foreach(Transform t in playerBulletList) {
						if(!t.gameObject.activeInHierarchy) {
								return t;
						}
				}
				
		} else if(type.Equals("EBullet")) {
			foreach(Transform t in enemyBulletList) {
				if(!t.gameObject.activeInHierarchy) {
					return t;
				}
			}
		}
		
		return null;
	}

	public Transform GetEnemyCarInstance_shoot() {
		foreach(Transform t in enemyCarsList_shoot) {
				if(!t.gameObject.activeInHierarchy) {
						return t;
				}
		}
		return null;
	}

	public Transform GetEnemyCarInstance_bash() {
		foreach(Transform t in enemyCarsList_bash) {
				if(!t.gameObject.activeInHierarchy) {
						return t;
				}
		}
		return null;
	}

	/// <summary>
	/// When all sparks are active, this creates a new one instead of returning null, so the list
	/// can grow past 40 and keeps the extra instance for later reuse.
	/// </summary>
	public Transform GetSparksInstance() {
		foreach(Transform t in sparksList) {
				if(!t.gameObject.activeInHierarchy) {
						return t;
				}
		}

		Transform spark =  Instantiate(sparksPrefab) as Transform;
		spark.transform.parent = sparksPool;
		sparksList.Add(spark);
		return spark;
	}

	public Transform GetTaxi() {
		foreach(Transform t in taxisList) {
				if(!t.gameObject.activeInHierarchy) {
						return t;
				}
		}
		
		return null;
	}
	
	public Transform GetBus() {
		foreach(Transform t in busesList) {
				if(!t.gameObject.activeInHierarchy) {
						return t;
				}
		}
		
		return null;
	}

	public Transform GetBarricade() {
		foreach(Transform t in barricadesList) {
				if(!t.gameObject.activeInHierarchy) {
						return t;
				}
		}
		
		return null;
	}

	public Transform GetPotHole() {
		foreach(Transform t in potHolesList) {
				if(!t.gameObject.activeInHierarchy) {
						return t;
				}
		}
		
		return null;
	}

	/// <summary>
	/// Deactivates every instance in each pool except sparks and roads, so the other pools are
	/// fully available again.
	/// </summary>
	public void ResetPools(){
		foreach(Transform t in potHolesList) {
			t.gameObject.SetActive(false);
		}
		foreach(Transform t in barricadesList) {
			t.gameObject.SetActive(false);
		}
		foreach(Transform t in busesList) {
			t.gameObject.SetActive(false);
		}
		foreach(Transform t in taxisList) {
			t.gameObject.SetActive(false);
		}
		foreach(Transform t in enemyCarsList_shoot) {
				t.gameObject.SetActive(false);
		}
		foreach(Transform t in enemyCarsList_bash) {
				t.gameObject.SetActive(false);
		}
		foreach(Transform t in playerBulletList) {
				t.gameObject.SetActive(false);
		}
		foreach(Transform t in enemyBulletList) {
				t.gameObject.SetActive(false);
		}
		foreach(Transform t in powerUpsList) {
			t.gameObject.SetActive(false);
		}

		// Roads are moved back to their starting positions, and then the current car type is
		// reloaded through LoadAndUpdateCar.
		ResetRoadPos();
		loadNUpdateScript.LoadCurrentCarType ();
	}
}
