/*
 * Runs an endless road: recycles pooled road sets ahead of the car, schedules waves of obstacles
 * and enemy cars by distance, and places power-ups biased toward what the player lacks. Start
 * caches sibling components and scene pools. UpdateWaves is public and must be called by another
 * component. Each time the car's z passes waveChangeDistance, WaveGeneration fills and shuffles
 * obstaclesList and aiCarsList and sets the spawners' counters. UpdateWaves then spreads those
 * items evenly over the next waveDistanceOffset units, taking each list from its end.
 * OnTriggerEnter moves road sets and spawns power-ups when spawn triggers are hit.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Runner : MonoBehaviour {

	/// <summary>
	/// Countdown index into objPoolScript.roadsList. It cycles from the list's count down to 1 and
	/// then starts over.
	/// </summary>
	[SerializeField]
	private int count;
	private Transform nextRoadSet;
	private Transform trafficTaxi,trafficBus;
	private Transform potHole,barricade;
	private List<Vector3> trafficPosList;
	private Transform roadSetsPool;
	private AICarSpawner aiCarSpawner;
	private ObstacleSpawner obsSpawner;
	[SerializeField]
	private Transform[] roadSets;
	public int trafficVehicleLaneNo;
	public Transform enemyCarsPool;
	private PowerUpsController pUpsController;
	private CarController carScript;
	private ShootController shootScript;
	private CarDamageController carDamageScript;
	private CarBoostController boostScript;
	private ObjectPool objPoolScript;
	private UIManager uiManagerScript;
	void Start () {
		
		//Variables Init
		waveChangeDistance = 50f;
		// The first wave starts once z passes 50. Each later threshold lies 1000 further on (1050,
		// 2050, ...).
		waveDistanceOffset = 1000f;
		obstaclesList = new List<ObstacleType>();
		aiCarsList = new List<AiCarType>();
		recentPowers = new List<powers>();
		roadSetsPool = GameObject.Find("RoadSetsToLoop").transform;
		trafficPosList = new List<Vector3>();
		aiCarSpawner = gameObject.GetComponent<AICarSpawner>();
		obsSpawner = gameObject.GetComponent<ObstacleSpawner>();
		enemyCarsPool = GameObject.Find("EnemyCarsPool").transform;
		pUpsController = gameObject.GetComponent<PowerUpsController>();
		carScript = gameObject.GetComponent<CarController>();
		shootScript = gameObject.GetComponent<ShootController>();
		carDamageScript = gameObject.GetComponent<CarDamageController>();
		boostScript = gameObject.GetComponent<CarBoostController>();
		// The road pool sits on the main camera. CreateRoadSets reads it, so it must be assigned
		// before that call.
		objPoolScript = Camera.main.GetComponent<ObjectPool>();
		uiManagerScript = GameObject.Find("UIManager").GetComponent<UIManager>();
		// GetActiveAIcarsCount scans these two pools to count live enemies.
		shootCarPool = GameObject.Find("EnemyCarsPool/ShootCarsPool").transform;
		bashCarPool = GameObject.Find("EnemyCarsPool/BashCarsPool").transform;
		CreateRoadSets();

	}

   	 void CreateRoadSets()
	{
		// Starting at the pool size means the last road set in the list is moved first.
		count = objPoolScript.roadsList.Count;
	}

	//Update Start
	public void UpdateWaves()
	{
		// Progress is measured as the car's world z position.
		float playerDist = transform.position.z;
		
		//if player neared next wave distance
		if(playerDist > waveChangeDistance)
			changeWave = true;
		
		if(changeWave)
		{
			// Obstacle and enemy pacing below is measured from this wave start point.
			lastCheckPointDistance = playerDist;
			// The threshold moves up by one offset per wave, so at most one wave starts per call.
			waveChangeDistance += waveDistanceOffset;
			changeWave = false;
			// curWaveNo is passed before WaveGeneration increments it, so the first wave uses case
			// 0.
			WaveGeneration(curWaveNo);
		}
		
		//check for obstacle placement if obstacles are left to place
		if(obsSpawner.obstaclesCount != 0)
		{
			// The k-th placement waits for k/N of the wave span. Example: with 5 obstacles and 3
			// left, checkDist = start + 1000 * (5-3)/5 = start + 400. The first item (0 placed)
			// fires right at the wave start.
			float checkDist = lastCheckPointDistance + ((waveDistanceOffset * ((float)(obstaclesList.Count - obsSpawner.obstaclesCount)/(float)obstaclesList.Count)));
			if(playerDist > checkDist)
			{
				// The integer Random.Range excludes its max, so the lane is 1, 2 or 3. It stays in
				// trafficLane so enemy cars and power-ups can pick a different lane.
				trafficLane = Random.Range(1,4);
				// Items are taken from the end of the shuffled list, indexed by the remaining
				// count.
				switch(obstaclesList[obsSpawner.obstaclesCount - 1])
				{
					case ObstacleType.BARRY :
						// Obstacles appear 200 units ahead of the car.
						obsSpawner.PlaceBarricade(transform.position + Vector3.forward * 200,trafficLane);
						obsSpawner.obstaclesCount--;
						break;
					
					case ObstacleType.POTHOLE :
						obsSpawner.PlacePotHole(transform.position + Vector3.forward * 200,trafficLane);
						obsSpawner.obstaclesCount--;
						break;
						
					case ObstacleType.TRAFFIC :
						obsSpawner.PlaceTraffic(transform.position + Vector3.forward * 200,trafficLane);
						obsSpawner.obstaclesCount--;
						break;
				}
			}
		}
		
		if(aiCarSpawner.aiCarCount != 0)
		{
			// Same even pacing as obstacles, over the enemy list.
			float checkDistAI = lastCheckPointDistance + ((waveDistanceOffset * ((float)(aiCarsList.Count - aiCarSpawner.aiCarCount)/(float)aiCarsList.Count)));
			if(playerDist > checkDistAI)
			{
				int aiCarsPresent = GetActiveAIcarsCount();
				// At most four enemies are active at once. When the limit is reached the count is
				// not decremented, so this item is retried on later calls.
				if(aiCarsPresent < 4)
				{
 					int checkLane = GetMeFreeLane(trafficLane);
					switch(aiCarsList[aiCarSpawner.aiCarCount - 1])
					{
						case AiCarType.SHOOT :
							// Enemy cars appear 120 ahead, closer than obstacles.
							aiCarSpawner.GenerateShootCar(checkLane,transform.position + Vector3.forward * 120);
	                        aiCarSpawner.aiCarCount--;
							break;
						
						case AiCarType.BASH :
							aiCarSpawner.GenerateBashCar(checkLane,transform.position + Vector3.forward * 120);
	                        aiCarSpawner.aiCarCount--;
							break;
					}
				}

			}
		}
	}


	public int GetActiveAIcarsCount()
	{
		int cnt = 0;
		foreach(Transform child in shootCarPool)
        {
            if(child.gameObject.activeInHierarchy)
            {
                // Child is active, do stuff
                cnt++;
            }
        }
		foreach(Transform child in bashCarPool)
        {
            if(child.gameObject.activeInHierarchy)
            {
                // Child is active, do stuff
                cnt++;
            }
        }
		  
		return cnt;
	}


	int GetMeFreeLane(int filledLane)
	{
		// Returns a random lane from 1 to 3 other than filledLane. Any value outside 1-3 leaves
		// all three lanes open.
		switch(filledLane)
		{
			case 1 :	return Random.Range(2,4);
			case 2 :	int a =Random.Range(0,2);
						if(a == 0)
							return 1;
						else 
							return 3;
			case 3 :	return Random.Range(1,3);
			default : 	return Random.Range(1,4);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Both tags spawn a power-up. Only spawnRoad also recycles a road set.
		if(other.tag.Equals("spawnRoad") || other.tag.Equals("spawnAI"))
		{
			
			if(other.tag.Equals("spawnRoad"))
			{
				
				// The recycled set goes to the spawnPos child of the trigger's parent.
				Vector3 spawnPos = other.transform.parent.FindChild("spawnPos").position;

				// Every case moves roadsList[count-1]. With 3 sets the order is index 2, 1, 0, 2,
				// and so on. A count above 5 moves nothing but is still decremented.
				switch(count)
				{
                	case 1 : nextRoadSet = objPoolScript.roadsList[count-1];
						 	 nextRoadSet.transform.position = spawnPos; 
						 	 break;
                       
               		case 2 : nextRoadSet = objPoolScript.roadsList[count-1];
						 	 nextRoadSet.transform.position = spawnPos;
						 	 break;
						 
                	case 3 : nextRoadSet = objPoolScript.roadsList[count-1];
						 	 nextRoadSet.transform.position = spawnPos;
						 	 break;
						 
                	case 4 : nextRoadSet = objPoolScript.roadsList[count-1];
						 	 nextRoadSet.transform.position = spawnPos; 
						 	 break;
						 
                	case 5 : nextRoadSet = objPoolScript.roadsList[count-1];
						 	 nextRoadSet.transform.position = spawnPos;
						 	 break;

				}

				count--;
				if(count == 0)
					count = objPoolScript.roadsList.Count;
        	}

			// The power-up goes 130 ahead in a lane other than the last obstacle lane. GetLanePos
			// keeps only z and sets x from the lane.
			int otherLane = GetMeFreeLane(trafficLane);
			Vector3 pos = GetLanePos(transform.position + Vector3.forward * 130,otherLane);
			CreatePowerUps(pos);
		}
	}

	//////////////////
	///CREATE POWERUPS
	//////////////////
	void CreatePowerUps(Vector3 pos)
	{
			// Default odds for 0-9: fuel 40% (0, 1, 2, 4), nos 5, shield 6, recovery 7, ammo 20%
			// (8, 9). A 3 places nothing.
			int rnd = Random.Range(0,10);
			
			
			//bool variables to check whether powerups are already collected recently
			bool chkFuel = false;
			bool chkAmmo = false;
			bool chkRepair = false;
			bool chkNOS = false;
				
			
			// Flags any power-up type among the last five placed. A need-based override below is
			// skipped for a flagged type.
			for(int i = 0;i<recentPowers.Count;i++)
			{
				//set bool if fuel has recently collected
				if(recentPowers[i] == powers.fuel)
					chkFuel = true;
				
				if(recentPowers[i] == powers.ammo)
					chkAmmo = true;
				
				if(recentPowers[i] == powers.recovery)
					chkRepair = true;
				
				if(recentPowers[i] == powers.nos)
					chkNOS = true;
			}
			
			
			// Override priority: fuel below 0.5, then zero bullets, then damage at medium or
			// worse, then zero boost. The first need that is met and not flagged forces its case.
			if(!chkFuel && carScript.CarPetrol < 0.5f)
				rnd = 2;
			else if(!chkAmmo && shootScript.BulletCount == 0)
				rnd = 8;
			else if(!chkRepair && (int)carDamageScript.curDamageState >= (int)DamageState.state.medium)
				rnd = 7;
			else if(!chkNOS && boostScript.BoostCount == 0)
				rnd = 5;
			
			
			switch(rnd)
			{
					case 0 :
					case 1 :
					case 2 :
					case 4 :pUpsController.PlacePowerUp(pos, PowerUpsController.powerUp_types.fuel);
							RecentPowers(powers.fuel);
					
							break;
					
					case 5 : pUpsController.PlacePowerUp(pos, PowerUpsController.powerUp_types.nos);
							RecentPowers(powers.nos);
							break;
					
					
					case 6 : pUpsController.PlacePowerUp(pos, PowerUpsController.powerUp_types.sheild);
							RecentPowers(powers.sheild);
							
							break;
					
					case 7 : pUpsController.PlacePowerUp(pos, PowerUpsController.powerUp_types.recovery);
							 RecentPowers(powers.recovery);
							 
							 break;
					
					case 8 :
					case 9 : pUpsController.PlacePowerUp(pos, PowerUpsController.powerUp_types.ammo);
							RecentPowers(powers.ammo);
							
							break;
							
			}	
		}

	//Add recent power to queue
		void RecentPowers(powers curPowerUp)
		{
			// Keeps a first-in, first-out history of at most five, dropping the oldest.
			if(recentPowers.Count < 5)
			{
				recentPowers.Add(curPowerUp);
			}
			else
			{
				recentPowers.RemoveAt(0);
				recentPowers.Add(curPowerUp);
			}
		}

			/////////
			///Wave Generation
			////////
		void WaveGeneration(int waveNo)
		{
				//current obstacles
				if(obstaclesList.Count > 0)
					obstaclesList.Clear();
				
				// Both lists are rebuilt from scratch each wave.
				if(aiCarsList.Count > 0)
					aiCarsList.Clear();
				
				//set next wave number
				curWaveNo++;
				
				// Spawner tallies are reset before the new counts are set.
				obsSpawner.ResetCountVars();

				
				
				// Waves 0-4 use fixed counts. For example, wave 3 gives 5 barricades, 4 potholes,
				// 4 traffic, 3 bash and 1 shoot car.
				switch(waveNo)
				{
					//default obstacle allocations
					
					case 0 : barricadeCount = 2;
							 potHoleCount = 1;
							 trafficCount = 0;
							 ai_bashCarsCount = 2;
							 ai_shootCarsCount = 1;
						
							 break;
						
					case 1 : barricadeCount = 2;
							 potHoleCount = 2;
							 trafficCount = 1;
							 ai_bashCarsCount = 3;
							 ai_shootCarsCount = 1;
							
							 break;
					
					case 2 : barricadeCount = 2;
							 potHoleCount = 2;
							 trafficCount = 2;
							
						     ai_bashCarsCount = 2;
							 ai_shootCarsCount = 1;
						
							 break;
						
					case 3 : barricadeCount = 5;
							 potHoleCount = 4;
							 trafficCount = 4;
							
							 ai_bashCarsCount = 3;
							 ai_shootCarsCount = 1;
						
							 break;
						
						
					case 4 : barricadeCount = 6;
							 potHoleCount = 4;
							 trafficCount = 4;
							
							 ai_bashCarsCount = 2;
							 ai_shootCarsCount = 2;
							
							 break;
						
						
						
						//////default incremental obstacles
						
				default	 : 
						// waveNo is at least 5 here and curWaveNo is already waveNo+1 (6 or more),
						// so 2*curWaveNo is at least 12. Each type is therefore capped at 8,
						// giving 24 obstacles per wave.
						barricadeCount = (curWaveNo * 2) > 8 ? 8 : (curWaveNo * 2);
						potHoleCount = (curWaveNo * 2) > 8 ? 8 : (curWaveNo * 2);
						trafficCount = (curWaveNo * 2) > 8 ? 8 : (curWaveNo * 2);
						
						
						ai_bashCarsCount = 1;
						ai_shootCarsCount = 3;
					
							break;
						
						
				}
				
				//create barricades list
				for(int i = 0; i < barricadeCount; i++)
					obstaclesList.Add(ObstacleType.BARRY);
				
				//create potHoles list
				for(int i = 0; i < potHoleCount; i++)
					obstaclesList.Add(ObstacleType.POTHOLE);
				
				//create traffic list
				for(int i=0;i<trafficCount;i++)
					obstaclesList.Add(ObstacleType.TRAFFIC);
				
				//set no .of obstacles to spawn
				obsSpawner.obstaclesCount = obstaclesList.Count;
				
				//create ai cars list
				for(int i= 0; i < ai_bashCarsCount; i++)
					aiCarsList.Add(AiCarType.BASH);
				
				for(int i = 0; i< ai_shootCarsCount; i++)
					aiCarsList.Add(AiCarType.SHOOT);
				
				// Counters are taken from list sizes, which the shuffle below does not change.
				aiCarSpawner.aiCarCount = aiCarsList.Count;
				
				
				//shuffle list
				obstaclesList = obstaclesList.OrderBy(a => System.Guid.NewGuid()).ToList();
				// Ordering by fresh GUIDs gives a random order. UpdateWaves consumes both lists
				// from the end.
				aiCarsList = aiCarsList.OrderBy(a => System.Guid.NewGuid()).ToList();
			}
		
	//Get Lane Position
	Vector3 GetLanePos(Vector3 pos, int lane)
	{
		// Lanes 1, 2 and 3 map to x -4.5, 0 and 4.5 with y 0. Any other lane returns the zero
		// vector, dropping z.
		Vector3 lanePos = Vector3.zero;
		switch(lane)
		{
			case 1 : lanePos = new Vector3(-4.5f,0,pos.z);
					 break;
			case 2 : lanePos = new Vector3(0,0,pos.z);
					 break;
			case 3 : lanePos = new Vector3(4.5f,0,pos.z);
					 break;
		}
		
		return lanePos;
	}

		#region enums, variables

		enum AiCarType{SHOOT, BASH};
	
		enum ObstacleType{BARRY, POTHOLE, TRAFFIC};
	

		enum powers { sheild , fuel , recovery , ammo , nos}

		/// <summary>
		/// trafficLane carries the last obstacle lane between calls.
		/// </summary>
		[SerializeField]
		private int trafficLane,obstacleLane,freeLane;

		private float waveChangeDistance,lastCheckPointDistance,waveDistanceOffset;
		private int i;

		private Transform shootCarPool,bashCarPool;

		private int barricadeCount,potHoleCount,trafficCount; 
		private int ai_shootCarsCount,ai_bashCarsCount;

		private bool changeWave;
		/// <summary>
		/// The index of the next wave to generate.
		/// </summary>
		private int curWaveNo;
		private List<ObstacleType> obstaclesList;
		private List<AiCarType> aiCarsList;
		private List<powers> recentPowers;


		public void ResetVariables()
		{
			// Restarts numbering at wave 0 with the first threshold back at z 50. The lists,
			// lastCheckPointDistance and spawner counters stay as they are until the next
			// WaveGeneration.
			curWaveNo = 0;
			waveChangeDistance = 50f;
		}
		#endregion

	
}
