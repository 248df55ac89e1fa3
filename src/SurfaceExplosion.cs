/*
 * A flash on the surface of a star or an immovable body that was hit. Like Explosion, it fades its
 * sprite by Startup.simulationTime, holds still while the game is paused, and destroys its object
 * once the sprite is invisible.
 */
using UnityEngine;

public class SurfaceExplosion : MonoBehaviour {

	private Startup startup;
	private float lastSimulationTime = 0;

	void Update () {
		if (startup == null) {
			startup = GameObject.Find ("BASERoot").GetComponent<Startup> ();
		}
		if (lastSimulationTime == 0) {
			lastSimulationTime = startup.simulationTime;
		}
		float timeElapsed = startup.simulationTime - lastSimulationTime;
		lastSimulationTime = startup.simulationTime;

		if (startup.Paused) {
			return;
		}
		// Loses 0.0005 alpha per thousandth of a simulation time unit, as Explosion's lights do.
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		Color color = sprite.color;
		color.a -= timeElapsed * 1000 * 0.0005f;
		sprite.color = color;
		if (color.a <= 0) {
			Object.Destroy(base.gameObject);
		}
	}
}
