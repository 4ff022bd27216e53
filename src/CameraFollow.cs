/*
 * Keeps the camera's x and y fixed and its z a set distance behind the Player-tagged target,
 * updated in LateUpdate. distance eases toward wantedDistance at 0.5 × deltaTime, and
 * BoostCameraEffect shifts that goal.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	[SerializeField] private Transform target; 

	[SerializeField] private float distance; 
	private float wantedDistance; 
	
	[SerializeField] private float distanceDamping = 1.0f; 
	
	void Start () {
		
		wantedDistance = distance; 
		target = GameObject.FindGameObjectWithTag("Player").transform; 
	}
	
	public float CamDistance {
		
		get {
			return distance; 
		}
		set {
			distance = value; 
		}
	}
	
	void LateUpdate () {
		
		transform.position = new Vector3(transform.position.x, transform.position.y,
				target.transform.position.z - distance); 
		
		distance = Mathf.Lerp(distance, wantedDistance, Time.deltaTime * 0.5f); 
	}
	
	public void BoostCameraEffect(float offset) {
		
		// The offset is added to the current eased distance rather than the old goal, with a floor
		// of 10; boosting at 12 aims for 14, and cooling down at 13.5 aims for 11.5.
		wantedDistance = distance + offset; 
		
		if(wantedDistance < 10.0f) {
			wantedDistance = 10.0f; 
		}
	}
}
