using UnityEngine;

public class SkidMarksController : MonoBehaviour {

	//Left skidmarks
	[SerializeField]
	private Transform leftSkidMark;
	//right skidmarks gameObject.
	[SerializeField]
	private Transform rightSkidMark;
	//left trail variable
	private TrailRenderer lTrail;
	//right trail variable
	private TrailRenderer rTrail;
	//parent of the skidmarks
	private Transform parent;
	//last timeframe
	private float lastTime;
	private float someTime=2f;


	// Use this for initialization
	void Start ()
	{
		parent = transform;
		lTrail = leftSkidMark.GetComponent<TrailRenderer>();
		//disable the trailrenderer after getting it.
		lTrail.enabled= false;
		rTrail = rightSkidMark.GetComponent<TrailRenderer>();
		rTrail.enabled= false;
	   
	}
	
		
    //Generating skidmarks method.
     public void ShowSkidMarks()
     {
		leftSkidMark.parent = parent;
		rightSkidMark.parent = parent;
		lTrail.enabled = true;
		rTrail.enabled = true;

		Invoke("HideSkidMarks",0.5f);
     }

	public void HideSkidMarks()
	{
				
		lTrail.enabled = false;
		rTrail.enabled = false;
		CancelInvoke("HideSkidMarks");
	}
}
