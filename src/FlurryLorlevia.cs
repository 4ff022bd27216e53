using UnityEngine;

public class FlurryLorlevia : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this);

		FlurryAndroid.onStartSession ("YOUR_FLURRY_API_KEY", false, false);
	}
}
