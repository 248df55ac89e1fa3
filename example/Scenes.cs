/*
 * Stands in for the game's three Unity scene files (boot, mainmenu, game): builds in code the objects
 * and components that the scripts look up, with a renderer of a plain size wherever the placeholder
 * art would be. Templates that the scripts clone sit outside the view.
 */
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code. register gives Engine one builder per scene name, and
/// Engine.LoadLevel runs that builder after it clears the previous scene's root objects. The
/// helpers build on each other: node places an object under its parent, sprite adds a sized
/// renderer and a tk2d sprite, button adds a tk2dUIItem, and text adds a fixed-size text mesh.
/// Scripts find these objects by name and child path, so names and parent chains must match what
/// they look up. Templates meant for cloning are parked at AWAY, where show's off-screen test drops
/// them.
/// </summary>
public static class Scenes {

	/// <summary>
	/// A 100-pixel sprite placed here spans -5050 to -4950, wholly left of and below the screen.
	/// </summary>
	const float AWAY = -5000;

	public static void register() {
		Engine.scenes["boot"] = boot;
		Engine.scenes["mainmenu"] = mainmenu;
		Engine.scenes["game"] = game;
	}

	static GameObject node(string name, GameObject parent, float x, float y, float z = 0) {
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so x, y and z are offsets from the parent.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject sprite(string name, GameObject parent, float x, float y, float w, float h, string spriteName) {
		GameObject go = node(name, parent, x, y);
		// Depth stays 0, so the box is flat; the tk2d sprite's scale multiplies this size in
		// Renderer.bounds.
		go.AddComponent<Renderer>().size = new Vector3(w, h, 0);
		go.AddComponent<tk2dSprite>().SetSprite(spriteName);
		return go;
	}

	static GameObject button(string name, GameObject parent, float x, float y, float w, float h) {
		// A button's sprite is named after the object itself, e.g. btnStart; callers that need
		// other art call SetSprite again afterwards.
		GameObject go = sprite(name, parent, x, y, w, h, name);
		go.AddComponent<tk2dUIItem>();
		return go;
	}

	static GameObject text(string name, GameObject parent, float x, float y, string text = "") {
		GameObject go = node(name, parent, x, y);
		// Every text gets the same 160 by 30 box, whatever its string.
		go.AddComponent<Renderer>().size = new Vector3(160, 30, 0);
		go.AddComponent<tk2dTextMesh>().text = text;
		return go;
	}

	static GameObject camera() {
		GameObject go = node("Main Camera", null, 0, 0, -100);
		go.AddComponent<Camera>();
		go.AddComponent<OrthoCamera>();
		return go;
	}

	static void boot() {
		// In boot, the camera also carries NewBehaviourScript, and BootMainMenu sits on its own
		// root.
		camera().AddComponent<NewBehaviourScript>();
		node("Boot", null, 0, 0).AddComponent<BootMainMenu>();
	}

	static void mainmenu() {
		camera();
		sprite("Background", null, 0, 0, 1920, 1080, "menuBackground").AddComponent<Menu>();
		GameObject logo = node("Logo", null, 0, 0, -1);
		sprite("Flare", logo, 0, -150, 800, 300, "logoFlare");
		GameObject main = node("MAINMENU", null, 0, 0, -1);
		button("btnStart", main, 0, -80, 400, 100);
		button("btnOptions", main, 0, -200, 400, 100);
		button("btnBack", node("BACK", null, 0, 0, -1), 0, 60, 300, 100);
		node("LEVELMENU", null, 0, 0);
		GameObject bottomRow = node("BottomRow", null, 0, 0, -1);
		bottomRow.AddComponent<BoxCollider>().size = new Vector3(1400, 100, 0);
		button("zalrenia", bottomRow, -350, 0, 600, 80).GetComponent<tk2dSprite>().SetSprite("btnZALRENIALink");
		button("face", bottomRow, 350, 0, 600, 80).GetComponent<tk2dSprite>().SetSprite("btnLikeOnFacebook");
		selectableLevel("SELECTABLE_LEVEL");
		text("LevelRequirement", selectableLevel("SELECTABLE_BONUS_LEVEL"), 0, 20);
	}

	static GameObject selectableLevel(string name) {
		// Level tiles are templates; the object is returned so the bonus tile can take an extra
		// LevelRequirement text.
		GameObject level = node(name, null, AWAY, AWAY);
		button("button", level, 0, 0, 200, 200).GetComponent<tk2dSprite>().SetSprite("levelselectitem");
		text("LevelNumber", level, 0, 20);
		text("LevelName", level, 0, -130);
		GameObject stars = node("stars", level, 0, -60, -1);
		for (int i = 1; i <= 3; i++) {
			// For i = 1, 2 and 3, the stars sit at x = -50, 0 and 50 under the tile.
			sprite("star" + i, stars, (i - 2) * 50, 0, 40, 40, "starHole");
		}
		return level;
	}

	static void game() {
		camera();
		GameObject root = node("BASERoot", null, 0, 0);
		Startup startup = root.AddComponent<Startup>();
		root.AddComponent<Background>();
		node("BGPLANE", root, 0, 0, 100).AddComponent<Renderer>().size = new Vector3(10, 0, 10);
		node("Root", root, 0, 0);
		node("Projection", root, 0, 0, -5);

		GameObject indicator = node("nextPlanetIndicator", root, 0, 0, -11);
		indicator.AddComponent<NextPlanetIndicator>();
		text("_endgame", indicator, 0, 0);
		sprite("circle", indicator, 0, 0, 40, 40, "circle");
		for (int i = 1; i <= 4; i++) {
			// The four lines sit at q1 (-60, -40), q2 (-60, 40), q3 (60, 40) and q4 (60, -40) from
			// the indicator's centre.
			GameObject q = sprite("q" + i, indicator, i == 1 || i == 2 ? -60 : 60, i == 2 || i == 3 ? 40 : -40, 100, 4, "line");
			text("q" + i + "txt", q, 0, 20);
		}

		GameObject result = node("RESULT", root, 0, 0, -30);
		sprite("heading", result, 0, 200, 600, 100, "textLevelCleared");
		for (int i = 1; i <= 3; i++) {
			sprite("Star" + i, result, (i - 2) * 150, 50, 120, 120, "starHole");
		}
		// Centres 345 apart with 338-pixel widths leave a 7-pixel gap between buttons.
		button("btnRetry", result, -345, -200, 338, 101);
		button("btnMenu", result, 0, -200, 338, 101);
		button("btnNext", result, 345, -200, 338, 101);

		// PAUSE and GameMenu are roots, not children of BASERoot, and Startup holds them directly.
		startup.PAUSE = node("PAUSE", null, 0, 0, -10);
		button("btnPause", startup.PAUSE, 0, 0, 100, 100);

		startup.menu = node("GameMenu", null, 0, 0, -20);
		GameMenu gameMenu = startup.menu.AddComponent<GameMenu>();
		// GUI.Button records a style's name when its text is empty, so these names are what show
		// prints for such buttons.
		gameMenu.rulesStyle = new GUIStyle { name = "rules" };
		gameMenu.winRuleStyle = new GUIStyle { name = "win rule" };
		gameMenu.levelNameStyle = new GUIStyle { name = "level name" };
		gameMenu.startStyle2C = new GUIStyle { name = "Start" };
		gameMenu.menuStyle = new GUIStyle { name = "Main menu" };
		gameMenu.resumeStyle = new GUIStyle { name = "Resume" };
		gameMenu.retryStyle = new GUIStyle { name = "Retry" };
		GameObject rules = node("rules", startup.menu, 0, 0);
		for (int i = 1; i <= 3; i++) {
			sprite("ruleplanet" + i, rules, (i - 2) * 200, 100, 100, 100, "iconPlanet");
			sprite("targetplanet" + i, rules, (i - 2) * 200, -100, 100, 100, "iconPlanet");
		}
		sprite("stripe", startup.menu, 0, 0, 512, 166, "stripe");
		text("level name", startup.menu, 0, 0);

		sprite("projectiondot", null, AWAY, AWAY, 10, 10, "projectiondot");
		sprite("arrow", null, AWAY, AWAY, 40, 40, "arrow");

		GameObject moon = node("MoonFab", null, AWAY, AWAY);
		moon.tag = "planet";
		moon.AddComponent<Body>();
		moon.AddComponent<Planet>();
		sprite("planet", moon, 0, 0, 100, 100, "planetRock");
		// The arrow starts hidden; Planet.showDirection and hideDirection toggle it through the
		// child name "direction".
		sprite("direction", moon, 0, 0, 100, 100, "direction").SetActive(false);
		// The lifespan ring starts invisible; Planet sets its alpha later through
		// updateLifeSpanAlpha.
		Util.setAlpha(sprite("lifespan", moon, 0, 0, 100, 100, "lifespan"), 0);

		GameObject sun = node("SunFab", null, AWAY, AWAY);
		sun.tag = "planet";
		// The sun template has a Body but no Planet component.
		Body sunBody = sun.AddComponent<Body>();
		sunBody.isSolar = true;
		sunBody.planetType = Planet.PlanetType.SUN;
		sprite("sun", sun, 0, 0, 100, 100, "sun");

		GameObject explosion = node("ExplosionFab", null, AWAY, AWAY);
		// A disabled behaviour fails Engine's live test, so the parked template never receives
		// Start or Update.
		explosion.AddComponent<Explosion>().enabled = false;
		foreach (string layer in new[] { "lights", "lights2", "sparks", "sparks2", "sparks3", "sparks4" }) {
			sprite(layer, explosion, 0, 0, 100, 100, layer);
		}
		sprite("SurfaceExplosionFab", null, AWAY, AWAY, 100, 100, "surfaceExplosion").AddComponent<SurfaceExplosion>().enabled = false;
		sprite("Particle.fab", null, AWAY, AWAY, 4, 4, "particle").AddComponent<Particle>().enabled = false;
		node("Plane", null, AWAY, AWAY, 50).AddComponent<Renderer>().size = new Vector3(10, 0, 10);
		sprite("text", null, AWAY, AWAY, 1000, 59, "title0").AddComponent<SpriteFade>();
	}
}
