/*
 * Drives the loaded game scene with clicks, touches and timed engine steps, then checks the
 * results against the scene's own timings and positions. It covers the title, the start flight,
 * steering, birds, presents, lives, score, pause, game over, restart, share and quit. The
 * constructor loads the scene and caches the controller and sleigh that most checks read. In-play
 * tests call Play first, since it clicks start and waits out the start delay. GameOver builds on
 * Play by zeroing the lives and stepping once. Input.touches, Score.point and
 * PlayerController.life are static, and tests set them directly to reach a state quickly.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The play jobs and the spawner, through the loaded GameScene and its frames, as the start runs them.
public class PlayTests : Fresh
{
	/// <summary>
	/// Cached once per test instance; the sleigh is the object named xunlu, which Steer moves and
	/// the collision tests place birds onto.
	/// </summary>
	readonly GameControll control;
	readonly GameObject sleigh;

	public PlayTests()
	{
		// Load comes first so that the FindObjectOfType and Find calls below see the scene's
		// objects.
		GameScene.Load();
		control = (GameControll)Object.FindObjectOfType(typeof(GameControll));
		sleigh = GameObject.Find("xunlu");
	}

	static void Wait(float seconds) { GameScene.Wait(seconds); }
	static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Name of the clip the background music controller holds, used to tell the title, play and end
	/// phases apart.
	/// </summary>
	static string Music() { return BackgroundMusicController.Instance.audio.clip.name; }
	/// <summary>
	/// Counts live instances of a component type, used to see whether birds and presents were
	/// spawned or cleared.
	/// </summary>
	static int Count<T>() { return Object.FindObjectsOfType(typeof(T)).Length; }

	// Start, then the sky slide of time5 (4 s) until play begins.
	void Play(bool spawning = false)
	{
		control.StartButton.Click();
		// 4.1 s covers the 4 s slide with a small margin.
		Wait(4.1f);
		// Without spawning, only objects the test places itself are around.
		if (!spawning) EnemyCreat._instance.StopCreat();
	}

	GameObject Place(GameObject prefab, Vector3 at)
	{
		return (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
	}

	[Fact]
	public void TitleScreen()
	{
		Assert.True(control.xuehua.particleSystem.isPlaying);
		Assert.Equal("StartBgm", Music());
		Assert.NotNull(Find("StartButton"));
		Assert.All(new[] { "PauseButton", "Continue", "PlayLife", "GameScore", "lefttishi" }, n => Assert.Null(Find(n)));
		Assert.Equal(20, control.endbg.transform.localScale.x);
		// Samples the left hint's alpha over 90 steps; the next check requires each step to either
		// hold or move by 0.05, so any other difference is a jump.
		var alphas = Enumerable.Range(0, 90).Select(i => { Engine.Step(GameScene.step); return control.tipa.color.a; }).ToList();
		Assert.All(alphas.Zip(alphas.Skip(1), (a, b) => System.Math.Abs(b - a)), d => Assert.True(d < 0.001f || System.Math.Abs(d - 0.05f) < 0.001f));
		// The fade has to dip below 0.06 and climb at least 0.3 back, so it runs both ways.
		Assert.True(alphas.Min() < 0.06f && alphas.Last() > alphas.Min() + 0.3f);
		Assert.Equal(control.tipa.color.a, control.righttishi.color.a);
	}

	[Fact]
	public void StartFliesTheSleighInAndPlayBeginsWhenTheSkySlideEnds()
	{
		// Start switches the music and hides the title items at once, before any time passes.
		control.StartButton.Click();
		Assert.Equal("PlayBgm", Music());
		Assert.All(new[] { "Logo", "Tip", "StartButton" }, n => Assert.Null(Find(n)));
		Assert.NotNull(Find("lefttishi"));
		// At 3.6 s the sleigh has landed at (0, 1.3329) and the start background and house have
		// slid down, but play only begins after the 4 s slide, checked 0.5 s later.
		Wait(3.6f);
		Assert.Equal(0, sleigh.transform.position.x, 3);
		Assert.Equal(1.3329f, sleigh.transform.position.y, 3);
		Assert.Null(Find("righttishi"));
		Assert.Equal(-3.4408f, control.startbg.transform.position.y, 3);
		Assert.Equal(2, control.startbg.transform.localScale.x);
		Assert.Equal(-4, control.Fangzi1.transform.position.y, 3);
		Assert.False(GameControll.isrunning);
		Assert.Null(Find("PauseButton"));
		Wait(0.5f);
		Assert.True(GameControll.isrunning);
		Assert.Equal(0, control.skybg.transform.position.y, 3);
		Assert.All(new[] { "PauseButton", "PlayLife", "GameScore" }, n => Assert.NotNull(Find(n)));
		// After another 3.5 s the spawner has made at least one bird and one present.
		Wait(3.5f);
		Assert.True(Count<birdfly>() > 0 && Count<presentmove>() > 0);
	}

	/// <summary>
	/// Moves the sleigh to a start point, replaces the touch list with the given screen points and
	/// lets time run; no points means no touch.
	/// </summary>
	void Steer(Vector3 from, float seconds, params Vector2[] touches)
	{
		sleigh.transform.position = from;
		Input.touches.Clear();
		Input.touches.AddRange(touches);
		Wait(seconds);
	}

	[Fact]
	public void TouchSteersTheSleighInsideThePlayArea()
	{
		Play();
		var at = new Vector3(0, 0, -0.3f);
		// With no touch the sleigh sinks left; a touch at x 800 lifts it, one at x 160 pushes it
		// right and down, and both together push it up and right.
		Steer(at, 0.5f);
		Assert.True(sleigh.transform.position.x < 0 && sleigh.transform.position.y < 0);
		Steer(at, 0.5f, new Vector2(800, 320));
		Assert.True(sleigh.transform.position.x < 0 && sleigh.transform.position.y > 0);
		Steer(at, 0.5f, new Vector2(160, 320));
		Assert.True(sleigh.transform.position.x > 0 && sleigh.transform.position.y < 0);
		Steer(at, 0.5f, new Vector2(160, 320), new Vector2(800, 320));
		Assert.True(sleigh.transform.position.x > 0 && sleigh.transform.position.y > 0);
		// Held for 4 s, each direction ends in a corner of the play area, (-4.8579, 2.0432) or
		// (5.8398, -2.7477), the same heights the bird test uses as its bounds.
		Steer(at, 4, new Vector2(800, 320));
		Assert.Equal(new Vector3(-4.8579f, 2.0432f, -0.3f), sleigh.transform.position);
		Steer(at, 4, new Vector2(160, 320));
		Assert.Equal(new Vector3(5.8398f, -2.7477f, -0.3f), sleigh.transform.position);
	}

	[Fact]
	public void BirdsComeFromTheRightAndEachFliesItsOwnPath()
	{
		Play(true);
		// Steps up to 60 frames until the first bird shows.
		for (int i = 0; i < 60 && Count<birdfly>() == 0; i++) Engine.Step(GameScene.step);
		var bird = (birdfly)Object.FindObjectOfType(typeof(birdfly));
		Assert.Matches(@"^Enemy[1-6]\(Clone\)$", bird.name);
		// New birds start beyond x 6 and between the play area's floor and ceiling heights.
		Assert.True(bird.transform.position.x > 6 && bird.transform.position.y >= -2.7477f && bird.transform.position.y <= 2.0432f);

		EnemyCreat._instance.StopCreat();
		// A held touch keeps the sleigh rising, away from the floor, while time passes.
		Input.touches.Add(new Vector2(800, 320));
		var enemys = EnemyCreat._instance.enemys;
		// Prefab 3 flies level and prefab 2 climbs from the same point, so after 1 s only their
		// paths differ.
		var level = Place(enemys[3], new Vector3(7.5f, -1, -0.3f));
		var rising = Place(enemys[2], new Vector3(7.5f, -1, -0.3f));
		Wait(1);
		Assert.Equal(-1, level.transform.position.y, 3);
		Assert.True(level.transform.position.x < 7 && rising.transform.position.y > 0);
		// Within 5.2 s both have left the screen and been destroyed.
		Wait(4.2f);
		Assert.True(level == null && rising == null);
	}

	[Fact]
	public void ABirdCostsALifeThenThreeSecondsOfBlinkingInvincibility()
	{
		Play();
		Input.touches.Add(new Vector2(800, 320));
		var camera = Find("tk2dCamera").transform;
		// A bird placed on the sleigh is gone after two steps; it takes lives from 6 to 5, removes
		// life1 and shakes the camera off its rest point (0, 0, -10).
		var bird = Place(EnemyCreat._instance.enemys[0], sleigh.transform.position);
		Engine.Step(GameScene.step);
		Engine.Step(GameScene.step);
		Assert.True(bird == null);
		Assert.Equal(5, PlayerController.life);
		Assert.Null(Find("life1"));
		Assert.NotNull(Find("life2"));
		Assert.NotEqual(new Vector3(0, 0, -10), camera.position);
		// Over 12 steps the sleigh's alpha reaches both 0 and 1, so it blinks.
		var alphas = Enumerable.Range(0, 12).Select(i => { Engine.Step(GameScene.step); return control.xunlu.color.a; }).ToList();
		Assert.Contains(0f, alphas);
		Assert.Contains(1f, alphas);

		// A second hit 0.1 s into the invincible time costs nothing, and by then the shake is
		// over.
		Place(EnemyCreat._instance.enemys[0], sleigh.transform.position);
		Wait(0.1f);
		Assert.Equal(5, PlayerController.life);
		Assert.Equal(new Vector3(0, 0, -10), camera.position);
		// Near 3 s the blink has settled on full alpha, and the next bird costs a life again.
		Wait(2.6f);
		Assert.Equal(1, control.xunlu.color.a);
		Place(EnemyCreat._instance.enemys[0], sleigh.transform.position);
		Wait(0.1f);
		Assert.Equal(4, PlayerController.life);
		Assert.Null(Find("life2"));
	}

	[Fact]
	public void TheFloorCostsALifeAndAnotherEveryThreeSecondsOnIt()
	{
		Play();
		// On the floor height a life goes at once (6 to 5 within 0.1 s), and the next one goes
		// between 2.9 s and 3.2 s later.
		sleigh.transform.position = new Vector3(0, -2.7477f, -0.3f);
		Wait(0.1f);
		Assert.Equal(5, PlayerController.life);
		Wait(2.8f);
		Assert.Equal(5, PlayerController.life);
		Wait(0.3f);
		Assert.Equal(4, PlayerController.life);
	}

	[Fact]
	public void PresentsRiseInPairsAndEveryThirdCollectedAddsALife()
	{
		Play(true);
		// By 3.1 s a present pair has spawned; either child may be inactive, so only active ones
		// are checked for sprite and starting depth.
		Wait(3.1f);
		var pair = (presentmove)Object.FindObjectOfType(typeof(presentmove));
		Assert.Matches(@"^PresentPrefab2?\(Clone\)$", pair.name);
		var children = new[] { pair.transform.GetChild(0).gameObject, pair.transform.GetChild(1).gameObject };
		Assert.Equal(new[] { "Present1", "Present2" }, children.Select(c => c.name));
		foreach (var child in children.Where(c => c.activeSelf))
		{
			var sprite = child.GetComponent<tk2dSprite>();
			// Present1 shows one of present1 to present3, and Present2 one of present4 to
			// present6.
			Assert.Contains(sprite.collection[sprite.spriteId], child.name == "Present1" ? new[] { "present1", "present2", "present3" } : new[] { "present4", "present5", "present6" });
			Assert.InRange(child.transform.position.y, -7.1f, -4.5f);
		}
		var start = pair.transform.position;
		Wait(1);
		Assert.True(pair.transform.position.x < start.x && pair.transform.position.y > start.y);

		// Clearing the spawner's objects leaves each placed present as the only one that can be
		// picked up.
		EnemyCreat._instance.StopCreat();
		foreach (Component c in Object.FindObjectsOfType(typeof(birdfly)).Concat(Object.FindObjectsOfType(typeof(presentmove)))) Object.Destroy(c.gameObject);
		Input.touches.Add(new Vector2(800, 320));
		// Starting at 4 lives makes the third pickup's extra life show as 5.
		PlayerController.life = 4;
		for (int i = 1; i <= 3; i++)
		{
			int points = Score.point;
			// The first child is forced active and moved onto the sleigh after one step, so the
			// pickup happens on the next steps whatever the prefab chose to show.
			var present = Place(EnemyCreat._instance.presentprefab, new Vector3(sleigh.transform.position.x, 0, 0));
			Engine.Step(GameScene.step);
			var first = present.transform.GetChild(0).gameObject;
			first.SetActive(true);
			first.transform.position = sleigh.transform.position;
			Engine.Step(GameScene.step);
			Engine.Step(GameScene.step);
			Assert.True(first == null);
			// Each pickup adds 5 to 9 points.
			Assert.InRange(Score.point - points, 5, 9);
			Assert.Equal(i < 3 ? 4 : 5, PlayerController.life);
		}
		// A present at x -8.45 is already off the left edge and is removed within 0.2 s.
		var gone = Place(EnemyCreat._instance.presentprefab, new Vector3(-8.45f, -6, 0));
		Wait(0.2f);
		Assert.True(gone == null);
	}

	[Fact]
	public void EveryFifteenSecondsTenPointsAndOneLifeLess()
	{
		Play();
		Input.touches.Add(new Vector2(800, 320));
		// The 15 s tick falls between the checks at 14.8 s and 15.1 s of play: life 6 to 5, plus
		// 10 points.
		Wait(14.8f);
		Assert.Equal(6, PlayerController.life);
		Wait(0.3f);
		Assert.Equal(5, PlayerController.life);
		Assert.Equal(10, Score.point);
		Assert.Null(Find("life1"));
	}

	[Fact]
	public void TheBestScoreIsKeptAcrossRuns()
	{
		// Texts are read after 0.1 s so Score has updated them; the best stays 12 when a lower 3
		// follows.
		Score.point = 12;
		Wait(0.1f);
		var score = (Score)Object.FindObjectOfType(typeof(Score));
		Assert.Equal(new[] { "12m", "12m", "12m" }, new[] { score.gamescore.text, score.lastscore.text, score.bestscore.text });
		Score.point = 3;
		Wait(0.1f);
		Assert.Equal(new[] { "3m", "12m" }, new[] { score.lastscore.text, score.bestscore.text });

		// After a reset and a fresh load, the best of 12 has to survive outside the scene objects.
		Engine.Reset();
		Score.point = 0;
		GameScene.Load();
		score = (Score)Object.FindObjectOfType(typeof(Score));
		Assert.Equal("12m", score.bestscore.text);
	}

	[Fact]
	public void PauseFreezesPlayAndContinueResumes()
	{
		Play();
		control.pausebutton.Click();
		var at = sleigh.transform.position;
		// 16 s passes the 15 s life tick, yet with time scale 0 nothing moves and life stays 6.
		Wait(16);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(-1, control.pausebg.transform.position.z);
		Assert.Null(Find("PlayLife"));
		Assert.Null(Find("PauseButton"));
		Assert.Equal(at, sleigh.transform.position);
		Assert.Equal(6, PlayerController.life);
		// Continue restores time scale 1 and the pause panel's depth at once, before any step.
		control.continuebutton.Click();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, control.pausebg.transform.position.z);
		Assert.NotNull(Find("PlayLife"));
		Assert.Null(Find("Continue"));
		Wait(0.2f);
		Assert.NotEqual(at, sleigh.transform.position);
	}

	void GameOver()
	{
		Play();
		// Zero lives ends the run on the next step.
		PlayerController.life = 0;
		Engine.Step(GameScene.step);
	}

	[Fact]
	public void GameOverShowsTheEndPanelAndLocksRestartUntilItEnds()
	{
		GameOver();
		Assert.Equal("EndBgm", Music());
		Assert.False(GameControll.isrunning);
		Assert.Equal(new Vector3(-6.9648f, 2.0073f, -0.3f), sleigh.transform.position);
		Assert.Null(Find("GameScore"));
		// At 1.5 s the end panel is still shrinking from its title scale of 20, and a restart
		// click then is ignored: the music stays and no fade starts.
		Wait(1.5f);
		Assert.InRange(control.endbg.transform.localScale.x, 1.3f, 19);
		control.RestartButton.Click();
		Wait(0.5f);
		Assert.Equal("EndBgm", Music());
		Assert.Equal(0, iTween.fadeAmount);
		// Once the shrink settles at 1.2, restart goes through.
		Wait(0.7f);
		Assert.Equal(1.2f, control.endbg.transform.localScale.x, 3);
		control.RestartButton.Click();
		Assert.Equal("StartBgm", Music());
	}

	[Fact]
	public void RestartFadesOutClearsTheSkyAndReturnsToTheTitle()
	{
		GameOver();
		Score.point = 20;
		Place(EnemyCreat._instance.enemys[0], new Vector3(3, 0, -0.3f));
		Place(EnemyCreat._instance.presentprefab, new Vector3(3, -6, 0));
		// Restart at 2.6 s resets the score and music at once; halfway into the fade, the birds
		// and presents are already cleared.
		Wait(2.6f);
		control.RestartButton.Click();
		Assert.Equal("StartBgm", Music());
		Assert.Equal(0, Score.point);
		Wait(0.5f);
		Assert.InRange(iTween.fadeAmount, 0.3f, 0.7f);
		Assert.Equal(0, Count<birdfly>() + Count<presentmove>());
		// By 1.1 s the title is back, with lives, start background, end panel scale and snow
		// reset; the fade ends 1.1 s later.
		Wait(0.6f);
		Assert.All(new[] { "Logo", "Tip", "StartButton" }, n => Assert.NotNull(Find(n)));
		Assert.All(new[] { "PauseButton", "PlayLife", "GameScore" }, n => Assert.Null(Find(n)));
		Assert.Equal(6, PlayerController.life);
		Assert.Equal(new Vector3(0, 3.92565f, -1), control.startbg.transform.position);
		Assert.Equal(20, control.endbg.transform.localScale.x);
		Assert.True(control.xuehua.particleSystem.isPlaying);
		Wait(1.1f);
		Assert.Equal(0, iTween.fadeAmount);
	}

	[Fact]
	public void ShareHandsTheShareTextToTheSDK()
	{
		// Printed captures console output; the share call writes its text with a share prefix.
		Assert.Contains("share: 萌萌哒妹子来陪你看雪花", Printed(() => control.ShareButton.Click()));
	}

	[Fact]
	public void TheBackKeyQuits()
	{
		Wait(0.5f);
		Assert.False(Application.quit);
		// Escape on key-up quits on the next step, after a short wait into the scene.
		Input.keyUp = KeyCode.Escape;
		Engine.Step(GameScene.step);
		Assert.True(Application.quit);
	}

	[Fact]
	public void StopCreatStopsBirdsAndPresents()
	{
		// Setting the running flag directly lets the spawner run without the start sequence.
		GameControll.isrunning = true;
		EnemyCreat._instance.StartCreat();
		Wait(3.1f);
		Assert.True(Count<birdfly>() > 0 && Count<presentmove>() > 0);
		EnemyCreat._instance.StopCreat();
		// Anything alive after another 3.1 s must already be in this list, so StopCreat prevents
		// new birds and presents.
		var before = Object.FindObjectsOfType(typeof(birdfly)).Concat(Object.FindObjectsOfType(typeof(presentmove))).ToList();
		Wait(3.1f);
		Assert.All(Object.FindObjectsOfType(typeof(birdfly)).Concat(Object.FindObjectsOfType(typeof(presentmove))), o => Assert.Contains(o, before));
	}
}
