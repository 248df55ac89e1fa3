// Finishing a level through the player: the end cinematic and rating, the saved stars, the result
// menu, the end movie, and every level played to its result.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests {

	/// <summary>Shoots the waiting planet with the given velocity in pixels, as a tap.</summary>
	static string shoot(Vector2 velocity, string wait) {
		Vector2 tap = Play.at(Play.waiting()) - velocity;
		return Play.run("touch " + tap.x + " " + tap.y, wait);
	}

	static Vector2 fromSun() {
		// The offset of the waiting planet from (640, 360), the centre of the 1280x720 screen,
		// which the solar explosion test in GameTests also treats as the sun's place.
		return Play.at(Play.waiting()) - new Vector2(640, 360);
	}

	/// <summary>Level 1 started from the level select on these saved prefs.</summary>
	static string startLevel1(string prefs) {
		return Play.start(prefs) + Play.run("wait 0.1", "touch 640 352", "touch 213 624", "wait 0.1", "touch 800 60", "wait 0.1");
	}

	/// <summary>Level 1 with every planet shot into the star, to its result.</summary>
	static string loseLevel1(string prefs) {
		string output = startLevel1(prefs);
		// Each shot's velocity is the planet's offset from the centre turned round, so it points
		// at the star; for a planet at (840, 360) the offset is (200, 0), the velocity (-200, 0)
		// and the tap lands at (1040, 360). Level 1 deals three planets, as the counts in
		// EveryLevelPlaysToItsResult show.
		for (int i = 0; i < 3; i++) output += shoot(-fromSun(), "wait 3");
		return output + Play.run("wait 2");
	}

	[Fact]
	public void ALevelEndsWithItsRatingTheStarsAndTheBestResultSaved() {
		startLevel1("");
		Vector2 r = fromSun();
		string output = shoot(new Vector2(-r.y, r.x) * (113 / r.magnitude), "wait 10.2");
		// The two remaining planets are shot straight outwards at twice their offset, and the
		// waits carry the game past the ten-second mark the completion text reports.
		output += shoot(fromSun() * 2, "wait 10.2") + shoot(fromSun() * 2, "wait 1") + Play.run("show");
		Assert.Contains("text \"Level complete in 10\"", output);
		Assert.True(GameObject.Find("nextPlanetIndicator").transform.position.y > 600, "the indicator moves to the top");
		Body kept = Play.bodies().Single(b => b.isPlayerPlanet && b.isActive);
		output = Play.run("wait 9.2", "wait 2.5");
		Assert.Contains("sound count_planet", output);
		// The precision argument rounds both values to one decimal place, so the lifespan scale
		// only has to be 5 to within about 0.05.
		Assert.Equal(5, kept.transform.Find("lifespan").localScale.x, 1);
		Assert.Equal(0, kept.transform.Find("lifespan").GetComponent<tk2dSprite>().color.a, 1);
		Assert.Contains("END GAME: 1 stars", output);
		Assert.Contains("sound star1", output);
		Assert.Equal("star", Play.sprite("FilledStar1").CurrentSprite.name);
		Assert.Null(GameObject.Find("FilledStar2"));
		Assert.Equal(1, PlayerPrefs.GetInt("level1.stars"));

		output = loseLevel1("");
		Assert.Contains("END GAME: 0 stars", output);
		Assert.Equal("textLevelNotCleared", Play.sprite("heading").CurrentSprite.name);
		Assert.Null(GameObject.Find("Star1"));
		Assert.Equal("btnNextDisabled", Play.sprite("btnNext").CurrentSprite.name);
		// The next button is disabled after zero stars, so touching it must not print any scene
		// change.
		Assert.DoesNotContain("scene", Play.run("touch 1066 112", "wait 0.1"));

		loseLevel1("level1.stars=3\n");
		Assert.Equal("btnNext", Play.sprite("btnNext").CurrentSprite.name);
		// Losing with zero stars must leave the better saved result of 3 in the prefs file.
		Assert.Contains("level1.stars=3", File.ReadAllText(PlayerPrefs.path));
	}

	[Fact]
	public void TheResultMenuRetriesGoesToTheMenuOrStartsTheNextLevel() {
		loseLevel1("level1.stars=2\n");
		// Along y = 112 the result menu's buttons sit at x 213 (retry), 640 (menu) and 1066
		// (next), as the three checks in this test show.
		Assert.Contains("label \"Level 1\"", Play.run("touch 213 112", "wait 0.1", "show"));
		loseLevel1("level1.stars=2\n");
		Assert.Contains("label \"Level 2\"", Play.run("touch 1066 112", "wait 0.1", "show"));
		loseLevel1("level1.stars=2\n");
		Assert.Contains("scene mainmenu", Play.run("touch 640 112", "wait 0.1", "touch 640 352"));
		Transform[] levels = GameObject.Find("LEVELMENU").transform.Cast<Transform>().ToArray();
		// The first level item shows the two stars saved in the prefs, and the second item is the
		// plain, unlocked item sprite.
		Assert.Equal("star", levels[0].Find("stars").Find("star2").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("levelselectitem", levels[1].Find("button").GetComponent<tk2dSprite>().CurrentSprite.name);
	}

	[Fact]
	public void FinishPlaysTheEndMovieAndReturnsToTheMenu() {
		Play.startLevel(15);
		// Level 15 is finished by shooting each of its three planets with the same upward-pointing
		// velocity.
		for (int i = 0; i < 3; i++) shoot(new Vector2(0, 400), "wait 10.5");
		Play.run("wait 2");
		Assert.Equal("btnFinish", Play.sprite("btnNext").CurrentSprite.name);
		float sun = Play.bodies().First(b => b.isSolar).transform.lossyScale.x;
		string output = Play.run("touch 1066 112", "wait 3");
		Assert.Contains("sound outro", output);
		Assert.True(Play.bodies().First(b => b.isSolar).transform.lossyScale.x < sun, "the planets shrink");
		output = Play.run("wait 3", "show", "wait 12", "show", "wait 3", "show", "wait 19", "show");
		Assert.Contains("texture big galaxy", output);
		Assert.Contains("BGPLANE (0, 0, 1280x720) texture field1", output);
		Assert.Contains("texture field4", output);
		Assert.Matches("sprite title1\\r?\\n", output);
		Assert.Matches("sprite title6\\r?\\n", output);
		output = Play.run("wait 20");
		// The carriage returns are stripped so the expected line pair matches on any newline
		// convention.
		Assert.Contains("sound music (loop)\nscene mainmenu", output.Replace("\r", ""));
		Assert.Contains("sound menu_forward", Play.run("touch 640 352"));
	}

	[Fact]
	public void EveryLevelPlaysToItsResult() {
		// The number of planets dealt in each level, indexed by level number minus one; levels 9,
		// 14 and 16 deal one.
		int[] planets = { 3, 5, 5, 7, 4, 5, 5, 5, 1, 3, 3, 3, 4, 1, 3, 1, 2, 2 };
		for (int n = 1; n <= 18; n++) {
			Play.startLevel(n);
			string output = "";
			for (int i = 0; i < planets[n - 1]; i++) output += Play.run("touch 640 700", "wait 21");
			output += Play.run("wait 25");
			Assert.Contains("END GAME", output);
			// Levels below 15 offer Next, 15 offers Finish, and 16 to 18 show Finish disabled.
			Assert.Equal(n < 15 ? "btnNext" : n == 15 ? "btnFinish" : "btnFinishDisabled", Play.sprite("btnNext").CurrentSprite.name);
		}
	}
}
