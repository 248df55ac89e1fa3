// Runs the player (example/) as a user does: starts it on its own prefs file, types commands into
// it, and returns what it printed.
using System;
using System.IO;
using System.Linq;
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

	/// <summary>Opens level n's pre-play screen from the level select, with every level open.</summary>
	public static string level(int n) {
		string prefs = "";
		for (int i = 1; i <= 15; i++) prefs += "level" + i + ".stars=3\n";
		start(prefs);
		float x = n <= 15 ? 213.3f * ((n - 1) % 5 + 1) : 213.3f * (n - 14);
		float y = n <= 15 ? 624 - 144 * ((n - 1) / 5) : 192;
		return run("wait 0.1", "touch 640 352", "touch " + x + " " + y, "wait 0.1");
	}

	/// <summary>Level n after its Start button, with its first planet waiting to be shot.</summary>
	public static string startLevel(int n) {
		return level(n) + run("touch 800 60", "wait 0.1");
	}

	public static Startup startup() {
		return (Startup)UnityEngine.Object.FindObjectOfType(typeof(Startup));
	}

	public static Body[] bodies() {
		return UnityEngine.Object.FindObjectsOfType(typeof(Body)).Cast<Body>().Where(b => !b.name.EndsWith("Fab")).ToArray();
	}

	/// <summary>Where a body is, in screen pixels.</summary>
	public static Vector2 at(Body b) {
		return b.transform.position;
	}

	/// <summary>The player's planet that waits to be shot.</summary>
	public static Body waiting() {
		return bodies().FirstOrDefault(b => b.isPlayerPlanet && !b.isActive);
	}

	public static tk2dSprite sprite(string name) {
		return GameObject.Find(name).GetComponent<tk2dSprite>();
	}
}
