using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh run of the program, with empty PlayerPrefs of its own.
public abstract class Fresh
{
	protected Fresh()
	{
		Engine.Reset();
		PlayerPrefs.file = Path.Combine(AppContext.BaseDirectory, "TestPrefs.txt");
		PlayerPrefs.DeleteAll();
		typeof(PlayerPrefsController).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		PlayerController.life = 6;
		PlayerController.IsInvincible = false;
		GameControll.isrunning = GameControll.death = GameControll.isrestart = false;
		Score.point = 0;
	}

	// What the sound device and the share SDK print while the action runs.
	protected static string Printed(Action action)
	{
		var old = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(old); }
		return output.ToString();
	}
}
