/*
 * Every 0.2 s the drag-scroll component is fed a small fixed scroll while the panel sits below
 * world y 2.7.
 */
using UnityEngine;

public class CreditsAutoScroll : MonoBehaviour {

	UIDragScrollView creditsScroll;

	float scrollVal = -0.02f;

	// Use this for initialization
	void Start () {
		creditsScroll = GetComponent<UIDragScrollView> ();

		InvokeRepeating ("UpdateScroll", 0, 0.2f);
	}
	
	void UpdateScroll ()
	{
		if(transform.position.y < 2.7f)
		{
			KeepScrolling ();
		}
	}

	void KeepScrolling(){

		creditsScroll.OnScroll(scrollVal);
	
	}

	void StopScrolling(){
	
	}
}
