/*
 * Keeps the renderer steady for 5 seconds after enable, then blinks it every 0.2 seconds for about
 * 1 second and every 0.1 seconds for 4 more, ending visible. ResetBlink restarts the whole cycle.
 */
using UnityEngine;
using System.Collections;

public class BlinkManager : MonoBehaviour {

	private PowerUpsController powerUpsCtlrScript; 
		
	void OnEnable() {

		// The coroutine is started by name so that StopCoroutine("Blink") in ResetBlink can stop
		// it.
		StartCoroutine ("Blink"); 
		renderer.enabled = true; 
	}
	
	IEnumerator Blink() 
	{
		yield return new WaitForSeconds(5.0f); 

		float endTime = Time.time + 5.0f; 

		while (Time.time < endTime - 4.0f) 
		{
			renderer.enabled = false; 
			yield return new WaitForSeconds(0.2f);
			renderer.enabled = true;
			yield return new WaitForSeconds(0.2f);
		}

		while (Time.time < endTime) 
		{
			renderer.enabled = false; 
			yield return new WaitForSeconds(0.1f); 
			renderer.enabled = true; 
			yield return new WaitForSeconds(0.1f); 
		}
	}
	
	public void ResetBlink()
	{
		StopCoroutine ("Blink"); 
		renderer.enabled = true; 
		StartCoroutine ("Blink"); // To restart the coroutine
	}
}
