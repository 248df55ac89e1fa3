/*
 * Stands in for the Unity player on the phone the game was made for: sets up the screen, the saved
 * preferences and the scenes, loads "boot", then turns typed commands into frames, touches and keys,
 * and prints what the screen shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player {

	public static void Main(string[] args) {
		int width = 1280, height = 720;
		string prefs = "playerprefs.txt";
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--screen") {
				string[] size = args[i + 1].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
			} else if (args[i] == "--prefs") {
				prefs = args[i + 1];
			}
		}
		start(width, height, prefs);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			command(line);
		}
	}

	public static void start(int width, int height, string prefs) {
		Screen.width = width;
		Screen.height = height;
		PlayerPrefs.path = prefs;
		Application.platform = RuntimePlatform.Android;
		Engine.quit = false;
		Scenes.register();
		Engine.LoadLevel("boot");
	}

	/// <summary>One command: wait, touch, drag, key or show; # starts a comment.</summary>
	public static void command(string line) {
		string[] w = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
		switch (w[0]) {
		case "wait":
			for (int i = 0; i < Math.Round(n[0] / Time.deltaTime) && !Engine.quit; i++) frame();
			break;
		case "touch":
			frame(touch(n[0], n[1], TouchPhase.Began));
			frame(touch(n[0], n[1], TouchPhase.Ended));
			break;
		case "drag":
			frame(touch(n[0], n[1], TouchPhase.Began));
			for (int i = 1; i <= 5; i++) {
				frame(touch(n[0] + (n[2] - n[0]) * i / 5, n[1] + (n[3] - n[1]) * i / 5, TouchPhase.Moved));
			}
			frame(touch(n[2], n[3], TouchPhase.Ended));
			break;
		case "key":
			Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
			frame();
			Input.keysDown.Clear();
			break;
		case "show":
			show();
			break;
		default:
			Console.WriteLine("unknown command: " + w[0]);
			break;
		}
	}

	static Touch touch(float x, float y, TouchPhase phase) {
		return new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase };
	}

	static void frame(params Touch[] touches) {
		if (Engine.quit) return;
		Input.touches = touches;
		Engine.Frame();
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// Every active object on the screen that has a sprite, a sliced sprite, a text mesh or a textured
	/// renderer, then the GUI labels and buttons of the last frame; rectangles are screen pixels from
	/// the bottom-left.
	/// </summary>
	public static void show() {
		Rect view = Camera.main.pixelRect;
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform))) {
			GameObject go = t.gameObject;
			Renderer r = go.GetComponent<Renderer>();
			tk2dSprite sprite = go.GetComponent<tk2dSprite>();
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			tk2dSlicedSprite sliced = go.GetComponent<tk2dSlicedSprite>();
			Texture texture = r != null && r.material != null ? r.material.mainTexture : null;
			if (sprite == null && text == null && sliced == null && texture == null) continue;
			string what = sprite != null ? "sprite " + sprite.CurrentSprite.name : text != null ? "text \"" + text.text + "\"" : sliced != null ? "sliced" : "texture " + texture.name;
			float alpha = sprite != null ? sprite.color.a : text != null ? text.color.a : sliced != null ? sliced.color.a : 1;
			string rect = "";
			if (r != null) {
				Bounds b = r.bounds;
				Rect screen = new Rect(b.min.x + view.x, b.min.y + view.y, b.size.x, b.size.y);
				if (screen.xMax < 0 || screen.yMax < 0 || screen.xMin > Screen.width || screen.yMin > Screen.height) continue;
				rect = " " + screen;
			}
			tk2dUIItem item = go.GetComponent<tk2dUIItem>();
			Console.WriteLine(go.name + rect + " " + what + (alpha < 0.995f ? " alpha " + alpha.ToString("0.##") : "")
				+ (item == null ? "" : item.enabled ? " enabled" : " disabled"));
		}
		foreach (string drawn in GUI.drawn) Console.WriteLine(drawn);
	}
}
