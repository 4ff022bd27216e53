using UnityEngine;

public class SoundHandler : MonoBehaviour {

	public static SoundHandler _instance = null;
	public bool isMute = false;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy(gameObject);
		}
	}

	public void Play(string path, bool isLoop, float volume = 1, bool forcePlay = false)
	{
		if (isMute)
			return;

		AudioClip clip = Resources.Load(path) as AudioClip;

		if (isLoop) {
			audio.clip = clip;
			audio.loop = true;
			audio.volume = volume;
			audio.Play();
		} else {
			audio.PlayOneShot(clip, volume);
		}
	}

	public void IsMuteEnabled(bool isMuted)
	{
		isMute = isMuted;
	}
}
