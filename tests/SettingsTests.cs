/*
 * Checks parts that work on bare objects, without the game scene: stored preferences, the music
 * and effect controllers, the camera's screen fit and a gift's motion. Camera builds a camera
 * object at a point; the audio tests create it first, and the fit test adds camera components to
 * it. Preferences live under Game_ keys, and each change method saves and applies the new state at
 * once.
 */
using UnityEngine;
using Xunit;

// The jobs that need no scene.
public class SettingsTests : Fresh
{
	static GameObject Camera(float x, float y)
	{
		// Tagged MainCamera so that it counts as the scene's main camera.
		var camera = new GameObject("tk2dCamera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(x, y, -10);
		return camera;
	}

	[Fact]
	public void DefaultsAreWrittenOnFirstUseAndChangesAreSavedAndApplied()
	{
		// Reading Instance alone writes all three defaults: both sounds on, review off.
		var prefs = PlayerPrefsController.Instance;
		Assert.Equal(AudioState.turnOn, prefs.bgMusicState);
		Assert.Equal(AudioState.turnOn, prefs.soundEffectState);
		Assert.Equal(ReviewState.Off, prefs.reviewState);
		Assert.Equal((int)ReviewState.Off, PlayerPrefs.GetInt("Game_ReviewState"));
		Assert.True(PlayerPrefs.HasKey("Game_BGMusicState") && PlayerPrefs.HasKey("Game_SoundEffectState"));

		prefs.ChangeSoundEffectState();
		Assert.Equal((int)AudioState.turnOff, PlayerPrefs.GetInt("Game_SoundEffectState"));
		Assert.Equal(0, EffectMusicController.Instance.audio.volume);
		// Two changes take the review state from Off to On.
		prefs.ChangeReviewState();
		prefs.ChangeReviewState();
		Assert.Equal((int)ReviewState.On, PlayerPrefs.GetInt("Game_ReviewState"));
	}

	[Fact]
	public void MusicOffMutesTheMusicUntilItIsTurnedOnAgain()
	{
		Camera(0, 0);
		var music = BackgroundMusicController.Instance;
		music.Play(new AudioClip { name = "StartBgm" });
		PlayerPrefsController.Instance.ChangeBgMusicState();
		Assert.Equal((int)AudioState.turnOff, PlayerPrefs.GetInt("Game_BGMusicState"));
		Assert.Equal(0, music.audio.volume);
		// While music is off, a newly played clip stays muted; turning music on again sets volume
		// 0.5.
		music.Play(new AudioClip { name = "PlayBgm" });
		Assert.Equal(0, music.audio.volume);
		PlayerPrefsController.Instance.ChangeBgMusicState();
		Assert.Equal(0.5f, music.audio.volume);
	}

	[Fact]
	public void OneMusicControllerThatSwitchesClipsWithoutRestarting()
	{
		Camera(0, 0);
		var music = BackgroundMusicController.Instance;
		var copy = new GameObject("copy").AddComponent<BackgroundMusicController>();
		// After one step the second controller has destroyed itself, and Instance still returns
		// the first.
		Engine.Step(0.1f);
		Assert.True(copy == null);
		Assert.Same(music, BackgroundMusicController.Instance);

		var start = new AudioClip { name = "StartBgm" };
		// Playing the same clip twice prints one line, so a repeat does not restart it.
		string printed = Printed(() => { music.Play(start); music.Play(start); });
		Assert.Single(printed.Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
		music.Play(new AudioClip { name = "PlayBgm" });
		Assert.Equal("PlayBgm", music.audio.clip.name);
		Assert.True(music.audio.isPlaying && music.audio.loop);
		music.Stop();
		Assert.False(music.audio.isPlaying);
	}

	[Fact]
	public void SoundEffectsPlayAtTheCameraWithTheirVolume()
	{
		// Effects play from the camera's x and y (1, 2); with effects turned off, the volume is 0.
		Camera(1, 2);
		var effects = EffectMusicController.Instance;
		Assert.Contains("sound: button_click once at volume 0.5", Printed(effects.PlayButtonAudio));
		Assert.Equal(1, effects.transform.position.x);
		Assert.Equal(2, effects.transform.position.y);
		PlayerPrefsController.Instance.ChangeSoundEffectState();
		Assert.Contains("sound: hit once at volume 0", Printed(() => effects.Play(new AudioClip { name = "hit" })));
	}

	[Theory]
	[InlineData(1136, 640, tk2dCameraResolutionOverride.AutoScaleMode.FitHeight)]
	[InlineData(1024, 768, tk2dCameraResolutionOverride.AutoScaleMode.FitWidth)]
	[InlineData(768, 1024, tk2dCameraResolutionOverride.AutoScaleMode.FitHeight)]
	[InlineData(640, 1136, tk2dCameraResolutionOverride.AutoScaleMode.FitWidth)]
	public void ScreenFit(int width, int height, tk2dCameraResolutionOverride.AutoScaleMode mode)
	{
		// Landscape 1136 by 640 and portrait 768 by 1024 fit height, while the other two fit
		// width; the mode is set when CameraController is added.
		Screen.width = width;
		Screen.height = height;
		var camera = Camera(0, 0);
		camera.AddComponent<UnityEngine.Camera>();
		var tk2d = camera.AddComponent<tk2dCamera>();
		camera.AddComponent<CameraController>();
		Assert.Equal(mode, tk2d.resolutionOverride[0].autoScaleMode);
	}

	[Fact]
	public void GiftTurnsTo45DegreesIn5SecondsWhileDrifting()
	{
		var gift = new GameObject("gift").AddComponent<GiftMotion>();
		gift.speed1 = 1;
		gift.speed2 = 1;
		// 75 steps of 1/30 s is 2.5 s, half of the 5 s turn, so about 22.5 degrees; 80 more steps
		// pass 5 s, and the angle holds at 45.
		for (int i = 0; i < 75; i++) Engine.Step(1 / 30f);
		Assert.InRange(gift.transform.eulerAngles.z, 21, 24);
		for (int i = 0; i < 80; i++) Engine.Step(1 / 30f);
		Assert.Equal(45, gift.transform.eulerAngles.z, 3);
		// Along its own axes: turned by 45°, its drift of (-1, 1) a second runs straight left.
		var before = gift.transform.position;
		for (int i = 0; i < 30; i++) Engine.Step(1 / 30f);
		// One second of (-1, 1) drift has length √2 ≈ 1.414, all along -x.
		Assert.Equal(-1.414f, gift.transform.position.x - before.x, 2);
		Assert.Equal(0, gift.transform.position.y - before.y, 2);
	}
}
