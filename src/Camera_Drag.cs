/*
 * Spins the camera slowly about the world up axis while it is untouched, and lets a one-finger
 * drag turn its yaw instead. A drag sets the touched flag, which stops the idle spin until the
 * mouse button is released.
 */
using UnityEngine;

public class Camera_Drag : TouchLogic {

	public Vector3 camRotationBeforeCasting;

	public float rotateSpeed;

	private float pitch;
	private float yaw;
	private float roll;

	public float yawMaxLimit = 20.0f;

	float smoothTime = 2.0f;

	public float yawCumulative = 0f;

	private bool isTouched;

	private bool Touched
	{
		get{return isTouched;}
		set{isTouched=value;}
	}
    
	void Update ()
	{
		if(!Touched)
		{
			transform.RotateAround (Vector3.up, Time.deltaTime * -0.6f);
		}

		if (Input.GetMouseButtonUp(0)) 
		{
			Touched = false;
		}
	}


	//You can also drag the camera around the vehicle
	void OnTouchMovedAnywhere()
	{
		Touched = true;
		// The drag is scaled by screen width: 100 px on a 1000-px screen, rotateSpeed 50,
		// deltaTime 0.02 gives 0.1 degrees.
		yaw = Input.GetTouch (0).deltaPosition.x / Screen.width * rotateSpeed * Time.deltaTime;
		yawCumulative = transform.eulerAngles.y + yaw ;

		transform.eulerAngles = new Vector3(transform.eulerAngles.x, yawCumulative, transform.eulerAngles.z);
		camRotationBeforeCasting = new Vector3(transform.eulerAngles.x, yawCumulative, transform.eulerAngles.z);
	}
}
