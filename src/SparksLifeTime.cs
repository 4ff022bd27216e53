/*
 * Deactivates its object 0.4 seconds after each time it is enabled.
 */
using UnityEngine;

public class SparksLifeTime : MonoBehaviour {

	// Use this for initialization
	void OnEnable ()
	{
		Invoke("DisableSpark",0.4f);
	}

	private void DisableSpark()
	{
		this.gameObject.SetActive(false);
	}
}
