/*
 * Stand-in for the Unity player's frame, scene switch and saved preferences (UnityEngine), which this
 * project does not rebuild. The program that hosts the scripts registers a builder for each scene in
 * Engine.scenes and calls Engine.Frame once per frame of 0.02 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

		/// <summary>Switches scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
		public static void Quit() { Engine.quit = true; }
	}

	/// <summary>Integer preferences kept in a plain text file of key=value lines.</summary>
	public static class PlayerPrefs {
		public static string path = "playerprefs.txt";
		static string loadedPath;
		static Dictionary<string, int> values;

		static Dictionary<string, int> load() {
			if (loadedPath != path) {
				loadedPath = path;
				values = File.Exists(path)
					? File.ReadAllLines(path).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int v;
			return load().TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) {
			load()[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;
		internal static string pendingLevel;
		internal static List<Object> pendingDestroys = new List<Object>();
		internal static List<Routine> routines = new List<Routine>();
		static int frame;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public int lastFrame;

			public bool step() {
				lastFrame = frame;
				if (!body.MoveNext()) return false;
				WaitForSeconds w = body.Current as WaitForSeconds;
				resumeAt = w == null ? 0 : Time.now + w.seconds;
				return true;
			}
		}

		/// <summary>Destroys every object that DontDestroyOnLoad doesn't keep, then builds the named scene.</summary>
		public static void LoadLevel(string name) {
			pendingLevel = null;
			foreach (GameObject go in GameObject.all.ToArray()) {
				if (go.transform.parent == null && !go.keepOnLoad) Object.DestroyImmediate(go);
			}
			pendingDestroys.Clear();
			Console.WriteLine("scene " + name);
			scenes[name]();
		}

		/// <summary>One frame: Start, FixedUpdate, Update, tk2d's touches, coroutines, OnGUI, destroys, scene load.</summary>
		public static void Frame() {
			frame++;
			Time.now += Time.deltaTime;
			MonoBehaviour[] behaviours = GameObject.all.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in behaviours) {
				if (live(b) && !b.started) {
					b.started = true;
					call(b, "Start");
				}
			}
			foreach (string method in new[] { "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour b in behaviours) {
					if (live(b) && b.started) call(b, method);
				}
			}
			tk2dUIManager.update();
			foreach (Routine r in routines.ToArray()) {
				if (r.owner == null || !r.owner.gameObject.activeInHierarchy) {
					routines.Remove(r);
				} else if (r.lastFrame != frame && Time.now + 1e-6 >= r.resumeAt && !r.step()) {
					routines.Remove(r);
				}
			}
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in behaviours) {
				if (live(b) && b.started) call(b, "OnGUI");
			}
			foreach (Object o in pendingDestroys.ToArray()) Object.DestroyImmediate(o);
			pendingDestroys.Clear();
			if (pendingLevel != null) LoadLevel(pendingLevel);
		}

		static bool live(MonoBehaviour b) { return b != null && b.enabled && b.gameObject.activeInHierarchy; }

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Calls a method found by name, public or private, with the value if it takes one.</summary>
		internal static void call(Component target, string name, object value = null) {
			string key = target.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = target.GetType(); m == null && t != null; t = t.BaseType) {
					m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				}
				methods[key] = m;
			}
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			try {
				m.Invoke(target, ps.Length == 0 ? null : new[] { value is IConvertible ? Convert.ChangeType(value, ps[0].ParameterType) : value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
