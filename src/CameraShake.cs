/*
 * Jitters the camera's local position around the spot captured on enable, using a random point in
 * the unit sphere. That point is scaled by 0.02 in Normal mode and 0.07 in Boost mode, and in any
 * other mode the camera stays at its last offset.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	public Transform camTransform; 
	
	[SerializeField] private float minShakeAmount = 0.02f; 
	[SerializeField] private float maxShakeAmount = 0.07f; 
	
	private Vector3 originalPos; 
	
	private CarController carScript;
	
	void Awake () {
		if(camTransform == null) {
			camTransform = GetComponent(typeof(Transform)) as Transform; 
		}
		carScript = GameObject.FindGameObjectWithTag("Player").GetComponent<CarController>();
	}
	
	void OnEnable () {
		
		originalPos = camTransform.localPosition;
	}
	
	void Update () {
		
		if(carScript.currentMode == CarController.CarMode.Normal) {
			
			camTransform.localPosition = originalPos + Random.insideUnitSphere * minShakeAmount;
		}
		else if (carScript.currentMode == CarController.CarMode.Boost) {
			camTransform.localPosition = originalPos + Random.insideUnitSphere * maxShakeAmount;
		}
	}
}
