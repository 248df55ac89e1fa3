/*
 * Groups goals into bronze, silver and gold tiers and turns a list of planets into a rating from 0
 * to 3 stars. The static factories build one goal per tier from shared settings. getRating
 * evaluates every tier against the same planets and returns the highest tier whose goals all hold.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelGoalSet : UnityEngine.Object {

    // How many golden stars can I get?
    public List<LevelGoal> threeStarGoals = new List<LevelGoal>();

    // How many silver stars can I get?
    public List<LevelGoal> twoStarGoals = new List<LevelGoal>();

    // How many bronze stars can I get?
    public List<LevelGoal> oneStarGoals = new List<LevelGoal>();

    public LevelGoalSet() {
    }

    /// <summary>
    /// The three goals share one planetTypes list and goal type and differ only in amount. Example,
    /// POSITIVE with gold 10, silver 7, bronze 5: 8 matching planets meet bronze and silver but not
    /// gold, giving 2.
    /// </summary>
    public static LevelGoalSet customPositiveNegative(List<Planet.PlanetType> planetTypes, LevelGoal.GoalType goalType, int goldAmount, int silverAmount, int bronzeAmount) {

        LevelGoalSet goals = new LevelGoalSet();
        goals.oneStarGoals.Add(LevelGoal.custom(planetTypes, goalType, bronzeAmount));
        goals.twoStarGoals.Add(LevelGoal.custom(planetTypes, goalType, silverAmount));
        goals.threeStarGoals.Add(LevelGoal.custom(planetTypes, goalType, goldAmount));
        return goals;
    }

    public static LevelGoalSet typicalPositiveNegative(LevelGoal.GoalType goalType, int goldAmount, int silverAmount, int bronzeAmount) {

        LevelGoalSet goals = new LevelGoalSet();
        goals.oneStarGoals.Add(LevelGoal.typical(goalType, bronzeAmount));
        goals.twoStarGoals.Add(LevelGoal.typical(goalType, silverAmount));
        goals.threeStarGoals.Add(LevelGoal.typical(goalType, goldAmount));
        return goals;
    }

    /// <summary>
    /// Every tier targets goldAmount and only the tolerance varies: 0 for gold, silverRange for
    /// silver, bronzeRange for bronze. Example, gold 10, silver range 1, bronze range 3: a count of
    /// 12 misses by 2, so only bronze holds and the rating is 1.
    /// </summary>
    public static LevelGoalSet typicalExact(int goldAmount, int silverRange, int bronzeRange) {
        LevelGoalSet goals = new LevelGoalSet();
        goals.oneStarGoals.Add(LevelGoal.typical(LevelGoal.GoalType.GOAL_TYPE_EXACT, goldAmount, bronzeRange));
        goals.twoStarGoals.Add(LevelGoal.typical(LevelGoal.GoalType.GOAL_TYPE_EXACT, goldAmount, silverRange));
        goals.threeStarGoals.Add(LevelGoal.typical(LevelGoal.GoalType.GOAL_TYPE_EXACT, goldAmount));
        return goals;
    }
    /// <summary>
    /// Each tier stops at its first unmet goal, and a tier with no goals counts as met. Tiers are
    /// checked independently and the highest met tier wins, so meeting gold returns 3 even if a
    /// lower tier fails.
    /// </summary>
    public int getRating(List<Body> planets) {

        bool threeStarFulfilled = true;
        bool twoStarFulfilled = true;
        bool oneStarFulfilled = true;
        foreach (LevelGoal goal in threeStarGoals) {
            if (!goal.fulfilled(planets)) {
                threeStarFulfilled = false;
                break;
            }
        }
        foreach (LevelGoal goal in twoStarGoals) {
            if (!goal.fulfilled(planets)) {
                twoStarFulfilled = false;
                break;
            }
        }
        foreach (LevelGoal goal in oneStarGoals) {
            if (!goal.fulfilled(planets)) {
                oneStarFulfilled = false;
                break;
            }
        }
        if (threeStarFulfilled) {
            return 3;
        }
        if (twoStarFulfilled) {
            return 2;
        }
        if (oneStarFulfilled) {
            return 1;
        }
        return 0;
    }
}
