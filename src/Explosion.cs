/*
 * Animates an explosion made of child tk2d sprites. Each child grows and fades at rates picked by
 * its name, driven by Startup.simulationTime rather than frame time, and is destroyed once its
 * alpha reaches zero. The object destroys itself when no children remain. Assigning body scales
 * the whole object by five times the body's sprite scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class Explosion : MonoBehaviour {

	static Dictionary<string, int> bh;

	private Body _body;
	private Startup startup;
	private float lastSimulationTime = 0;

	public Body body {
		get {
			return _body;
		}
		set {
			_body = value;

			// For example, radius 50 with PIXELS_PER_METER 1 multiplies the current scale by 5.
			double r = _body.radius;
			float scale = (float)(r * body.PIXELS_PER_METER / 50.0f) * 5;
			base.gameObject.transform.localScale *= scale;
		}
	}

	// Use this for initialization
	void Start () {
		// Rotates the whole explosion and each layer randomly, then starts every layer at a fifth
		// of its scale.
		Util.rotate (base.gameObject, 360f * Random.value);
		foreach (Transform child in base.transform) {

			Util.rotate(child.gameObject, 360f * Random.value);
		}

		foreach (Transform child in base.transform) {
			child.localScale *= 0.2f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (startup == null) {
			startup = GameObject.Find ("BASERoot").GetComponent<Startup> ();
		}
		

		// A stored time of 0 counts as unset, so the first frame measures no elapsed time.
		if (lastSimulationTime == 0) { 
			lastSimulationTime = startup.simulationTime;
		}
		float timeElapsed = startup.simulationTime - lastSimulationTime;
		// lastSimulationTime is updated before the pause check, so any change in simulationTime
		// while paused is dropped rather than applied later.
		lastSimulationTime = startup.simulationTime;

		if (startup.Paused) {
			return;
		}
		// Rates below are per thousandth of a simulation time unit. For example, lights over 0.5
		// units gains 500 * 0.0008 = 0.4 scale and loses 0.25 alpha.
		timeElapsed *= 1000;

		foreach (Transform child in base.transform) {
			GameObject go = child.gameObject;
			tk2dSprite sprite = go.GetComponent<tk2dSprite>();
			float scaleMag = 0;
			float colorMag = 0;
			string name = go.name;
			// Children with any other name keep zero rates and neither grow nor fade.
			switch (name) {
			case "lights":
				scaleMag = 0.0008f;
				colorMag = 0.0005f;
				break;
			case "lights2":
				scaleMag = 0.0006f;
				colorMag = 0.0004f;
				break;
			case "sparks":
				scaleMag = 0.0005f;
				colorMag = 0.0003f;
				break;
			case "sparks2":
				scaleMag = 0.0009f;
				colorMag = 0.00033f;
				break;
			case "sparks3":
				scaleMag = 0.00025f;
				colorMag = 0.00036f;
				break;
			case "sparks4":
				scaleMag = 0.0007f;
				colorMag = 0.0004f;
				break;
			}
			scaleMag = timeElapsed * scaleMag;
			child.localScale = child.localScale + new Vector3(scaleMag, scaleMag, scaleMag);
			Color color = sprite.color;
			color.a -= timeElapsed * colorMag;
			// Destroy takes effect after this frame, so the child still counts in childCount below
			// and the object goes a frame later.
			if (color.a <= 0) {
				Object.Destroy(go);
			}
			sprite.color = color;
		}

		if (base.transform.childCount == 0) {
			Object.Destroy(base.gameObject);
		}
	}
}
