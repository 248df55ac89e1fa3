/*
 * Describes one scoring condition over a level's planets: which planet types count, how the count
 * is compared, a target amount and, for exact goals, an allowed deviation. Goals are built by
 * typical or custom, and fulfilled checks them by counting matching active bodies and then
 * comparing that count according to the goal type.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class LevelGoal : UnityEngine.Object {

    /// <summary>
    /// POSITIVE passes when at least planetAmount planets match, NEGATIVE when at most planetAmount
    /// match, and EXACT when the count is within planetAmountRange of planetAmount.
    /// </summary>
    public enum GoalType {
        GOAL_TYPE_POSITIVE,
        GOAL_TYPE_NEGATIVE,
        GOAL_TYPE_EXACT
    }
    public List<Planet.PlanetType> planetTypes = new List<Planet.PlanetType>();
    public LevelGoal.GoalType goalType;
    public int planetAmount;
    /// <summary>
    /// Read only by EXACT goals; zero demands exactly planetAmount.
    /// </summary>
    public int planetAmountRange;

    public LevelGoal() {
        
    }

    /// <summary>
    /// Counts gas and rock planets together; range defaults to 0.
    /// </summary>
    public static LevelGoal typical(LevelGoal.GoalType goalType, int amount, int range = 0) {
        
        LevelGoal goal = new LevelGoal();
        goal.planetTypes.Add(Planet.PlanetType.GAS_PLANET);
        goal.planetTypes.Add(Planet.PlanetType.ROCK_PLANET);
        goal.goalType = goalType;
        goal.planetAmount = amount;
        goal.planetAmountRange = range;
        return goal;
    }

    public static LevelGoal custom(List<Planet.PlanetType> planetTypes, LevelGoal.GoalType goalType, int amount, int range = 0) {
        
        LevelGoal goal = new LevelGoal();
        // Keeps the caller's list itself, so later changes to that list change what this goal
        // counts.
        goal.planetTypes = planetTypes;
        goal.goalType = goalType;
        goal.planetAmount = amount;
        goal.planetAmountRange = range;
        return goal;
    }

    /// <summary>
    /// Inactive bodies are skipped. An empty list gives a count of 0, so NEGATIVE goals pass and
    /// POSITIVE goals above 0 fail.
    /// </summary>
    public bool fulfilled(List<Body> planets) {
        int planetCount = 0;
        for (int i = 0; i < planets.Count; i++) {
            if (!planets[i].isActive) {
                continue;
            }
            if (planetTypes.IndexOf(planets[i].planetType) > -1) {
                planetCount++;
            }
        }
        if (goalType == GoalType.GOAL_TYPE_NEGATIVE) {
            if (planetCount > planetAmount) {
                return false;
            }
            return true;
        } else if (goalType == GoalType.GOAL_TYPE_POSITIVE) {
            if (planetCount < planetAmount) {
                return false;
            }
            return true;
        } else if (goalType == GoalType.GOAL_TYPE_EXACT) {
            // Example: amount 10, range 2; count 7 gives |7-10| = 3 > 2, so it fails, while count
            // 8 passes.
            if (System.Math.Abs(planetCount - planetAmount) > planetAmountRange) {
                return false;
            }
            return true;
        }
        // Reached only for a goal type outside the three declared values.
        return false;
    }
}
