/*
 * Keeps one background-music player alive across scene loads. The first instance to run Awake
 * keeps itself and later copies destroy their own objects, while GetInstance builds a player with
 * an AudioSource if none exists yet. Playback volume is the static audioVolume times volumeRatio,
 * and muting forces that volume to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
		
	int CurrentTrackNumber = 0;
		List<AudioClip> TrackList;
	public static SoundManager _instance = null;
	public static float audioVolume = 1f;
	public static float volumeRatio = 1.0f;
	public bool isMute = false;
	


	void Awake()
	{

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (gameObject);
		
		} else {
			Destroy(gameObject);
		}
		// This also runs on a copy that is being destroyed. GetMusicVolume returns 0 while muted.
		audioVolume = GetMusicVolume();
	}
	public static SoundManager GetInstance()
	{
		if (_instance == null) {
						
						_instance = new GameObject ("SoundManager").AddComponent<SoundManager> ();
						_instance.gameObject.AddComponent<AudioSource> ();
						return _instance;
				}
		return _instance;
	}
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// The volume is read again on every call, so a mute set since the last track still applies.
	/// forcePlay is not read.
	/// </summary>
	public void PlayBG(string BGFileName,bool isLoop,bool forcePlay)
	{
		
		audioVolume = GetMusicVolume();
		
		// Resources.Load with "as" gives a null clip when the path does not resolve to an
		// AudioClip.
		audio.clip = Resources.Load(BGFileName)as AudioClip;
		
		
		audio.loop = isLoop;
		audio.volume = audioVolume*volumeRatio;
		audio.Play();
		
	}
	public bool IsPlaying()
	{
		return audio.isPlaying;
	}
	/// <summary>
	/// Calls made while muted change nothing, so a muted player keeps volume 0.
	/// </summary>
	public void SetMusicVolume(float Volume)
	{
		if (!isMute) {
						audioVolume = Volume;
						audio.volume = Volume;
				}
		
	}
	
	/// <summary>
	/// This has a side effect: while muted it also overwrites the shared audioVolume with 0.
	/// </summary>
	public float GetMusicVolume()
	{
		if (isMute) {
						audioVolume = 0f;
				}
		
		return audioVolume;
	}
	public void Stop()
	{
		audio.Stop();
	}
	public void OnDisable(){
		
	}

	/// <summary>
	/// Unmuting always restores volume 1, not the value that was set before muting.
	/// </summary>
	public void IsMuteEnabled(bool isMuted)
	{
		isMute = isMuted;
		if (isMute) {
						audioVolume = 0f;
						audio.volume = 0f;
				} else {
						audioVolume = 1f;
						audio.volume = 1f;
				}
	}
}
