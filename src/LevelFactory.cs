/*
 * Builds the settings for each numbered level and creates the bodies that some levels start with.
 * Each CreateLevelN takes a Level from the caller, overwrites its tuning fields, appends to its
 * windings and playerPlanetTypes lists, attaches a LevelGoalSet and display text, and returns that
 * same object. The matching LevelNPlanetInitializer and LevelNStarInitializer methods receive a
 * Startup and get bodies from CreatePlanet or CreateSun. They set each body up through initialize
 * and flag fields, and for some levels they queue spawn points in presetPlanetPositions. The
 * factory keeps no per-level state between calls; its only fields are static aliases for enum
 * members.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelFactory {
  /// <summary>
  /// Shorthand copies of enum members, so level code can write CW or ROCK_PLANET bare. They hold
  /// the same values as the qualified names, so both spellings, which are mixed throughout the
  /// file, select the same member.
  /// </summary>
  private static Body.Winding TOWARDS = Body.Winding.TOWARDS;
  private static Body.Winding CW      = Body.Winding.CW;
  private static Body.Winding CCW     = Body.Winding.CCW;
  private static Body.Winding AWAY    = Body.Winding.AWAY;
  private static Body.Winding ANY     = Body.Winding.ANY;
  private static Planet.PlanetType BLACK_PLANET = Planet.PlanetType.BLACK_PLANET;
  private static Planet.PlanetType GAS_PLANET = Planet.PlanetType.GAS_PLANET;
  private static Planet.PlanetType ROCK_PLANET = Planet.PlanetType.ROCK_PLANET;
  private static Planet.PlanetType SUN = Planet.PlanetType.SUN;

  /// <summary>
  /// Sets every tuning field level 1 needs on the passed-in Level and hands the same instance back
  /// rather than a copy.
  /// </summary>
  public Level CreateLevel1(Level l) {
    l.SEED = 2789248;
    l.GFX_SEED = 2789248;
    l.PLANETARY_MIN_MASS = 7.3477E+20;
    l.PLANETARY_MAX_MASS = 5.9736E+24;
    l.PLANETARY_MIN_RADIUS = 4.73814E+08;
    l.PLANETARY_MAX_RADIUS = 1.23781E+09;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 1.5E+10;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 3.2E+10;
    l.SOLAR_RADIUS = 6.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0xFFFF00FF);
    l.PIXELS_PER_METER = 1E-08;
    l.PLANETS = 3;
    
    // windings is appended to, not replaced, so a Level that already holds entries keeps them
    // alongside ANY. Calling this method twice on one Level would add ANY twice.
    l.windings.Add(Body.Winding.ANY);
    
    l.levelNumber = 1;
    
    l.name = "Warming up";
    l.rulesHeading = "Level 1";
    l.rulesText = "Get any 3 planets out there. Easy as 1-2-3!";
    l.tutorialHeading = "Shooting";
    l.tutorialText = "Aim the planet with your mouse and click to shoot. Don't let the planets hit the star or each other!";
    
    // Across this file, positive goals pass descending counts and negative goals pass ascending
    // ones, e.g. 3, 2, 1 here against 0, 1, 2 in level 9. The goal sets built by hand in levels 6
    // and 10 put the strictest count in threeStarGoals.
    l.levelGoalSet = LevelGoalSet.typicalPositiveNegative(LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 3, 2, 1);
    
    return l;
  }

  public Level CreateLevel2(Level l) {
    l.levelNumber = 2;
    l.SEED = 6443;
    l.GFX_SEED = 12435;
    
    l.PLANETARY_MIN_MASS = 7.3477E+20;
    l.PLANETARY_MAX_MASS = 5.9736E+24;
    l.PLANETARY_MIN_RADIUS = 3.73814E+08;
    l.PLANETARY_MAX_RADIUS = 6.37810E+08;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 6E+09;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 2E+10;
    l.SOLAR_RADIUS = 2.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0xFF9900FF);
    l.PIXELS_PER_METER = 1.4E-08;
    
    l.PLANETS = 5;
    l.levelGoalSet = LevelGoalSet.typicalPositiveNegative(LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 5, 4, 3);
    // A single CW entry, where level 1 uses ANY and level 4 adds two entries.
    l.windings.Add(Body.Winding.CW);
    l.name = "Merry-Go-Round";
    l.rulesHeading = "Level 2";
    l.rulesText = "5 planets, clockwise only.";
    l.tutorialHeading = "Angles";
    l.tutorialText = "In some levels the angles you can shoot at are restricted.";
    
    return l;
  }

  public Level CreateLevel3(Level l) {
    l.levelNumber = 3;
    l.SEED = 12667;
    l.GFX_SEED = 12668;
    
    l.PLANETARY_MIN_MASS = 7.3477E+20;
    l.PLANETARY_MAX_MASS = 5.9736E+24;
    l.PLANETARY_MIN_RADIUS = 1.073814E+09;
    l.PLANETARY_MAX_RADIUS = 1.83781E+09;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 1E+10;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 5E+10;
    l.SOLAR_RADIUS = 4.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0x009900FF);
    l.PIXELS_PER_METER = 6E-09;

    l.PLANETS = 5;
    
    l.levelGoalSet = LevelGoalSet.typicalPositiveNegative(LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 5, 4, 3);
    
    l.name = "Black mass";
    l.rulesHeading = "Level 3";
    l.rulesText = "5 planets.";
    l.tutorialHeading = "Dense bodies";
    l.tutorialText = "Black planets have huge mass and therefore a strong gravity field.";
    
    return l;
  }
  
  /// <summary>
  /// Creates one black planet at x = -2e10, y = 0 with 1e7 of negative fourth argument, and marks
  /// it indestructible after initialize has run.
  /// </summary>
  public void Level3PlanetInitializer(Startup s) {
    Body body = s.CreatePlanet(Planet.PlanetType.BLACK_PLANET);
    body.initialize(-2.0E+10f,0,0,-10000000,5E+29f,2E+09f, 0xFFFFFFFF,true);
    body.isIndestructable = true;
  }
  
  public Level CreateLevel4(Level l) {
    l.levelNumber = 4;
    l.SEED = 4547;
    l.GFX_SEED = 74156;
    
    l.PLANETARY_MIN_MASS = 7.3477E+20;
    l.PLANETARY_MAX_MASS = 5.9736E+24;
    l.PLANETARY_MIN_RADIUS = 5.73814E+08;
    l.PLANETARY_MAX_RADIUS = 9.3781E+08;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 9E+09;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 3.1E+10;
    l.SOLAR_RADIUS = 3.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0x009900FF);
    l.PIXELS_PER_METER = 9E-09;

    l.PLANETS = 7;

    // Both offsets are negative and equal here, as in levels 8 and 13. Level 12 sets only
    // gfxOffsetY.
    l.gfxOffsetX = -150;
    l.gfxOffsetY = -150;
    
    // Two entries are added in a fixed order, CW first and then CCW, matching the rules text about
    // alternating directions.
    l.windings.Add(Body.Winding.CW);
    l.windings.Add(Body.Winding.CCW);
    l.name = "Alternate!";
    l.rulesHeading = "Level 4";
    l.rulesText = "7 planets, alternating clockwise and counterclockwise.";
    l.levelGoalSet = LevelGoalSet.typicalPositiveNegative(LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 7, 5, 3);
    
    return l;
  }

  public Level CreateLevel5(Level l) {
    l.levelNumber = 5;
    l.SEED = 1339;
    l.GFX_SEED = 74170;
    
    l.PLANETARY_MIN_MASS = 7.3477E+20;
    l.PLANETARY_MAX_MASS = 5.9736E+24;
    l.PLANETARY_MIN_RADIUS = 5.73814E+08;
    l.PLANETARY_MAX_RADIUS = 9.3781E+08;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 1E+10;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 3.2E+10;
    l.SOLAR_RADIUS = 2.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0x009900FF);
    l.PIXELS_PER_METER = 8E-09;

    l.PLANETS = 4;
    
    l.levelGoalSet = LevelGoalSet.typicalPositiveNegative(LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 4, 3, 2);
    
    l.name = "Double Trouble";
    l.rulesHeading = "Level 5";
    l.rulesText = "4 planets.";
    
    return l;
  }
  
  /// <summary>
  /// Places two identical black planets point-symmetric about the origin. The first has x = -2e10
  /// and fourth argument -1e7; the second has +2e10 and +1e7. Both are marked indestructible.
  /// </summary>
  public void Level5PlanetInitializer(Startup s) {
    Body body = s.CreatePlanet(Planet.PlanetType.BLACK_PLANET);
    body.initialize(-2.0E+10f,0,0,-10000000,5E+29f,1.5E+09f, 0xFFFFFFFF,true);
    body.isIndestructable = true;
    body = s.CreatePlanet(Planet.PlanetType.BLACK_PLANET);
    body.initialize(2.0E+10f,0,0,10000000,5E+29f,1.5E+09f, 0xFFFFFFFF,true);
    body.isIndestructable = true;
  }

  public Level CreateLevel6(Level l) {
    l.levelNumber = 6;
    l.SEED = 4448;
    l.GFX_SEED = 123135;
    l.PLANETARY_MIN_MASS = 7.3477E+20;
    l.PLANETARY_MAX_MASS = 5.9736E+24;
    l.PLANETARY_MIN_RADIUS = 5.73814E+08;
    l.PLANETARY_MAX_RADIUS = 9.3781E+08;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 1.9E+10;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 2.1E+10;
    l.SOLAR_RADIUS = 2.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0x009900FF);
    l.bodyFrequency = 10;
    l.PIXELS_PER_METER = 12E-09;

    l.PLANETS = 5;
    
    // Each goal gets its own single-type list. The three rock goals differ only in the count
    // argument: 0, 1 and 2.
    LevelGoal rockPlanetS1 = LevelGoal.custom(
      new List<Planet.PlanetType> {Planet.PlanetType.ROCK_PLANET}, LevelGoal.GoalType.GOAL_TYPE_NEGATIVE, 0, 0);
    LevelGoal rockPlanetS2 = LevelGoal.custom(
      new List<Planet.PlanetType>{Planet.PlanetType.ROCK_PLANET}, LevelGoal.GoalType.GOAL_TYPE_NEGATIVE, 1, 0);
    LevelGoal rockPlanetS3 = LevelGoal.custom(
      new List<Planet.PlanetType> {Planet.PlanetType.ROCK_PLANET}, LevelGoal.GoalType.GOAL_TYPE_NEGATIVE, 2, 0);
    LevelGoal gasPlanetS1 = LevelGoal.custom(
      new List<Planet.PlanetType> {Planet.PlanetType.GAS_PLANET}, LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 5, 0);
    
    // Replaces any earlier goal set with a fresh one and fills its three tier lists by hand. The
    // same gasPlanetS1 instance goes into every tier, so a change to that object shows up in all
    // three. Only the rock count tightens from one star (2) to three stars (0).
    l.levelGoalSet = new LevelGoalSet();
    l.levelGoalSet.oneStarGoals.Add(rockPlanetS3);
    l.levelGoalSet.oneStarGoals.Add(gasPlanetS1);
    l.levelGoalSet.twoStarGoals.Add(rockPlanetS2);
    l.levelGoalSet.twoStarGoals.Add(gasPlanetS1);
    l.levelGoalSet.threeStarGoals.Add(rockPlanetS1);
    l.levelGoalSet.threeStarGoals.Add(gasPlanetS1);
    
    l.name = "Crunchy on the Inside";
    l.rulesHeading = "Level 6";
    l.rulesText = "5 planets. Destroy the orange inner planets, don't touch the outer blue ringed planets.";
    
    // Adds ROCK_PLANET to whatever playerPlanetTypes already holds.
    l.playerPlanetTypes.Add(Planet.PlanetType.ROCK_PLANET);
    
    // Both hue ranges and both saturation ranges are 0, leaving each type at its single base hue:
    // 30 for rock and 190 for gas.
    l.rockPlanetHueRange = 0;
    l.rockPlanetBaseHue = 30;
    l.gasPlanetHueRange = 0;
    l.gasPlanetBaseHue = 190;
    l.rockPlanetSatRange = 0;
    l.gasPlanetSatRange = 0;
    
    return l;
  }
  
  /// <summary>
  /// Lays out two concentric rings of five bodies each: rock on the inner ring at radius 2e10 and
  /// gas on the outer ring at radius 2.5e10.
  /// </summary>
  public void Level6PlanetInitializer(Startup s) {
    for (int i = 0; i < 5; ++i) {
      // Angles step by a fifth of a turn. For i = 1, angle = 0.4π, so x ≈ -1.902e10 and y ≈
      // -6.18e9. For i = 0, x = 0 and y = -2e10.
      double angle = i / 5.0 * Math.PI * 2.0;
      double x = Math.Sin(angle) * -2E+10;
      double y = Math.Cos(angle) * -2E+10;
      // The velocity is (cos, -sin) times the speed, while the position is (-sin, -cos) times the
      // radius. Their dot product is zero, so each body starts moving at right angles to the line
      // from the origin. For i = 0 this gives vx = 9.45e6 and vy = 0.
      double vx = Math.Cos(angle) * 9.45E+06;
      double vy = Math.Sin(angle) * -9.45E+06;
      Body body = s.CreatePlanet(Planet.PlanetType.ROCK_PLANET);
      body.initialize((float)x,(float)y,(float)vx,(float)vy,5E+09f,1E+09f, 0xCC3232FF,true);
    }
    for (int i = 0; i < 5; ++i) {
      double angle = i / 5.0 * Math.PI * 2.0;
      double x = Math.Sin(angle) * -2.5E+10;
      double y = Math.Cos(angle) * -2.5E+10;
      // The signs are flipped relative to the inner ring, so the outer bodies start moving in the
      // opposite rotational direction, at 8.75e6 instead of 9.45e6.
      double vx = Math.Cos(angle) * -8.75E+06;
      double vy = Math.Sin(angle) * 8.75E+06;
      Body body = s.CreatePlanet(Planet.PlanetType.GAS_PLANET);
      body.initialize((float)x,(float)y,(float)vx,(float)vy,5E+09f,1E+09f, 0x0099CCFF,true);
    }
  }
  
  public Level CreateLevel7(Level l) {
    l.levelNumber = 7;
    l.SEED = 1337;
    
    l.SEED = 146247;
    l.GFX_SEED = 123139;
    
    l.PLANETARY_MIN_MASS = 7.3477E+20;
    l.PLANETARY_MAX_MASS = 5.9736E+24;
    l.PLANETARY_MIN_RADIUS = 5.73814E+08;
    l.PLANETARY_MAX_RADIUS = 9.3781E+08;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 1E+10;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 4E+10;
    l.SOLAR_RADIUS = 2.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0x009900FF);
    l.bodyFrequency = 10;
    l.PLANETS = 5;
    l.PIXELS_PER_METER = 7E-09;
   
    l.levelGoalSet = LevelGoalSet.customPositiveNegative(
      new List<Planet.PlanetType>{Planet.PlanetType.GAS_PLANET}, LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 5, 4, 3);
    
    l.name = "Sweeper";
    l.playerPlanetTypes.Add(Planet.PlanetType.GAS_PLANET);
    l.rulesHeading = "Level 7";
    l.rulesText = "5 planets.";

    return l;
  }
  
  /// <summary>
  /// Creates rock planets along the positive x axis with zero y and zero third argument. The loop
  /// runs for i = 0, 6, 12 and 18, which makes four bodies.
  /// </summary>
  public void Level7PlanetInitializer(Startup s) {
    for (int i = 0; i < 20; i += 6) {
      // orbitalRadius is 15e9, 21e9, 27e9 and 33e9 in turn, so the x positions are 1.3 times that:
      // 1.95e10, 2.73e10, 3.51e10 and 4.29e10.
      double orbitalRadius = (15.0 + i) * 1e9;
      Body body = s.CreatePlanet(Planet.PlanetType.ROCK_PLANET);
      // π × 0.00015915 ≈ 0.0005, so the fourth argument is (15 + i)e9 × 0.0005 − i × 5e5 = 7.5e6 +
      // i × 5e5 − i × 5e5. That comes to about 7.5e6 for every i; for example, i = 12 gives 1.35e7
      // − 6e6.
      body.initialize(
        (float)(orbitalRadius * 1.3),
        0,
          0,
          (float)(orbitalRadius * Math.PI * 0.00015915 - i * 500000.0),
        5E+09f,1E+09f,0xFFFFFFFF,true);
    }
  }
  
  public Level CreateLevel8(Level l) {
    l.levelNumber = 8;
    l.SEED = 1337;
    l.GFX_SEED = 123159;
    l.gfxOffsetX = -250;
    l.gfxOffsetY = -250;
    // Minimum and maximum are equal for both mass and radius, which leaves a single-value range
    // for each.
    l.PLANETARY_MIN_MASS = 70000.0;
    l.PLANETARY_MAX_MASS = 70000.0;
    l.PLANETARY_MIN_RADIUS = 1.140E+09;
    l.PLANETARY_MAX_RADIUS = 1.140E+09;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 1E+10;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 2E+10;
    l.SOLAR_RADIUS = 2.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0x009900FF);
    l.bodyFrequency = 10;
    l.PIXELS_PER_METER = 12.5E-09;
    l.aimVelocityMultiplier = 4;

    l.PLANETS = 5;
    
    l.levelGoalSet = LevelGoalSet.typicalPositiveNegative(LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 5, 4, 3);
    
    l.playerPlanetsIndesctructable = false;
    
    l.windings.Add(TOWARDS);
   
    l.name = "Binary Star";
    l.rulesHeading = "Level 8";
    l.rulesText = "5 planets.";
    l.tutorialHeading = "Binary Star";
    l.tutorialText = "Fun fact: approximately 1/3 of the systems in the Milky way are estimated to be binary systems!";


    return l;
  }
  
  /// <summary>
  /// Creates two suns on the x axis with opposite-signed fourth arguments: 3.365e6 at x = 3e9, and
  /// -6.865e6 at x = -5.4e9. The second sun has roughly half the mass. Both have isImmovable
  /// cleared after initialize.
  /// </summary>
  public void Level8StarInitializer(Startup s) {
    Body star = s.CreateSun(Planet.PlanetType.SUN);
    star.initialize(3.0E+09,0,0,3365000.0,1.9891E+30,2E+09,0x00FFFFFF,true);
    star.isImmovable = false;
    Body star2 = s.CreateSun(Planet.PlanetType.SUN);
    star2.initialize(-5.4E+09,0,0,-6865000.0,0.9891E+30,1E+09,0x00FFFFFF,true);
    star2.isImmovable = false;
  }
  
  public Level CreateLevel9(Level l) {
    l.levelNumber = 9;
    l.SEED = 1337;
    l.GFX_SEED = 123168;

    l.playerPlanetsIndesctructable = true;
    l.playerPlanetTypes.Add(Planet.PlanetType.BLACK_PLANET);

    l.PLANETARY_MIN_MASS = 7E+28;
    l.PLANETARY_MAX_MASS = 7E+28;
    l.PLANETARY_MIN_RADIUS = 3.140E+09;
    l.PLANETARY_MAX_RADIUS = 3.140E+09;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 1E+10;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 4E+10;
    l.SOLAR_RADIUS = 2.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0x009900FF);
    l.bodyFrequency = 20;
    l.PIXELS_PER_METER = 13E-09;
    l.PLANETS = 1;
    
    l.levelGoalSet = LevelGoalSet.typicalPositiveNegative(LevelGoal.GoalType.GOAL_TYPE_NEGATIVE, 0, 1, 2);
    
    l.name = "Spring Cleaning";
    l.rulesHeading = "Level 9";
    l.rulesText = "You have 1 planet. Destroy all the other planets!";
    
    return l;
  }
  
  /// <summary>
  /// Uses the same five-body ring as the inner ring of Level6PlanetInitializer: radius 2e10,
  /// perpendicular start velocity of 9.45e6, and ROCK_PLANET. Only the color argument differs.
  /// </summary>
  public void Level9PlanetInitializer(Startup s) {
    for (int i = 0; i < 5; ++i) {
      double angle = i / 5.0 * Math.PI * 2.0;
      double x = Math.Sin(angle) * -2E+10;
      double y = Math.Cos(angle) * -2E+10;
      double vx = Math.Cos(angle) * 9.45E+06;
      double vy = Math.Sin(angle) * -9.45E+06;
      Body body = s.CreatePlanet(ROCK_PLANET);
      body.initialize((float)x,(float)y,(float)vx,(float)vy,5E+09f,1E+09f, 0xFFFFFFFF,true);
    }
  }

  public Level CreateLevel10(Level l) {
    l.levelNumber = 10;
    l.SEED = 124;
    l.SEED = 125;
    l.GFX_SEED = 123197;


    l.PLANETARY_MIN_MASS = 7E+08;
    l.PLANETARY_MAX_MASS = 7E+08;
    l.PLANETARY_MIN_RADIUS = 1.140E+09;
    l.PLANETARY_MAX_RADIUS = 1.140E+09;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 6E+09;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 2E+10;
    l.SOLAR_RADIUS = 2.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0x009900FF);
    l.bodyFrequency = 14;
    l.PIXELS_PER_METER = 12.5E-09;
    l.PLANETS = 3;
    l.playerPlanetsIndesctructable = false;
    
    // The braces only scope the goal locals. Every goal is still added to l.levelGoalSet. As in
    // level 6, rockPlanetP1 is shared by all three tiers, and only the gas count tightens (2, 1,
    // 0).
    l.levelGoalSet = new LevelGoalSet();
    {
      LevelGoal s1 = LevelGoal.custom(
        new List<Planet.PlanetType>{Planet.PlanetType.GAS_PLANET}, LevelGoal.GoalType.GOAL_TYPE_NEGATIVE, 0, 0);
      LevelGoal s2 = LevelGoal.custom(
        new List<Planet.PlanetType>{Planet.PlanetType.GAS_PLANET}, LevelGoal.GoalType.GOAL_TYPE_NEGATIVE, 1, 0);
      LevelGoal s3 = LevelGoal.custom(
        new List<Planet.PlanetType>{Planet.PlanetType.GAS_PLANET}, LevelGoal.GoalType.GOAL_TYPE_NEGATIVE, 2, 0);
      LevelGoal rockPlanetP1 = LevelGoal.custom(
        new List<Planet.PlanetType>{Planet.PlanetType.ROCK_PLANET}, LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 4, 0);
      
      l.levelGoalSet.oneStarGoals.Add(s3);
      l.levelGoalSet.oneStarGoals.Add(rockPlanetP1);
      l.levelGoalSet.twoStarGoals.Add(s2);
      l.levelGoalSet.twoStarGoals.Add(rockPlanetP1);
      l.levelGoalSet.threeStarGoals.Add(s1);
      l.levelGoalSet.threeStarGoals.Add(rockPlanetP1);
    }
    
    l.windings.Add(Body.Winding.ANY);
    l.playerPlanetTypes.Add(Planet.PlanetType.GAS_PLANET);
    
    l.name = "Sharp Shooter";
    l.rulesHeading = "Level " + l.levelNumber;
    l.rulesText = "3 planets. Destroy all the blue ringed planets, don't touch the orange ones!";
    
    l.rockPlanetHueRange = 0;
    l.rockPlanetBaseHue = 10;
    l.gasPlanetHueRange = 0;
    l.gasPlanetBaseHue = 190;
    l.rockPlanetSatRange = 0;
    l.gasPlanetSatRange = 0;
    
    return l;
  }
  
  /// <summary>
  /// The only initializer here that calls s.reset() before creating bodies. Every CreatePlanet call
  /// below therefore happens after that reset.
  /// </summary>
  public void Level10PlanetInitializer(Startup s) {
    s.reset();
    
    for (int i = 0; i < 7; ++i) {
      // Divides by 15, not by the count of 7, so the bodies fill only part of a circle. Steps are
      // 24° apart, from 0° to 144° for i = 6. Position and velocity use the same perpendicular
      // pattern as the level 6 inner ring.
      double angle = i / 15.0 * Math.PI * 2.0;
      double x = Math.Sin(angle) * -2E+10;
      double y = Math.Cos(angle) * -2E+10;
      double vx = Math.Cos(angle) * 9.45E+06;
      double vy = Math.Sin(angle) * -9.45E+06;
      // Even i gives rock and odd i gives gas, so i = 0, 2, 4 and 6 make four rock bodies and i =
      // 1, 3 and 5 make three gas bodies. Four is also the count passed to rockPlanetP1.
      Body body = s.CreatePlanet(i % 2 == 0 ? Planet.PlanetType.ROCK_PLANET : Planet.PlanetType.GAS_PLANET);
      body.initialize((float)x,(float)y,(float)vx,(float)vy,5E+09f,1E+09f, 0xFFFFFFFF,true);
    }
  }
  
  public Level CreateLevel11(Level l) {
    l.levelNumber = 11;
    l.SEED = 1337;
    l.GFX_SEED = 123204;
    
    l.PLANETARY_MIN_MASS = 7.3477E+20;
    l.PLANETARY_MAX_MASS = 5.9736E+24;
    l.PLANETARY_MIN_RADIUS = 5.73814E+08;
    l.PLANETARY_MAX_RADIUS = 9.3781E+08;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 1E+10;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 4E+10;
    l.SOLAR_RADIUS = 3.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0x009900FF);
    l.bodyFrequency = 10;
    l.windings.Add(CW);
    l.playerPlanetTypes.Add(GAS_PLANET);
    l.PIXELS_PER_METER = 8E-09;
    l.PLANETS = 3;
   
    l.levelGoalSet = LevelGoalSet.customPositiveNegative(
      new List<Planet.PlanetType>{Planet.PlanetType.GAS_PLANET}, LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 3, 2, 1);
    
    l.name = "Upstream";
    l.rulesHeading = "Level 11";
    l.rulesText = "3 planets, just clockwise.";

    return l;
  }
  
  /// <summary>
  /// Two mirrored lines of three rock planets each, since i takes 0, 6 and 12 because of the bound
  /// 18. On the positive side, x = 1.3 × orbitalRadius and the fourth argument works out to about
  /// 7.5e6, as in Level7PlanetInitializer.
  /// </summary>
  public void Level11PlanetInitializer(Startup s) {
    for (int i = 0; i < 18; i += 6) {
      double orbitalRadius = (15.0 + i) * 1e9;
      Body body = s.CreatePlanet(ROCK_PLANET);
      body.initialize(
        (float)(orbitalRadius * 1.3),
        0,
        0,
        (float)(orbitalRadius * Math.PI * 0.00015915 - i * 500000.0),
        5E+09f,1E+09f,0xFFFFFFFF,true);
    }
    // The mirror copy negates x, and its fourth argument is −orbitalRadius × 0.0005 + i × 5e5 ≈
    // −7.5e6. Each body on the negative side is the point reflection of its partner, with reversed
    // motion.
    for (int i = 0; i < 18; i += 6) {
      double orbitalRadius = (15.0 + i) * 1e9;
      Body body = s.CreatePlanet(ROCK_PLANET);
      body.initialize(
        (float)(-orbitalRadius * 1.3),
        0,
        0,
        (float)(-orbitalRadius * Math.PI * 0.00015915 - -i * 500000.0),
        5E+09f,1E+09f,0xFFFFFFFF,true);
    }
  }
  
  public Level CreateLevel12(Level l) {
    l.levelNumber = 12;
    l.SEED = 1337;
    l.GFX_SEED = 74339;
    l.gfxOffsetY = -250;
    
    l.playerPlanetsIndesctructable = true;
    l.playerPlanetTypes.Add(Planet.PlanetType.BLACK_PLANET);

    l.PLANETARY_MIN_MASS = 7E+28;
    l.PLANETARY_MAX_MASS = 7E+28;
    l.PLANETARY_MIN_RADIUS = 2.140E+09;
    l.PLANETARY_MAX_RADIUS = 2.140E+09;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 1E+10;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 2E+10;
    l.SOLAR_RADIUS = 2.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0x009900FF);
    l.bodyFrequency = 20;
    l.PIXELS_PER_METER = 13.5E-09;
    l.PLANETS = 3;
    
    l.levelGoalSet = LevelGoalSet.customPositiveNegative(
      new List<Planet.PlanetType>{Planet.PlanetType.BLACK_PLANET}, LevelGoal.GoalType.GOAL_TYPE_NEGATIVE, 0, 1, 2);
    
    l.name = "Billiards";
    l.rulesHeading = "Level " + l.levelNumber;
    l.rulesText = "3 planets. Bump all the orbiting planets out of the system or into the star!";

    return l;
  }
  
  /// <summary>
  /// Four indestructible black planets, a quarter turn apart, on the radius-2e10 circle with the
  /// same perpendicular 9.45e6 start velocity as level 6. Their radius argument is 1.5e9 rather
  /// than 1e9.
  /// </summary>
  public void Level12PlanetInitializer(Startup s) {
    for (int i = 0; i < 4; ++i) {
      double angle = i / 4.0 * Math.PI * 2.0;
      double x = Math.Sin(angle) * -2E+10;
      double y = Math.Cos(angle) * -2E+10;
      double vx = Math.Cos(angle) * 9.45E+06;
      double vy = Math.Sin(angle) * -9.45E+06;
      Body body = s.CreatePlanet(BLACK_PLANET);
      body.initialize((float)x,(float)y,(float)vx,(float)vy,5E+09f,1.5E+09f, 0xFFFFFFFF,true);
      body.isIndestructable = true;
    }
  }
  
  public Level CreateLevel13(Level l) {
    l.levelNumber = 13;
    l.SEED = 1336;
    l.GFX_SEED = 87441;
    
    l.GFX_SEED = 87458;
    
    l.GFX_SEED = 123124;
    l.gfxOffsetX = -250;
    l.gfxOffsetY = -250;

    l.PLANETARY_MIN_MASS = 70000.0;
    l.PLANETARY_MAX_MASS = 70000.0;
    l.PLANETARY_MIN_RADIUS = 1.140E+09;
    l.PLANETARY_MAX_RADIUS = 1.140E+09;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 1E+10;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 2E+10;
    l.SOLAR_RADIUS = 2.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0x009900FF);
    l.bodyFrequency = 10;
    l.PIXELS_PER_METER = 10E-09;
    l.PLANETS = 4;
    
    l.levelGoalSet = LevelGoalSet.customPositiveNegative(
      new List<Planet.PlanetType>{Planet.PlanetType.GAS_PLANET}, LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 3, 2, 1);
    
    l.playerPlanetTypes.Add(Planet.PlanetType.GAS_PLANET);
    l.playerPlanetsIndesctructable = false;
    l.aimVelocityMultiplier = 4;
    l.windings.Add(ANY);
   
    l.name = "Crosstown Traffic";
    l.rulesHeading = "Level " + l.levelNumber;
    l.rulesText = "4 planets - get even one of them to last until the end of the level.";
    
    return l;
  }
  
  /// <summary>
  /// Creates two equal suns at x = ±11e9 with zero third and fourth arguments. This level's Star
  /// initializer creates the rock planets.
  /// </summary>
  public void Level13PlanetInitializer(Startup s) {
    Body star1 = s.CreateSun(Planet.PlanetType.SUN);
    star1.initialize(11e9,0,0,0,1.9891E+30,2e9,0x00FFFFFF,true);
    Body star2 = s.CreateSun(Planet.PlanetType.SUN);
    star2.initialize(-11e9,0,0,0,1.9891E+30,2e9,0x00FFFFFF,true);
  }

  public void Level13StarInitializer(Startup s) {
    // Four parallel arrays: element i of x, y, vx and vy together describe one body. The loop is
    // bounded by x.Length, so the other three arrays need at least as many elements as x, or the
    // indexing throws IndexOutOfRangeException. All four currently hold six.
    double[] x = { -2.1947223550244923E+10, -2.468797771236714E+10, -3.5069299107516136E+09, 1.8992221214803276E+10, 2.6522987539419678E+10, 7.091838359053158E+09,  };
    double[] y = { 1.1624135824621151E+10, -1.0179275972795715E+10, -5.090966140567048E+09, 1.2413275461219751E+10, -8.291047472172905E+09, -8.784107774789001E+09 };
    double[] vx = { -8.575271739257704E+06, 6.565770566189368E+06, 1.182033999570796E+07, 1.0286898744828565E+07, -4.639282422951275E+06, -1.312042919248351E+07 };
    double[] vy = { -2.806442479373964E+06, -4.369107834163866E+06, 1.4569612580814628E+07, -894718.2647478388, -5.5235715623388905E+06, 1.0656185442574508E+07 };
    
    for (int i = 0; i < x.Length; ++i) {
      Body planet = s.CreatePlanet(Planet.PlanetType.ROCK_PLANET);
      // Values are stored as double and narrowed to float at the call. The fifth argument is 1f
      // and the sixth is 1.14e9, the same as this level's planetary radius.
      planet.initialize((float)x[i],(float)y[i],(float)vx[i],(float)vy[i],1f,1.14E+09f, 0xFFFFFFFF,true);
    }
  }
  
  public Level CreateLevel14(Level l) {
    l.levelNumber = 14;
    l.SEED = 1339;
    l.GFX_SEED = 36145;
    
    l.playerPlanetsIndesctructable = true;
    l.playerPlanetTypes.Add(Planet.PlanetType.BLACK_PLANET);

    l.PLANETARY_MIN_MASS = 7E+28;
    l.PLANETARY_MAX_MASS = 7E+28;
    l.PLANETARY_MIN_RADIUS = 3.140E+09;
    l.PLANETARY_MAX_RADIUS = 3.140E+09;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 1E+10;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 4E+10;
    l.SOLAR_RADIUS = 2.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0x009900FF);
    l.bodyFrequency = 20;
    l.PIXELS_PER_METER = 12E-09;
    l.aimVelocityMultiplier = 4;
    l.windings.Add(CCW);
    l.PLANETS = 1;
    
    l.levelGoalSet = LevelGoalSet.customPositiveNegative(
      new List<Planet.PlanetType>{Planet.PlanetType.ROCK_PLANET}, LevelGoal.GoalType.GOAL_TYPE_NEGATIVE, 0, 1, 2);
    l.name = "Run away!";
    l.rulesHeading = "Level " + l.levelNumber;
    l.rulesText = "Destroy the orbiting planets. You have one planet, and you can only shoot it counterclockwise!";

    return l;
  }
  
  /// <summary>
  /// A ring of ten rock planets, each 36° apart, with the same radius and perpendicular velocity
  /// pattern as the level 6 inner ring.
  /// </summary>
  public void Level14PlanetInitializer(Startup s) {
    for (int i = 0; i < 10; ++i) {
      double angle = i / 10.0 * Math.PI * 2.0;
      double x = Math.Sin(angle) * -2E+10;
      double y = Math.Cos(angle) * -2E+10;
      double vx = Math.Cos(angle) * 9.45E+06;
      double vy = Math.Sin(angle) * -9.45E+06;
      Body body = s.CreatePlanet(ROCK_PLANET);
      body.initialize((float)x,(float)y,(float)vx,(float)vy,5E+09f,1E+09f, 0xFFFFFFFF,true);
    }
  }

  public Level CreateLevel15(Level l) {
    l.levelNumber = 15;
    l.SEED = 50;
    l.GFX_SEED = 12668;
    
    l.PLANETARY_MIN_MASS = 7.3477E+20;
    l.PLANETARY_MAX_MASS = 5.9736E+24;
    l.PLANETARY_MIN_RADIUS = 5.73814E+08;
    l.PLANETARY_MAX_RADIUS = 9.3781E+08;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 1E+10;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 2E+10;
    l.SOLAR_RADIUS = 2.96342E+09;
    l.SOLAR_MASS = 1.9891E+30;
    l.SOLAR_COLOR = Util.UIntToColor(0x009900FF);
    l.PIXELS_PER_METER = 10E-09;
    l.PLANETS = 3;
    
    l.levelGoalSet = LevelGoalSet.typicalPositiveNegative(LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 3, 2, 1);
    l.name = "Event Horizon";
    l.rulesHeading = "Level " + l.levelNumber;
    l.rulesText = "3 planets. Just get even one to last until the end!";
    l.tutorialHeading = "Black holes";
    l.tutorialText = "Black holes really suck (in a metaphorical sense). Their gravity doesn't let even light escape. Don't get near them!";
    return l;
  }
  
  /// <summary>
  /// One sun at x = 10e9, y = 0 with zero velocity arguments. Unlike level 8, isImmovable is left
  /// untouched.
  /// </summary>
  public void Level15StarInitializer(Startup s) {
    Body star1 = s.CreateSun(Planet.PlanetType.SUN);
    star1.initialize(10e9,0,0,0,1.9891E+30,2e9,0x00FFFFFF,true);
  }
  
  public void Level15PlanetInitializer(Startup s) {
    // The body is created as BLACK_HOLE type, and isBlackHole is also set explicitly. It sits at
    // (-1e10, 1e10), about 1.41e10 from the origin. Its eventHorizonRadius of 8e9 is larger than
    // the 3e9 radius argument.
    Body body = s.CreatePlanet(Planet.PlanetType.BLACK_HOLE);
    body.initialize(-1.0E+10,1.0E+10,0,0,1E+31,3E+09, 0xFFFFFFFF,true);
    body.eventHorizonRadius = 8e+09;
    body.isBlackHole = true;
    body.isIndestructable = true;
    body.isImmovable = true;
    
    // Three preset positions, the same as PLANETS for this level. Levels 16, 17 and 18 likewise
    // queue exactly as many positions as their PLANETS value.
    s.presetPlanetPositions.Add(new Vector2( 1.6806177E+10f, -5.010639E+09f ));
    s.presetPlanetPositions.Add(new Vector2( 1.1027592E+10f, -7.9160223E+09f ));
    s.presetPlanetPositions.Add(new Vector2( 3.963593E+09f, -1.0420516E+10f ));
  }
  
  public Level CreateLevel16(Level l) {
    l.levelNumber = 16;
    l.bonus = true;
    l.SEED = 12668;
    l.GFX_SEED = 74263;
    
    l.PLANETARY_MIN_MASS = 5E+22;
    l.PLANETARY_MAX_MASS = 5E+22;
    l.PLANETARY_MIN_RADIUS = 5E+08;
    l.PLANETARY_MAX_RADIUS = 5E+08;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 5E+09;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 2E+10;
    // Solar radius and mass are both zero, and levels 16 to 18 each have an empty Star
    // initializer, so these bonus levels start without a sun body.
    l.SOLAR_RADIUS = 0;
    l.SOLAR_MASS = 0;
    l.SOLAR_COLOR = Color.black;
    l.PIXELS_PER_METER = 40E-09;
    l.PLANETS = 1;
    
    l.playerPlanetTypes.Add(Planet.PlanetType.BLACK_PLANET);
    l.playerPlanetsIndesctructable = true;

    l.rockPlanetHueRange = 0;
    l.rockPlanetBaseHue = -120;
        
    l.name = "Pale Blue Marble";
    l.rulesHeading = "Bonus level 1";
    l.rulesText = "Bump the black planets out of the system, don't touch the blue one.";

    l.tutorialHeading = "Zero gravity";
    l.tutorialText = "Gravity has been disabled!";
    
    // gravitation is set to 0, which matches the tutorial text for this level; level 18 shows that
    // text but leaves gravitation untouched.
    l.gravitation = 0;
    l.starsRequired = 20;
    
    l.levelGoalSet = LevelGoalSet.typicalPositiveNegative(LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 7, 5, 3);
    
    var s1goal = LevelGoal.custom(
      planetTypeList(Planet.PlanetType.BLACK_PLANET), LevelGoal.GoalType.GOAL_TYPE_NEGATIVE, 0, 0);
    var s2goal = LevelGoal.custom(
      planetTypeList(Planet.PlanetType.ROCK_PLANET), LevelGoal.GoalType.GOAL_TYPE_POSITIVE, 1, 0);
    
    // The goal set built here is the one the returned Level carries. s1goal (black planets,
    // negative, count 0) and s2goal (rock, positive, count 1) apply unchanged to every tier.
    l.levelGoalSet = new LevelGoalSet();
    l.levelGoalSet.oneStarGoals.Add(s1goal);
    l.levelGoalSet.oneStarGoals.Add(s2goal);
    l.levelGoalSet.twoStarGoals.Add(s1goal);
    l.levelGoalSet.twoStarGoals.Add(s2goal);
    l.levelGoalSet.threeStarGoals.Add(s1goal);
    l.levelGoalSet.threeStarGoals.Add(s2goal);
    
    return l;
    
  }
  
  /// <summary>
  /// Creates one rock body at (5e9, 0) and two indestructible black planets at (0, 4.5e8) and (0,
  /// 5e9). All three get 10 as their third argument. Here isIndestructable is set before
  /// initialize, while the other initializers set flags afterwards.
  /// </summary>
  public void Level16PlanetInitializer(Startup s) {
    Body body = s.CreatePlanet(Planet.PlanetType.ROCK_PLANET);
    body.initialize(5E+09,0,10,0,5E+22,5.140E+08, 0xBBFFFFFF,true);
    body = s.CreatePlanet(Planet.PlanetType.BLACK_PLANET);
    body.isIndestructable = true;
    body.initialize(0,4.5E+08,10,0,5E+22,5.140E+08, 0xFFFFFFFF,true);
    body = s.CreatePlanet(Planet.PlanetType.BLACK_PLANET);
    body.isIndestructable = true;
    body.initialize(0,5E+09,10,0,5E+22,5.140E+08, 0xFFFFFFFF,true);
    s.presetPlanetPositions.Add(new Vector2(-5E+09f,0f));
  }
  
  /// <summary>
  /// Creates nothing, consistent with the zero solar mass and radius in CreateLevel16.
  /// </summary>
  public void Level16StarInitializer(Startup s) {
  }
  
  public Level CreateLevel17(Level l) {
    l.levelNumber = 17;
    l.bonus = true;
    l.SEED = 12668;
    l.GFX_SEED = 74256;
    
    l.PLANETARY_MIN_MASS = 5E+22;
    l.PLANETARY_MAX_MASS = 5E+22;
    l.PLANETARY_MIN_RADIUS = 5E+08;
    l.PLANETARY_MAX_RADIUS = 5E+08;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 5E+09;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 2E+10;
    l.SOLAR_RADIUS = 0;
    l.SOLAR_MASS = 0;
    l.SOLAR_COLOR = Color.black;
    l.PIXELS_PER_METER = 21E-09;
    l.PLANETS = 2;
    
    l.playerPlanetTypes.Add(ROCK_PLANET);
    
    var s1goal = LevelGoal.custom(
      planetTypeList(Planet.PlanetType.ROCK_PLANET), LevelGoal.GoalType.GOAL_TYPE_NEGATIVE, 0, 0);
    
    l.levelGoalSet = new LevelGoalSet();
    l.levelGoalSet.oneStarGoals.Add(s1goal);
    l.levelGoalSet.twoStarGoals.Add(s1goal);
    l.levelGoalSet.threeStarGoals.Add(s1goal);
    
    l.playerPlanetsIndesctructable = false;
    
    l.rockPlanetHueRange = 0;
    l.rockPlanetBaseHue = 0;
    l.gasPlanetHueRange = 0;
    l.gasPlanetBaseHue = -120;
        
    l.name = "Minefield";
    l.rulesHeading = "Bonus level 2";
    l.rulesText = "Get rid of the red planets.";

    l.starsRequired = 30;

    return l;
  }
  
  public void Level17PlanetInitializer(Startup s) {
    Body body = s.CreatePlanet(Planet.PlanetType.ROCK_PLANET);
    // The two rock bodies are made immovable after initialize, at (7e9, 3e9) and (-1.4e10, 7e9).
    body.initialize(7E+09,3E+09,10,0,5E+22,5.140E+08, 0xFFFFFFFF,true);
    body.isImmovable = true;
    body = s.CreatePlanet(Planet.PlanetType.ROCK_PLANET);
    body.initialize(-14E+09,7E+09,10,0,5E+22,5.140E+08, 0xFFFFFFFF,true);
    body.isImmovable = true;

    // A RandomSeed built from a fixed constant supplies the y offsets of the black holes below.
    RandomSeed r = new RandomSeed(37237);
    for (int i = 0; i < 7; ++i) {
      body = s.CreatePlanet(Planet.PlanetType.BLACK_HOLE);
      // x steps 5.5e9 from -1.5e10, giving -1.5e10, -9.5e9, … up to 1.8e10 for i = 6. y is -7e9
      // plus r.NextDouble() scaled by 14e9, drawing one value per body in loop order.
      body.initialize(
        -1.5e+10 + i * 5.5e+09,
        -7e+09 + r.NextDouble() * 14e+09,
        0,
        0,
        1e+30,
        5E+08,
        0xFFFFFFFF,
        true);
      body.isIndestructable = true;
      body.isImmovable = true;
      // Each of the seven holes gets its own eventHorizonRadius of 1e9, twice the 5e8 radius
      // argument.
      body.eventHorizonRadius = 1e9;
    }
    
    s.presetPlanetPositions.Add(new Vector2(-1.2e+10f,-4e+09f));
    s.presetPlanetPositions.Add(new Vector2(1.1e+10f, 2e+09f));
  }
  
  public void Level17StarInitializer(Startup s) {
  }

  public Level CreateLevel18(Level l) {
    l.levelNumber = 18;
    l.bonus = true;
    l.SEED = 12668;
    l.GFX_SEED = 74300;
    
    l.PLANETARY_MIN_MASS = 35E+26;
    l.PLANETARY_MAX_MASS = 35E+26;
    l.PLANETARY_MIN_RADIUS = 5E+08;
    l.PLANETARY_MAX_RADIUS = 5E+08;
    l.PLANET_SHOOT_COEFF = 30000.0;
    l.MINIMUM_DISTANCE_FROM_CENTER = 5E+09;
    l.MAXIMUM_DISTANCE_FROM_CENTER = 2E+10;
    l.bodyFrequency = 15;
    l.SOLAR_RADIUS = 0;
    l.SOLAR_MASS = 0;
    l.SOLAR_COLOR = Color.black;
    l.PIXELS_PER_METER = 30E-09;
    l.PLANETS = 2;
    
    l.playerPlanetTypes.Add(BLACK_PLANET);
    l.playerPlanetsIndesctructable = true;
    l.rockPlanetHueRange = 0;
    l.rockPlanetBaseHue = 0;
    l.rockPlanetHueRange = 0;
    l.rockPlanetBaseHue = 0;
    
    l.name = "Vacuum Cleaner";
    l.rulesHeading = "Bonus level 3";
    l.rulesText = "Use black planets to destroy everything else. Easy does it.";

    l.tutorialHeading = "Zero gravity";
    l.tutorialText = "Gravity has been disabled!";
    
    l.aimVelocityMultiplier = 2f;
    
    l.starsRequired = 40;
    
    l.levelGoalSet = LevelGoalSet.customPositiveNegative(
      planetTypeList(Planet.PlanetType.ROCK_PLANET), LevelGoal.GoalType.GOAL_TYPE_NEGATIVE, 3, 5, 7);
    
    return l;
  }
  
  /// <summary>
  /// Fills a 4 × 4 grid with 16 rock planets. Columns j sit at x = -1e10, -4e9, 2e9 and 8e9; rows i
  /// sit at y = -5e9, -1.5e9, 2e9 and 5.5e9.
  /// </summary>
  public void Level18PlanetInitializer(Startup s) {
    var r = new RandomSeed(12345);
    for (int i = 0; i < 4; ++i) {
      for (int j = 0; j < 4; ++j) {
        Body body = s.CreatePlanet(Planet.PlanetType.ROCK_PLANET);
        // Each coordinate is jittered by r.NextDouble() × 1.5e9 − 0.75e9. C# evaluates arguments
        // left to right, so the x draw always comes before the y draw. Reordering the arguments or
        // the loops would hand different random values to each body.
        body.initialize(
          -1E+10+j * 6E+09 + (r.NextDouble() * 1.5E+09 - 0.75E+09),
          -5e+09+i * 3.5e+09 + (r.NextDouble() * 1.5E+09 - 0.75E+09), 2,2,100,5E+08, 0xFFFFFFFF,true);
      }
    }
    s.presetPlanetPositions.Add(new Vector2(-1.2e+10f,-4e+09f));
    s.presetPlanetPositions.Add(new Vector2(1.2e+10f, 4e+09f));
  }
  
  public void Level18StarInitializer(Startup s) {
  }
  
  /// <summary>
  /// Copies the params array into a new list in the order given. No arguments yield an empty list,
  /// and an explicit null array throws NullReferenceException inside the foreach.
  /// </summary>
  public List<Planet.PlanetType> planetTypeList(params Planet.PlanetType[] types) {
    List<Planet.PlanetType> l = new List<Planet.PlanetType>();
    foreach (var v in types) l.Add(v);
    return l;
  }
}
