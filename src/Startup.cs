/*
 * Runs one level of a gravity slingshot game as a Unity component. Start finds the scene templates
 * and UI. onStart builds stars and planets through per-level LevelFactory methods looked up by
 * name. FixedUpdate then alternates between waiting for the player's shot and stepping physics.
 * Each player planet is queued hidden and revealed when no other non-solar body is active or its
 * countdown ends; OnGUI aims it by touch with a dotted preview from projectNewBodyMotion, and
 * shoot launches it. runPhysics moves every body in m_Bodies through intermediate positions and
 * velocities, splitting each step at the earliest collision before committing. When the planets
 * run out, startEndCinematic scores the level and shows the result menu.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Collections;
using UnityEngine;
using Vectrosity;

public class Startup : MonoBehaviour
{
    private float IDEAL_WIDTH_PX = 1920;
    private float IDEAL_HEIGHT_PX = 1080;
    /// <summary>
    /// Applied as the x and y scale of this transform in onStart, so every child laid out in pixels
    /// is scaled by it.
    /// </summary>
    public float VIEW_RATIO = 1f;
    /// <summary>
    /// Twelve preview points for the aimed planet, in pixels. A slot left at (0,0) means the
    /// preview stopped early, and aim draws no dot for it.
    /// </summary>
    private Vector2[] projectedPositions = new Vector2[12];
    /// <summary>
    /// Every body the physics loop moves. This includes the hidden queued player planet (inactive
    /// until shot). destroyBody removes entries, so index-based loops over it must account for
    /// removal.
    /// </summary>
    public List<Body> m_Bodies = new List<Body>();
    /// <summary>
    /// Flat list of index pairs into m_Bodies, filled by detectCollisions as [a0, b0, a1, b1, ...].
    /// applyCollisions reads it two entries at a time.
    /// </summary>
    private List<int> detectedCollisions;
    /// <summary>
    /// Seconds left before the next player planet is forced in. It starts just above zero so the
    /// first FixedUpdate passes the countdown check and reveals the first planet at once.
    /// </summary>
    private float createPlanetAt = 0.0001f;
    /// <summary>
    /// True while the game waits for the player to shoot. FixedUpdate skips physics while it is
    /// set, and the Paused property reports it as paused.
    /// </summary>
    private bool newPlanetDue = true;
    /// <summary>
    /// Collects the bodies built by CreateSun, CreatePlanet and initializeStars.
    /// </summary>
    public List<Body> presetPlanets = new List<Body>();
    /// <summary>
    /// Контейнер пресетных позиций (новых) планет
    /// </summary>
    public List<Vector2> presetPlanetPositions = new List<Vector2>();
    /// <summary>
    /// The player planet currently being aimed. It is null between a shot and the next reveal, and
    /// OnGUI ignores input while it is null.
    /// </summary>
    private Body newBody = null;
    /// <summary>
    /// The already-created, hidden player planet waiting to be revealed by FixedUpdate.
    /// </summary>
    private Body nextBody;
    protected GameObject _moon = null;
    protected GameObject _BASEroot = null;
    protected GameObject _root = null;
    protected GameObject _projectionLayer = null;
    protected GameObject go_nextPlanetIndicator = null;
    protected NextPlanetIndicator nextPlanetIndicator = null;
    protected GameObject _projectionDot = null;
    protected GameObject _sun = null;
    protected GameObject _explosion = null;
    protected GameObject _arrow = null;
    protected GameObject sun = null;
    /// <summary>
    /// Filled in Awake with the big galaxy texture and field1 to field4. It is read by the outro
    /// coroutines and changeBackground.
    /// </summary>
    private Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
    public GameObject menu;
    public GameObject PAUSE;
    private GameObject rulesMenu;
    private GameObject tutorialMenu;
    /// <summary>
    /// Set by startEndCinematic when the level has never been cleared and this run scored zero
    /// stars. All three Next handlers return early while it is set.
    /// </summary>
    private bool nextBtnDisabled = false;
    /// <summary>
    /// Category values for rule boxes, chosen per one-star goal in initializeRules.
    /// </summary>
    public enum LevelCompleteBox
    {
        GENERIC = 1,
        BLACK = 2,
        GAS = 3,
        ROCK = 4
    }

    /// <summary>
    /// Reading is true when either the pause flag or newPlanetDue is set. Writing only changes the
    /// pause flag, so setting false while a planet is due still reads true.
    /// </summary>
    public bool Paused
    {
        get
        {
            return this.paused || this.newPlanetDue;
        }

        set
        {
            this.paused = value;
        }
    }
    /// <summary>
    /// Seconds left before the end cinematic once every planet has been shot. Zero means the end
    /// timer is not running.
    /// </summary>
    private float endGameCounter = 0f;
    // GAMEPLAY
    private int planetCounter = 0;
    /// <summary>
    /// Number of player planets created by newPlanet. It counts the queued one too, which is why
    /// allPlanetsDispensed compares with &gt; rather than &gt;=.
    /// </summary>
    private int planetsDispensed = 0;
    private bool paused = false;
    public Level level;

    tk2dUIItem btnPause;
    tk2dUIItem btnMenu;
    tk2dUIItem btnNext;
    tk2dUIItem btnRetry;
    GameObject endGameMenu;
    GameObject pauseMenu;
    /// <summary>
    /// Set while a UI button is held, so a touch that presses a button is not taken as aiming or
    /// shooting in OnGUI.
    /// </summary>
    bool DO_NOT_SHOOT = false;

    public void initialize()
    {
        /* iPAD FIX */
        float ratio = Math.Min(1000f / UnityEngine.Camera.main.pixelWidth, 1000f /UnityEngine.Camera.main.pixelHeight);
        // Scales the world up on small screens. With a 2048x1536 camera, ratio = min(0.488, 0.651)
        // = 0.488, so PIXELS_PER_METER grows by about 2.05 times. OnRetryClicked multiplies it
        // back because Start reuses Static.level, which is the same object as level.
        level.PIXELS_PER_METER /= ratio;

        this.initializePause();
        this.initializeEndGame();

        // The menu is told it is shown before play, and initialize runs after the pause and result
        // menus are wired.
        var gameMenu = (GameMenu)FindObjectOfType(typeof(GameMenu));
        gameMenu.beforePlay = true;
        gameMenu.initialize();
    }
    /// <summary>
    /// Accumulates unpaused frame time. It only checks the pause flag, not newPlanetDue.
    /// </summary>
    public float simulationTime = 0;
    void Update()
    {
        if (!paused)
        {
            simulationTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Initializes the end game.
    /// </summary>
    public void initializeEndGame()
    {
        endGameMenu = gameObject.transform.Find("RESULT").gameObject;

        float originalResultWidth = 1033.98f;
        // Scales the result panel to the screen width. For example, a 1920-pixel camera gives 1920
        // / 1033.98 ≈ 1.857.
        float resultResizeRatio = UnityEngine.Camera.main.pixelWidth / originalResultWidth;
        endGameMenu.transform.localScale = new Vector3(resultResizeRatio, resultResizeRatio, 1);

        GameObject retryObj = endGameMenu.transform.Find("btnRetry").gameObject;
        GameObject nextObj = endGameMenu.transform.Find("btnNext").gameObject;
        GameObject menuObj = endGameMenu.transform.Find("btnMenu").gameObject;
        btnRetry = retryObj.GetComponent<tk2dUIItem>();
        btnNext = nextObj.GetComponent<tk2dUIItem>();
        btnMenu = menuObj.GetComponent<tk2dUIItem>();

        btnRetry.OnClick += OnRetryClicked;
        btnMenu.OnClick += OnMenuClicked;

        // Only the Next button swaps sprites on press and release. Retry and Menu here just react
        // to clicks.
        btnNext.OnDownUIItem += OnNextDown;
        btnNext.OnReleaseUIItem += OnNextReleased;
        btnNext.OnClick += OnNextClicked;
        // Kept hidden until startEndCinematic activates it.
        endGameMenu.SetActive(false);
    }

    /// <summary>
    /// Initializes the pause menu.
    /// </summary>
    public void initializePauseMenu()
    {
        // Wires the pause menu buttons with pressed and released sprites, then hides the menu.
        pauseMenu = gameObject.transform.Find("PAUSEMENU").gameObject;

        GameObject retryObj = pauseMenu.transform.Find("btnRetry").gameObject;
        GameObject resumeObj = pauseMenu.transform.Find("btnResume").gameObject;
        GameObject menuObj = pauseMenu.transform.Find("btnMenu").gameObject;

        var btnRetry = retryObj.GetComponent<tk2dUIItem>();
        var btnResume = resumeObj.GetComponent<tk2dUIItem>();
        var btnMenu = menuObj.GetComponent<tk2dUIItem>();

        btnRetry.OnDownUIItem += OnRetryDown;
        btnRetry.OnReleaseUIItem += OnRetryReleased;
        btnRetry.OnClick += OnRetryClicked;

        btnResume.OnDownUIItem += OnResumeDown;
        btnResume.OnReleaseUIItem += OnResumeReleased;
        btnResume.OnClick += OnResumeClicked;

        btnMenu.OnDownUIItem += OnMenuDown;
        btnMenu.OnReleaseUIItem += OnMenuReleased;
        btnMenu.OnClick += OnMenuClicked;

        pauseMenu.SetActive(false);
    }

    public void OnRetryDown(tk2dUIItem uiitem)
    {
        uiitem.gameObject.GetComponent<tk2dSprite>().SetSprite("btnRetryCDown");

    }

    public void OnRetryReleased(tk2dUIItem uiitem)
    {
        uiitem.gameObject.GetComponent<tk2dSprite>().SetSprite("btnRetryC");
    }

    public void OnRetryClicked()
    {
        /* iPAD FIX */
        float ratio = Math.Min(1000f / UnityEngine.Camera.main.pixelWidth, 1000f /UnityEngine.Camera.main.pixelHeight);
        // Undoes the division made in initialize before the scene reloads, so the scale does not
        // compound on each retry.
        level.PIXELS_PER_METER *= ratio;

        Application.LoadLevel("game");
        SoundPlayer.play(SoundPlayer.LEVEL_SELECTED);
    }

    public void OnResumeDown(tk2dUIItem uiitem)
    {
        uiitem.gameObject.GetComponent<tk2dSprite>().SetSprite("btnResumeDown");
        // Blocks shooting while the Resume button is held down.
        DO_NOT_SHOOT = true;

    }

    public void OnResumeReleased(tk2dUIItem uiitem)
    {
        uiitem.gameObject.GetComponent<tk2dSprite>().SetSprite("btnResume");
        DO_NOT_SHOOT = false;
    }

    public void OnResumeClicked()
    {
        menu.SetActive(false);
        PAUSE.SetActive(true);
        // Clears only the pause flag. The pause button reappears and FixedUpdate resumes on the
        // next tick.
        paused = false;
    }

    public void OnMenuDown(tk2dUIItem uiitem)
    {
        uiitem.gameObject.GetComponent<tk2dSprite>().SetSprite("btnMenuDown");
    }

    public void OnMenuReleased(tk2dUIItem uiitem)
    {
        uiitem.gameObject.GetComponent<tk2dSprite>().SetSprite("btnMenu");
    }

    public void OnNextDown(tk2dUIItem uiitem)
    {
        if (nextBtnDisabled) return;
        // Level 15 and above uses Finish sprites, because Next there starts the outro instead of
        // loading a level.
        uiitem.gameObject.GetComponent<tk2dSprite>().SetSprite(level.levelNumber >= 15 ? "btnFinishDown" : "btnNextDown");
    }

    public void OnNextReleased(tk2dUIItem uiitem)
    {
        if (nextBtnDisabled) return;
        uiitem.gameObject.GetComponent<tk2dSprite>().SetSprite(level.levelNumber >= 15 ? "btnFinish" : "btnNext");
    }

    public void OnNextClicked()
    {
        // Guard set by startEndCinematic when there is nothing to advance to.
        if (nextBtnDisabled) return;
        int nextLevel = level.levelNumber + 1;

        if (level.levelNumber >= 15)
        {
            endGameMenu.SetActive(false);
            StartCoroutine(startEndMovie());
            return;
        }

        var factory = new LevelFactory();
        var t = typeof(LevelFactory);
        // Requires LevelFactory to have a public method named CreateLevelN for the next number.
        // GetMethod returns null for a missing name, and Invoke would then throw. The new Level
        // replaces Static.level before the game scene reloads.
        var m = t.GetMethod("CreateLevel" + nextLevel);
        Static.level = (Level)m.Invoke(factory, new object[] { new Level() });

        Application.LoadLevel("game");
        SoundPlayer.play(SoundPlayer.LEVEL_SELECTED);
    }
    /// <summary>
    /// Outro timeline in seconds from the call: planets shrink from 0; the big galaxy appears at 5;
    /// the smaller galaxies and the first text block start at 15; the second block starts at 34.5.
    /// The main menu loads about four seconds before the outro clip ends.
    /// </summary>
    public IEnumerator startEndMovie()
    {
        AudioClip clip = SoundPlayer.OUTRO_MUSIC;
        var source = SoundPlayer.playOutroMusic();

        ScalePlanets();

        yield return new WaitForSeconds(5);

        StartCoroutine(AddBigGalaxy());
        yield return new WaitForSeconds(10);
        StartCoroutine(AddGalaxies());
        StartCoroutine(AddTextBlock1());
        yield return new WaitForSeconds(19.5f);
        StartCoroutine(AddTextBlock2());
        // Waits for what is left of the clip, less four seconds, clamped at zero if the clip is
        // already near its end.
        yield return new WaitForSeconds(Mathf.Max(0, clip.length - source.time - 4));
		 Application.LoadLevel("mainmenu");
        SoundPlayer.restoreSoundVolume();
    }

    public void ScalePlanets()
    {
        // Multiplies the root's scale by 0.01 over five seconds, shrinking every planet toward the
        // centre.
        iTween.ScaleBy(_root, new Vector3(0.01f, 0.01f, 0.01f), 5f);
    }

    void Awake()
    {
        textures["big galaxy"] = (Texture2D)Resources.Load("big galaxy", typeof(Texture2D));
        // Loads field1 to field4; AddGalaxies uses field2 to field4 and changeBackground uses
        // field1.
        for (var i = 1; i < 5; i++)
        {
            textures["field" + i] = (Texture2D)Resources.Load("field" + i, typeof(Texture2D));
        }
    }

    public IEnumerator AddBigGalaxy()
    {
        string image = "big galaxy";
        var tex = textures[image];
        GameObject orig = GameObject.Find("Plane");
        // Clones the scene object named Plane as a textured quad that starts at scale 1000 and
        // shrinks to 0.2 over 55 seconds.
        GameObject plane = (GameObject)Instantiate(orig, orig.transform.localPosition, orig.transform.rotation);
        plane.renderer.material = (Material)Resources.Load("bg-material", typeof(Material));
        plane.renderer.material.mainTexture = tex;
        plane.transform.parent = gameObject.transform;
        plane.transform.localEulerAngles = new Vector3(90, 180, 0);
        plane.transform.localPosition = new Vector3(0, 0, 0);
        plane.transform.localScale = new Vector3(1000, 1000, 1000);
        iTween.ScaleTo(plane, new Vector3(0.2f, 0.2f, 0.2f), 55f);

        // Removes everything parented under the root, including planets, arrows and explosions,
        // once the galaxy covers the screen.
        foreach (Transform child in _root.transform)
        {
            Destroy(child.gameObject);
        }

        changeBackground();
        yield return new WaitForSeconds(10);
        // iTween rotation amounts are fractions of a full turn, so -0.25 turns the galaxy a
        // quarter turn about y over 45 seconds.
        iTween.RotateBy(plane, iTween.Hash("y", -0.25f, "time", 45, "easetype", "easeInOutSine"));
    }

    public void changeBackground()
    {
        string image = "field1";
        var tex = textures[image];

        var background = gameObject.transform.Find("BGPLANE").gameObject;
        background.renderer.material = (Material)Resources.Load("bg-material", typeof(Material));
        background.renderer.material.mainTexture = tex;
        background.transform.localEulerAngles = new Vector3(90, 180, 0);
        // Unity's built-in plane is ten units across, so dividing the pixel size by ten makes the
        // background span the camera in pixel units.
        background.transform.localScale = new Vector3(Camera.main.pixelWidth / 10, 1, Camera.main.pixelHeight / 10);

    }
    public IEnumerator AddGalaxies()
    {
        // Adds galaxies for field2 to field4, seven seconds apart. Each shrinks from 1000 to 0.4
        // over 75 seconds.
        for (var i = 2; i < 5; i++)
        {
            GameObject orig = GameObject.Find("Plane");
            var tex = textures["field" + i];
            GameObject plane = (GameObject)Instantiate(orig, orig.transform.localPosition, orig.transform.rotation);
            plane.renderer.material = (Material)Resources.Load("bg-material", typeof(Material));
            plane.renderer.material.mainTexture = tex;
            plane.transform.parent = gameObject.transform;
            plane.transform.localEulerAngles = new Vector3(90, 180, 0);
            plane.transform.localPosition = new Vector3(0, 0, 0);
            plane.transform.localScale = new Vector3(1000, 1000, 1000);
            iTween.ScaleTo(plane, new Vector3(0.4f, 0.4f, 0.4f), 75f);
            yield return new WaitForSeconds(7);
        }
    }

    public IEnumerator AddTextBlock1()
    {
        for (var i = 0; i < 5; i++)
        {
            GameObject orig = GameObject.Find("text");
            GameObject plane = (GameObject)Instantiate(orig, orig.transform.localPosition, orig.transform.rotation);
            plane.name = "text" + i;
            // Text never scales above 1. On a 640-pixel-wide camera the scale is 0.5.
            float scale = Mathf.Min(1, Camera.main.pixelWidth / 1280f);
            plane.transform.parent = gameObject.transform;
            plane.transform.localPosition = new Vector3(0, (5 - i) * 59 * scale, 0);
            plane.transform.localScale = new Vector3(scale, scale, 1);
            plane.GetComponent<tk2dSprite>().SetSprite("title" + i);
            plane.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
            // Fades each line from transparent to opaque over 1.5 seconds by calling updateAlpha
            // on the clone. Lines start 2.5 seconds apart.
            iTween.ValueTo(plane, iTween.Hash("from", new Color(1, 1, 1, 0), "to", new Color(1, 1, 1, 1), "time", 1.5f, "easetype", "easeInQuad", "OnUpdate", "updateAlpha", "onupdatetarget", plane));
            yield return new WaitForSeconds(2.5f);
        }

        // Finds the clones by the names set above. Each one fades out in 0.8 seconds while
        // shrinking to 0.8 of its size, one second apart.
        for (var i = 0; i < 5; i++)
        {
            GameObject orig = GameObject.Find("text" + i);
            iTween.ValueTo(orig, iTween.Hash("from", new Color(1, 1, 1, 1), "to", new Color(1, 1, 1, 0), "time", 0.8f, "easetype", "easeInQuad", "OnUpdate", "updateAlpha", "onupdatetarget", orig));
            iTween.ScaleBy(orig, iTween.Hash("amount", new Vector3(0.8f, 0.8f, 0.8f), "time", 1f, "easetype", "easeInQuad"));
            yield return new WaitForSeconds(1f);
        }
        yield return new WaitForSeconds(1f);
        // The whole block takes 12.5 + 5 + 1 = 18.5 seconds, which fits inside the 19.5-second
        // wait in startEndMovie before block two starts.
        for (var i = 0; i < 5; i++)
        {
            GameObject orig = GameObject.Find("text" + i);
            Destroy(orig);
        }

    }

    public IEnumerator AddTextBlock2()
    {
        for (var i = 5; i < 7; i++)
        {
            GameObject orig = GameObject.Find("text");
            GameObject plane = (GameObject)Instantiate(orig, orig.transform.localPosition, orig.transform.rotation);
            plane.name = "text" + i;
            float scale = Mathf.Min(1, Camera.main.pixelWidth / 1280f);
            plane.transform.parent = gameObject.transform;
            // Places title5 and title6 at y = 118 and y = 59 at scale 1. These lines are not
            // removed; the main menu load ends them.
            plane.transform.localPosition = new Vector3(0, (2 - (i - 5)) * 59 * scale, 0);
            plane.transform.localScale = new Vector3(scale, scale, 1);
            plane.GetComponent<tk2dSprite>().SetSprite("title" + i);
            plane.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
            iTween.ValueTo(plane, iTween.Hash("from", new Color(1, 1, 1, 0), "to", new Color(1, 1, 1, 1), "time", 1.5f, "easetype", "easeInQuad", "OnUpdate", "updateAlpha", "onupdatetarget", plane));
            yield return new WaitForSeconds(3.5f);
        }

    }

    public void OnMenuClicked()
    {
        SoundPlayer.play(SoundPlayer.MENU_BACKWARD);
        Application.LoadLevel("mainmenu");
    }

    /// <summary>
    /// Initializes the pause.
    /// </summary>
    public void initializePause()
    {
        GameObject pauseObj = PAUSE.transform.Find("btnPause").gameObject;
        btnPause = pauseObj.GetComponent<tk2dUIItem>();
        // Sizes the pause button by the shared UI scale. It then puts the button's centre half its
        // size from the left and top edges of the pixel rect, in front of the scene at z = -10.
        PAUSE.transform.localScale = new Vector3(Static.UI_SCALE, Static.UI_SCALE, 1);
        Bounds bounds = Util.getBounds(PAUSE);
        var rect = UnityEngine.Camera.main.pixelRect;
        PAUSE.transform.localPosition = new Vector3(bounds.size.x / 2, rect.height - bounds.size.y / 2, -10);

        // Press and release swap sprites and block shooting; click toggles pause.
        btnPause.OnDown += OnPauseDown;
        btnPause.OnRelease += OnPauseReleased;
        btnPause.OnClick += OnPauseClicked;
    }

    public void OnPauseDown()
    {
        var pauseObj = PAUSE.transform.Find("btnPause").gameObject;
        pauseObj.GetComponent<tk2dSprite>().SetSprite("btnPauseDown");
        DO_NOT_SHOOT = true;
    }

    public void OnPauseReleased()
    {
        var pauseObj = PAUSE.transform.Find("btnPause").gameObject;
        pauseObj.GetComponent<tk2dSprite>().SetSprite("btnPause");
        DO_NOT_SHOOT = false;
    }

    public void OnPauseClicked()
    {
        SoundPlayer.play(SoundPlayer.MENU_BACKWARD);
        // Pausing hides the pause button and shows the menu. Resume is handled by OnResumeClicked,
        // which restores both and clears the flag.
        paused = !paused;
        if (paused)
        {
            PAUSE.SetActive(false);
            menu.SetActive(true);
            menu.GetComponent<GameMenu>().beforePlay = false;
        }
        else
        {
           
        }

    }

    public void initializeTutorial()
    {
        tutorialMenu.transform.localScale = new Vector3(Static.UI_SCALE, Static.UI_SCALE, 1);
        var back = tutorialMenu.transform.Find("background").gameObject;
        var itemHead = back.transform.Find("heading").gameObject;
        var itemText = back.transform.Find("text").gameObject;

        tk2dTextMesh tH = itemHead.GetComponent<tk2dTextMesh>();
        tk2dTextMesh tT = itemText.GetComponent<tk2dTextMesh>();

        tH.text = level.tutorialHeading;
        tT.text = level.tutorialText;

        tH.Commit();
        tT.Commit();

        // The text meshes are committed before the background is resized, so the resize measures
        // the new text.
        back.GetComponent<SizeToContent>().reset();
        Bounds bounds = Util.getBounds(tutorialMenu);
        var rect = UnityEngine.Camera.main.pixelRect;

        // Anchors the box at the bottom right, with 3% of the width as margin, using its half-size
        // from the bounds.
        tutorialMenu.transform.localPosition = new Vector3(rect.width * 0.97f - bounds.extents.x, rect.yMin + bounds.extents.y, -10);

        // String.CompareTo(null) returns a positive value rather than throwing, so a null heading
        // falls through to the explicit null check. An empty or null heading hides the box.
        if (string.Empty.CompareTo(level.tutorialHeading) == 0 || level.tutorialHeading == null)
        {
            tutorialMenu.SetActive(false);
            return;
        } else
        {
            tutorialMenu.SetActive(true);
        }
    }

    public void initializeRules()
    {
        this.rulesMenu.transform.localScale = new Vector3(Static.UI_SCALE, Static.UI_SCALE, 1);
        var back = this.rulesMenu.transform.Find("background").gameObject;
        var itemRules = back.transform.Find("rules").gameObject;
        var itemHead = back.transform.Find("heading").gameObject;
        var itemText = back.transform.Find("text").gameObject;

        tk2dTextMesh tH = itemHead.GetComponent<tk2dTextMesh>();
        tk2dTextMesh tT = itemText.GetComponent<tk2dTextMesh>();
        tH.text = level.rulesHeading;
        tT.text = level.rulesText;
        tH.Commit();
        tT.Commit();

        // Requires every star tier to hold at least one goal. When the one-star tier has a second
        // goal, the two- and three-star tiers must have one too.
        int one = level.levelGoalSet.oneStarGoals[0].planetAmount;
        int two = level.levelGoalSet.twoStarGoals[0].planetAmount;
        int three = level.levelGoalSet.threeStarGoals[0].planetAmount;
        int one2 = 0;
        int two2 = 0;
        int three2 = 0;
        if (level.levelGoalSet.oneStarGoals.Count > 1)
        {
            one2 = level.levelGoalSet.oneStarGoals[1].planetAmount;
            two2 = level.levelGoalSet.twoStarGoals[1].planetAmount;
            three2 = level.levelGoalSet.threeStarGoals[1].planetAmount;
        }

        // A goal naming zero or several planet types gets the generic box. A single black, gas or
        // rock type gets its own box. Any other single type leaves the array default of 0, which
        // is not a named member.
        LevelCompleteBox[] boxs = new LevelCompleteBox[level.levelGoalSet.oneStarGoals.Count];
        for (int i = 0; i < level.levelGoalSet.oneStarGoals.Count; i++)
        {
            if (level.levelGoalSet.oneStarGoals[i].planetTypes.Count > 1)
            {
                boxs[i] = LevelCompleteBox.GENERIC;
            }
            else if (level.levelGoalSet.oneStarGoals[i].planetTypes.Count == 0)
            {
                boxs[i] = LevelCompleteBox.GENERIC;
            }
            else if (level.levelGoalSet.oneStarGoals[i].planetTypes[0] == Planet.PlanetType.BLACK_PLANET)
            {
                boxs[i] = LevelCompleteBox.BLACK;
            }
            else if (level.levelGoalSet.oneStarGoals[i].planetTypes[0] == Planet.PlanetType.GAS_PLANET)
            {
                boxs[i] = LevelCompleteBox.GAS;
            }
            else if (level.levelGoalSet.oneStarGoals[i].planetTypes[0] == Planet.PlanetType.ROCK_PLANET)
            {
                boxs[i] = LevelCompleteBox.ROCK;
            }
        }

        for (int i = 0; i < 3; i ++)
        {
            tk2dSprite info1 = itemRules.transform.Find("ruleplanet" + (i+1)).gameObject.GetComponent<tk2dSprite>();

            
        }

        // Activated before sizing and bounds are taken. It is hidden again below when the heading
        // is empty.
        rulesMenu.SetActive(true);
        back.GetComponent<SizeToContent>().reset();
        Bounds bounds = Util.getBounds(rulesMenu);
        var rect = UnityEngine.Camera.main.pixelRect;

        // Anchors the rules box at the top right, with a 3% margin.
        rulesMenu.transform.position = new Vector3(rect.width * 0.97f - bounds.extents.x, rect.height - bounds.extents.y, -10);
        if (string.Empty.CompareTo(level.rulesHeading) == 0 || level.rulesHeading == null)
        {
            rulesMenu.SetActive(false);
            return;
        }
    }

    public void showUI()
    {
        SoundPlayer.play(SoundPlayer.MENU_BACKWARD);
        // Cancels every tween on this object, including any end-menu or star fade then running.
        iTween.Stop(this.gameObject);
        // Starts from the background's current colour, so a show that interrupts a hide continues
        // from where the hide left off.
        iTween.ValueTo(this.gameObject, iTween.Hash(
                "from", rulesMenu.transform.Find("background").gameObject.GetComponent<tk2dSlicedSprite>().color,
                "to", new Color(0.75f, 0.75f, 0.75f, 0.75f),
                "time", 0.5f,
                "easetype", "easeOutExpo",
				"OnUpdate", "updateShowBgMenuColor"));

        // Text and icons fade separately from transparent to opaque white, while backgrounds
        // settle at 75% grey and 75% alpha.
        iTween.ValueTo(this.gameObject, iTween.Hash(
                "from", new Color(1f, 1f, 1f, 0f),
                "to", new Color(1f, 1f, 1f, 1f),
                "time", 0.5f,
                "easetype", "easeOutExpo",
				"OnUpdate", "updateShowTextMenuColor"));
    }
    public void hideUI()
    {
        SoundPlayer.play(SoundPlayer.MENU_FORWARD);
        iTween.Stop(this.gameObject);
        // A single tween drives backgrounds, sprites and text to grey at zero alpha over one
        // second.
        iTween.ValueTo(this.gameObject, iTween.Hash(
                "from", rulesMenu.transform.Find("background").gameObject.GetComponent<tk2dSlicedSprite>().color,
                "to", new Color(0.75f, 0.75f, 0.75f, 0f),
                "time", 1f,
                "easetype", "easeOutExpo",
				"OnUpdate", "updateHideMenuColor"));
    }

    /// <summary>
    /// iTween OnUpdate callbacks. Each applies the tweened colour to every matching component under
    /// both the rules and tutorial boxes; text meshes are committed so the colour shows.
    /// </summary>
    private void updateShowBgMenuColor(Color color)
    {
        var itemRules = rulesMenu.GetComponentsInChildren<tk2dSlicedSprite>();
        foreach (var item in itemRules)
        {
            item.color = color;
        }

        var itemTutorial = tutorialMenu.GetComponentsInChildren<tk2dSlicedSprite>();
        foreach (var item in itemTutorial)
        {
            item.color = color;
        }
    }

    private void updateShowTextMenuColor(Color color)
    {
        var itemRulesSprite = rulesMenu.GetComponentsInChildren<tk2dSprite>();
        foreach (var item in itemRulesSprite)
        {
            item.color = color;
        }
        var itemRulesText = rulesMenu.GetComponentsInChildren<tk2dTextMesh>();
        foreach (var item in itemRulesText)
        {
            item.color = color;
            item.Commit();
        }

        var itemTutorialSprite = tutorialMenu.GetComponentsInChildren<tk2dSprite>();
        foreach (var item in itemTutorialSprite)
        {
            item.color = color;
        }
        var itemTutorialText = tutorialMenu.GetComponentsInChildren<tk2dTextMesh>();
        foreach (var item in itemTutorialText)
        {
            item.color = color;
            item.Commit();
        }
    }

    void updateHideMenuColor(Color color)
    {
        var itemRules = rulesMenu.GetComponentsInChildren<tk2dSlicedSprite>();
        foreach (var item in itemRules)
        {
            item.color = color;
        }
        var itemRulesSprite = rulesMenu.GetComponentsInChildren<tk2dSprite>();
        foreach (var item in itemRulesSprite)
        {
            item.color = color;
        }
        var itemRulesText = rulesMenu.GetComponentsInChildren<tk2dTextMesh>();
        foreach (var item in itemRulesText)
        {
            item.color = color;
            item.Commit();
        }
        var itemTutorial = tutorialMenu.GetComponentsInChildren<tk2dSlicedSprite>();
        foreach (var item in itemTutorial)
        {
            item.color = color;
        }
        var itemTutorialSprite = tutorialMenu.GetComponentsInChildren<tk2dSprite>();
        foreach (var item in itemTutorialSprite)
        {
            item.color = color;
        }
        var itemTutorialText = tutorialMenu.GetComponentsInChildren<tk2dTextMesh>();
        foreach (var item in itemTutorialText)
        {
            item.color = color;
            item.Commit();
        }
    }



    /// <summary>
    /// Turns a params list of planet types into a List.
    /// </summary>
    public List<Planet.PlanetType> planetTypeList(params Planet.PlanetType[] types)
    {
        var list = new List<Planet.PlanetType>();
        foreach (var t in types)
        {
            list.Add(t);
        }
        return list;
    }

    /// <summary>
    /// Builds an immovable, indestructible solar body at the origin under the root and records it
    /// in presetPlanets. It sets neither mass nor radius.
    /// </summary>
    public Body CreateSun(Planet.PlanetType type = Planet.PlanetType.SUN)
    {
        sun = (GameObject)Instantiate(_sun, new Vector3(0, 0, 0), _sun.transform.rotation);
        sun.transform.parent = _root.transform;

        var body = sun.GetComponent<Body>();
        body.PIXELS_PER_METER = level.PIXELS_PER_METER;

        // Properties
        body.isSolar = true;
        body.planetType = Planet.PlanetType.SUN;
        body.isActive = true;
        body.isImmovable = true;
        body.isIndestructable = true;
        body.scored = false;

        presetPlanets.Add(body);

        return body;
    }
    public Body CreatePlanet(Planet.PlanetType type = Planet.PlanetType.ROCK_PLANET)
    {
        GameObject moon = (GameObject)Instantiate(_moon, new Vector3(0, 0, 0), _moon.transform.rotation);
        // Instantiate names clones after the template, so this yields names such as
        // "MoonFab(Clone) #3". That differs from the bare template name, which onStart skips.
        moon.name = moon.name + " #" + (++planetCounter);
        // Reads the sun field, so a sun must be created before any planet. onStart runs the star
        // initializer first for this reason.
        moon.GetComponent<Planet>().sun = sun;
        moon.transform.parent = _root.transform;
        var body = moon.GetComponent<Body>();
        body.PIXELS_PER_METER = level.PIXELS_PER_METER;
        body.planetType = type;
        moon.GetComponent<Planet>().init();
        presetPlanets.Add(body);
        return body;
    }

    public void reset()
    {
        // Reseeds the level's generator from SEED, so every attempt at a level deals the same
        // planet sequence.
        level.randomSeed = new RandomSeed(level.SEED);
        this.planetsDispensed = 0;
    }

    public bool allPlanetsDispensed()
    {
        if (level == null) return true;
        // Because newPlanet runs one ahead of the shots, > gives exactly PLANETS shots. With
        // PLANETS = 3, the third shot queues a fourth body, the count becomes 4 and this turns
        // true, so that body stays hidden. A missing level counts as finished.
        return this.planetsDispensed > level.PLANETS;
    }
    /// <summary>
    /// Fallbacks used by onStart when LevelFactory has no matching initializer for this level
    /// number.
    /// </summary>
    protected virtual void initializePlanets()
    { }
    /// <summary>
    /// Default sun: immovable, indestructible and solar at the origin, with mass and radius from
    /// the level.
    /// </summary>
    protected virtual void initializeStars()
    {
        sun = (GameObject)Instantiate(_sun, new Vector3(0, 0, 0), _sun.transform.rotation);
        sun.transform.parent = _root.transform;

        var body = sun.GetComponent<Body>();
        body.PIXELS_PER_METER = level.PIXELS_PER_METER;
        body.Position = new Vector2(0, 0);
        body.planetType = Planet.PlanetType.SUN;
        body.isSolar = true;
        body.mass = level.SOLAR_MASS;
        body.radius = level.SOLAR_RADIUS;
        body.isActive = true;
        body.isImmovable = true;
        body.isIndestructable = true;
        body.scored = false;

        sun.name = "SUN";
        presetPlanets.Add(body);
    }

    /// <summary>
    /// Maps a body's game object to the edge arrow shown while it is just off screen. applyBorders
    /// and destroyBody remove entries along with the arrow.
    /// </summary>
    Dictionary<GameObject, GameObject> arrowDictionary = new Dictionary<GameObject, GameObject>();
    void OnGUI()
    {
        // The Android back key leaves to the main menu when already paused or in the menu;
        // otherwise it opens the pause menu.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                if (paused || menu.activeSelf)
                {
                    SoundPlayer.play(SoundPlayer.MENU_BACKWARD);
                    Application.LoadLevel("mainmenu");
                }
                else
                {
                    OnPauseClicked(); // show menu
                }
                return;
            }
        }
        // No aiming while paused, or while no planet is waiting to be shot.
        if (paused) return;
            

        bool isMobile = false;
        isMobile = true;
        if (newBody == null)
            return;
        if (isMobile)
        {

            foreach (Touch touch in Input.touches) {
                // The first finger that touches down while no finger holds the lock becomes the
                // aiming finger. Other fingers are ignored until it lifts.
                if (touch.phase == TouchPhase.Began && aimingLock == -1 && !DO_NOT_SHOOT && newBody != null) {
                    aimingLock = touch.fingerId;
                    aim(touch.position, true);
                }
                
                if (touch.phase == TouchPhase.Moved && touch.fingerId == aimingLock) {
                    aim(touch.position, true);
                }
                
                // Lifting the aiming finger shoots, unless a UI button is held, and always frees
                // the lock.
                if (touch.phase == TouchPhase.Ended && touch.fingerId == aimingLock) {
                    if(!DO_NOT_SHOOT)
                    shoot();
                    aimingLock = -1;
                }
            }
        }
        else
        {
            if (Event.current.type == EventType.mouseDrag)
            {
                Vector2 mousePos = Event.current.mousePosition;
                Vector3 position = new Vector3(mousePos.x, Camera.main.pixelHeight - mousePos.y, 0);
                aim(position, true);
            }
            if (Event.current.clickCount > 0 && Event.current.type == EventType.mouseUp && !DO_NOT_SHOOT)
                shoot();
        }
    }

    /// <summary>
    /// Finger id of the touch that is aiming, or -1 when no finger holds the lock.
    /// </summary>
    private int aimingLock = -1;
    void aim(Vector3 position, bool slingShot = false)
    {
        Vector2 velocity;
        // A fixed winding clamps the launch direction through calculateClamped. ANY aims from the
        // planet toward the pointer, reversed in slingshot mode so pulling back fires forward.
        if (newBody.winding != Body.Winding.ANY) {
			velocity = calculateClamped(position.x, position.y, slingShot);
		} else
        { 
			velocity = (Vector2)position - (Vector2)newBody.gameObject.transform.position;
			if (slingShot) {
				velocity = new Vector2(-velocity.x, -velocity.y);
			}
		}

        // Both level multipliers scale the raw pointer offset into a launch velocity, which is
        // then previewed.
        velocity *= level.aimVelocityMultiplier;
		
        newBody._velocity = velocity * (float)level.PLANET_SHOOT_COEFF;
        projectNewBodyMotion();

        List<GameObject> children = new List<GameObject>();
        // Children are collected first because destroying them while iterating the transform would
        // change the list being walked.
        foreach (Transform child in _projectionLayer.transform)
        {
            children.Add(child.gameObject);
        }
        children.ForEach(child => DestroyImmediate(child));

        for (int i = 0; i < this.projectedPositions.Length; ++i) {
            // Skips slots left at (0,0) after the preview stopped at a collision.
            if (this.projectedPositions[i].x == 0 && this.projectedPositions[i].y == 0) continue;
            Vector3 pos = this.projectedPositions[i];

            GameObject projectionDot = (GameObject)Instantiate(_projectionDot, new Vector3(0, 0, 0), _projectionDot.transform.rotation);
            projectionDot.transform.parent = _projectionLayer.transform;
            projectionDot.transform.localPosition = pos;
            // Matches each dot's size to the planet's lifespan ring.
            projectionDot.GetComponent<tk2dSprite>().scale = newBody.transform.Find("lifespan").gameObject.GetComponent<tk2dSprite>().scale;
        }
    }

    void shoot()
    {
        SoundPlayer.play(SoundPlayer.WHOOSH);
        // Activating the body lets physics move it from the next step.
        newBody.isActive = true;

        List<GameObject> children = new List<GameObject>();
        foreach (Transform child in _projectionLayer.transform)
        {
            children.Add(child.gameObject);
        }
        children.ForEach(child => DestroyImmediate(child));

        newBody.GetComponent<Planet>().hideDirection();

        this.newBody = null;
        // The next planet is created and placed now but hidden, so the indicator can show where it
        // will appear.
        this.nextBody = randomizeNewBody();
        this.nextBody.gameObject.SetActive(false);

        if (allPlanetsDispensed())
        {
            Debug.Log("all shot");
            if (!go_nextPlanetIndicator.activeSelf)
            {
                go_nextPlanetIndicator.SetActive(true);
                nextPlanetIndicator.enabled = true;
            }
            // After the last shot, the indicator is moved off screen at y = -100 and switched to
            // end-of-game mode.
            nextPlanetIndicator.updatePosition(0, -100, 0, true);
        }
        else
        {
            Debug.Log("next one put to queue");
            if (!go_nextPlanetIndicator.activeSelf)
            {
                go_nextPlanetIndicator.SetActive(true);
                nextPlanetIndicator.enabled = true;
            }
            nextPlanetIndicator.updatePosition(nextBody.transform.localPosition.x,
                                               nextBody.transform.localPosition.y,
                                               nextBody.radius * level.PIXELS_PER_METER, false);
        }

        // Lets FixedUpdate run physics again. Then one of two countdowns starts: the next
        // planet's, or the end timer's when none are left.
        this.newPlanetDue = false;

        if (!allPlanetsDispensed())
            createPlanetAt = level.bodyFrequency;
        else
            endGameCounter = level.bodyFrequency;
    }

    /// <summary>
    /// Рассчитываем вектор скорости
    /// </summary>
    /// <returns>The clamped.</returns>
    /// <param name="stageMouseX">Stage mouse x.</param>
    /// <param name="stageMouseY">Stage mouse y.</param>
    Vector2 calculateClamped(double stageMouseX, double stageMouseY, bool slingshot = false)
    {
        // Measures the planet's angle around the origin, where the sun sits. Subtracting 90 makes
        // the middle direction point straight out from the sun, normalised into [0, 360).
        float angle = (float)Math.Atan2(newBody.Position.y, newBody.Position.x);
        float angleMiddle = angle / (float)Math.PI * 180 - 90;
        for (; angleMiddle < 0; angleMiddle += 360);
        
        // фиксим, чтобы планета смотрела в сторону запуска
        if (newBody.winding == Body.Winding.CW) // желтые - по часовой
        {
            angleMiddle += -90;
        } else if (newBody.winding == Body.Winding.TOWARDS)
        {
            angleMiddle += +180;
        } else if (newBody.winding == Body.Winding.CCW)
        {
            angleMiddle += +90;
        }

        // Launches may vary up to 90 degrees either side of the middle. A shift of 360 then moves
        // this window above angleFix.
        double angleMin = angleMiddle - 90;
        double angleMax = angleMiddle + 90;
        double angleFix = angleMiddle < -90 || angleMiddle > 90 ? 0 : -180;
        angleFix = angleMiddle + 180; // арбитражный вариант принудительно, т.к. всё равно ни фиксить, ни понимать не с кем

        if (angleMax > 180)
        {
            angleMin -= 360;
            angleMax -= 360;
        }

        // Example: a planet at (0, 100) gives a middle of 0, and CCW makes it 90. The window
        // becomes [0, 180] and angleFix becomes 270. The loop lifts the window to [360, 540].
        while (angleMin < angleFix)
        {
            angleMin += 360;
            angleMax += 360;
        }

        Vector2 bodyPosition = (Vector2)this.newBody.gameObject.transform.position;
        double angle2;
        // In slingshot mode the angle is taken from the pointer toward the planet, so dragging
        // away fires the other way.
        if (slingshot)
        {
            double x = stageMouseX - bodyPosition.x;
            double y = stageMouseY - bodyPosition.y;
            angle2 = Math.Atan2(-y, -x);
        }
        else
        {
            angle2 = Util.coordsToAngle(stageMouseX, stageMouseY, bodyPosition.x, bodyPosition.y);
        }
        // Brings the aim angle into the same 360-degree band as the window, so the clamp compares
        // like with like.
        double angleDeg = Util.toDegrees(angle2) - 90;
        for (; angleDeg < 0; angleDeg += 360);
        for (; angleDeg > 180; angleDeg -= 360);
        for (; angleDeg < angleFix; angleDeg += 360);

        // лимитируем, чтобы нельзя было запускать назад к солнцу
        angleDeg = Util.clamp(angleMin, angleMax, angleDeg);

        // Pointer distance from the planet sets the speed; only the direction is clamped.
        double dist = Util.coordsToDistance(bodyPosition.x, bodyPosition.y, stageMouseX, stageMouseY);
        double radianAngleDeg = Util.toRadians(angleDeg + 90);

        Vector2 xy = Util.polarToCartesian(radianAngleDeg, dist);
        return xy;
    }

    void projectNewBodyMotion()
    {
        // Works only on the intermediate copies. It never calls copyFromIntermediates, which
        // runPhysics uses to commit, so the real positions stay put.
        if (!this.newBody) return;
        int i;
        for (i = 0; i < this.m_Bodies.Count; ++i)
        {
            this.m_Bodies[i].copyToIntermediates();
        }
        this.newBody.copyToIntermediates();

        for (i = 0; i < this.projectedPositions.Length; ++i) {
            this.projectedPositions[i].x = 0;
            this.projectedPositions[i].y = 0;
        }

        // Advances the aimed planet 12 steps of 200 time units each, with every other body held
        // where it is.
        for (i = 0; i < this.projectedPositions.Length; ++i) {
            float timeStep = 200;
            this.newBody.applyVelocity(timeStep);

            bool hasCollisions = this.detectProjectedCollisions(timeStep);
            // Stops at the first overlap, leaving the remaining slots at (0,0) so no dots are
            // drawn past the impact.
            if (hasCollisions) break;

            this.applyGravityToNewBody(timeStep);
            // Meters are converted to pixels, because the dots are placed in the projection
            // layer's pixel space.
            this.projectedPositions[i].x = (float)(this.newBody.intermediatePosition.x * level.PIXELS_PER_METER);
            this.projectedPositions[i].y = (float)(this.newBody.intermediatePosition.y * level.PIXELS_PER_METER);
        }
    }

    /// <summary>
    /// Pulls the aimed planet toward every active body during the preview. The planet itself is
    /// still inactive, so it never acts on itself.
    /// </summary>
    void applyGravityToNewBody(float timeStep) {
        for (int index = 0; index < this.m_Bodies.Count; ++index) {
            Body receivingBody = this.m_Bodies[index];

            if (!receivingBody.isActive) continue;

            Vector2 difference = this.newBody.intermediatePosition - receivingBody.intermediatePosition;
            float distanceSqrd = difference.magnitude * difference.magnitude;

            if (distanceSqrd <= this.level.EPSILON) continue; // The two bodies overlap.

            // Force is gravitation × m1 × m2 / (d²)^GRAVITY_EXPONENT. With gravitation 1, masses 2
            // and 3, d = 10 and exponent 1, that is 6 / 100 = 0.06. Negating the unit difference
            // points it at the other body.
            float force = (float)(this.level.gravitation * receivingBody.mass * this.newBody.mass / Math.Pow(distanceSqrd, this.level.GRAVITY_EXPONENT));
            Vector2 forceUnit = this.getUnit(difference);
            this.newBody.applyImpulse(forceUnit * -force, timeStep);
        }
    }

    protected virtual void Start()
    {
        // Without a level chosen from the menu, level 15 is built, so the scene can also run on
        // its own.
        if (Static.level == null)
        {
            Static.level = new LevelFactory().CreateLevel15(new Level());
        }
        level = Static.level;

        var cam = UnityEngine.Camera.main;
        // Centres this transform on the screen, so child positions are pixel offsets from the
        // middle, where the sun sits.
        gameObject.transform.localPosition = new Vector3(cam.pixelWidth / 2f, cam.pixelHeight / 2f, gameObject.transform.localPosition.z);

        detectedCollisions = new List<int>();
        _BASEroot = GameObject.Find("BASERoot");
        _root = GameObject.Find("Root");
        // Scene objects are found by name and used as templates or containers. A missing name
        // makes the following access throw.
        _projectionLayer = _BASEroot.transform.Find("Projection").gameObject;
        _projectionDot = GameObject.Find("projectiondot");
        go_nextPlanetIndicator = GameObject.Find("nextPlanetIndicator");
        nextPlanetIndicator = go_nextPlanetIndicator.GetComponent<NextPlanetIndicator>();
        go_nextPlanetIndicator.SetActive(false);
        _moon = GameObject.Find("MoonFab");
        _sun = GameObject.Find("SunFab");
        _explosion = GameObject.Find("ExplosionFab");
        _arrow = GameObject.Find("arrow");

        // Reseeds before initialize scales PIXELS_PER_METER, then hands this component to the
        // background.
        reset();
        initialize();
        GetComponent<Background>().reset(this);
        // The pause button stays hidden until onStart begins play.
        PAUSE.SetActive(false);
    }

    public void onStart()
    {
        PAUSE.SetActive(true);
        var gameMenu = (GameMenu)FindObjectOfType(typeof(GameMenu));
        gameMenu.gameObject.SetActive(false);

        int levelNumber = level.levelNumber;
        // Builds method names such as Level3StarInitializer. Each is looked up on LevelFactory and
        // called with this component when it exists.
        string planetInitializer = "Level" + levelNumber + "PlanetInitializer";
        string starInitializer = "Level" + levelNumber + "StarInitializer";

        var factory = new LevelFactory();
        var t = typeof(LevelFactory);
        // Stars are built before planets because CreatePlanet and initializePlanetGraphics read
        // the sun field.
        var m = t.GetMethod(starInitializer);
        if (m != null)
        {
            m.Invoke(factory, new object[] { this });
        }
        else
        {
            initializeStars();
        }

        m = t.GetMethod(planetInitializer);
        if (m != null)
        {
            m.Invoke(factory, new object[] { this });
        }
        else
        {
            initializePlanets();
        }

        // Gathers every object tagged planet, except the template itself, into the physics list.
        foreach (GameObject planet in GameObject.FindGameObjectsWithTag("planet"))
        {
            if (planet.name == "MoonFab")
                continue;
            m_Bodies.Add(planet.GetComponent<Body>());
        }

        // Queues the first player planet hidden; FixedUpdate reveals it on the first tick.
        nextBody = randomizeNewBody();
        gameObject.transform.localScale = new Vector3(VIEW_RATIO, VIEW_RATIO, 1);
        // One physics pass and position update set up the scene before the first fixed step.
        runPhysics();
        VectorLine.SetCamera();
        updatePositions();
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate returns the fixed step, so both countdowns tick in
    /// fixed-step seconds.
    /// </summary>
    void FixedUpdate()
    {
        if (paused) return;

        // The indicator shows whichever countdown is relevant: time to the next planet, or time to
        // the end.
        nextPlanetIndicator.updateText(allPlanetsDispensed() ? endGameCounter : createPlanetAt, allPlanetsDispensed());

        // While a countdown runs, the next step is due only when no non-solar body is active and
        // at most one body, the sun, is active. Destroying every flying planet therefore skips the
        // wait.
        if (createPlanetAt > 0 || endGameCounter > 0)
        {
            newPlanetDue = true;
            int activeBodies = 0;
            foreach (Body body in m_Bodies)
            {
                activeBodies += body.isActive ? 1 : 0;
                if (!body.isSolar && body.isActive)
                {
                    newPlanetDue = false;
                }
            }
            if (activeBodies > 1)
            {
                newPlanetDue = false;
            }

            // Example: on the first tick createPlanetAt is 0.0001, which is smaller than the step.
            // It drops to 0 and newPlanetDue is forced true.
            if (createPlanetAt > 0 && endGameCounter == 0)
            {
                if (createPlanetAt - Time.deltaTime < 0)
                {
                    newPlanetDue = true;
                    createPlanetAt = 0;
                }
                else
                {
                    createPlanetAt -= Time.deltaTime;
                }
            }
        }

        // The level ends when the end timer runs out or nothing is left moving. The counter is
        // zeroed so the cinematic starts only once.
        if (endGameCounter > 0)
        {
            if (endGameCounter - Time.deltaTime < 0 || newPlanetDue)
            {
                Debug.Log("end game due to " + (newPlanetDue ? "new planet" : "timer") + " " + allPlanetsDispensed());
                foreach (Body body in m_Bodies)
                {
                    Debug.Log("   " + body.gameObject.name + " " + body.isActive + " " + body.isSolar);
                }
                StartCoroutine(startEndCinematic());
                endGameCounter = 0;
                return;
            }
            endGameCounter -= Time.deltaTime;
        }

        // Reveals the queued planet for aiming. The physics below then stays frozen until shoot
        // clears newPlanetDue.
        if (newPlanetDue && nextBody != null && !allPlanetsDispensed())
        {
            nextBody.gameObject.SetActive(true);
            newBody = nextBody;
            nextBody = null;
            nextPlanetIndicator.hide();
            SoundPlayer.play(SoundPlayer.PLANET_APPEAR);
        }

        // Physics runs only while no planet is waiting to be shot.
        if (!newPlanetDue)
        {
            runPhysics();
            checkNewPlanetDue();
            updatePositions();
        }
    }

    void checkNewPlanetDue()
    {
        if (newPlanetDue) return;
        if (newPlanetDue && allPlanetsDispensed())
        {
            nextPlanetIndicator.hide();
            planetCount();
        }
    }

    public void planetCount()
    {
    }

    public void updatePositions()
    {
        for (int i = 0; i < m_Bodies.Count; i++)
        {
            // Passes the first list entry to every body and converts the frame time to
            // milliseconds; a 0.02-second step becomes 20.
            m_Bodies[i].updatePosition(m_Bodies[0], Time.deltaTime * 1000f);
        }
    }

    /// <summary>
    /// Creates, places and types the next player planet, then points its direction marker the same
    /// way calculateClamped centres the launch window.
    /// </summary>
    Body randomizeNewBody()
    {
        GameObject planetObject = initializePlanetGraphics();
        Body body = planetObject.GetComponent<Body>();
        body.isPlayerPlanet = true;
        newPlanet(body);

        if (body.winding == Body.Winding.ANY)
        {
            body.gameObject.GetComponent<Planet>().showDirection(0, true);
        }
        else
        {
            // Same angle as calculateClamped: 90 degrees less than the position angle, normalised,
            // then offset by winding. CW subtracts 90, TOWARDS adds 180 and CCW adds 90.
            float angle = Mathf.Atan2(body.Position.y, body.Position.x);
            float angleDeg = angle / Mathf.PI * 180;
            angleDeg -= 90;
            for (; angleDeg < 0; angleDeg += 360);

            if (body.winding == Body.Winding.CW)
            {
                angleDeg += -90;
            } else if (body.winding == Body.Winding.TOWARDS)
            {
                angleDeg += +180;
            } else if (body.winding == Body.Winding.CCW)
            {
                angleDeg += +90;
            }
            body.gameObject.GetComponent<Planet>().showDirection(angleDeg, false);
        }

        planetObject.name = "PLAYER PLANET #" + planetsDispensed + " " + body.planetType;
        planetObject.GetComponent<Planet>().init();
        return body;
    }

    public bool newPlanet(Body newBody)
    {
        // Refuses once more than PLANETS have been created. randomizeNewBody still returns the
        // body with its graphics set up.
        if (planetsDispensed > level.PLANETS)
            return false;
        // Draws come from the seeded generator in a fixed order: size, then distance and angle
        // when no presets exist, then one discarded draw, then type when no type list is given.
        // Changing the order changes every level's planets.
        double sizeSeed = level.randomSeed.NextDouble();
        double newX = 0;
        double newY = 0;
        if (this.presetPlanetPositions.Count > 0)
        {
            // Preset spots are used in rotation. With three presets, the planet at count 4 uses
            // index 1.
            newX = this.presetPlanetPositions[this.planetsDispensed % this.presetPlanetPositions.Count].x;
            newY = this.presetPlanetPositions[this.planetsDispensed % this.presetPlanetPositions.Count].y;
        }
        else
        {
            // Otherwise the planet is placed at a random distance between the level's limits and a
            // random angle. Sine gives x and cosine gives y, so the angle is measured from the +y
            // axis.
            double distance = level.randomSeed.NextDouble() * (level.MAXIMUM_DISTANCE_FROM_CENTER - level.MINIMUM_DISTANCE_FROM_CENTER) + level.MINIMUM_DISTANCE_FROM_CENTER;
            double angle = level.randomSeed.NextDouble() * Math.PI * 2;
            newX = Math.Sin(angle) * distance;
            newY = Math.Cos(angle) * distance;

        }
        newBody.Position = new Vector2((float)newX, (float)newY);
        // Radius and mass share one draw, so a larger planet is always heavier within the level's
        // ranges.
        newBody.radius = Util.lerp(level.PLANETARY_MIN_RADIUS, level.PLANETARY_MAX_RADIUS, sizeSeed);
        newBody.mass = Util.lerp(level.PLANETARY_MIN_MASS, level.PLANETARY_MAX_MASS, sizeSeed);
        newBody.isActive = false;
        newBody.scored = true;
        level.randomSeed.NextDouble();
        // Types cycle through the level's list when it has entries. Otherwise a coin flip picks
        // type value 0 or 1.
        newBody.planetType = (Planet.PlanetType)(level.playerPlanetTypes.Count > 0 ? (int)level.playerPlanetTypes[this.planetsDispensed % level.playerPlanetTypes.Count] :
            level.randomSeed.NextDouble() < 0.5 ? 0 : 1 /* 0.5-0.5 between rocky and gas */
        );
        newBody.isIndestructable = level.playerPlanetsIndesctructable;
        // Windings cycle the same way; an empty list leaves the launch direction free.
        newBody.winding = level.windings.Count > 0 ? level.windings[this.planetsDispensed % level.windings.Count] :
            Body.Winding.ANY /* если левел-дизайнер не указал, куда крутить, значит всем насрать, и на нас в первую очередь */;
        this.m_Bodies.Add(newBody);
        this.planetsDispensed += 1;
        return true;
    }

    public GameObject initializePlanetGraphics()
    {
        // Clones the moon template at the origin under the root and gives it the sun and the
        // current pixel scale.
        GameObject newBodyGameObject = (GameObject)Instantiate(_moon, new Vector3(0, 0, 0), _moon.transform.rotation);

        newBodyGameObject.GetComponent<Planet>().sun = this.sun;

        newBodyGameObject.transform.parent = _root.transform;

        var body = newBodyGameObject.GetComponent<Body>();
        body.PIXELS_PER_METER = level.PIXELS_PER_METER;

        return newBodyGameObject;
    }

    public void runPhysics()
    {
        // Advances the world by 20 time units per call. At the earliest collision the step is cut
        // short, and the rest is carried into further loop passes.
        float timeStep = 20;
        int i = 0;
        int iDeb = 0;
        while (timeStep > 0) {
            for (i = 0; i < this.m_Bodies.Count; ++i) {
                this.m_Bodies[i].copyToIntermediates();
            }
            // Caps the loop at 101 passes. A collision time of zero does not shrink timeStep, so
            // without this cap the loop could repeat forever.
            if (iDeb++ > 100) break;

            float slice = timeStep;
            this.applyVelocities(slice);

            this.detectedCollisions.Clear();

            // On a collision, the bodies are reset to the start of the slice and advanced only to
            // the moment of contact before collisions are resolved. Example: contact at 7 units
            // gives a slice of 7 and leaves 13 for the next pass.
            float collisionTime = this.detectCollisions(slice);
            if (collisionTime >= 0) {
                for (i = 0; i < this.m_Bodies.Count; ++i) {
                    this.m_Bodies[i].copyToIntermediates();
                }

                slice = collisionTime;
                this.applyVelocities(slice);
                this.applyCollisions();
                this.applyGravity(slice);
                this.applyBorders();
            }
            else {
                this.applyGravity(slice);
                this.applyBorders();
            }

            // Positions and velocities are committed only after each slice, so a slice that is cut
            // short never leaves half-moved bodies.
            timeStep -= slice;

            for (i = 0; i < this.m_Bodies.Count; ++i) {
                this.m_Bodies[i].copyFromIntermediates();
            }
        }
    }

    //arrow part
   
    void applyBorders() {
        // Screen rectangle centred on the origin in pixels, plus a wider rectangle that adds the
        // level's grace margin on every side.
        float gracePixels = level.gracePixels;
        float sw = Camera.main.pixelWidth / 2;
        float sh = Camera.main.pixelHeight / 2;
        Rect camrect = new Rect(-sw, -sh, 2 * sw, 2 * sh);
        Rect camgracerect = new Rect(-sw - gracePixels, -sh - gracePixels, 2 * sw + 2 * gracePixels, 2 * sh + 2 * gracePixels);
        for (int i = 0; i < m_Bodies.Count; ++i) {
       
            var body = m_Bodies[i];
            if (!body.gameObject.activeSelf) continue;
            Vector3 pos = body.transform.localPosition;
            
            // A body back on screen loses its edge arrow.
            if (camrect.Contains(pos)) {
               
                if (arrowDictionary.ContainsKey(body.gameObject)) {
                    Destroy(arrowDictionary[body.gameObject]);
                    arrowDictionary.Remove(body.gameObject);
                }

            } else if (camgracerect.Contains(pos)) {
                // How far the body sits past each edge; only sides it has crossed are positive.
                float yoverflow = Mathf.Max(0, pos.y - camrect.yMax);
                float ybackow = Mathf.Max(0, camrect.yMin - pos.y);
                float xbackow = Mathf.Max(0, camrect.xMin - pos.x);
                float xoverflow = Mathf.Max(0, pos.x - camrect.xMax);

                float overflowgeneric = Mathf.Max(new float[] { yoverflow, ybackow, xbackow, xoverflow });
                GameObject arrowObj = arrowDictionary.ContainsKey(body.gameObject) ? arrowDictionary[body.gameObject] : null;

                if (arrowObj == null) {
                    arrowObj = (GameObject)Instantiate(_arrow, new Vector3(0, 0, 0), _arrow.transform.rotation);
                    arrowObj.transform.parent = _root.transform;
                    arrowDictionary[body.gameObject] = arrowObj;
                }

                // Opacity and size grow with overflow. With a 100-pixel margin and 50 pixels of
                // overflow, alpha is 0.4 plus a random flicker of up to ±0.1, and scale is 0.5 +
                // 0.75 = 1.25.
                Util.setAlpha(arrowObj, overflowgeneric / level.gracePixels * 0.8f + (-0.1f + UnityEngine.Random.value * 0.2f));
                float scale = 0.5f + overflowgeneric / gracePixels * 1.5f;
                arrowObj.transform.localScale = new Vector3(scale, scale, 1);

                float x, y, z;

                // The arrow goes on the edge the body has crossed most. It slides along that edge
                // with the body's clamped coordinate and is rotated to 90 for top, 270 for bottom,
                // 0 for left or 180 for right.
                if (yoverflow + ybackow > xbackow + xoverflow) {
                    x = Mathf.Min(Mathf.Max(body.gameObject.transform.localPosition.x, -sw), sw);

                    if (yoverflow > ybackow) {
                        y = sh;
                        z = 90;
                    } else {
                        y = -sh;
                        z = 270;
                    }
                } else {
                    y = Mathf.Min(Mathf.Max(body.gameObject.transform.localPosition.y, -sh), sh);
                    if (xbackow > xoverflow) {
                        x = -sw;
                        z = 0;
                    } else {
                        x = sw;
                        z = 180;
                    }
                }
                arrowObj.transform.localEulerAngles = new Vector3(0, 0, z);
                arrowObj.transform.localPosition = new Vector3(x, y, 0);
            } else {
                // Past the grace margin the body is removed at once. The index steps back because
                // destroyBody takes it out of m_Bodies.
                destroyBody(body, true);
                --i;
            }
        }
    }

    /// <summary>
    /// Each active, undestroyed pair attracts the other once per call. The inner loop starts past
    /// the outer index so no pair is counted twice.
    /// </summary>
    void applyGravity(float timeStep) {
        // This algo is n^2.
        for (int firstIter = 0; firstIter < this.m_Bodies.Count; ++firstIter) {
            for (int secondIter = firstIter + 1; secondIter < this.m_Bodies.Count; ++secondIter) {
                Body firstBody = this.m_Bodies[firstIter];
                Body secondBody = this.m_Bodies[secondIter];
                if (!firstBody.isActive || !secondBody.isActive || firstBody.isDestroyed || secondBody.isDestroyed) continue;

                Vector2 difference = secondBody.intermediatePosition - firstBody.intermediatePosition;
                float distanceSqrd = difference.sqrMagnitude;

                if (distanceSqrd <= this.level.EPSILON) continue; // The two bodies overlap.

                float force = (float)(this.level.gravitation * firstBody.mass * secondBody.mass / Math.Pow(distanceSqrd, this.level.GRAVITY_EXPONENT));
                Vector2 forceUnit = this.getUnit(difference);

                // Immovable bodies get no impulse. A solar body is pulled only by another solar
                // body, while ordinary bodies are pulled by everything.
                if (!firstBody.isImmovable) {
                    if (!firstBody.isSolar || secondBody.isSolar) firstBody.applyImpulse(forceUnit * force, timeStep);
                }
                if (!secondBody.isImmovable) {
                    if (!secondBody.isSolar || firstBody.isSolar) secondBody.applyImpulse(forceUnit * -1 * force, timeStep);
                }

                // A movable body inside a black hole's event horizon is drawn in by
                // clampVelocityTowards. Only one direction is checked per pair because of the
                // else.
                if (!firstBody.isImmovable && secondBody.isBlackHole) {
                    float distance = (float)Math.Sqrt(distanceSqrd);
                    if (distance < secondBody.eventHorizonRadius) {
                        clampVelocityTowards(firstBody, secondBody);
                    }
                }
                else if (!secondBody.isImmovable && firstBody.isBlackHole) {
                    float distance = (float)Math.Sqrt(distanceSqrd);
                    if (distance < firstBody.eventHorizonRadius) {
                        clampVelocityTowards(secondBody, firstBody);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the body, not its velocity, 1% closer to the black hole along the line between them. A
    /// distance of 50 becomes 49.5 on each gravity pass.
    /// </summary>
    void clampVelocityTowards(Body body, Body blackHole) {
        float angle = coordsToAngle(body.intermediatePosition.x - blackHole.intermediatePosition.x, body.intermediatePosition.y - blackHole.intermediatePosition.y, 0, 0);
        float dist = coordsToDistance(body.intermediatePosition.x - blackHole.intermediatePosition.x, body.intermediatePosition.y - blackHole.intermediatePosition.y, 0, 0);
        dist *= 0.99f;
        Vector2 offset = polarToCartesian2(angle, dist);
        body.intermediatePosition.x = offset.x + blackHole.intermediatePosition.x;
        body.intermediatePosition.y = offset.y + blackHole.intermediatePosition.y;
    }

    /// <summary>
    /// Angle in radians from the second point to the first.
    /// </summary>
    public float coordsToAngle(float x1, float y1, float x2, float y2)
    {
        float x = x1 - x2;
        float y = y1 - y2;
        return (float)Math.Atan2(y, x);
    }

    public float pythagoras(float x, float y)
    {
        return (float)Math.Sqrt(x*x + y*y);
    }

    public float coordsToDistance(float x1, float y1, float x2, float y2)
    {
        float x = x1 - x2;
        float y = y1 - y2;
        return pythagoras(x, y);
    }

    /// <summary>
    /// Turns an angle in radians and a length into x and y offsets.
    /// </summary>
    public Vector2 polarToCartesian2(float angle, float radius)
    {
        return new Vector2((float)Math.Cos(angle) * radius, (float)Math.Sin(angle) * radius);
    }

    /// <summary>
    /// Only active bodies move, so queued and destroyed bodies stay where they are.
    /// </summary>
    public void applyVelocities(float timeStep) {
        for (int i = 0; i < this.m_Bodies.Count; ++i) {
            if (this.m_Bodies[i].isActive) {
                this.m_Bodies[i].applyVelocity(timeStep);
            }
        }
    }

    /// <summary>
    /// Breaks the time as we walk.
    /// </summary>
    /// <param name="timeStep">Time step.</param>
    float detectCollisions(float timeStep) {
        // Only contacts within twice the step are accepted. When none is found the method returns
        // -1, which runPhysics reads as a full uninterrupted slice.
        float minimumCollisionTime = 2 * timeStep;

        // This algo is O(n^2) in the number of bodies.
        for (int firstIter = 0; firstIter < this.m_Bodies.Count - 1; ++firstIter) {
            for (int secondIter = firstIter + 1; secondIter < this.m_Bodies.Count; ++secondIter) {
                Body firstBody = this.m_Bodies[firstIter];
                Body secondBody = this.m_Bodies[secondIter];
                if (!firstBody.isActive || !secondBody.isActive || firstBody.isDestroyed || secondBody.isDestroyed) continue;

                // A positive value means the two circles overlap after this slice's movement.
                float distanceBetween = (float)(firstBody.radius + secondBody.radius - (secondBody.intermediatePosition - firstBody.intermediatePosition).magnitude);
                if (distanceBetween > 0) {
                    // Backs both centres out to the slice start. The time of contact is the gap
                    // between their surfaces divided by their relative speed.
                    Vector2 previousCenterFirst = firstBody.intermediatePosition - firstBody.intermediateVelocity * timeStep;
                    Vector2 previousCenterSecond = secondBody.intermediatePosition - secondBody.intermediateVelocity * timeStep;
                    double distance = (previousCenterFirst - previousCenterSecond).magnitude - secondBody.radius - firstBody.radius;
                    double collisionTime = distance / (firstBody.intermediateVelocity - secondBody.intermediateVelocity).magnitude;

                    // A strictly earlier contact replaces the stored pairs, and an equal time adds
                    // its pair, so bodies that touch together are resolved together.
                    if (collisionTime <= minimumCollisionTime) {
                        if (collisionTime < minimumCollisionTime) {
                            minimumCollisionTime = (float)collisionTime;
                            this.detectedCollisions.Clear();
                        }
                        this.detectedCollisions.Add(firstIter);
                        this.detectedCollisions.Add(secondIter);
                    }
                }
            }
        }

        if (this.detectedCollisions.Count == 0) {
            return -1;
        }

        return minimumCollisionTime;
    }

    /// <summary>
    /// Preview-only overlap test against every body not yet destroyed. Unlike detectCollisions it
    /// does not check isActive.
    /// </summary>
    private bool detectProjectedCollisions(float timeStep) {
        var a = this.newBody;

        for (int index = 0; index < this.m_Bodies.Count; index++) {
            Body b = this.m_Bodies[index];
            if (b == a) continue;
            if (b.isDestroyed) continue;

            float distanceBetween = (float)(a.radius + b.radius - (b.intermediatePosition - a.intermediatePosition).magnitude);
            if (distanceBetween > 0) {
                return true;
            }
        }
        return false;
    }

    public void applyCollisions() {
        // Bodies are taken from their indices before the loop because destroyBody removes them
        // from m_Bodies, which shifts later indices.
        List<Body> collided = this.detectedCollisions.ConvertAll(i => this.m_Bodies[i]);
        for (int index = 0; index < this.detectedCollisions.Count; index += 2) {
            Body firstBody = collided[index];
            Body secondBody = collided[index + 1];

            Vector2 parallelVelocity1 = Vector2.zero;
            Vector2 orthogonalVelocity1 = Vector2.zero;
            // getNormal turns the line of centres by 90 degrees. The component along that rotated
            // direction is kept unchanged, and the rest, the part along the line of centres, is
            // exchanged below. A nearly resting body contributes no motion.
            if (firstBody.intermediateVelocity.magnitude > this.level.EPSILON) {
                Vector2 positionDifference1 = secondBody.intermediatePosition - firstBody.intermediatePosition;
                Vector2 normal1 = this.getNormal(positionDifference1);
                float angle1 = this.getAngleFrom(firstBody.intermediateVelocity, normal1);
                parallelVelocity1 = this.getUnit(normal1) * (Mathf.Cos(angle1) * firstBody.intermediateVelocity.magnitude);

                orthogonalVelocity1 = firstBody.intermediateVelocity - parallelVelocity1;
            }
            else if (firstBody.intermediateVelocity.magnitude < this.level.EPSILON) {
                // the first body is almost at rest.
                Debug.Log("body1 velocity less than epsilon");
            }

            Vector2 parallelVelocity2 = Vector2.zero;
            Vector2 orthogonalVelocity2 = Vector2.zero;
            if (secondBody.intermediateVelocity.magnitude > this.level.EPSILON) {
                Vector2 positionDifference2 = firstBody.intermediatePosition - secondBody.intermediatePosition;
                Vector2 normal2 = this.getNormal(positionDifference2);
                float angle2 = this.getAngleFrom(secondBody.intermediateVelocity, normal2);
                parallelVelocity2 = this.getUnit(normal2) * (Mathf.Cos(angle2) * secondBody.intermediateVelocity.magnitude);

                orthogonalVelocity2 = secondBody.intermediateVelocity - parallelVelocity2;
            }
            else if (secondBody.intermediateVelocity.magnitude < this.level.EPSILON) {
                // the second body is almost at rest.
                Debug.Log("body2 velocity less than epsilon");
            }

            // One-dimensional elastic exchange along the line of centres. With equal masses the
            // factors are 0 and 1, so the two bodies simply swap those components.
            Vector2 newVelocity1 = parallelVelocity1 + ((float)(firstBody.mass - secondBody.mass) * orthogonalVelocity1 + (float)(2 * secondBody.mass) * orthogonalVelocity2) / (float)(firstBody.mass + secondBody.mass);

            Vector2 newVelocity2 = parallelVelocity2 + ((float)(secondBody.mass - firstBody.mass) * orthogonalVelocity2 + (float)(2 * firstBody.mass) * orthogonalVelocity1) / (float)(secondBody.mass + firstBody.mass);

            // Immovable bodies keep their velocity even though the other body still bounces off
            // them.
            if (!firstBody.isImmovable) {
                firstBody.intermediateVelocity = newVelocity1;
            }

            if (!secondBody.isImmovable) {
                secondBody.intermediateVelocity = newVelocity2;
            }

            // A non-solar body is destroyed if it is destructible, or if it is indestructible and
            // the other body is solar and indestructible. The default sun is both, so even
            // indestructible planets die on it.
            if (!firstBody.isIndestructable || secondBody.isSolar) {
                if (!firstBody.isSolar) {
                    if (!firstBody.isIndestructable || secondBody.isIndestructable) {
                        destroyBody(firstBody, false);

                        /* explode on surface */
                        if ((secondBody.isImmovable && !secondBody.isBlackHole) || secondBody.isSolar) {
                            secondBody.explodeOnSurface(this.getAtan2From(secondBody, firstBody));
                        }
                    }
                }
            }

            if (!secondBody.isIndestructable || firstBody.isSolar) {
                if (!secondBody.isSolar) {
                    if (!secondBody.isIndestructable || firstBody.isIndestructable) {
                        destroyBody(secondBody, false);

                        /* explode on surface */
                        if ((firstBody.isImmovable && !firstBody.isBlackHole) || secondBody.isSolar) {
                            firstBody.explodeOnSurface(this.getAtan2From(firstBody, secondBody));
                        }
                    }
                }
            }

            // && binds tighter than ||, so the mid-point explosion shows when neither body is an
            // immovable solar body. It also shows when an indestructible body meets a solar one.
            if ((!firstBody.isSolar      || !firstBody.isImmovable ) &&
                (!secondBody.isSolar     || !secondBody.isImmovable ) ||
                ((firstBody.isIndestructable && secondBody.isSolar) || (firstBody.isSolar && secondBody.isIndestructable))
            ) {
                Vector3 explosionPos = (firstBody.gameObject.transform.localPosition + secondBody.gameObject.transform.localPosition) / 2;
                GameObject explosionInstance = (GameObject)Instantiate(_explosion, new Vector3(0, 0, 0), _explosion.transform.rotation);
                explosionInstance.transform.parent = _root.transform;
                explosionInstance.transform.localPosition = explosionPos;
                explosionInstance.GetComponent<Explosion>().enabled = true;
                explosionInstance.GetComponent<Explosion>().body = secondBody;
            }

            // A solar hit gets its own sound; two black planets make none.
            if (firstBody.isSolar || secondBody.isSolar)
            {
                SoundPlayer.playSolarExplosion();
            } 
            else if (firstBody.planetType == Planet.PlanetType.BLACK_PLANET && secondBody.planetType == Planet.PlanetType.BLACK_PLANET)
            {

            }
            else
            {
                SoundPlayer.playPlanetExplosion();
            }
        }
    }

    /// <summary>
    /// Uses the rendered transform positions, not the intermediate ones.
    /// </summary>
    public float getAtan2From(Body lhs, Body rhs) {
        Vector2 from = (Vector2)lhs.transform.position - (Vector2)rhs.transform.position;
        return (float)Math.Atan2(from.y, from.x);
    }

    public float getAngleFrom (Vector2 vec1, Vector2 rhs) {
        // Angle in radians between two vectors, from 0 to π. The cosine is clamped because
        // rounding can push it just past ±1, where Acos returns NaN.
        float angle = Mathf.Acos(Mathf.Clamp(Vector2.Dot(vec1, rhs) / (vec1.magnitude * rhs.magnitude), -1.0f, 1.0f));
        return angle;
    }

    /// <summary>
    /// Unit vector http://en.wikipedia.org/wiki/Unit_vector
    /// </summary>
    /// <returns>The unit.</returns>
    /// <param name="vec">Vector.</param>
    public Vector2 getUnit (Vector2 vec) {
        // A zero-length vector yields zero rather than dividing by zero.
        if (vec.magnitude <= Single.Epsilon) return new Vector2(0,0);
        float length = vec.magnitude;
        return new Vector2(vec.x / length, vec.y / length);
    }

    /// <summary>
    /// Rotates a vector 90 degrees counter-clockwise and keeps its length. Example: (3, 4) has
    /// length 5 and angle acos(0.6); adding π/2 gives (-4, 3). The y &lt; 0 branch extends the
    /// angle past π.
    /// </summary>
    public Vector2 getNormal(Vector2 vec) {
        float magnitude = vec.magnitude;
        float angle = 0;
        if (magnitude == 0)
            angle = 0;
        else if(vec.y >= 0)
            angle = (float)Math.Acos(vec.x / magnitude);
        else
            angle = (float)(Math.PI + Math.Acos(vec.x / -magnitude));

        angle += (float)(Math.PI / 2);
        return new Vector2((float)(magnitude * Math.Cos(angle)), (float)(magnitude * Math.Sin(angle)));
    }

    /// <summary>
    /// Removes the body's arrow, marks it destroyed and inactive, runs its destroy effect unless
    /// instant, and takes it out of the physics list. Callers looping over m_Bodies by index must
    /// step back.
    /// </summary>
    public void destroyBody(Body body, bool instant) {
        if (arrowDictionary.ContainsKey(body.gameObject)) {
            Destroy(arrowDictionary[body.gameObject]);
            arrowDictionary.Remove(body.gameObject);
        }
        body.isDestroyed = true;
        body.isActive = false;
        if (instant) {
        } else {
            body.startDestroy();
        }
        this.m_Bodies.Remove(body);
        Destroy(body.gameObject);
    }

    public IEnumerator startEndCinematic()
    {
        // Sets the pause flag through the property and hides the in-game controls while scoring.
        Paused = true;
        PAUSE.SetActive(false);
        nextPlanetIndicator.hide();

        List<Body> playerPlanets = new List<Body>();

        // For each one-star goal, every visible non-solar body of a listed type is counted, with a
        // tick and a pop animation 0.25 seconds apart. A body that matches several goals is
        // counted once per goal.
        foreach (var lg in level.levelGoalSet.oneStarGoals)
        {
            foreach (Body body in m_Bodies)
            {
                if (body.isSolar) continue;
                if (!body.gameObject.activeSelf)
                {
                    continue;
                }
                string name = body.gameObject.name;
                if (name == "MoonFab")
                    continue;
                if (!lg.planetTypes.Contains(body.planetType))
                {
                    continue;
                }
                playerPlanets.Add(body);
                iTween.Stop(body.gameObject);
                Debug.Log("Playing: " + body.gameObject.name);
                tickSound(1);
                // Scale and lifespan-ring tweens call updateScale and updateLifeSpanAlpha on the
                // planet's own object.
                iTween.ValueTo(body.gameObject, iTween.Hash(
                "from", 1f,
                "to", 5f,
                "time", 1f,
                "easetype", "easeOutExpo",
                    "OnUpdate", "updateScale"
                ));
                iTween.ValueTo(body.gameObject, iTween.Hash(
                "from", 1f,
                "to", 0f,
                "time", 1f,
                "easetype", "easeOutExpo",
                    "OnUpdate", "updateLifeSpanAlpha"
                ));
                yield return new WaitForSeconds(0.25f);
            }
        }
        // The level's goal set turns the counted planets into a star rating. The result menu then
        // fades in over one second.
        int stars = level.levelGoalSet.getRating(playerPlanets);
        Debug.Log("END GAME: " + stars + " stars");
        endGameMenu.SetActive(true);
        fadeInEndGameMenu(0f);
        iTween.ValueTo(this.gameObject, iTween.Hash(
               "from", 0f,
               "to", 1f,
               "time", 1f,
               "OnUpdate", "fadeInEndGameMenu"
           ));
        // Stores the best rating per level under "levelN.stars" and only ever raises it.
        int oldResult = PlayerPrefs.GetInt("level" + level.levelNumber + ".stars", 0);
        if (stars > oldResult)
        {
            PlayerPrefs.SetInt("level" + level.levelNumber + ".stars", stars);
        }

        // Next stays usable after a failed run if the level was cleared before.
        if (oldResult == 0 && stars == 0) nextBtnDisabled = true;
        if (level.levelNumber >= 15)
        {
            btnNext.GetComponent<tk2dSprite>().SetSprite(nextBtnDisabled ? "btnFinishDisabled" : "btnFinish");
        }

        if (stars == 0)
        {
            tk2dSprite result = endGameMenu.transform.Find("heading").gameObject.GetComponent<tk2dSprite>();

            result.SetSprite("textLevelNotCleared");


            // GameObject.Find only finds active objects, so the star outlines are hidden while
            // they are still active.
            for (int i = 0; i < 3; i++)
            {
                string starString = "Star" + (i + 1);
                GameObject star = GameObject.Find(starString);
                star.SetActive(false);
            }

            // Before level 15, a level never cleared gets a disabled, greyed Next button.
            if (oldResult == 0 && level.levelNumber < 15)
            {
                tk2dUIItem nextBtn = endGameMenu.transform.Find("btnNext").gameObject.GetComponent<tk2dUIItem>();
                nextBtn.enabled = false;
                tk2dSprite nextSprite = endGameMenu.transform.Find("btnNext").gameObject.GetComponent<tk2dSprite>();
                nextSprite.SetSprite("btnNextDisabled");
            }
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            for (int i = 0; i < stars; i++)
            {
                string starString = "Star" + (i + 1);
                GameObject star = GameObject.Find(starString);
                Vector3 pos = star.transform.localPosition;
                // Each earned star is cloned inside its outline. Its name, FilledStar1 to
                // FilledStar3, lets updateAlphaStarN find it.
                GameObject filledStar = (GameObject)Instantiate(star, pos, _sun.transform.rotation);
                filledStar.name = "Filled" + starString;
                filledStar.transform.parent = star.transform;
                filledStar.transform.localScale = Vector3.one;
                filledStar.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
                filledStar.transform.localPosition = new Vector3(0, 0, -1);
                filledStar.GetComponent<tk2dSprite>().SetSprite("star");
                iTween.ScaleFrom(filledStar, iTween.Hash("scale", new Vector3(4, 4, 1),
                    "time", 0.8f,
                    "easetype", "easeInExpo"
                ));
                // Fades the filled star in by calling updateAlphaStarN. On completion playStar
                // gets the zero-based star index; stars start half a second apart.
                iTween.ValueTo(this.gameObject, iTween.Hash(
                    "from", 0f,
                    "to", 1f,
                    "time", 0.8f,
                    "easetype", "easeInExpo",
                        "OnUpdate", "updateAlpha" + starString,
                        "oncomplete", "playStar",
                        "onCompleteParams", i
                ));
                yield return new WaitForSeconds(0.5f);
            }
        }
    }

    public void tickSound(int i)
    {
        SoundPlayer.play(SoundPlayer.COUNT_PLANET);
    }

    public void playStar(int i)
    {
        SoundPlayer.playStar(i);
    }

    /// <summary>
    /// Sets every sprite in the result menu to white at the given alpha, replacing any tint they
    /// had.
    /// </summary>
    public void fadeInEndGameMenu(float a)
    {
        Color color = new Color(1, 1, 1, a);
        var items = endGameMenu.GetComponentsInChildren<tk2dSprite>();
        foreach (var item in items)
        {
            item.color = color;
        }
    }
    
    
    /// <summary>
    /// Finds the filled star by the name given in startEndCinematic, so it must exist when the
    /// tween updates.
    /// </summary>
    public void updateAlphaStar1(float a)
    {
        GameObject filledStar1 = GameObject.Find("FilledStar1");
        filledStar1.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, a);
    }
    public void updateAlphaStar2(float a)
    {
        GameObject filledStar2 = GameObject.Find("FilledStar2");
        filledStar2.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, a);
    }
    public void updateAlphaStar3(float a)
    {
        GameObject filledStar3 = GameObject.Find("FilledStar3");
        filledStar3.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, a);
    }
    public void updateEndCinematic()
    {
    }


    public void completeEndCinematic()
    {
    }

}
