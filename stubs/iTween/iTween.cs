/*
 * Stand-in for the iTween tweening library (iTween), which this project does not rebuild. Each
 * running tween is a component on its target that steps every frame, with linear easing.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	enum Kind { Value, Scale, Rotate }

	Kind kind;
	Hashtable args;
	object from, to;
	float duration, elapsed;

	/// <summary>Pairs of key and value; the keys are read without regard to case.</summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			h[(string)args[i]] = args[i + 1];
		}
		return h;
	}

	static void add(GameObject target, Kind kind, Hashtable args, object from, object to) {
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.from = from;
		tween.to = to;
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
	}

	/// <summary>Sends the OnUpdate method a float, Color or Vector3 going from "from" to "to".</summary>
	public static void ValueTo(GameObject target, Hashtable args) {
		add(target, Kind.Value, args, args["from"], args["to"]);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		add(target, Kind.Scale, args, target.transform.localScale, args["scale"]);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) {
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleFrom(GameObject target, Hashtable args) {
		add(target, Kind.Scale, args, args["scale"], target.transform.localScale);
		target.transform.localScale = (Vector3)args["scale"];
	}

	public static void ScaleBy(GameObject target, Hashtable args) {
		add(target, Kind.Scale, args, target.transform.localScale, Vector3.Scale(target.transform.localScale, (Vector3)args["amount"]));
	}

	public static void ScaleBy(GameObject target, Vector3 amount, float time) {
		ScaleBy(target, Hash("amount", amount, "time", time));
	}

	/// <summary>Turns by "x", "y" and "z" whole turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args) {
		Vector3 turns = new Vector3(turn(args, "x"), turn(args, "y"), turn(args, "z"));
		Vector3 start = target.transform.localEulerAngles;
		add(target, Kind.Rotate, args, start, start + turns * 360);
	}

	static float turn(Hashtable args, string axis) {
		return args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) : 0;
	}

	public static void Stop(GameObject target) {
		foreach (Component c in target.components) {
			if (c is iTween) Destroy(c);
		}
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
		object value = lerp(t);
		if (kind == Kind.Scale) {
			transform.localScale = (Vector3)value;
		} else if (kind == Kind.Rotate) {
			transform.localEulerAngles = (Vector3)value;
		} else if (args.ContainsKey("onupdate")) {
			GameObject receiver = args["onupdatetarget"] as GameObject ?? gameObject;
			receiver.SendMessage((string)args["onupdate"], value);
		}
		if (t >= 1) {
			enabled = false;
			if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
			Destroy(this);
		}
	}

	object lerp(float t) {
		if (from is Vector3) return (Vector3)from * (1 - t) + (Vector3)to * t;
		if (from is Color) return (Color)from * (1 - t) + (Color)to * t;
		return Convert.ToSingle(from) * (1 - t) + Convert.ToSingle(to) * t;
	}
}
