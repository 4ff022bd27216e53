/*
 * Spins this object about its own vertical axis.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour {

	[SerializeField]private float
					rotSpeed;

	void Start () {
		// This value replaces the inspector value, giving a speed of 500 degrees per second.
		rotSpeed = 500f;
	}
	
	void Update () {
		transform.RotateAround (transform.position, Vector3.up, rotSpeed * Time.deltaTime);
	}
}
