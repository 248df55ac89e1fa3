/*
 * Stand-in for the Unity engine's object model (UnityEngine), which this project does not rebuild:
 * objects, game objects with their components and transforms, cloning and destruction. A destroyed
 * object compares equal to null, as in Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Clones the whole hierarchy of a game object, or the game object of a component.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = cloneTree(source);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			clone.awakeTree();
			return original is GameObject ? clone : (Object)clone.GetComponent(original.GetType());
		}

		static GameObject cloneTree(GameObject source) {
			GameObject clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.activeSelf = source.activeSelf;
			Transform from = source.transform, to = clone.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				// Only public instance fields are copied, and a List<> field gets a new list
				// holding the same items; Unity also copies private [SerializeField] fields and
				// points references to objects inside the cloned hierarchy at their clones,
				// whereas here every other reference still points at the original.
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object value = f.GetValue(c);
					bool isList = value != null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
					f.SetValue(copy, isList ? Activator.CreateInstance(f.FieldType, value) : value);
				}
				clone.attach(copy);
			}
			foreach (Transform child in from) {
				cloneTree(child.gameObject).transform.setParent(to);
			}
			return clone;
		}

		public static void Destroy(Object o) { Engine.pendingDestroys.Add(o); }

		public static void DestroyImmediate(Object o) {
			GameObject go = o as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform) DestroyImmediate(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyImmediate(c);
				go.transform.setParent(null);
				go.destroyed = true;
				GameObject.all.Remove(go);
			} else if (o is Component && !o.destroyed) {
				Component c = (Component)o;
				// Only OnDestroy is sent here; Unity first sends OnDisable to a behaviour that is
				// still enabled and active.
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Engine.call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject go in GameObject.all.ToArray()) {
				if (!go.activeInHierarchy) continue;
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		/// <summary>The components of that type on active objects, in the order the objects were made.</summary>
		public static Object[] FindObjectsOfType(Type type) {
			return GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components.Where(type.IsInstanceOfType)).ToArray();
		}

		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool keepOnLoad;

		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; }

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			attach(transform);
			all.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		internal void attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		/// <summary>Calls Awake on behaviours that become active for the first time.</summary>
		internal void awakeTree() {
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken) {
					b.awoken = true;
					Engine.call(b, "Awake");
				}
			}
			foreach (Transform child in transform) child.gameObject.awakeTree();
		}

		public void SetActive(bool value) {
			activeSelf = value;
			awakeTree();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			attach(c);
			awakeTree();
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		internal Component GetComponent(Type type) {
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			if (activeInHierarchy) {
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		/// <summary>Calls the named method, public or private, on every behaviour of this object.</summary>
		public void SendMessage(string methodName, object value) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour) Engine.call(c, methodName, value);
			}
		}

		public static GameObject Find(string name) {
			// Matches the whole name only; Unity's GameObject.Find also takes a path with '/'
			// separators.
			return all.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return all.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		/// <summary>
		/// In this stub a plain field, so setting it calls no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield now, and on from there in later frames.</summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.Routine r = new Engine.Routine { owner = this, body = routine };
			if (r.step()) Engine.routines.Add(r);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable {
		Transform _parent;
		List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position, rotation and scale, as Unity does.</summary>
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				setParent(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(div(s.x, ps.x), div(s.y, ps.y), div(s.z, ps.z));
			}
		}

		static float div(float a, float b) { return b == 0 ? a : a / b; }

		internal void setParent(Transform value) {
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 position {
			get { return TransformPoint(Vector3.zero); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 lossyScale {
			// Multiplies the scales axis by axis and ignores rotation; Unity's lossyScale takes a
			// rotated parent into account.
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? local : _parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			if (_parent != null) p = _parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(div0(v.x, localScale.x), div0(v.y, localScale.y), div0(v.z, localScale.z));
		}

		static float div0(float a, float b) { return b == 0 ? 0 : a / b; }

		public int childCount { get { return children.Count; } }

		public Transform Find(string name) {
			// Looks only at direct children by exact name; Unity's Transform.Find also follows
			// paths such as "a/b".
			return children.FirstOrDefault(t => t.gameObject.name == name);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
