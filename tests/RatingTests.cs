// The rating rules that end every level: LevelGoal's goal types and LevelGoalSet.getRating.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RatingTests {

	/// <summary>
	/// Builds one active Body per type on a fresh GameObject; a test can clear isActive later to
	/// drop a body from the count.
	/// </summary>
	static List<Body> planets(params Planet.PlanetType[] types) {
		List<Body> bodies = new List<Body>();
		foreach (Planet.PlanetType type in types) {
			Body body = new GameObject("planet").AddComponent<Body>();
			body.planetType = type;
			body.isActive = true;
			bodies.Add(body);
		}
		return bodies;
	}

	const Planet.PlanetType ROCK = Planet.PlanetType.ROCK_PLANET, GAS = Planet.PlanetType.GAS_PLANET, BLACK = Planet.PlanetType.BLACK_PLANET;

	[Fact]
	public void PositiveNegativeAndExactGoalsCompareTheCount() {
		// Two planets of any type pass and one fails, so the count is compared against 2.
		LevelGoal positive = LevelGoal.typical(LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 2);
		Assert.True(positive.fulfilled(planets(ROCK, GAS)));
		Assert.False(positive.fulfilled(planets(ROCK)));

		// One planet passes and two fail.
		LevelGoal negative = LevelGoal.typical(LevelGoal.GoalType.GOAL_TYPE_NEGATIVE, 1);
		Assert.True(negative.fulfilled(planets(GAS)));
		Assert.False(negative.fulfilled(planets(GAS, ROCK)));

		// The second number acts as a tolerance around 3: counts of 2 and 4 pass, while 1 and 5
		// fail.
		LevelGoal exact = LevelGoal.typical(LevelGoal.GoalType.GOAL_TYPE_EXACT, 3, 1);
		Assert.True(exact.fulfilled(planets(ROCK, ROCK)));
		Assert.True(exact.fulfilled(planets(ROCK, ROCK, GAS, GAS)));
		Assert.False(exact.fulfilled(planets(ROCK)));
		Assert.False(exact.fulfilled(planets(ROCK, ROCK, GAS, GAS, GAS)));
	}

	[Fact]
	public void OnlyActiveBodiesOfTheGoalsTypesCount() {
		// Only ROCK counts here, so the GAS and BLACK bodies add nothing. The two rocks meet the
		// goal until one is deactivated.
		LevelGoal goal = LevelGoal.custom(new List<Planet.PlanetType> { ROCK }, LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 2);
		List<Body> bodies = planets(ROCK, ROCK, GAS, BLACK);
		Assert.True(goal.fulfilled(bodies));
		bodies[1].isActive = false;
		Assert.False(goal.fulfilled(bodies));
	}

	[Fact]
	public void Level6RatesByRockPlanetsLeftAndGasPlanetsKept() {
		LevelGoalSet goals = new LevelFactory().CreateLevel6(new Level()).levelGoalSet;
		// Each rock left costs one star: with five gas planets, 0, 1, 2 and 3 rocks give 3, 2, 1
		// and 0. Keeping only four gas planets gives 0 even with no rocks.
		Assert.Equal(3, goals.getRating(planets(GAS, GAS, GAS, GAS, GAS)));
		Assert.Equal(2, goals.getRating(planets(GAS, GAS, GAS, GAS, GAS, ROCK)));
		Assert.Equal(1, goals.getRating(planets(GAS, GAS, GAS, GAS, GAS, ROCK, ROCK)));
		Assert.Equal(0, goals.getRating(planets(GAS, GAS, GAS, GAS, GAS, ROCK, ROCK, ROCK)));
		Assert.Equal(0, goals.getRating(planets(GAS, GAS, GAS, GAS)));
	}
}
