/*
 * A gravity-simulated body that keeps a committed position and velocity plus intermediate copies
 * that are integrated during a step. A step runs copyToIntermediates, then calls to applyImpulse
 * and applyVelocity, then copyFromIntermediates. Setting Position or radius pushes the values
 * through PIXELS_PER_METER into the transform and the tk2d sprite scale. The velocity line
 * endpoints are refreshed after each committed step, and the nested particle system starts
 * emitting when startDestroy is called. On destruction the body removes itself from the Startup
 * body list found on BASERoot.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public class Body : MonoBehaviour {
	
	/// <summary>
	/// Scale from simulation units to world units. Position, radius, the velocity line and
	/// Explosion's scale all multiply by it.
	/// </summary>
	public double PIXELS_PER_METER = 1;
	/// <summary>
	/// Sprite scale derived in the radius setter; it is 1 when radius times PIXELS_PER_METER equals
	/// 50. explodeOnSurface reuses it.
	/// </summary>
	private float scale = 1;
	private bool renderVelocity = false;
	private VectorLine velocity;
	private VectorLine pathLine;
	public Material lineMaterial;

	/// <summary>
	/// Working state for a step, kept apart from _position and _velocity until
	/// copyFromIntermediates commits it.
	/// </summary>
	public Vector2 intermediatePosition;
	public Vector2 intermediateVelocity;

	public double mass;
	public double _radius;
	public double eventHorizonRadius;

	public bool isSolar;
	public bool isActive;
	public bool isDestroyed;
	public bool isImmovable;
	public bool isBlackHole;
	public bool isPlayerPlanet;
	public bool scored;

	public bool isIndestructable;
	public Planet.PlanetType planetType;

	public double radius
	{
		get
		{
			return _radius;
		}
		
		set
		{
            _radius = value;
			// For example, radius 100 with PIXELS_PER_METER 1 gives scale 2. Every child must
			// carry a tk2dSprite, or setting scale on the null result throws.
			scale = (float) (_radius * PIXELS_PER_METER / 50.0f);
			foreach (Transform child in this.gameObject.transform) {
				GameObject go = child.gameObject;
				tk2dSprite sprite = go.GetComponent<tk2dSprite>();
				sprite.scale = Vector3.one * scale;
			}

		}
	}
	

	public Vector2 _velocity = new Vector2(0,0);
	public Vector2 _position = new Vector2(0,0);
	public Winding winding = Winding.ANY;
	
	/// <summary>
	/// Reading returns the stored simulation value. Setting it converts to world units and places
	/// the transform, at z -10 for solar bodies and z 0 otherwise.
	/// </summary>
	public Vector2 Position {
		get {
			return _position;
		}
		set {
			_position = value;
			double px = PIXELS_PER_METER * _position.x;
			double py = PIXELS_PER_METER * _position.y;
			this.gameObject.transform.localPosition = new Vector3 ((float)px, (float)py, isSolar ? -10 : 0);
		}
	}
	

	/// <summary>
	/// Narrows every value to float and forwards to the float overload.
	/// </summary>
	public void initialize (double px = 0, double py = 0, double vx = 0, double vy = 0, double mass = 1, double radius = 1, uint fillColor = 0xFFFFFF, bool active = true) {
		initialize ((float)px, (float)py, (float)vx, (float)vy, (float)mass, (float)radius, fillColor, active);
	}
	
	/// <summary>
	/// Shared endpoint array: pathLine draws from it, and updateVelocityLine rewrites both points
	/// in place.
	/// </summary>
	private Vector3[] VELOCITY_POINT = new Vector3[2];
void Start () {
		pathLine = new VectorLine("Path", VELOCITY_POINT, lineMaterial, 2, Vectrosity.LineType.Continuous);
		pathLine.maxDrawIndex = 1; // Only draw the line going from point A to point B
		// Fills the endpoints before the first Draw, so the line starts at the current transform
		// position.
		updateVelocityLine ();

		// The trail emits one particle every 3 units of the time passed to update, scattered over
		// a 5 by 5 area with a small velocity spread.
		particleSystem = new ParticleSystem ();
		// The scene object Particle.fab is the only template, and newParticle picks from this
		// list.
		particleSystem.particleLibrary.Add (GameObject.Find("Particle.fab"));
		particleSystem.emitFrequency = 3;
		particleSystem.emitterSize = new Vector2(5f, 5f);
		particleSystem.spread = new Vector2(0.04f, 0.04f);
	}
	

	public void initialize (float px = 0, float py = 0, float vx = 0, float vy = 0, float mass = 1, float radius = 1, uint fillColor = 0xFFFFFF, bool active = true) {
		_position = new Vector2 (px, py);
		_velocity = new Vector2 (vx, vy);

		// Intermediates start equal to the committed state, so a step begun without
		// copyToIntermediates still uses matching values.
		intermediatePosition = new Vector2(px, py);
		intermediateVelocity = new Vector2(vx, vy);

		this.mass = mass;
		// Goes through the radius setter so the sprite scale is updated too.
		this.radius = radius;

		isActive = active;
		Planet p = base.gameObject.GetComponent<Planet>();
		if (p != null) {
			p.fillColor = fillColor;
		}
	}


	private void updateVelocityLine() {
		// The velocity is drawn at 200 times its length, e.g. velocity (0.01, 0) with
		// PIXELS_PER_METER 1 gives a 2 unit line.
		Vector2 v = _velocity * 200;
		float vx = (float)(PIXELS_PER_METER * v.x);
		float vy = (float)(PIXELS_PER_METER * v.y);
		
		// Endpoints use the transform's world position, which reflects the last Position set, not
		// necessarily the newest _position.
		VELOCITY_POINT[0] = this.gameObject.transform.position;
		VELOCITY_POINT[1] = this.gameObject.transform.position + new Vector3(vx, vy, 0);
	}

	// Update is called once per frame
	void Update () {
		if (renderVelocity) {
			pathLine.Draw();
		}
	}

	/// <summary>
	/// Euler step that moves intermediatePosition by intermediateVelocity times time. Destroyed
	/// bodies stay where they are.
	/// </summary>
	public void applyVelocity (float time) {
		if (isDestroyed) {
			return;
		}
		intermediatePosition = intermediatePosition + (intermediateVelocity * time);
	}
	
	/// <summary>
	/// Adds force times time over mass to intermediateVelocity, e.g. force (10,0), time 2 and mass
	/// 4 add 5 in x. A mass of zero yields infinite or NaN components.
	/// </summary>
	public void applyImpulse (Vector2 force, float time) {
		intermediateVelocity = intermediateVelocity + (force * (float)(time/mass));

	}

	/// <summary>
	/// Starts a step from the committed state.
	/// </summary>
	public void copyToIntermediates() {
		intermediatePosition = new Vector2 (_position.x, _position.y);
		intermediateVelocity = new Vector2 (_velocity.x, _velocity.y);
	}

	/// <summary>
	/// Commits the step and refreshes the line endpoints. The transform moves only when Position is
	/// set afterwards.
	/// </summary>
	public void copyFromIntermediates() {
		_position.x = intermediatePosition.x;
		_position.y = intermediatePosition.y;
		_velocity.x = intermediateVelocity.x;
		_velocity.y = intermediateVelocity.y;
		updateVelocityLine ();
	}

	/// <summary>
	/// Unregisters from Startup.m_Bodies. It returns quietly if BASERoot or its Startup component
	/// cannot be found.
	/// </summary>
	public void OnDestroy() {
		GameObject root = GameObject.Find ("BASERoot");
		if (root == null) {
			return;
		}
		Startup startup = root.GetComponent<Startup> ();
		if (startup == null) {
			return;
		}
		startup.m_Bodies.Remove (this);

	}

	public void startDestroy() {
		particleSystem.startEmitting ();
	}

	public void explodeOnSurface(float angle) {
		// Converts radians to degrees and adds 90, e.g. an angle of 0 gives a z rotation of 90
		// degrees.
		angle = (angle/Mathf.PI) * 180f + 90;
		GameObject surfaceExplosionFab = GameObject.Find ("SurfaceExplosionFab");
		// Clones the scene object SurfaceExplosionFab, parents it to this body and then resets it
		// to the body's centre.
		GameObject surfaceExplosion = (GameObject) Object.Instantiate(surfaceExplosionFab, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, angle));
		surfaceExplosion.transform.parent = base.gameObject.transform;
		// The explosion scale is 58/50 of the body's sprite scale, e.g. scale 2 gives 2.32.
		float r = 58 * scale;
		float scale2 = r/50f;
		surfaceExplosion.transform.localPosition = new Vector3(0, 0, 0);
		surfaceExplosion.transform.localScale = new Vector3(scale2, scale2, 1);
		surfaceExplosion.GetComponent<SurfaceExplosion>().enabled = true;
	}

	/// <summary>
	/// Re-applies _position through the Position setter so the transform follows the latest
	/// committed step.
	/// </summary>
	public void updatePosition (Body solarBody, float simulationTime) {
		Position = _position;
	}

	private ParticleSystem particleSystem;
	/// <summary>
	/// Spawns, moves and expires Particle objects parented under the scene object Root. update
	/// takes an absolute time and works from the difference since its previous call.
	/// </summary>
	public class ParticleSystem {
		
		public List<GameObject> particleLibrary;
		private GameObject _root;
		public Vector3 emitter;
		public Vector3 emitterSize;
		public Vector2 velocity;
		public Vector2 spread;
		private List<Particle> particles;

		/// <summary>
		/// Particles are removed once their local y passes killY or their cumulativeTime passes
		/// killAge.
		/// </summary>
		public float killY = 1080;
		public float killAge = 5000;
		public bool emitting;

		private float lastTime;
		private float lastEmitted;

		public float minScale = 1;
		public float maxScale = 1;

		public float emitFrequency = 1;
		
		public ParticleSystem() {
			particleLibrary = new List<GameObject>();
			particles = new List<Particle> ();
			_root = GameObject.Find ("Root");
		}

		public void startEmitting() {
			lastTime = 0;
			lastEmitted = 0;
			emitting = true;
		}

		public void stopEmitting() {
			emitting = false;
		}

		public int getParticleCount() {
			return particles.Count;
		}

		/// <summary>
		/// With emitting off and no particles, only the time is recorded. A lastTime of 0 counts as
		/// unset, so the first active call measures zero elapsed time.
		/// </summary>
		public void update(float time) {
			if (! emitting && particles.Count == 0) {
				lastTime = time;
				return;
			} else if (lastTime == 0) {
				lastTime = time;
			}

			float timeElapsed = time - lastTime;

			for(int i = 0; i < particles.Count; ++i) {
				Particle p = particles[i];
				p.update(timeElapsed);
				// Removing shifts the next particle into index i, and the decrement makes the loop
				// visit it.
				if (p.transform.localPosition.y > killY) {
					Object.Destroy(p.gameObject);
					particles.Remove (p);
					--i; //for safety
				} else if (p.cumulativeTime > killAge) {
					Object.Destroy(p.gameObject);
					particles.Remove (p);
					--i; //for safety
				}

			}

			// The emission clock starts at the first active call; as with lastTime, 0 means unset.
			if (lastEmitted == 0) {
				lastEmitted = time;
			}
			// Catches up on every interval that has passed. For example, lastEmitted 10, frequency
			// 3 and time 17 emit at 13 and 16, advanced by 4 and 1.
			while (emitting && lastEmitted+emitFrequency < time) {
				lastEmitted += emitFrequency;
				float timeElapsedSinceEmission = time - lastEmitted;
				Particle particle = newParticle();
				particle.update(timeElapsedSinceEmission);
				particles.Add(particle);
			}


			lastTime = time;
		} 

		private Particle newParticle() {
			// The index is (Count-1) times Random.value, truncated, so with a single template it
			// is always 0.
			int i = (int)((particleLibrary.Count - 1) * Random.value);
			GameObject pfab = particleLibrary[i];
			GameObject go = (GameObject) Object.Instantiate(pfab, new Vector3(0, 0, 0), pfab.transform.rotation);
			go.transform.parent = _root.transform;
			Particle pComponent = go.GetComponent<Particle>();
			pComponent.enabled = true;
			// Position is jittered by up to half emitterSize either way around emitter, and
			// velocity by up to half spread.
			go.transform.localPosition = emitter + new Vector3((Random.value - 0.5f) * emitterSize.x, (Random.value - 0.5f) * emitterSize.y, 0);
			pComponent.velocity = velocity + new Vector2((Random.value - 0.5f) * spread.x, (Random.value - 0.5f) * spread.y);
			// Uniform scale between minScale and maxScale, both 1 by default.
			float scale = minScale + (Random.value * (maxScale - minScale));
			go.transform.localScale = new Vector3(scale, scale, 1);
			return pComponent;
		}
	}
	public enum Winding
	{
		CW,
		CCW,
		ANY,
		AWAY,
		TOWARDS
	}

}
