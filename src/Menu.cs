/*
 * Runs the title screen. On Start it finds the scene's menu objects by name, scales and positions
 * the main menu to the screen's pixel size, builds the grid of level buttons and attaches tk2d UI
 * event handlers. Moving between screens only toggles which of the main menu, level menu, logo,
 * flare, bottom row and back button are active. Each unlocked level button gets a LevelHolder
 * filled by a LevelFactory method called by name; clicking it stores that Level in Static.level
 * and loads the game scene. Update animates the logo flare every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public class Menu : MonoBehaviour {

    private tk2dSprite tk_menu_bg;
    private tk2dSprite logoFlare;

    private GameObject levelmenu;

    public tk2dUIItem backButton;
    private GameObject go_backButton;


    private GameObject bottomRow;

    public tk2dUIScrollbar soundSlider;
    public tk2dUIScrollbar musicSlider;

    public tk2dUIToggleButton soundToggle;
    public tk2dUIToggleButton musicToggle;


    /// <summary>
    /// Overwritten in ManageMainMenu with the btnStart item, so any value assigned beforehand is
    /// replaced.
    /// </summary>
    public tk2dUIItem startButton;

    private GameObject mainmenu;
    private GameObject go_logo;
    private GameObject go_logo_flare;
    private GameObject go_btnStart;
    private GameObject go_btnOptions;

    private const int Z_LEVEL_SELECT = -100;
    private const int Z_MAIN_MENU = 0;

    /// <summary>
    /// The flare angle swings between 0 and 5; flareDirection is +1 or -1 and scales the frame time
    /// added each Update.
    /// </summary>
    private float flareAngle = 0F;
    private float flareDirection = 1F;

    /// <summary>
    /// When true, every regular level is unlocked and the bonus star total is raised to at least
    /// 99.
    /// </summary>
    private bool showAll = false;

	void Start () {
        
        this.tk_menu_bg = this.gameObject.GetComponent<tk2dSprite>();
       
        // These objects must be active in the scene when Start runs: GameObject.Find returns only
        // active objects, and reading .gameObject on a null result throws.
        this.mainmenu = GameObject.Find("MAINMENU").gameObject;
        this.go_backButton = GameObject.Find("BACK").gameObject;
        this.backButton = this.go_backButton.transform.Find("btnBack").gameObject.GetComponent<tk2dUIItem>();
        this.levelmenu = GameObject.Find("LEVELMENU").gameObject;
        this.bottomRow = GameObject.Find("BottomRow").gameObject;

        // ManageMainMenu must run first: it relies on mainmenu, go_backButton and bottomRow found
        // above, and it sets go_logo, go_btnOptions and startButton, which the event wiring below
        // uses.
        ManageMainMenu();
        ManageLevelMenu();

        // Initial screen: main menu visible, level grid and back button hidden.
        mainmenu.SetActive(true);
        levelmenu.SetActive(false);
        go_backButton.SetActive(false);

        backButton.OnClick += OnBackButtonClicked;
        backButton.OnDown += OnBackButtonDown;
        backButton.OnRelease += OnBackButtonUp;
        startButton.OnClick += OnStartButtonClicked;
        startButton.OnDown += OnStartButtonDown;
        startButton.OnRelease += OnStartButtonUp;
        // The options button only gets a click handler, with no pressed-sprite swap.
        go_btnOptions.GetComponent<tk2dUIItem>().OnClick += OnOptionsButtonClicked;

        

    }

    /// <summary>
    /// On Android the Escape key (the device back key) quits the app; other platforms ignore it
    /// here.
    /// </summary>
    void OnGUI() {
        if (Application.platform == RuntimePlatform.Android)
            if (Input.GetKey (KeyCode.Escape)) {
                Application.Quit();
                return;
            }
    }

    /// <summary>
    /// Serves both the level-select and options screens, restoring everything the start and options
    /// handlers hid.
    /// </summary>
    public void OnBackButtonClicked() {

        mainmenu.SetActive(true);
        go_logo.SetActive(true);
        
        go_logo_flare.SetActive(true);

        levelmenu.SetActive(false);
        go_backButton.SetActive(false);
        bottomRow.SetActive(true);
        SoundPlayer.play(SoundPlayer.MENU_BACKWARD);
    }

    /// <summary>
    /// Down and release swap between the pressed and normal sprite, so a press dragged off the
    /// button still restores its look on release.
    /// </summary>
    public void OnBackButtonDown() {
        backButton.gameObject.GetComponent<tk2dSprite>().SetSprite("btnBackDown");
    }
    
    public void OnBackButtonUp() {
        backButton.gameObject.GetComponent<tk2dSprite>().SetSprite("btnBack");
    }

    public void OnStartButtonDown() {
        go_btnStart.GetComponent<tk2dSprite>().SetSprite("btnStartDown");
    }
    
    public void OnStartButtonUp() {
        go_btnStart.GetComponent<tk2dSprite>().SetSprite("btnStart");
    }

    /// <summary>
    /// Hides the main menu, logo, flare and bottom row, and shows the level grid with the back
    /// button.
    /// </summary>
    public void OnStartButtonClicked() {

        mainmenu.SetActive(false);
        go_logo.SetActive(false);
        bottomRow.SetActive(false);
        go_logo_flare.SetActive(false);
        levelmenu.SetActive(true);
        go_backButton.SetActive(true);
        SoundPlayer.play(SoundPlayer.MENU_FORWARD);

    }

    /// <summary>
    /// Shows only the back button; the bottom row keeps its current state.
    /// </summary>
    public void OnOptionsButtonClicked() {
        
        mainmenu.SetActive(false);
        go_logo.SetActive(false);
        go_logo_flare.SetActive(false);
        levelmenu.SetActive(false);
        go_backButton.SetActive(true);
        SoundPlayer.play(SoundPlayer.MENU_FORWARD);
        
    }
   
    /// <summary>
    /// Builds 15 regular level buttons in a 5 by 3 grid and 3 bonus buttons in a fourth row,
    /// cloning two template objects found in the scene.
    /// </summary>
    private void ManageLevelMenu() {

        GameObject prefabLevelSelectable = GameObject.Find("SELECTABLE_LEVEL");
        GameObject prefabBonusLevelSelectable = GameObject.Find("SELECTABLE_BONUS_LEVEL");

        // A name's index i gives level number i+1, which is used both in the PlayerPrefs key
        // "level<n>.stars" and in the factory method name "CreateLevel<n>".
        List<string> firstLevelNames = new List<string>();
        firstLevelNames.Add("Warming up");
        firstLevelNames.Add("Merry-Go-Round");
        firstLevelNames.Add("Black mass");
        firstLevelNames.Add("Clockwise / Counterclockwise");
        firstLevelNames.Add("Double Trouble");
        firstLevelNames.Add("Cruchy on the Inside");
        firstLevelNames.Add("Sweeper");
        firstLevelNames.Add("Binary Star");
        firstLevelNames.Add("Spring Cleaning");
        firstLevelNames.Add("Sharp Shooter");
        firstLevelNames.Add("Upstream");
        firstLevelNames.Add("Billiards");
        firstLevelNames.Add("Crosstown Traffic");
        firstLevelNames.Add("Run Away!");
        firstLevelNames.Add("Event Horizon");

        List<string> secondLevelNames = new List<string>();
        List<int> secondLevelUnlockRequirements = new List<int>();
        secondLevelNames.Add("Pale Blue Marble");
        secondLevelNames.Add("Minefield");
        secondLevelNames.Add("Vacuum Cleaner");

        // Paired with secondLevelNames by index: the total stars needed to unlock each bonus
        // level.
        secondLevelUnlockRequirements.Add(20);
        secondLevelUnlockRequirements.Add(30);
        secondLevelUnlockRequirements.Add(40);

        
        // Each cell is a sixth of the screen width by a fifth of its height; on a 1200 by 800
        // screen that is 200 by 160.
        float width  = Camera.main.pixelWidth / 6f;
        float height = Camera.main.pixelHeight / 5f;
        
        Vector2 btnDimension = new Vector2(width, height);

        // Starts true so level 1 is always open. After each button it is recomputed from that
        // level's stars, so level n+1 opens only once level n has at least one star, or when
        // showAll is set.
        bool unlocked = true;

        float levelSelectStart = width;
        // Puts the first row two thirds of a cell below the top edge.
        float levelSelectHeight = -height * (2f / 3);

        LevelFactory levelFactory = new LevelFactory();

        int totalStars = 0;
        for (int i = 0; i < firstLevelNames.Count; i++) {
            String name = firstLevelNames[i];

            int level = i + 1;
            // Levels never played read as 0 stars.
            int stars = PlayerPrefs.GetInt("level"+ level + ".stars", 0);
            totalStars += stars;

            // Example, i = 7 on 1200 by 800: column 2, row 1, x = 200 + 2·200 = 600, y = 800 −
            // 106.7 − 160 = 533.3, truncated to 533.
            int x = i % 5;
            int y = i / 5;
            GameObject newLevel = (GameObject)Instantiate(prefabLevelSelectable,
                                                              new Vector3((int)(levelSelectStart + x * width),
                                                                          (int)(Camera.main.pixelHeight + levelSelectHeight - y * height),
                                                                          -10),
                                                              prefabLevelSelectable.transform.rotation);
            // Parenting under levelmenu makes the button show and hide with the level menu.
            newLevel.transform.parent = levelmenu.transform;
            
            GameObject go_levelNumber = newLevel.transform.Find("LevelNumber").gameObject;
            GameObject go_btn = newLevel.transform.Find("button").gameObject;

            GameObject go_stars = newLevel.transform.Find("stars").gameObject;
            GameObject go_star1 = go_stars.transform.Find("star1").gameObject;
            GameObject go_star2 = go_stars.transform.Find("star2").gameObject;
            GameObject go_star3 = go_stars.transform.Find("star3").gameObject;
                       
            if (!unlocked) {
                go_stars.SetActive(false);
                go_btn.GetComponent<tk2dSprite>().SetSprite("levelselectitemLocked");
                go_levelNumber.SetActive(false);
            } else {
                go_btn.GetComponent<tk2dSprite>().SetSprite("levelselectitem");
                go_stars.SetActive(true);
                // With stars = 2, the first two sprites are filled and the third shows a hole.
                go_star1.GetComponent<tk2dSprite>().SetSprite(stars > 0 ? "star" : "starHole");
                go_star2.GetComponent<tk2dSprite>().SetSprite(stars > 1 ? "star" : "starHole");
                go_star3.GetComponent<tk2dSprite>().SetSprite(stars > 2 ? "star" : "starHole");
                go_levelNumber.SetActive(true);
                tk2dTextMesh tm = go_levelNumber.GetComponent<tk2dTextMesh>();
                tm.text = "" + (level);
                tm.Commit();
            }
            
            tk2dTextMesh levelName = newLevel.transform.Find("LevelName").gameObject.GetComponent<tk2dTextMesh>();
            levelName.text = unlocked ? name : "";
            levelName.Commit();

            tk2dUIItem tk_btn = go_btn.GetComponent<tk2dUIItem>();
            // A disabled tk2dUIItem ignores input, and handlers plus the LevelHolder are added
            // only when unlocked, so every button that can raise OnLevelClick carries a
            // LevelHolder.
            tk_btn.enabled = unlocked;
            if (unlocked) {
                 

                tk_btn.OnDownUIItem += OnLevelDown;
                tk_btn.OnReleaseUIItem += OnLevelRelease;
                tk_btn.OnClickUIItem += OnLevelClick;

                LevelHolder levelHolder = tk_btn.gameObject.AddComponent<LevelHolder>();
                Type t = typeof(LevelFactory);

                // GetMethod finds only public methods, so a missing CreateLevel<n> yields null and
                // the Invoke call throws. Each call gets a fresh Level, and the shared
                // levelFactory's return value is cast to Level.
                MethodInfo methodInfo = t.GetMethod("CreateLevel" + level);
                levelHolder.level = (Level) methodInfo.Invoke(levelFactory, new System.Object[] { new Level()});
            }
            scaleToSmaller(newLevel, btnDimension);
            prefabLevelSelectable.SetActive(true);
            // Set after this button is built, so it decides the lock state of the next level.
            unlocked = stars > 0 || showAll;
        }
        // Applied before bonus stars are added, so the total only grows from 99.
        if (showAll) {
            totalStars = 99;
        }
        // Bonus levels are numbered 16 to 18 and sit in row 3, columns 1 to 3.
        for (int i = 0; i < secondLevelNames.Count; i++) {
            int level = 15 + i + 1;

            int stars = PlayerPrefs.GetInt("level"+ level + ".stars", 0);
            // The running total includes this bonus level's own stars and those of earlier bonus
            // levels, so stars earned on level 16 count toward level 17's threshold.
            totalStars += stars;

            int requiredPoints = secondLevelUnlockRequirements[i];
            int x = (i+1) % 5;
            int y = 3;
            GameObject newLevel = (GameObject)Instantiate(prefabBonusLevelSelectable,
                                                              new Vector3((int)(levelSelectStart + x * width),
                                                                          (int)(Camera.main.pixelHeight + levelSelectHeight  - y * height),
                                                                          -10),
                                                              prefabBonusLevelSelectable.transform.rotation);
            newLevel.transform.parent = levelmenu.transform;

            GameObject go_levelNumber = newLevel.transform.Find("LevelNumber").gameObject;
            GameObject go_levelRequirement = newLevel.transform.Find("LevelRequirement").gameObject;
            GameObject go_btn = newLevel.transform.Find("button").gameObject;

            GameObject go_stars = newLevel.transform.Find("stars").gameObject;
            GameObject go_star1 = go_stars.transform.Find("star1").gameObject;
            GameObject go_star2 = go_stars.transform.Find("star2").gameObject;
            GameObject go_star3 = go_stars.transform.Find("star3").gameObject;

            // A locked bonus button shows progress as "total/required", for example "17/20".
            if (totalStars < requiredPoints) {
                go_stars.SetActive(false);
                go_btn.GetComponent<tk2dSprite>().SetSprite("levelselectitemLocked2");
                go_levelNumber.SetActive(false);

                tk2dTextMesh tm = go_levelRequirement.gameObject.GetComponent<tk2dTextMesh>();
                tm.text = totalStars + "/" + requiredPoints;
                tm.Commit();
                
                
            } else {
                go_levelRequirement.SetActive(false);
                go_btn.GetComponent<tk2dSprite>().SetSprite("levelselectitem");
                go_stars.SetActive(true);
                go_star1.GetComponent<tk2dSprite>().SetSprite(stars > 0 ? "star" : "starHole");
                go_star2.GetComponent<tk2dSprite>().SetSprite(stars > 1 ? "star" : "starHole");
                go_star3.GetComponent<tk2dSprite>().SetSprite(stars > 2 ? "star" : "starHole");
                go_levelNumber.SetActive(true);

                tk2dTextMesh tm = go_levelNumber.GetComponent<tk2dTextMesh>();
                tm.text = "" + (level);
                tm.Commit();


            }
            
            tk2dUIItem tk_btn = go_btn.GetComponent<tk2dUIItem>();
            // Same input rule as the regular levels: only unlocked buttons react and get a
            // LevelHolder.
            tk_btn.enabled = totalStars >= requiredPoints;
            if (totalStars >= requiredPoints) {

                tk_btn.OnDownUIItem += OnLevelDown;
                tk_btn.OnReleaseUIItem += OnLevelRelease;
                tk_btn.OnClickUIItem += OnLevelClick;

                LevelHolder levelHolder = tk_btn.gameObject.AddComponent<LevelHolder>();
                Type t = typeof(LevelFactory);

                MethodInfo methodInfo = t.GetMethod("CreateLevel" + level);
                levelHolder.level = (Level) methodInfo.Invoke(levelFactory, new System.Object[] { new Level()});
            }
            scaleToSmaller(newLevel, btnDimension);
            prefabLevelSelectable.SetActive(true);
        
        }

    }

    /// <summary>
    /// Every level button shares these hover and normal sprites; release always reverts to the
    /// unlocked look.
    /// </summary>
    public void OnLevelDown(tk2dUIItem uiItem) {
        uiItem.gameObject.GetComponent<tk2dSprite>().SetSprite("levelselectitemHover");
    }

    public void OnLevelRelease(tk2dUIItem uiItem) {
        uiItem.gameObject.GetComponent<tk2dSprite>().SetSprite("levelselectitem");
    }

    public void OnLevelClick(tk2dUIItem uiItem) {

        // Static.level carries the chosen Level into the "game" scene.
        Static.level = uiItem.gameObject.GetComponent<LevelHolder>().level;
        Application.LoadLevel("game");
        SoundPlayer.play(SoundPlayer.LEVEL_SELECTED);
    }

    /// <summary>
    /// Sizes and places the background, bottom row, logo, menu buttons and back button from the
    /// camera's pixel size. It also stores the shared UI scale in Static.UI_SCALE.
    /// </summary>
    private void ManageMainMenu() {
        go_logo = GameObject.Find("Logo").gameObject;
        GameObject go_MAINMENU = GameObject.Find("MAINMENU").gameObject;
        
        go_logo_flare = go_logo.transform.Find("Flare").gameObject;
        logoFlare = go_logo_flare.GetComponent<tk2dSprite>();

        go_btnStart = mainmenu.transform.Find("btnStart").gameObject;
        go_btnOptions = mainmenu.transform.Find("btnOptions").gameObject;
        

        Vector2  canvas_dimension  = new Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight);

        // Fill scaling covers the whole screen, cropping one axis if the aspect ratios differ; the
        // background is then centred.
        scaleToFill(tk_menu_bg.gameObject, canvas_dimension);
        tk_menu_bg.gameObject.transform.position = canvas_dimension / 2;

        // The bottom row only shrinks, since its scale is capped at 1. Bounds are re-read after
        // scaling so that half the new height sits it flush on the bottom edge. Example: a row
        // 1500 wide on a 1200-pixel screen scales to 0.8.
        Bounds b = bottomRow.GetComponent<BoxCollider>().bounds;
        float bottomRowScale = Mathf.Min(1f, canvas_dimension.x / b.size.x);
        bottomRow.transform.localScale = new Vector3(bottomRowScale, bottomRowScale, 1f);
        b = bottomRow.GetComponent<BoxCollider>().bounds;
        bottomRow.transform.localPosition = new Vector3(canvas_dimension.x/2, b.extents.y, -1f);
        
        tk2dUIItem zalreniaItem = bottomRow.transform.Find("zalrenia").gameObject.GetComponent<tk2dUIItem>();
        tk2dUIItem faceItem = bottomRow.transform.Find("face").gameObject.GetComponent<tk2dUIItem>();

        zalreniaItem.OnDownUIItem += OnZalreniaDown;
        zalreniaItem.OnReleaseUIItem += OnZalreniaRelease;
        zalreniaItem.OnClickUIItem += OnZalreniaClick;
        
        faceItem.OnDownUIItem += OnFaceDown;
        faceItem.OnReleaseUIItem += OnFaceRelease;
        faceItem.OnClickUIItem += OnFaceClick;
        

        // The logo fits within two thirds of the screen on each axis, and 0.75 of that fit becomes
        // the UI scale for the menu and back button. Example: a 900 by 300 logo on 1200 by 800
        // fits at min(0.889, 1.78) = 0.889, giving a UI scale of 0.667.
        float logoScale = scaleToSmaller(go_logo, new Vector2(canvas_dimension.x * 2/ 3, canvas_dimension.y * 2/ 3)) * 0.75f;

        Static.UI_SCALE = logoScale;


        // Anchors the logo at the top centre; its bounds are measured after this move and its
        // scaling.
        go_logo.transform.localPosition = new Vector3(canvas_dimension.x / 2, canvas_dimension.y, go_logo.transform.position.z);
        Bounds logoBounds = Util.getBounds(go_logo);
        Bounds menuBounds = Util.getBounds(go_MAINMENU);

        
        
        go_MAINMENU.transform.localScale = new Vector3(logoScale, logoScale, 1f);
        // Places the button menu below the logo, 95% of the logo's height under the logo's
        // position.
        go_MAINMENU.transform.localPosition = new Vector3(canvas_dimension.x / 2,
                                                            go_logo.transform.localPosition.y - logoBounds.size.y * 0.95f,
                                                            go_MAINMENU.transform.position.z);

        // Back button at the bottom centre of the screen.
        go_backButton.transform.localPosition = new Vector3(canvas_dimension.x / 2,0,go_backButton.transform.position.z);
        

           
        // Resolved here because Start subscribes to startButton right after this method returns.
        startButton = go_btnStart.GetComponent<tk2dUIItem>();
        
        go_backButton.transform.localScale = new Vector3(logoScale, logoScale, 1f);

    }

    void OnZalreniaDown(tk2dUIItem item) {
        item.gameObject.GetComponent<tk2dSprite>().SetSprite("btnZALRENIALinkDown");
    }

    void OnZalreniaRelease(tk2dUIItem item) {
        item.gameObject.GetComponent<tk2dSprite>().SetSprite("btnZALRENIALink");
    }

    /// <summary>
    /// Opens a fixed external page in the system browser.
    /// </summary>
    void OnZalreniaClick(tk2dUIItem item) {
        Application.OpenURL("http://www.sponsor.example/");
    }

    void OnFaceDown(tk2dUIItem item) {
        item.gameObject.GetComponent<tk2dSprite>().SetSprite("btnLikeOnFacebookDown");
    }

    void OnFaceRelease(tk2dUIItem item) {
        item.gameObject.GetComponent<tk2dSprite>().SetSprite("btnLikeOnFacebook");
    }

    /// <summary>
    /// Opens a fixed external like page in the system browser.
    /// </summary>
    void OnFaceClick(tk2dUIItem item) {
        Application.OpenURL("http://www.facebook.com/plugins/like.php?href=http%3A%2F%2Fwww.sponsor.example%2Fshootingstars&send=false&layout=standard&width=450&show_faces=false&font=arial&colorscheme=light&action=like&height=35");
    }
    private void scale(GameObject sprite, Vector2 dimension) {
        scaleToFill(sprite, dimension);
    }
    /// <summary>
    /// Fits the object inside dimension while keeping its aspect ratio, using the smaller axis
    /// ratio, and returns that scale. Example: bounds 400 by 100 into 200 by 160 gives min(0.5,
    /// 1.6) = 0.5.
    /// </summary>
    private float scaleToSmaller(GameObject sprite, Vector2 dimension) {
        
        Bounds b = Util.getBounds(sprite);
        float scale = Math.Min(dimension.x / b.size.x, dimension.y / b.size.y);
        sprite.transform.localScale = new Vector3(scale, scale, 1f);
        return scale;
      
    }
    /// <summary>
    /// Uses the larger axis ratio, so both axes reach at least dimension and one may overflow.
    /// </summary>
    private void scaleToFill(GameObject sprite, Vector2 dimension) {
        Bounds b = Util.getBounds(sprite);
        float scale = Math.Max(dimension.x / b.size.x, dimension.y / b.size.y);
        sprite.transform.localScale = new Vector3(scale, scale, 1f);
    }

	/// <summary>
	/// Each frame the flare's alpha moves by a random step in [-0.05, 0.05), clamped to [0.5, 1].
	/// Its angle advances at one unit per second and reverses direction at 0 and 5, with overshoot
	/// clamped back to the limit before it is passed to Util.rotate.
	/// </summary>
	void Update () {
        float alpha = UnityEngine.Random.value * 0.1F - 0.05F;
        logoFlare.color = new Color(1, 1, 1, Mathf.Min(1F, Mathf.Max(0.5F, logoFlare.color.a + alpha))); 

        flareAngle += flareDirection * Time.deltaTime;   
        if (flareAngle > 5F) {
            flareDirection = -flareDirection;
            flareAngle = 5F;
        } else if (flareAngle < 0F) {
            flareDirection = -flareDirection;
            flareAngle = 0F;
        }
        Util.rotate(go_logo_flare, flareAngle);
	}
}
