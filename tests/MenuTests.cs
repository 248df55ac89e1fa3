// Boot, the main menu and the level select, played through the player's scenes.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {

	/// <summary>
	/// Returns the direct children of LEVELMENU in hierarchy order, so the tests can index them:
	/// positions 0 to 14 are the fifteen normal levels and 15 onward are the bonus levels.
	/// </summary>
	static Transform[] levels() {
		return GameObject.Find("LEVELMENU").transform.Cast<Transform>().ToArray();
	}

	/// <summary>
	/// Reads the name of the sprite currently shown on a level's button child, which is how an open
	/// level is told apart from a locked one.
	/// </summary>
	static string spriteOf(Transform level) {
		return level.Find("button").GetComponent<tk2dSprite>().CurrentSprite.name;
	}

	[Fact]
	public void BootStartsTheMusicAndLaysOutTheMenuWithAMovingFlare() {
		// Boot output and the wait output are joined so the music line and the scene line can be
		// matched in one string; removing carriage returns keeps the match independent of line
		// endings.
		string output = Play.start() + Play.run("wait 0.1");
		Assert.Contains("sound music (loop)\nscene mainmenu", output.Replace("\r", ""));
		Assert.InRange(Util.getBounds(GameObject.Find("Logo")).max.y, 700, 760);
		// A precision of 0 compares after rounding to whole pixels; 640 is the middle of the
		// default 1280-wide screen.
		Assert.Equal(640, GameObject.Find("BottomRow").transform.position.x, 0);
		tk2dSprite flare = Play.sprite("Flare");
		// Both values are taken before a further wait, so the test needs the flare to fade and
		// turn over time, not only at boot.
		float alpha = flare.color.a, angle = flare.transform.localEulerAngles.z;
		Play.run("wait 0.1");
		Assert.NotEqual(alpha, flare.color.a);
		Assert.NotEqual(angle, flare.transform.localEulerAngles.z);
	}

	[Fact]
	public void StartShowsTheLevelSelectAndBackReturns() {
		Play.start();
		Play.run("wait 0.1");
		// Press and release are separate frames so the pressed-down sprite can be checked in
		// between.
		Play.frame(640, 352, TouchPhase.Began);
		Assert.Equal("btnStartDown", Play.sprite("btnStart").CurrentSprite.name);
		Play.frame(640, 352, TouchPhase.Ended);
		Assert.Null(GameObject.Find("MAINMENU"));
		Assert.Equal(15, levels().Count(l => l.name == "SELECTABLE_LEVEL(Clone)"));
		Assert.Equal(3, levels().Count(l => l.name == "SELECTABLE_BONUS_LEVEL(Clone)"));
		// The back button sits near the bottom centre, at the same spot the options test uses.
		Play.run("touch 640 48");
		Assert.NotNull(GameObject.Find("MAINMENU"));
		Assert.Null(GameObject.Find("BACK"));
	}

	[Fact]
	public void OptionsHidesAllButBackAndTheSponsorButtonsOpenTheirAddresses() {
		Play.start();
		Play.run("wait 0.1", "touch 640 256");
		Assert.Null(GameObject.Find("MAINMENU"));
		Assert.Null(GameObject.Find("Logo"));
		Assert.NotNull(GameObject.Find("btnBack"));
		Play.run("touch 640 48");
		Assert.NotNull(GameObject.Find("Logo"));
		string output = Play.run("touch 300 40", "touch 980 40");
		Assert.Contains("open http://www.sponsor.example/", output);
		Assert.Contains("open http://www.facebook.com/plugins/like.php", output);
	}

	[Fact]
	public void SavedStarsOpenTheNextLevelAndTheBonusLevels() {
		Play.start();
		Play.run("wait 0.1", "touch 640 352");
		// With an empty prefs file, only the first level is open.
		Assert.Equal("levelselectitem", spriteOf(levels()[0]));
		Assert.All(levels().Skip(1).Take(14), l => Assert.Equal("levelselectitemLocked", spriteOf(l)));
		// Locked levels hide their number.
		Assert.False(levels()[1].Find("LevelNumber").gameObject.activeSelf);
		// The first bonus level shows stars earned against the stars it needs, here 0 of 20.
		Assert.Equal("0/20", levels()[15].Find("LevelRequirement").GetComponent<tk2dTextMesh>().text);

		// The stars add up to 2 + 6 × 3 = 20. With seven levels rated, levels()[7] opens and
		// levels()[8] stays locked. Twenty meets the first bonus requirement, so levels()[15]
		// opens and the next bonus level shows 20/30.
		Play.start("level1.stars=2\nlevel2.stars=3\nlevel3.stars=3\nlevel4.stars=3\nlevel5.stars=3\nlevel6.stars=3\nlevel7.stars=3\n");
		Play.run("wait 0.1", "touch 640 352");
		string[] stars = levels()[0].Find("stars").Cast<Transform>().Select(s => s.GetComponent<tk2dSprite>().CurrentSprite.name).ToArray();
		Assert.Equal(new[] { "star", "star", "starHole" }, stars);
		Assert.Equal("levelselectitem", spriteOf(levels()[7]));
		Assert.Equal("levelselectitemLocked", spriteOf(levels()[8]));
		Assert.Equal("levelselectitem", spriteOf(levels()[15]));
		Assert.Equal("20/30", levels()[16].Find("LevelRequirement").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void AnOpenLevelStartsTheGameAndALockedOneDoesNothing() {
		Play.start();
		Play.run("wait 0.1", "touch 640 352");
		// Tiles sit at x = 213.3 × column and y = 624 for the top row, so 426 is level 2, which is
		// locked here.
		Assert.DoesNotContain("scene game", Play.run("touch 426 624", "wait 0.1"));
		// Level 1 is the first tile, at x 213.
		string output = Play.run("touch 213 624", "wait 0.1", "show");
		Assert.Contains("scene game", output);
		Assert.Contains("label \"Level 1\"", output);
		Assert.Contains("label \"Get any 3 planets out there. Easy as 1-2-3!\"", output);
	}

	[Fact]
	public void EscapeOnTheMainMenuQuits() {
		Play.start();
		Play.run("wait 0.1", "key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AFourByThreeScreenIsLetterboxedToSixteenByNine() {
		// A 4:3 screen keeps its full 1024-pixel width, and the height becomes 1024 × 9 / 16 =
		// 576.
		Play.start("", 1024, 768);
		Play.run("wait 0.1");
		Assert.Equal(1024, Camera.main.pixelWidth);
		Assert.Equal(576, Camera.main.pixelHeight);
	}
}
