using UnityEngine;

public class TouchLogic : MonoBehaviour {

	// Camera_Drag declares its own Update, which hides a base Update, so touches are read here.
	void LateUpdate ()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Moved)
			{
				SendMessage("OnTouchMovedAnywhere");
			}
		}
	}
}
