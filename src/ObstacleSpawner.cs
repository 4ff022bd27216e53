/*
 * Places pooled potholes, barricades and traffic in one of three lanes at a given depth. Objects
 * come from the ObjectPool on the main camera, and if that pool has nothing free, nothing is
 * placed. The avoided counters are increased elsewhere when obstacles are cleared.
 */
using UnityEngine;

public class ObstacleSpawner : MonoBehaviour {

	ObjectPool objPoolScript;
	/// <summary>
	/// ResetCountVars clears these four counters but leaves the avoided counters below unchanged.
	/// </summary>
	public int barryCount,potHoleCount,obstaclesCount,trafficCount;
	public int barricadeObstaclesAvoided=0,potholeObstaclesAvoided=0,trafficAvoided=0;
	void Awake () {
		objPoolScript=Camera.main.GetComponent<ObjectPool>();
		barryCount=0;trafficCount=0;potHoleCount=0;obstaclesCount=0;
	}

	public void ResetCountVars(){
		barryCount=0;trafficCount=0;potHoleCount=0;obstaclesCount=0;
	}
	
	public void PlacePotHole(Vector3 pos,int lane){
		Vector3 tempPos=GetPos(pos,lane);

		Transform temp=objPoolScript.GetPotHole();
		if(temp!=null){
			temp.gameObject.SetActive(true);
			// Potholes and barricades keep their own height and take only x and z from the lane
			// position.
			temp.position=new Vector3(tempPos.x,temp.position.y,tempPos.z);
		}
	}
	
	public void PlaceBarricade(Vector3 pos,int lane){
		Vector3 tempPos=GetPos(pos,lane);
		
		Transform temp=objPoolScript.GetBarricade();
		if(temp!=null){
			temp.gameObject.SetActive(true);
			temp.position=new Vector3(tempPos.x,temp.position.y,tempPos.z);
		}
	}
	
	public void PlaceTraffic(Vector3 pos,int lane){
		Vector3 tempPos=GetPos(pos,lane);

		// The integer Range excludes its upper bound, so the result is 0 (taxi) or 1 (bus). If the
		// chosen pool is empty, the other pool is not tried.
		int selectIndex=Random.Range(0,2);
		Transform temp=null;
		if(selectIndex==0){
			temp=objPoolScript.GetTaxi();
		}else if(selectIndex==1){
			temp=objPoolScript.GetBus();
		}

		if(temp!=null){
			temp.gameObject.SetActive(true);
			temp.position=tempPos;
		}
	}
	
	/// <summary>
	/// Lanes 1, 2 and 3 map to x = -4.5, 0 and 4.5, with z taken from pos and y set to 0. Any other
	/// lane value returns Vector3.zero.
	/// </summary>
	Vector3 GetPos(Vector3 pos,int lane){
		Vector3 originPos=Vector3.zero;
		
		switch(lane){
		case 1:
			originPos=new Vector3(-4.5f,0,pos.z);
			break;
		case 2:
			originPos=new Vector3(0,0,pos.z);
			break;
		case 3:
			originPos=new Vector3(4.5f,0,pos.z);
			break;
		}
		return originPos;
	}
}
