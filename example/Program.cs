// The host: loads the game's scene and plays it from typed commands, one a line (see README.md).
// After each command it prints what a player would see change: + for what appeared, - for what went.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Starts the scene and prints the first screen. Then, for each non-blank input line, it echoes
	/// the line, runs it and prints either the whole screen (for show) or its difference from the
	/// last screen, removed lines first.
	/// </summary>
	public static void Main(string[] args)
	{
		CameraDevice.Instance.takesContinuousAutofocus = !args.Contains("refuse-autofocus");
		Scene.Start("prefs.txt");
		List<string> seen = Screen();
		seen.ForEach(l => Console.WriteLine(l));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			Console.WriteLine("> " + line);
			try
			{
				Command(w, line);
			}
			catch (Exception e)
			{
				// When an exception wraps another, the inner one's message is printed. The loop
				// still goes on to print what the command changed.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
			List<string> now = Screen();
			if (w[0] == "show") now.ForEach(l => Console.WriteLine(l));
			else
			{
				// Except compares distinct lines, so identical lines count once and a line
				// unchanged between screens is never printed.
				seen.Except(now).ToList().ForEach(l => Console.WriteLine("- " + l));
				now.Except(seen).ToList().ForEach(l => Console.WriteLine("+ " + l));
			}
			seen = now;
		}
	}

	/// <summary>
	/// Takes the first branch whose word and argument count fit. Any other input, including a right
	/// word with a wrong count, prints the usage line; show prints nothing here, since Main prints
	/// its screen. For send, the text is the rest of the line after the message: "send
	/// MainController SetName Ann Lee" sends "Ann Lee", or an empty string when nothing follows.
	/// </summary>
	static void Command(string[] w, string line)
	{
		// Words that are not numbers become NaN: "tap 120 300" gives [120, 300], while "wait soon"
		// gives [NaN], which fails n[0] >= 0 because any comparison with NaN is false.
		float[] n = w.Skip(1).Select(s => float.TryParse(s, out float f) ? f : float.NaN).ToArray();
		GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
		if (w.Length > 1 && target == null && (w[0] == "marker" || w[0] == "click" || w[0] == "send"))
			Console.WriteLine("there is no " + w[1] + " on screen");
		else if (w[0] == "wait" && n.Length == 1 && n[0] >= 0)
			Engine.Run(n[0]);
		else if (w[0] == "marker" && w.Length == 3 && (w[2] == "found" || w[2] == "lost") && target.GetComponent<TrackableBehaviour>() != null)
			target.GetComponent<TrackableBehaviour>().SetStatus(w[2] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
		else if (w[0] == "click" && w.Length == 2)
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		else if (w[0] == "send" && w.Length >= 3)
			target.SendMessage(w[2], w.Length > 3 ? line.Substring(line.IndexOf(w[2]) + w[2].Length + 1) : "");
		else if (w[0] == "tap" && n.Length == 2 && !n.Any(float.IsNaN))
			FingerGestures.Tap(new Vector2(n[0], n[1]));
		else if (w[0] == "swipe" && n.Length == 4 && !n.Any(float.IsNaN))
			FingerGestures.Drag(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]), 5);
		else if (w[0] != "show")
			Console.WriteLine("unknown command: " + line + " (wait S, marker NAME found|lost, click NAME, send NAME MESSAGE [TEXT], tap X Y, swipe X Y DX DY, show)");
	}

	static bool Visible(Transform t)
	{
		for (; t != null; t = t.parent) if (!t.gameObject.active) return false;
		return true;
	}

	// What the screen shows: state, the UI's visible widgets, and where the world's objects are on screen.
	static List<string> Screen()
	{
		MainController main = Scene.main;
		List<string> lines = new List<string> { "state " + main.cState + ", players " + main.player1Name + " / " + main.player2Name + " (" + main.numPlayers + " named)" };
		if (MultiplayerController.instance != null)
			lines.Add("penalty " + MultiplayerController.instance.mState + ", P1 " + MultiplayerController.instance.player1Points + ", P2 " + MultiplayerController.instance.player2Points);
		if (SinglePlayer.instance != null)
			lines.Add("match " + SinglePlayer.instance.cState + ", " + SinglePlayer.instance.playerScore + " : " + SinglePlayer.instance.enemyScore);
		foreach (Transform t in GameObject.Find("UI Root").GetComponentsInChildren<Transform>().Where(Visible))
		{
			GameObject go = t.gameObject;
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			UICheckbox box = go.GetComponent<UICheckbox>();
			if (t.parent != null && t.parent.name == "UI Root") lines.Add("screen " + go.name);
			// Each widget gets one kind, checked in this order: checkbox, then anything with
			// OnClick as a button, then an enabled sprite. A label adds its own line, with line
			// breaks turned into spaces so it stays one line of the diff.
			if (box != null) lines.Add("checkbox " + go.name + (box.isChecked ? " [x]" : " [ ]"));
			else if (HasClick(go)) lines.Add("button " + go.name);
			else if (sprite != null && sprite.enabled) lines.Add("sprite " + go.name + (sprite.color.ToString() == "white" ? "" : " " + sprite.color));
			if (label != null && label.enabled) lines.Add("label " + go.name + ": " + label.text.Replace("\n", " "));
		}
		// Positions are cut to whole pixels, so a move under one pixel prints nothing, and any
		// other move prints the old and the new line.
		foreach (GameObject go in Engine.Live().Where(o => o.active && o.collider != null))
		{
			Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
			lines.Add(go.name + (go.tag == "Untagged" ? "" : " (" + go.tag + ")") + " at " + (int)p.x + " " + (int)p.y);
		}
		return lines;
	}

	static bool HasClick(GameObject go)
	{
		return go.GetComponentsInChildren<MonoBehaviour>().Any(b => b.gameObject == go && b.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
	}
}
