// Builds the scene GameScene in code, as Unity would load it (the scene map in ../shared/GAME.md):
// the Inspector's fields are set before the objects become active.
using UnityEngine;

public static class GameScene
{
	public const float step = 1 / 30f;

	public static void Load()
	{
		Application.loadedLevelName = "GameScene";
		Screen.width = 960;
		Screen.height = 640;
		Engine.Load(Build);
		// Unity runs the first frame right after loading.
		Engine.Step(step);
	}

	// Runs the frames for that long at a fixed step.
	public static void Wait(float seconds)
	{
		for (int i = 0; i < System.Math.Round(seconds / step); i++) Engine.Step(step);
	}

	static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static void Box(GameObject g, string tag, float w, float h)
	{
		g.tag = tag;
		g.AddComponent<Collider>().size = new Vector3(w, h, 1);
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static void Build()
	{
		// PlayerController's object first, then GameControll's, then Score's: each Start finds
		// objects that the next one hides.
		var xunlu = Make("xunlu", -6.9648f, 2.0073f, -0.3f);
		xunlu.AddComponent<tk2dSprite>();
		Box(xunlu, "Player", 1.5f, 0.8f);
		var player = xunlu.AddComponent<PlayerController>();
		player.LeftSpeed = 1.5f; player.RightSpeed = 2; player.UpSpeed = 2; player.DownSpeed = 1.5f;
		Make("maiche", -9.475f, 2.072f, -0.3f, xunlu).AddComponent<tk2dSprite>();
		var control = Make("GameControll", 0, 0, 0).AddComponent<GameControll>();
		Make("Score", 0, 0, 0).AddComponent<Score>();

		var camera = Make("tk2dCamera", 0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<tk2dCamera>();
		camera.AddComponent<CameraController>();

		var life = Make("PlayLife", -5, 3.5f, -1);
		for (int i = 1; i <= 6; i++) Make("life" + i, -5.6f + 0.4f * i, 3.5f, -1, life).AddComponent<tk2dSprite>();
		Make("PauseBG", 0, 0, 1).AddComponent<tk2dSprite>();
		// The end panel holds the scores and its buttons; zoomed to 20 it puts them off screen.
		var end = Make("EndBG", 0, 0, -2);
		end.AddComponent<tk2dSprite>();
		Make("StartBG", 0, 3.92565f, -1).AddComponent<tk2dSprite>().transform.localScale = new Vector3(1.2f, 1.2f, 1);
		Make("BG-sky", 0, 1.732f, 0).AddComponent<tk2dSprite>();
		foreach (var name in new[] { "Logo", "Tip", "lefttishi", "righttishi" }) Make(name, 0, 0, -1).AddComponent<tk2dSprite>();
		Make("GameScore", 0, 3.5f, -1).AddComponent<tk2dTextMesh>();
		Make("LastScore", 0.5f, 0.6f, -3, end).AddComponent<tk2dTextMesh>();
		Make("BestScore", 0.5f, 0.1f, -3, end).AddComponent<tk2dTextMesh>();
		control.pausebutton = Make("PauseButton", 5.5f, 3.5f, -1).AddComponent<tk2dUIItem>();
		control.continuebutton = Make("Continue", 0, 0, -3).AddComponent<tk2dUIItem>();
		control.StartButton = Make("StartButton", 0, -1, -2).AddComponent<tk2dUIItem>();
		control.RestartButton = Make("Restart", -1.2f, -1.2f, -3, end).AddComponent<tk2dUIItem>();
		control.ShareButton = Make("Share", 1.2f, -1.2f, -3, end).AddComponent<tk2dUIItem>();
		end.transform.localScale = new Vector3(20, 20, 1);
		control.xuehua = Make("xuehua", 0, 4, -1);
		control.xuehua.AddComponent<ParticleSystem>();
		Box(Make("floor", 0, -3.5f, 0), "floor", 20, 0.8f);

		control.StartBgm = Clip("StartBgm");
		control.PlayBgm = Clip("PlayBgm");
		control.EndBgm = Clip("EndBgm");
		control.time1 = 1; control.time2 = 1; control.time3 = 1.5f; control.time4 = 3; control.time5 = 4;
		control.fangzi1 = Engine.Prefab("fangzi1");
		control.fangzi2 = Engine.Prefab("fangzi2");
		control.fangzi1.AddComponent<tk2dSprite>();
		control.fangzi2.AddComponent<tk2dSprite>();

		// Prefabs, kept out of the running scene until instantiated.
		var creat = Make("EnemyCreat", 0, 0, 0).AddComponent<EnemyCreat>();
		creat.enemytime = 1.5f;
		creat.presenttime = 3;
		creat.enemys = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			var enemy = creat.enemys[i] = Engine.Prefab("Enemy" + (i + 1));
			enemy.AddComponent<tk2dSprite>();
			Box(enemy, "enemy", 0.8f, 0.6f);
			var fly = enemy.AddComponent<birdfly>();
			fly.time1 = 4; fly.time2 = 5; fly.time3 = 5; fly.time4 = 4; fly.time5 = 6;
		}
		creat.presentprefab = Present("PresentPrefab");
		creat.presentprefab2 = Present("PresentPrefab2");
	}

	static GameObject Present(string name)
	{
		var prefab = Engine.Prefab(name);
		var move = prefab.AddComponent<presentmove>();
		move.speed1 = 1;
		move.speed2 = 1.5f;
		foreach (var child in new[] { "Present1", "Present2" })
		{
			var present = Make(child, child == "Present1" ? -0.5f : 0.5f, 0, 0, prefab);
			present.AddComponent<tk2dSprite>().collection = new[] { "present1", "present2", "present3", "present4", "present5", "present6" };
			Box(present, "liwu", 0.6f, 0.6f);
			present.AddComponent<PresentSelect>();
		}
		return prefab;
	}
}
