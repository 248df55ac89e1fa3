/*
 * Lays out and draws the in-level menu for a level. initialize gets the level from the scene's
 * Startup object and writes its name into a text mesh. It sizes the rules panel and stripe to the
 * camera and records each goal amount with the screen position of its planet icon. OnGUI draws
 * those amounts at the recorded spots, texts from Static.level, and a button row chosen by
 * beforePlay. initialize must run first, since it sets the startup reference the buttons call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameMenu : MonoBehaviour {
	
	public GUIStyle rulesStyle,
					winRuleStyle,
					levelNameStyle,
					startStyle2C,
					menuStyle,
					resumeStyle,
					retryStyle;
	
	private Startup startup;
	/// <summary>
	/// Chooses the button row: true shows main menu and start, false shows retry, main menu and
	/// resume.
	/// </summary>
	public bool beforePlay=false;
	/// <summary>
	/// One entry per visible goal icon, index-aligned with amounts: first the three ruleplanet
	/// icons, then the three targetplanet icons when a second goal exists.
	/// </summary>
	private List<Vector3> rulePositions = new List<Vector3>();
	private List<String> amounts = new List<String>();
	
	public void initialize() {
		float width = Camera.main.pixelWidth;
		float height = Camera.main.pixelHeight;
		
		// Rebuilt on each call so repeated initialization does not append duplicate positions and
		// amounts.
		rulePositions = new List<Vector3>();
		amounts = new List<String>();
		
		startup = (Startup)FindObjectOfType(typeof(Startup));
		Level level = startup.level;
		
		GameObject rules = transform.Find("rules").gameObject;
		GameObject stripe = transform.Find("stripe").gameObject;
		GameObject levelName = transform.Find("level name").gameObject;
		
		tk2dTextMesh text = levelName.GetComponent<tk2dTextMesh>();
		text.text = level.name;
		text.Commit();
		levelName.transform.localPosition = new Vector3(width/2,height*0.9f,-1);

		// Fits the rules panel into half the width and 17.5 percent of the height; for a 1024x768
		// camera scale is min(0.731, 0.448) = 0.448 and the font size becomes 28.
		float scale = Mathf.Min((width/2)/700, (height*0.175f)/300);
		winRuleStyle.fontSize = (int)(64*scale);
		
		rules.transform.localPosition = new Vector3(width*3/4,height*0.6f,-1);
		rules.transform.localScale = new Vector3(scale,scale,0);		
		stripe.transform.localPosition = new Vector3(width/2,height/2,0);
		stripe.transform.localScale = new Vector3(width/512,(height*0.6f)/166,0);
		

		int ruleAmountMin = level.levelGoalSet.oneStarGoals[0].planetAmount;
		int ruleAmountMiddle = level.levelGoalSet.twoStarGoals[0].planetAmount;
		int ruleAmountMax = level.levelGoalSet.threeStarGoals[0].planetAmount;
		// When the one-star and two-star amounts match, both show a dash, so goals 3, 3, 5 display
		// as "-", "-", "5".
		amounts.Add( ruleAmountMin==ruleAmountMiddle ? "-" :""+ruleAmountMin);
		amounts.Add( ruleAmountMin==ruleAmountMiddle ? "-" :""+ruleAmountMiddle);
		amounts.Add(""+ruleAmountMax);
		
		if (level.levelGoalSet.oneStarGoals.Count>1) {
			ruleAmountMin = level.levelGoalSet.oneStarGoals[1].planetAmount;
			ruleAmountMiddle = level.levelGoalSet.twoStarGoals[1].planetAmount;
			ruleAmountMax = level.levelGoalSet.threeStarGoals[1].planetAmount;
			amounts.Add( ruleAmountMin==ruleAmountMiddle ? "-" :""+ruleAmountMin);
			amounts.Add( ruleAmountMin==ruleAmountMiddle ? "-" :""+ruleAmountMiddle);
			amounts.Add(""+ruleAmountMax);
		}
		
		// A goal with zero or several planet types gets the generic icon; otherwise the icon
		// follows its single type.
		String[] planetIcons = new String[level.levelGoalSet.oneStarGoals.Count];
		for (int i=0; i<level.levelGoalSet.oneStarGoals.Count; i++) {
			if (level.levelGoalSet.oneStarGoals[i].planetTypes.Count > 1) {
				planetIcons[i]="iconPlanet";
			} else if (level.levelGoalSet.oneStarGoals[i].planetTypes.Count==0) {
				planetIcons[i]="iconPlanet";
			} else if (level.levelGoalSet.oneStarGoals[i].planetTypes[0] == Planet.PlanetType.BLACK_PLANET) {
				planetIcons[i]="iconPlanetBlack";
			} else if (level.levelGoalSet.oneStarGoals[i].planetTypes[0] == Planet.PlanetType.GAS_PLANET) {
				planetIcons[i]="iconPlanetGas";
			} else if (level.levelGoalSet.oneStarGoals[i].planetTypes[0] == Planet.PlanetType.ROCK_PLANET) {
				planetIcons[i]="iconPlanetRock";
			}
		}
		
		Vector3 v = rules.transform.localPosition;
		for (int i=0; i<3; i++) {
			tk2dSprite rulePlanet = rules.transform.Find("ruleplanet"+(i+1)).gameObject.GetComponent<tk2dSprite>();
			rulePlanet.SetSprite(planetIcons[0]);
			Vector3 v2 = rulePlanet.gameObject.transform.localPosition;
			// Maps the icon's local offset into the panel's scaled space; OnGUI later measures y
			// from the top by taking height minus this value.
			rulePositions.Add(new Vector3(v.x+v2.x*scale,v.y+v2.y*scale,-1));
		}
		for (int i=0; i<3; i++) {
			tk2dSprite targetPlanet = rules.transform.Find("targetplanet"+(i+1)).gameObject.GetComponent<tk2dSprite>();
			// With a single goal the target icons are hidden and add no positions, matching the
			// three amounts.
			if (planetIcons.Length < 2) {
				targetPlanet.gameObject.SetActive(false);
			} else {
				targetPlanet.SetSprite(planetIcons[1]);
				Vector3 v2 = targetPlanet.gameObject.transform.localPosition;
				rulePositions.Add(new Vector3(v.x+v2.x*scale,v.y+v2.y*scale,-1));
			}
		}
	}
	
	void OnGUI() {
		float width = Camera.main.pixelWidth;
		float height = Camera.main.pixelHeight;
		
		GUI.Label(new Rect(width/2,height*0.05f,1,1), "Level "+Static.level.levelNumber, levelNameStyle);
		
		GUI.Label(new Rect(width*0.055f,height*0.3f,width*0.55f,50), Static.level.rulesText, rulesStyle);
		for (int i=0; i<rulePositions.Count; i++) {
			Vector3 v = rulePositions[i];
			// Each amount is drawn at its icon's recorded position, converted to GUI coordinates
			// that grow downward.
			GUI.Label(new Rect(v.x,height-v.y,10,10), amounts[i], winRuleStyle);
		}
		
		GUI.Label(new Rect(width/2,height*0.5f,1,1), Static.level.tutorialHeading, levelNameStyle);
		GUI.Label(new Rect(width*0.055f,height*0.55f,width*0.89f,50), Static.level.tutorialText, rulesStyle);
			
		if (beforePlay) {
			
			// 338 + 10 + 676 = 1024, so the two buttons span the full screen width at any width.
			float DEFAULT_WIDTH = 1023.99f;
			float scale = width/DEFAULT_WIDTH;
			
			float buttonWidth = 338*scale;
			float buttonWidthLong = 676*scale;
			float buttonHeight = 101*scale;
			float space = 10*scale;
			
			if (GUI.Button(new Rect(0,height-buttonHeight,buttonWidth,buttonHeight), "", menuStyle)) {
				SoundPlayer.play(SoundPlayer.MENU_BACKWARD);
				Application.LoadLevel("mainmenu");
			}
			if (GUI.Button(new Rect(buttonWidth+space,height-buttonHeight,buttonWidthLong,buttonHeight), "", startStyle2C)) {
				startup.onStart();
			}
			
		} else {
			
			// Three 338-wide buttons with two 10-wide gaps total 1034, so this row also spans the
			// full screen width.
			float DEFAULT_WIDTH = 1033.98f;
			float scale = width/DEFAULT_WIDTH;
			
			float buttonWidth = 338*scale;
			float buttonHeight = 101*scale;
			float space = 10*scale;
			
			if (GUI.Button(new Rect(0,height-buttonHeight,buttonWidth,buttonHeight), "", retryStyle)) {
				startup.OnRetryClicked();
			}	
			if (GUI.Button(new Rect(buttonWidth+space,height-buttonHeight,buttonWidth,buttonHeight), "", menuStyle)) {
				SoundPlayer.play(SoundPlayer.MENU_BACKWARD);
				Application.LoadLevel("mainmenu");
			}
			if (GUI.Button(new Rect((buttonWidth+space)*2,height-buttonHeight,buttonWidth,buttonHeight), "", resumeStyle)) {
				startup.OnResumeClicked();
			}
		}
	}
}
