/*
 * Holds one level's tuning data: planet mass, radius and distance ranges, solar parameters, colour
 * hue ranges, goals, texts and seeds. The static level field holds a shared instance. Assigning
 * SEED also builds a fresh RandomSeed from it, so randomSeed reflects only the last SEED assigned.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Level {

	public static Level level;

	public delegate void planetInitializer (Func<Body, Planet.PlanetType> f);

	public int _SEED;
	public int GFX_SEED;
	public int gfxOffsetX;
	public int gfxOffsetY;
	public RandomSeed randomSeed;

	public double GRAVITY_EXPONENT = 0.8;

	// planet spawning info
	public double PLANETARY_MIN_MASS;
	public double PLANETARY_MAX_MASS;
	public double PLANETARY_MIN_RADIUS;
	public double PLANETARY_MAX_RADIUS;
	public double MINIMUM_DISTANCE_FROM_CENTER;
	public double MAXIMUM_DISTANCE_FROM_CENTER;
	public double PLANET_SHOOT_COEFF;
	public double SOLAR_RADIUS;
	public double SOLAR_MASS;
	public Color SOLAR_COLOR;
	public int PLANETS;
	private int planetsDispensed = 0;
	public int levelNumber;

	public float bodyFrequency = 10;

	public string name = "";
	public string rulesHeading = "";
	public string rulesText = "";
	public string tutorialHeading = "";
	public string tutorialText = "";
	public int gracePixels = 200;

	public bool bonus = false;
	public bool playerPlanetsIndesctructable = false;

	public List<Planet.PlanetType> playerPlanetTypes = new List<Planet.PlanetType>();

	public int rockPlanetBaseHue = 0;
	public int rockPlanetHueRange = 360;
	public int rockPlanetSatRange = 1;
	public int gasPlanetBaseHue = 0;
	public int gasPlanetHueRange = 360;
	public int gasPlanetSatRange = 1;

	public float aimVelocityMultiplier = 3;
	public LevelGoalSet levelGoalSet;
	public int starsRequired;
	public List<Body.Winding> windings = new List<Body.Winding>();
	public double PIXELS_PER_METER = 0.00000001;
	/// <summary>
	/// 1E-45f rounds to the smallest positive float, about 1.4E-45.
	/// </summary>
	public float EPSILON = 1E-45f; // intended to be small
	/// <summary>
	/// Newton's gravitational constant in SI units.
	/// </summary>
	public double gravitation = 6.672E-11;

	public int SEED {
		get {
			return _SEED;
		}
		set {
			// For example, SEED = 42 replaces randomSeed with new RandomSeed(42). Setting GFX_SEED
			// creates no generator.
			_SEED = value;
			randomSeed = new RandomSeed (_SEED);
		}
	}
}
