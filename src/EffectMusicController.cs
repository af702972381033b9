/*
 * Uses the same single persistent instance as the music controller, but for sound effects. Each
 * Play moves the object to the main camera and fires the clip with PlayOneShot, and the volume
 * follows the sound-effect setting.
 */
using UnityEngine;

public class EffectMusicController : MonoBehaviour {

	private static EffectMusicController instance;
	public static EffectMusicController Instance
	{
		get{
			if(instance==null){
				instance = FindObjectOfType(typeof(EffectMusicController)) as EffectMusicController;
				if(instance==null){
					instance = new GameObject("AudioController").AddComponent<EffectMusicController>();
				}
			}
			return instance;
		}
	}

	private GameObject cameraTemp;
	
	AudioSource audioSrc;
	
	AudioClip buttonAudioClip;
	
	// Use this for initialization
	void Awake () {
		// Looked up before the duplicate check, so it is set even on copies that are then
		// destroyed.
		cameraTemp = GameObject.FindGameObjectWithTag ("MainCamera");
		
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
			// Only the surviving instance loads the button click clip from a Resources folder.
			buttonAudioClip = (AudioClip)Resources.Load("button_click");
		}
		else if (instance != this) {
			Destroy (gameObject);
			return;
		}
		Setup ();
	}
	
	void Setup()
	{
		if (audioSrc == null) {
			audioSrc = gameObject.GetComponent<AudioSource>();
		}
		if(audioSrc==null){
			audioSrc = gameObject.AddComponent<AudioSource>();
			audioSrc.playOnAwake = false;
			CheckSoundEffectState();
		}
	}
	
	public void Play(AudioClip clip){
		if(camera==null)
		{
			cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		}
		
		gameObject.transform.position=cameraTemp.transform.position;
		// PlayOneShot layers the clip over any sound still playing instead of replacing the
		// source's clip, so effects can overlap.
		audioSrc.PlayOneShot(clip);
	}
	
	public void Stop()
	{
		audioSrc.Stop();
	}
	
	public void PlayButtonAudio()
	{
		if(camera==null)
		{
			cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
		}
		gameObject.transform.position=cameraTemp.transform.position;
		audioSrc.PlayOneShot(buttonAudioClip);
	}
	
	public void CheckSoundEffectState()				//控制按钮点击音效的状态
	{
		if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn)
		{
			audioSrc.volume = 0.5f;
		}else{
			audioSrc.volume = 0;
		}
		
	}
}
