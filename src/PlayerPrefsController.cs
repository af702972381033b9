/*
 * Holds the audio and review settings in a singleton backed by PlayerPrefs and created on first
 * access. The first access loads each key and saves a default of on, on and Off for any key not
 * yet stored. Each Change method flips one setting and saves it. For the two audio settings it
 * also makes the matching controller apply the new volume at once.
 */
using UnityEngine;

public class PlayerPrefsController {
	const string Game_BGMusicState = "Game_BGMusicState";
	const string Game_SoundEffectState = "Game_SoundEffectState";
	

	
	const string Game_ReviewState="Game_ReviewState";
	

	public AudioState bgMusicState;
	public AudioState soundEffectState;

	public ReviewState reviewState;
	
	
	private static PlayerPrefsController instance;

	//允许其他 class 去访问PlayerPrefsController，但不能修改
	public static PlayerPrefsController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new PlayerPrefsController();
				instance.GetAllPrefs();
			}
			return instance;
		}
	}
	
	//初始化
	void GetAllPrefs()
	{
		if(PlayerPrefs.HasKey(Game_BGMusicState))
		{
			// The stored int is cast straight back to the enum, so the enum's numeric values must
			// stay as they were when saved.
			bgMusicState = (AudioState)(PlayerPrefs.GetInt(Game_BGMusicState));
		}else{
			bgMusicState = AudioState.turnOn;
			PlayerPrefs.SetInt(Game_BGMusicState, (int)bgMusicState);
		}
		if(PlayerPrefs.HasKey(Game_SoundEffectState))
		{
			soundEffectState = (AudioState)(PlayerPrefs.GetInt(Game_SoundEffectState));
		}else{
			soundEffectState = AudioState.turnOn;
			PlayerPrefs.SetInt(Game_SoundEffectState, (int)soundEffectState);
		}
		if(PlayerPrefs.HasKey(Game_ReviewState))
		{
			reviewState = (ReviewState)(PlayerPrefs.GetInt(Game_ReviewState));
		}else{
			reviewState = ReviewState.Off;
			PlayerPrefs.SetInt(Game_ReviewState, (int)reviewState);
		}
	
		
	}
	

		
		//改变游戏背景音乐状态，同时参数存储到文件里面，音量大小也相应改变
	public void ChangeBgMusicState()
	{
		if (bgMusicState == AudioState.turnOn){
			bgMusicState = AudioState.turnOff;
		}
		else {
			bgMusicState = AudioState.turnOn;
		}
		PlayerPrefs.SetInt(Game_BGMusicState, (int)bgMusicState);
		// Goes through the music controller's Instance, which creates that object if none exists
		// yet.
		BackgroundMusicController.Instance.CheckBGMusicState();
	}
	
	//改变游戏音效状态，同时参数存储到文件里面，音量大小也相应改变
	public void ChangeSoundEffectState()
	{
		if (soundEffectState == AudioState.turnOn){
			soundEffectState = AudioState.turnOff;
		}
		else {
			soundEffectState = AudioState.turnOn;
		}
		Debug.Log (soundEffectState);
		PlayerPrefs.SetInt(Game_SoundEffectState, (int)soundEffectState);
		EffectMusicController.Instance.CheckSoundEffectState();
	}
	
	//改变review弹出的状态，以及存储参数

	public void ChangeReviewState()
	{
		// This change goes one way only: once On, later calls leave it On.
		if(reviewState == ReviewState.Off)
		{
			reviewState = ReviewState.On;
			PlayerPrefs.SetInt(Game_ReviewState, (int)reviewState);

		}
	}
	
}
