/*
 * Keeps one looping music player alive across scene loads. The Instance getter finds or creates
 * it, Awake keeps the first copy and destroys any later one, and Setup gives it an AudioSource
 * whose volume follows the music setting in PlayerPrefsController. Play moves the object to the
 * main camera before playing.
 */
using UnityEngine;

public class BackgroundMusicController : MonoBehaviour {

	private static BackgroundMusicController instance;
	public static BackgroundMusicController Instance
	{
		get
		{
			if(instance==null){		//当前激活的场景找到合适的background controller
				// When the getter creates the object itself, Unity runs Awake inside AddComponent
				// while instance is still null, so that Awake registers the new object and keeps
				// it.
				instance = FindObjectOfType(typeof(BackgroundMusicController)) as BackgroundMusicController;	//否则 创建实例 以保证具有这个对象
				if(instance==null){
					instance = new GameObject("BackgroundMusicController").AddComponent<BackgroundMusicController>();
				}
			}
			return instance;
		}
	}
	
	
	AudioSource audioSrc;
	/// <summary>
	/// Last volume applied while music was on. CheckBGMusicState restores it, and 0 means it was
	/// never set, which gives the 0.5 default.
	/// </summary>
	float volume = 0f;
	
	// Use this for initialization
	void Awake () {
		Debug.Log ("awake+++++++BackgroundMusicController");
		if (instance == null) {
			instance = this;		//保持这个对象的存在，便于其他程序引用
			DontDestroyOnLoad(gameObject);
		}
		else if (instance != this) {
			Destroy (gameObject);		//bgm 具有唯一实例
			return;
		}
		Setup ();
	}
	
	void Setup()
	{
		if (audioSrc == null) {
			audioSrc = gameObject.GetComponent<AudioSource>();
		}
		// Only a newly added source is set up here; an AudioSource already on the object keeps its
		// own settings.
		if(audioSrc==null){
			audioSrc = gameObject.AddComponent<AudioSource>();
			audioSrc.playOnAwake = false;		//游戏开始不播放音乐
			audioSrc.loop = true;				//bgm 循环
			CheckBGMusicState();						//初始化对应参数
		}
	}
	
	public void Play(AudioClip clip){
		if(!audio.isPlaying)
		{
			ChangePositionAndLoud();
			audioSrc.clip = clip;
			audioSrc.Play ();
		}
		else{
			ChangePositionAndLoud();
			// Asking for the clip that is already playing leaves it running, so Play can be called
			// again without restarting the track.
			if(audio.clip!=clip)
			{
				audioSrc.Stop();
				audioSrc.clip = clip;
				audioSrc.Play ();
			}
			
		}
	}
	
	public void Stop()
	{
		audioSrc.Stop();
	}
	
	
	
	public void ChangePositionAndLoud()
	{
		GameObject masterAudio = GameObject.FindGameObjectWithTag("MainCamera");
		gameObject.transform.position = masterAudio.transform.position;			//bgmaudio在camera位置
		
		if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {									
			if (Application.loadedLevelName == "GameScene") {				//游戏中的音量可以设置为不同
				audioSrc.volume = 0.5f;	
			}
			else {
				audioSrc.volume = 0.5f;	
			}
			volume = audioSrc.volume;
		} 
	}
	
		public void ChangePosition()
	{
		GameObject masterAudio = GameObject.FindGameObjectWithTag("MainCamera");
		gameObject.transform.position = masterAudio.transform.position;			//bgmaudio在camera位置
	}

	
	public void CheckBGMusicState()
	{
		if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
			if (volume == 0)
			{
				audioSrc.volume = 0.5f;
			}
			else{
			audioSrc.volume = volume;		
			}
		} 
		else {
			audioSrc.volume = 0;	
		}
	}
}
