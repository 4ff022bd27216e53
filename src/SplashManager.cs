/*
 * Plays a timed splash sequence while GameScene loads in the background, then switches to that
 * scene on a click. The coroutine starts the load with activation held back, then runs the colour
 * and position tweens in steps and finally sets isSceneLoaded. Only after that can a click in
 * Update release activation.
 */
using UnityEngine;
using System.Collections;

public class SplashManager : MonoBehaviour {

	[SerializeField]
	private TweenColor privadorImage;
	[SerializeField]
	private TweenColor dorlatoImage;
	[SerializeField]
	private TweenColor weltenorImage;
	[SerializeField]
	private TweenColor storyImage;
	[SerializeField]
	private TweenColor tapToContinue;


	[SerializeField]
	private TweenPosition firstImage;
	[SerializeField]
	private TweenPosition secondImage;
	[SerializeField]
	private TweenPosition thirdImage;

	private AsyncOperation async;
	private bool isSceneLoaded;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(LoadSplash());
	}
	private  IEnumerator LoadSplash()
	{
		 async = Application.LoadLevelAsync ("GameScene");
		// Holding activation lets loading go on during the splash without the new scene replacing
		// it early.
		async.allowSceneActivation = false;
		yield return new  WaitForSeconds(2f);
		privadorImage.PlayForward();
		yield return new  WaitForSeconds(2f);
		dorlatoImage.PlayForward();
		yield return new  WaitForSeconds(2f);
		weltenorImage.PlayForward();
		storyImage.PlayForward();
		yield return new  WaitForSeconds(1f);
		firstImage.PlayForward();
		secondImage.PlayForward();
		thirdImage.PlayForward();
		// The waits add up to 10 seconds from Start before the tap prompt appears.
		yield return new  WaitForSeconds(3f);
		tapToContinue.PlayForward();
		isSceneLoaded = true;
	}

	void Update ()
	{
		if (isSceneLoaded && Input.GetMouseButtonDown(0)) {
			StartGameScene();
			storyImage.PlayReverse();
		}

	}

	public void StartGameScene()
	{
		StartCoroutine(LoadGameScene());
	}

	private IEnumerator LoadGameScene()
	{
		async.allowSceneActivation = true;
		yield return async;
	}


}
