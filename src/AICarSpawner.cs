/*
 * Places pooled enemy cars into one of three lanes ahead of the player. Both generate methods take
 * a car from the ObjectPool on the main camera and activate it. They then move it to the lane's x
 * and the given z, keep its own height, and give its AIController the lane and a random slowSpeed
 * between 1 and 3. GetPos holds the lane-to-x table, which matches the one AIController uses for
 * lane targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class AICarSpawner : MonoBehaviour {
	
	public int aiCarCount;					// Takes care of the count of ai Cars spawned. 
	public int aiCarsMax; 					// Maximum number of cars which is spawned. 
	public int bashedCars;					// Keeps track of cars bashed by the player. 
	private List<Transform> enemyCarsList;	// List of ai cars instantiated. 
	private ObjectPool eCarsObjPool;		// This takes care of pooling the ai cars. 

	void Awake() {
		
		aiCarsMax = 0; 
		aiCarCount = 0; 
		bashedCars = 0; 

		// The pool is looked up on Camera.main, so the main camera must carry an ObjectPool before
		// any car can be generated.
		eCarsObjPool = Camera.main.GetComponent<ObjectPool>(); 
	}
	
	/// <summary>
	/// This method tells us to instantiate a shooting ai at the specified position (i.e) front of player. 
	/// </summary>
	/// <param name="laneNo">Lane no.</param>
	/// <param name="pos">Position of instantiation.</param>
	public void GenerateShootCar(int laneNo, Vector3 pos) {

		Transform eCar = eCarsObjPool.GetEnemyCarInstance_shoot(); 

		// A null instance means nothing is activated and no lane is assigned for this call.
		if(eCar != null) {
			
			Vector3 vecPos = GetPos(pos, laneNo);

			eCar.gameObject.SetActive(true);

			// Only x and z come from GetPos; y keeps the car's current height because GetPos
			// always returns y as zero.
			Vector3 tempPos = new Vector3(vecPos.x, eCar.transform.position.y, vecPos.z);
			eCar.transform.position = tempPos;

			// laneNo is cast straight to the lane enum, so only 1, 2 and 3 match a named lane.
			eCar.gameObject.GetComponent<AIController>().currLane = (AIController.AICarLane) laneNo;
			eCar.gameObject.GetComponent<AIController>().slowSpeed = UnityEngine.Random.Range(1.0f, 3.0f);
		}
	}
	
	/// <summary>
	/// This method tells us to instantiate a car which has to be bashed by the player. 
	/// </summary>
	/// <param name="laneNo">Lane no.</param>
	/// <param name="pos">Position.</param>
	public void GenerateBashCar(int laneNo, Vector3 pos) {

		Transform eCar = eCarsObjPool.GetEnemyCarInstance_bash(); 

		if(eCar != null) {
			
			Vector3 vecPos = GetPos(pos, laneNo);
			
			eCar.gameObject.SetActive(true);
			
			Vector3 tempPos = new Vector3(vecPos.x, eCar.transform.position.y, vecPos.z);
			eCar.transform.position = tempPos;

			eCar.gameObject.GetComponent<AIController>().currLane = (AIController.AICarLane) laneNo;
			eCar.gameObject.GetComponent<AIController>().slowSpeed = UnityEngine.Random.Range(1.0f, 3.0f);
		}
	}
	
	/// <summary>
	/// Gets the position of the car to be instantiated. 
	/// </summary>
	/// <returns>The position.</returns>
	/// <param name="pos">Position.</param>
	/// <param name="lane">Lane.</param>
	private Vector3 GetPos(Vector3 pos, int lane) {

		Vector3 vecPos = Vector3.zero; 

		// Lane 1 maps to x -4.5, lane 2 to 0 and lane 3 to 4.5. Any other number falls to default
		// and returns Vector3.zero, which drops pos.z too, so lane 0 would place the car at x 0, z
		// 0.
		switch(lane) {
		case 1 : 
			vecPos = new Vector3(-4.5f, 0.0f, pos.z); 
			break; 

		case 2 : 
			vecPos = new Vector3(0.0f, 0.0f, pos.z); 
			break; 

		case 3 : 
			vecPos = new Vector3(4.5f, 0.0f, pos.z);
			break; 

		default : break; 
		}

		return vecPos; 
	}
}
