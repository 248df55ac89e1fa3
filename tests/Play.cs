// Runs the player (example/) as a user does: starts it on its own prefs file, types commands into
// it, and returns what it printed.
using System;
using System.IO;
using UnityEngine;

static class Play {

	public static string start(string prefs = "", int width = 1280, int height = 720) {
		string file = Path.GetTempFileName();
		File.WriteAllText(file, prefs);
		return capture(() => Player.start(width, height, file));
	}

	public static string run(params string[] commands) {
		return capture(() => { foreach (string c in commands) Player.command(c); });
	}

	static string capture(Action action) {
		StringWriter output = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(old);
		}
		return output.ToString();
	}

	/// <summary>One frame with a single touch in the given phase.</summary>
	public static void frame(float x, float y, TouchPhase phase) {
		Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
		Engine.Frame();
		Input.touches = new Touch[0];
	}

	public static tk2dSprite sprite(string name) {
		return GameObject.Find(name).GetComponent<tk2dSprite>();
	}
}
