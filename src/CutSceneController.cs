/*
 * Caches the UI manager at start; once play is clicked, the intro camera's culling mask is set
 * every frame. FadeIn forwards to the manager.
 */
using UnityEngine;

public class CutSceneController : MonoBehaviour {

	public bool isCutSceneRunning;

	private UIManager managerControl;

	[SerializeField]
	private Camera introCam;

	public Animation[] startClips;


	void Start () {

		managerControl			=	GameObject.Find("UIManager").GetComponent<UIManager>();
		isCutSceneRunning		=	true;
	}

	void Update () {
		if(managerControl.playClicked)
		{
			ShowSurya();
		}
	}

	private void ShowSurya()
	{
		//intro cam cull masks.
		introCam.cullingMask = 5121;
	}

	public void FadeIn()
	{
		managerControl.CinematicFadeIn();
	}
}
