// Starts the game's scene on a temporary prefs file and plays it as the host does.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each fact gets a fresh instance, so the constructor runs before every fact and Dispose runs
/// after it.
/// </summary>
public abstract class Play : IDisposable
{
	/// <summary>
	/// GetTempFileName creates the file, and the constructor deletes it so the first scene starts
	/// with no saved prefs.
	/// </summary>
	protected readonly string prefs = Path.GetTempFileName();
	protected MainController main;
	protected readonly StringWriter output = new StringWriter();

	protected Play()
	{
		// Console output is captured so facts can search the printed focus and sound lines.
		Console.SetOut(output);
		File.Delete(prefs);
		Restart();
	}

	protected void Restart()
	{
		// The fixed seed makes random choices, such as powerup types, repeat on every start.
		UnityEngine.Random.seed = 1;
		Scene.Start(prefs);
		main = Scene.main;
	}

	public void Dispose()
	{
		File.Delete(prefs);
		// CameraDevice.Instance is static and shared across facts, so the refusal flag is reset
		// here.
		CameraDevice.Instance.takesContinuousAutofocus = true;
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
	protected static void Click(string name) { GameObject.Find(name).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); }
	protected void Send(string message, string text = "") { main.gameObject.SendMessage(message, text); }
	protected static void Wait(float seconds) { Engine.Run(seconds); }
	protected static void Swipe(float dx, float dy) { FingerGestures.Drag(new Vector2(480, 150), new Vector2(dx, dy), 5); }
	protected static void Tap(Vector3 world) { FingerGestures.Tap(Camera.main.WorldToScreenPoint(world)); }

	protected static void Marker(string name, bool found)
	{
		Find<TrackableBehaviour>(name).SetStatus(found ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
	}

	// Names the players, shows the marker and starts a level; the penalty level also plays its intro.
	protected void StartGame(bool penalty, params string[] names)
	{
		for (int i = 0; i < names.Length; i++) Send("SetPlayer" + (i + 1), names[i]);
		Marker("ImageTarget", true);
		Send(penalty ? "SetMultiPlayer" : "SetSinglePlayer");
		Send("StartGame");
		// The penalty start waits 3.2 s to cover its intro, while the match needs only a short
		// step.
		Wait(penalty ? 3.2f : 0.1f);
	}
}
