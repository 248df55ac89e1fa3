/*
 * Stand-in for the Unity engine's rendering, camera, audio and resource loading (UnityEngine), which
 * this project does not rebuild. Nothing is drawn or heard: a renderer has a box of a local size that
 * the scene gives it, a camera a viewport on the screen, and an audio source prints what it plays.
 */
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		/// <summary>The local size of the mesh; a tk2d sprite's scale scales it.</summary>
		public Vector3 size;
		public Material material;

		public Bounds bounds {
			get {
				tk2dSprite sprite = GetComponent<tk2dSprite>();
				return worldBox(transform, sprite == null ? size : Vector3.Scale(size, sprite.scale));
			}
		}

		/// <summary>The world axis-aligned box around a local box of the given size centred on the transform.</summary>
		internal static Bounds worldBox(Transform t, Vector3 size) {
			Vector3 h = size * 0.5f;
			Bounds b = new Bounds(t.TransformPoint(-h), Vector3.zero);
			for (int i = 1; i < 8; i++) {
				Vector3 corner = new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
				b.Encapsulate(new Bounds(t.TransformPoint(corner), Vector3.zero));
			}
			return b;
		}
	}

	public class BoxCollider : Component {
		public Vector3 size;
		public Bounds bounds { get { return Renderer.worldBox(transform, size); } }
	}

	/// <summary>World units are screen pixels, with (0,0) at the bottom-left of the view.</summary>
	public class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize;

		public static Camera main {
			get {
				GameObject go = GameObject.all.FirstOrDefault(g => g.activeInHierarchy && g.GetComponent<Camera>() != null);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Rect pixelRect {
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		double startedAt = -1;

		public bool isPlaying { get { return startedAt >= 0 && (loop || Time.now - startedAt < clip.length); } }
		public float time { get { return isPlaying ? (float)((Time.now - startedAt) % clip.length) : 0; } }

		public void Play() {
			startedAt = Time.now;
			print(clip);
		}

		public void Stop() { startedAt = -1; }

		public void PlayOneShot(AudioClip c) { print(c); }

		void print(AudioClip c) {
			Console.WriteLine("sound " + c.name + (loop && c == clip ? " (loop)" : "") + (volume < 1 ? " at volume " + volume : ""));
		}
	}

	public static class Resources {
		/// <summary>Reads Resources/NAME.png, .mat or .wav beside the build; null where none is found.</summary>
		public static Object Load(string name, Type type) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
			if (file == null) return null;
			Object o;
			switch (Path.GetExtension(file)) {
			case ".png": o = new Texture2D(); break;
			case ".mat": o = new Material(); break;
			case ".wav": o = new AudioClip { length = wavLength(File.ReadAllBytes(file)) }; break;
			default: return null;
			}
			o.name = name;
			return type.IsInstanceOfType(o) ? o : null;
		}

		/// <summary>The data chunk's size over the format chunk's byte rate.</summary>
		static float wavLength(byte[] wav) {
			int byteRate = 0, pos = 12;
			while (pos + 8 <= wav.Length) {
				string id = System.Text.Encoding.ASCII.GetString(wav, pos, 4);
				int size = BitConverter.ToInt32(wav, pos + 4);
				if (id == "fmt ") byteRate = BitConverter.ToInt32(wav, pos + 16);
				if (id == "data") return byteRate == 0 ? 0 : (float)size / byteRate;
				pos += 8 + size + (size & 1);
			}
			return 0;
		}
	}
}
