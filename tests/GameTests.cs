// Playing a level through the player's game scene: the pre-play screen, start, aiming and shooting,
// the simulation, the next planet and pause.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {

	[Fact]
	public void ThePrePlayScreenShowsTheLevelItsRulesAndGoals() {
		string output = Play.level(1) + Play.run("show");
		Assert.Contains("label \"Level 1\"", output);
		Assert.Contains("label \"Get any 3 planets out there. Easy as 1-2-3!\"", output);
		Assert.Contains("label \"Shooting\"", output);
		// The regular expression requires the labels "1", "2" and "3" on three consecutive lines,
		// in that order.
		Assert.Matches("label \"1\".*\\n.*label \"2\".*\\n.*label \"3\"", output);
		Assert.Contains("level name (560, 633, 160x30) text \"Warming up\"", output);
		Assert.Contains("BGPLANE (0, 0, 1280x720) texture level1", output);
		Assert.Equal("iconPlanet", Play.sprite("ruleplanet1").CurrentSprite.name);
		Assert.Null(GameObject.Find("targetplanet1"));

		output = Play.level(6) + Play.run("show");
		Assert.Equal("iconPlanetRock", Play.sprite("ruleplanet1").CurrentSprite.name);
		Assert.Equal("iconPlanetGas", Play.sprite("targetplanet1").CurrentSprite.name);
		Assert.Matches("label \"-\".*\\n.*label \"-\".*\\n.*label \"5\"", output);
		Assert.Contains("ruleplanet1 (855, 453, 42x42)", output);
		// The "2" label's box lies inside the ruleplanet1 box checked above, from (855, 453) to
		// (897, 495).
		Assert.Contains("label \"2\" (876, 464, 10x10)", output);
		Assert.Contains("scene mainmenu", Play.run("touch 200 60", "wait 0.1"));
	}

	[Fact]
	public void StartRunsTheLevelsInitializersAndDealsTheFirstPlanet() {
		Play.startLevel(1);
		Assert.Single(Play.bodies(), b => b.isSolar);
		Assert.NotNull(GameObject.Find("btnPause"));
		Body first = Play.waiting();
		Vector2 dealt = Play.at(first);
		Assert.Equal("directionAny", first.transform.Find("direction").GetComponent<tk2dSprite>().CurrentSprite.name);
		Play.startLevel(1);
		// Starting the same level again must deal the first planet to exactly the same place.
		Assert.Equal(dealt, Play.at(Play.waiting()));

		Play.startLevel(2);
		Assert.Equal("direction", Play.waiting().transform.Find("direction").GetComponent<tk2dSprite>().CurrentSprite.name);
		Play.startLevel(3);
		Assert.Single(Play.bodies(), b => b.planetType == Planet.PlanetType.BLACK_PLANET);
		Play.startLevel(8);
		Assert.Equal(2, Play.bodies().Count(b => b.isSolar));
		Play.startLevel(6);
		Assert.Equal(5, Play.bodies().Count(b => b.planetType == Planet.PlanetType.GAS_PLANET && b.isActive));
		Body rock = Play.bodies().First(b => b.planetType == Planet.PlanetType.ROCK_PLANET && b.isActive);
		Color orange = rock.transform.Find("planet").GetComponent<tk2dSprite>().color;
		// The colour parts are compared exactly, so only an orange built from exactly 1, 0.5 and 0
		// passes.
		Assert.True(orange.r == 1 && orange.g == 0.5f && orange.b == 0, "level 6 deals orange rock planets");
	}

	[Fact]
	public void DraggingAimsWithProjectionDotsAndReleasingShoots() {
		Play.startLevel(1);
		Body planet = Play.waiting();
		Vector2 p = Play.at(planet);
		Play.frame(p.x, p.y, TouchPhase.Began);
		Play.frame(p.x + 60, p.y - 60, TouchPhase.Moved);
		// While the drag is held, the projection shows between 1 and 12 dots.
		Assert.InRange(GameObject.Find("Projection").transform.childCount, 1, 12);
		string output = Play.run("touch " + (p.x + 60) + " " + (p.y - 60)) + Play.run("wait 0.2");
		Assert.Contains("sound whoosh", output);
		Assert.True(planet.isActive);
		Assert.False(planet.transform.Find("direction").gameObject.activeSelf);
		Assert.Equal(0, GameObject.Find("Projection").transform.childCount);
		Assert.Contains("text \"Next planet in 10\"", Play.run("show"));
		Vector2 moved = Play.at(planet) - p;
		Assert.True(moved.x < 0 && moved.y > 0, "the planet flies opposite to the drag");
		// Splitting on the tick sound gives one piece more than the number of ticks, so this
		// asserts exactly three ticks in ten seconds.
		Assert.Equal(3, Play.run("wait 10").Split("sound time_tick").Length - 1);
	}

	[Fact]
	public void AWrongWayDragOnAClockwiseLevelStillGoesClockwise() {
		Play.startLevel(2);
		Body planet = Play.waiting();
		Vector2 sun = Play.at(Play.bodies().First(b => b.isSolar)), p = Play.at(planet) - sun;
		Vector2 counterclockwise = new Vector2(-p.y, p.x) * 0.3f;
		Vector2 touch = sun + p - counterclockwise;
		Play.run("drag " + touch.x + " " + touch.y + " " + touch.x + " " + touch.y, "wait 0.5");
		Vector2 r = planet._position - Play.bodies().First(b => b.isSolar)._position, v = planet._velocity;
		// The cross product r.x*v.y - r.y*v.x is positive for counterclockwise motion; dividing by
		// both lengths makes it the sine of the angle between them, and values up to 0.01 are
		// allowed.
		Assert.True((r.x * v.y - r.y * v.x) / (r.magnitude * v.magnitude) < 0.01f, "no counterclockwise turn round the sun");
	}

	[Fact]
	public void PlanetsOrbitCollideAndLeaveTheView() {
		Play.startLevel(1);
		Vector2 p = Play.at(Play.waiting());
		Body planet = Play.waiting();
		Play.run("touch " + (p.x - 79) + " " + (p.y + 77));
		Vector2 a = Play.at(planet);
		Play.run("wait 1");
		Vector2 b = Play.at(planet);
		Play.run("wait 1");
		Vector2 c = Play.at(planet), ab = b - a, bc = c - b;
		// The cross product of two successive one-second displacements is zero for a straight
		// path, so a size above 100 means the path turned.
		Assert.True(System.Math.Abs(ab.x * bc.y - ab.y * bc.x) > 100, "the path bends");

		Play.startLevel(6);
		p = Play.at(Play.waiting());
		Assert.Contains("sound planet_explosion", Play.run("touch " + (p.x - 70) + " " + (p.y - 14), "wait 0.5"));
		Assert.NotNull(GameObject.Find("ExplosionFab(Clone)"));
		Play.run("wait 4");
		Assert.Null(GameObject.Find("ExplosionFab(Clone)"));

		Play.startLevel(1);
		planet = Play.waiting();
		p = Play.at(planet);
		// The tap at 2p - (640, 360) lies on the far side of the planet from the centre, so the
		// shot runs from the planet straight at the sun.
		Assert.Contains("sound solar_explosion", Play.run("touch " + (2 * p.x - 640) + " " + (2 * p.y - 360), "wait 1.5"));
		Assert.NotNull(GameObject.Find("SurfaceExplosionFab(Clone)"));

		Play.startLevel(1);
		planet = Play.waiting();
		Play.run("touch 790 515", "wait 0.8");
		float arrow = GameObject.Find("arrow(Clone)").transform.localScale.x;
		Play.run("wait 0.1");
		Assert.True(GameObject.Find("arrow(Clone)").transform.localScale.x > arrow, "the arrow grows");
		Assert.Contains("sound planet_appear", Play.run("wait 1.5"));
		// Body uses Object's overloaded ==, so a destroyed planet compares equal to null.
		Assert.True(planet == null, "the planet past gracePixels is removed");
	}

	[Fact]
	public void ABodyInsideABlackHolesEventHorizonIsPulledIn() {
		Play.startLevel(15);
		// With gravitation at zero, any pull that remains comes from the black hole alone.
		Play.startup().level.gravitation = 0;
		Body planet = Play.waiting(), hole = Play.bodies().First(b => b.isBlackHole);
		Play.run("touch " + Play.at(planet).x + " " + Play.at(planet).y);
		planet._velocity = Vector2.zero;
		planet._position = hole._position + new Vector2(4.2e9f, -4.2e9f);
		Play.run("wait 0.1");
		// The starting distance is 4.2e9 times the square root of 2, about 5.94e9, so a distance
		// under 5.8e9 shows the planet moved inwards.
		Assert.True((planet._position - hole._position).magnitude < 5.8e9f);
	}

	[Fact]
	public void TheNextPlanetComesAfterTheLevelsFrequencyAndTheSimulationWaitsForIt() {
		Play.startLevel(1);
		Vector2 p = Play.at(Play.waiting());
		Body planet = Play.waiting();
		Play.run("touch " + (p.x - 79) + " " + (p.y + 77));
		Assert.DoesNotContain("planet_appear", Play.run("wait 9.8"));
		// Together with the previous wait, this pins the next planet's arrival between 9.8 and
		// 10.2 seconds after the shot.
		Assert.Contains("sound planet_appear", Play.run("wait 0.4"));
		Assert.NotNull(Play.waiting());
		Vector2 still = Play.at(planet);
		Play.run("wait 1");
		// While a new planet waits to be shot, the launched planet must not move at all; exact
		// equality is required.
		Assert.Equal(still, Play.at(planet));
	}

	[Fact]
	public void PauseStopsTheGameWithoutShootingAndRetryDealsTheSamePlanet() {
		Play.startLevel(1);
		Body planet = Play.waiting();
		Vector2 dealt = Play.at(planet);
		// Touching (40, 680) presses the pause button; the simulation time then stays fixed
		// through the half-second wait.
		Play.run("touch 40 680", "wait 0.1");
		float time = Play.startup().simulationTime;
		string output = Play.run("wait 0.5", "show");
		Assert.Equal(time, Play.startup().simulationTime);
		Assert.Contains("button \"Retry\"", output);
		Assert.Contains("button \"Resume\"", output);
		// Touching (1100, 60) resumes; the time moves on again, but the waiting planet is not
		// launched.
		Play.run("touch 1100 60", "wait 0.1");
		Assert.NotEqual(time, Play.startup().simulationTime);
		Assert.False(planet.isActive);
		Play.run("touch " + (dealt.x - 79) + " " + (dealt.y + 77), "wait 0.5");
		Assert.True(planet.isActive);
		// After half a second the launched planet is between 150 and 300 pixels from the screen
		// centre.
		Assert.InRange((Play.at(planet) - new Vector2(640, 360)).magnitude, 150, 300);

		Play.run("key Escape", "wait 0.1");
		Assert.Contains("button \"Retry\"", Play.run("show"));
		// Touching "200 60" and then "800 60" retries the level, which must deal the first planet
		// to the same place.
		Play.run("touch 200 60", "wait 0.1", "touch 800 60", "wait 0.1");
		Assert.Equal(dealt, Play.at(Play.waiting()));
		Assert.Contains("button \"Resume\"", Play.run("key Escape", "wait 0.1", "show"));
		// Escape opens the pause menu and a second Escape leaves for the main menu; the pre-play
		// screen of level 1 also leaves on Escape.
		Assert.Contains("scene mainmenu", Play.run("key Escape", "wait 0.1"));
		Play.level(1);
		Assert.Contains("scene mainmenu", Play.run("key Escape", "wait 0.1"));
		Play.startLevel(1);
		Play.run("touch 40 680", "wait 0.1");
		Assert.Contains("scene mainmenu", Play.run("touch 640 60", "wait 0.1"));
	}
}
