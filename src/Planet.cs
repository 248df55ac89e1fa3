/*
 * The look of a planet or sun body. init shows the sprite of the body's planet type on its "planet"
 * child, tinted for rock and gas planets from the level's hue and saturation ranges. It also turns
 * the launch-direction arrow, and grows and fades the lifespan ring for the end cinematic.
 */
using UnityEngine;

public class Planet : MonoBehaviour {

	public enum PlanetType {
		ROCK_PLANET,
		GAS_PLANET,
		BLACK_PLANET,
		SUN,
		BLACK_HOLE
	}

	private static string[] SPRITES = { "planetRock", "planetGas", "planetBlack", "sun", "blackHole" };

	public GameObject sun;
	public uint fillColor;

	private Vector3? lifespanScale;

	public void init() {
		PlanetType type = GetComponent<Body>().planetType;
		tk2dSprite sprite = transform.Find("planet").gameObject.GetComponent<tk2dSprite>();
		sprite.SetSprite(SPRITES[(int)type]);

		Level level = Static.level;
		if (type == PlanetType.ROCK_PLANET) {
			sprite.color = tint(level.rockPlanetBaseHue, level.rockPlanetHueRange, level.rockPlanetSatRange);
		} else if (type == PlanetType.GAS_PLANET) {
			sprite.color = tint(level.gasPlanetBaseHue, level.gasPlanetHueRange, level.gasPlanetSatRange);
		}
	}

	/// <summary>
	/// A hue in degrees from baseHue up to baseHue + hueRange, e.g. -120 stands for 240 (blue), and a
	/// saturation from 1 down to 1 - satRange / 2.
	/// </summary>
	private static Color tint(int baseHue, int hueRange, int satRange) {
		float hue = ((baseHue + Random.value * hueRange) % 360 + 360) % 360;
		float sat = 1 - Random.value * satRange * 0.5f;
		// Red, green and blue sit 5, 3 and 1 sixths of the colour wheel from their falling edge.
		float[] rgb = { 5, 3, 1 };
		for (int i = 0; i < 3; i++) {
			float k = (rgb[i] + hue / 60) % 6;
			rgb[i] = 1 - sat * Mathf.Max(0, Mathf.Min(k, Mathf.Min(4 - k, 1)));
		}
		return new Color(rgb[0], rgb[1], rgb[2], 1);
	}

	public void showDirection(float angleDeg, bool any) {
		GameObject direction = transform.Find("direction").gameObject;
		direction.SetActive(true);
		direction.GetComponent<tk2dSprite>().SetSprite(any ? "directionAny" : "direction");
		Util.rotate(direction, angleDeg);
	}

	public void hideDirection() {
		transform.Find("direction").gameObject.SetActive(false);
	}

	/// <summary>Grows the lifespan ring to this many times its own scale.</summary>
	public void updateScale(float scale) {
		Transform lifespan = transform.Find("lifespan");
		if (lifespanScale == null) {
			lifespanScale = lifespan.localScale;
		}
		lifespan.localScale = lifespanScale.Value * scale;
	}

	public void updateLifeSpanAlpha(float alpha) {
		Util.setAlpha(transform.Find("lifespan").gameObject, alpha);
	}
}
