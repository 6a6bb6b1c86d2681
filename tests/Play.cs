// Test helper: loads a scene of the host's own build list with fresh prefs and drives it with the
// host's commands. The engine is one static world, so tests run one at a time.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>Fresh prefs (set first by the caller's action), then the named scene.</summary>
	public static void Load(string scene, Action prefs = null)
	{
		Engine.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-test-" + Environment.ProcessId + ".txt");
		PlayerPrefs.DeleteAll();
		prefs?.Invoke();
		Scenes.Register();
		Engine.LoadNow(Engine.SceneIndex(scene));
	}

	/// <summary>Runs host commands, one a line; returns what they printed.</summary>
	public static string Do(params string[] lines)
	{
		var s = "";
		foreach (var l in lines) s += Program.Command(l);
		return s;
	}

	public static GameObject Find(string name) => Engine.FindLive(name);
	public static bool Live(string name) => Find(name) != null;
	public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

	/// <summary>Frame by frame until done (or the frames run out).</summary>
	public static void Until(Func<bool> done, int frames = 1200)
	{
		for (int i = 0; i < frames && !done(); i++) Do("wait 0.033");
		Assert.True(done());
	}

	/// <summary>Frame by frame until the lights set startGame.</summary>
	public static void Green() => Until(() => translate.startGame, 400);

	/// <summary>The player's car in a run, and how far along the road it is.</summary>
	public static translate Car => Find("playerCar").GetComponent<translate>();
	public static float Z => Car.transform.position.z;

	/// <summary>Steers into the next car ahead in the left lane (tilt -1) or the right (tilt 1), till the crash.</summary>
	public static void Crash(int tilt = -1)
	{
		Do("tilt " + tilt, "wait 0.27", "tilt 0");
		Until(() => Car.isDead, 300);
	}

	/// <summary>A run's scene, loaded with the prefs the garage leaves.</summary>
	public static void Run(string mode, int level = 0, string way = "oneWay", string car = "orange", int life = 0, string scene = "scene", int gamepad = 0)
	{
		Load(scene, () =>
		{
			PlayerPrefs.SetInt("Gamepad", gamepad);
			PlayerPrefs.SetString("Mode", mode);
			PlayerPrefs.SetInt("levels", level);
			PlayerPrefs.SetString("Way", way);
			PlayerPrefs.SetString("selectedCar", car);
			PlayerPrefs.SetInt("Life", life);
		});
	}
}
