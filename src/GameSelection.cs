/*
 * Runs the game-mode selection menu: four mode buttons laid out in a fixed 1024x768 design space,
 * scaled and letterboxed to the real screen, plus a back button that slides into place. Start
 * computes the scale, then reads saved progress to lock buttons and to work out the digits and
 * positions of each mode's diamond counter. Each frame, Update polls touch or mouse. That polling
 * also calls preSelectLevel when a press starts and postSelectLevel when it ends, and a mode's
 * scene loads only when press and release land on the same unlocked button. OnGUI draws the menu
 * from the state these methods leave behind.
 */
using System;
using UnityEngine;

public class GameSelection : MonoBehaviour {
	private const int numberButtons = 4;
	/// <summary>
	/// Lock flag per button, indexed like textureRects. getGameStatusInfo overwrites all four
	/// entries in Start, so values set in the Inspector do not survive.
	/// </summary>
	public bool[] locked = new bool[numberButtons];
	public Texture2D BackgroundTexture;
	public Texture2D[] UnlockedTexture;
	public Texture2D[] LockedTexture;
	public Texture2D indicatorTexture1;
	public Texture2D indicatorTexture2;
	private Rect indicatorRect1;
	private Rect indicatorRect2;
	/// <summary>
	/// Button rectangles in 1024x768 design units, used both for drawing and for hit tests: index 0
	/// is the large upper button, and 1 to 3 are the smaller row below it.
	/// </summary>
	private Rect[] textureRects = new Rect[numberButtons];
	/// <summary>
	/// Button currently under a held pointer, or -1. GetTouch clears it on any frame with no input.
	/// </summary>
	private int selectedLevelIndex = -1;
	private int indicator1X = 756;
	private int indicator1Y = 88;
	private int indicator1W = 250;
	private int indicator2X = 108;
	private int indicator2Y = 565;
	private int indicator2W = 250;
	/// <summary>
	/// Pointer position, converted to design units by Update; only meaningful while touch is true.
	/// </summary>
	private Vector2 c;
	private bool touch;
	/// <summary>
	/// Valors per escalar els grafics segons el tamany de la pantalla
	/// </summary>
	private Matrix4x4 scaledMatrix = Matrix4x4.identity;
	private float screenScale = 1;
	/// <summary>
	/// Letterbox margins in screen pixels. Start sets at most one of them; the other stays 0.
	/// </summary>
	private float offsetWidth;
	private float offsetHeight;
	/*
	 * Booleà per evitar multiples clicks a la mateixa pantalla.
	 */
	private bool buttonPresed;
	/*
	 * Variables per la posició del botó 'BACK'
	 */
	private int buttonBackWidth;
	private int buttonBackHeight;
	private int buttonBackX;
	private int buttonBackY;
	private Rect buttonBackPos;
	private Rect buttonBackInitial;
	private Rect buttonBackFinal;
	public GUIStyle backStyle;
	public Texture2D yellowDiamondOn;
	public Texture2D slash;
	public Texture2D mult;
	public Texture2D[] UnlockedNumbers = new Texture2D[10];

	/// <summary>
	/// Button where the current press began, or -1. postSelectLevel loads a mode only if the
	/// release lands on this same button.
	/// </summary>
	private int preSelectedLevel = -1;

	private int adventureYellowDiamonds;
	private int racingYellowDiamonds;
	private int survivalYellowDiamonds;
	private int mathsYellowDiamonds;
	
	private Rect survivalCounterDiamond;
	private Rect survivalCounterMult;
	private Rect survivalCounterNumber1;
	private Rect survivalCounterNumber2;
	private Rect survivalCounterNumber3;
	/// <summary>
	/// Digit indices into UnlockedNumbers, most significant first. Each must stay within 0..9
	/// because that array has ten entries.
	/// </summary>
	private int survivalCounterNumber1Index;
	private int survivalCounterNumber2Index;
	private int survivalCounterNumber3Index;
	/// <summary>
	/// These flags decide whether the second and third survival digits are drawn, so short records
	/// show no leading zeros.
	/// </summary>
	private bool doSurvivalCounterNumber2;
	private bool doSurvivalCounterNumber3;
	
	private Rect mathsCounterDiamond;
	private Rect mathsCounterMult;
	private Rect mathsCounterNumber1;
	private Rect mathsCounterNumber2;
	private Rect mathsCounterNumber3;
	private int mathsCounterNumber1Index;
	private int mathsCounterNumber2Index;
	private int mathsCounterNumber3Index;
	private bool doMathsCounterNumber2;
	private bool doMathsCounterNumber3;
	
	private Rect racingCounterDiamond;
	private Rect racingCounterSlash;
	private Rect racingCounterNumber1;
	private Rect racingCounterNumber2;
	private Rect racingCounterNumber3;
	private Rect racingCounterNumber4;
	private int racingCounterNumber1Index;
	private int racingCounterNumber2Index;
	
	private Rect adventureCounterDiamond;
	private Rect adventureCounterSlash;
	private Rect adventureCounterNumber1;
	private Rect adventureCounterNumber2;
	private Rect adventureCounterNumber3;
	private Rect adventureCounterNumber4;
	private Rect adventureCounterNumber5;
	private Rect adventureCounterNumber6;
	private int adventureCounterNumber1Index;
	private int adventureCounterNumber2Index;
	private int adventureCounterNumber3Index;
	

	void Start () {
		/*
		 * Automatic Scaling. If ratio is greater than 1.33 (4/3) scaled with height else scaled with width.
		 */
		if (((float)Screen.width / (float)Screen.height) > 1.3333333f) {
			// Wider screens fit the height. At 1280x720: scale = 720/768 = 0.9375 and offsetWidth
			// = (1280 - 960) * 0.5 = 160, giving side bars.
			screenScale = (float)Screen.height / 768.0f;
			offsetWidth = (Screen.width - 1024*screenScale)*0.5f;
		}
		else {
			// Narrower screens fit the width. At 1024x1024: scale = 1 and offsetHeight = (1024 -
			// 768) * 0.5 = 128, giving bars above and below.
			screenScale = (float)Screen.width / 1024.0f;
			offsetHeight = (Screen.height - 768*screenScale)*0.5f;
		}
		// Scale is applied before the translation, so design point (x, y) lands at (offsetWidth +
		// x*scale, offsetHeight + y*scale).
		scaledMatrix.SetTRS(new Vector3(offsetWidth, offsetHeight, 0), Quaternion.identity, new Vector3 (screenScale, screenScale, 1.0f));
		// col textures positions initializations.
		textureRects [0] = new Rect (256,40,512,379);
		textureRects [1] = new Rect (50,400,208,161);
		textureRects [2] = new Rect (408,450,208,161);
		textureRects [3] = new Rect (766,400,208,161);
		
		// Progress is read only here, so locks and counters show the state at scene start and are
		// not refreshed while the menu is open.
		getGameStatusInfo();
		
		// Posiciones del botón 'BACK' al principio y al final y animación para actualizar su posición con el tiempo.
		buttonBackWidth = 170;
		buttonBackHeight = 85;
		// Centres the button on the design width: 512 - 85 = 427.
		buttonBackX = 512-buttonBackWidth/2;
		buttonBackY = 650;
		
		// Starts 50 units below the visible bottom edge. Adding offsetHeight/screenScale accounts
		// for a bottom bar, which lets the visible area extend past 768 in design units.
		buttonBackPos = new Rect(buttonBackX, 768+offsetHeight/screenScale+50, buttonBackWidth, buttonBackHeight);
		buttonBackInitial = new Rect(buttonBackX, 768+offsetHeight/screenScale+50, buttonBackWidth, buttonBackHeight);
		buttonBackFinal = new Rect(buttonBackX, buttonBackY, buttonBackWidth, buttonBackHeight);
		// iTween interpolates the Rect from below the screen up to y = 650 over 1.5 seconds,
		// passing each step to MoveBackButton by name.
		iTween.ValueTo(gameObject, iTween.Hash("from", buttonBackInitial, "to", buttonBackFinal, "onupdate", "MoveBackButton", 
												"easetype", "easeInOutExpo", "time", 1.5f));
		// Indicators.
		indicatorRect1 = new Rect(indicator1X , indicator1Y, indicator1W, indicator1W*0.70454545f); // 250 x 176
		indicatorRect2 = new Rect(indicator2X, indicator2Y, indicator2W, indicator2W*0.661157f);
	}
	
	private void getGameStatusInfo () {
		// Buttons 0 and 1 are always unlocked. Button 2 needs at least 20 yellow diamonds in world
		// 1, and button 3 at least 18 in world 2.
		locked [0] = false;
		locked [1] = false;
		
		if (DataManager.getYellowDiamondsWorld(1) >= 20) {
			locked[2] = false;
		}
		else {
			locked[2] = true;
		}
	
		if (DataManager.getYellowDiamondsWorld(2) >= 18) {
			locked[3] = false;
		}
		else {
			locked[3] = true;
		}
		
		/*
		 * Posició dels diamants per NIVELL AVENTURA.
		 */
		adventureCounterDiamond = new Rect(372, 419, 40, 40);
		// Counter pieces are chained left to right 30 units apart, 10 units above the 40-unit
		// diamond icon, so the 60-unit digit images overlap their neighbours.
		adventureCounterNumber1 = new Rect (adventureCounterDiamond.x+40, adventureCounterDiamond.y-10, 60, 60);
		adventureCounterNumber2 = new Rect (adventureCounterNumber1.x+30, adventureCounterDiamond.y-10, 60, 60);
		adventureCounterNumber3 = new Rect (adventureCounterNumber2.x+30, adventureCounterDiamond.y-10, 60, 60);
		adventureCounterSlash = new Rect (adventureCounterNumber3.x+30, adventureCounterDiamond.y-10, 60, 60);
		adventureCounterNumber4 = new Rect (adventureCounterSlash.x+30, adventureCounterDiamond.y-10, 60, 60);
		adventureCounterNumber5 = new Rect (adventureCounterNumber4.x+30, adventureCounterDiamond.y-10, 60, 60);
		adventureCounterNumber6 = new Rect (adventureCounterNumber5.x+30, adventureCounterDiamond.y-10, 60, 60);
		
		adventureYellowDiamonds = DataManager.getYellowDiamondsWorld(1) + DataManager.getYellowDiamondsWorld(2) + DataManager.getYellowDiamondsWorld(3); //chapu
		// Splits the three-world total into three digits; 47 gives 0, 4, 7. Unlike the survival
		// and maths counters, the leading zero is drawn.
		adventureCounterNumber1Index = adventureYellowDiamonds/100;
		adventureCounterNumber2Index = (adventureYellowDiamonds%100)/10;
		adventureCounterNumber3Index = adventureYellowDiamonds%10;
		
		/*
		 * Posició dels diamants per NIVELL RACING.
		 */
		racingCounterDiamond = new Rect(50, 561, 40, 40);
		racingCounterNumber1 = new Rect (racingCounterDiamond.x+40, racingCounterDiamond.y-10, 60, 60);
		racingCounterNumber2 = new Rect (racingCounterNumber1.x+30, racingCounterDiamond.y-10, 60, 60);
		racingCounterSlash = new Rect (racingCounterNumber2.x+30, racingCounterDiamond.y-10, 60, 60);
		racingCounterNumber3 = new Rect (racingCounterSlash.x+30, racingCounterDiamond.y-10, 60, 60);
		racingCounterNumber4 = new Rect (racingCounterNumber3.x+30, racingCounterDiamond.y-10, 60, 60);
		
		// Outside test mode, the count comes from getHalfRacingDiamonds until world 3 holds 30
		// yellow diamonds. After that, or in test mode, getAllRacingDiamonds is used.
		if (DataManager.getYellowDiamondsWorld(3) < 30 && !StaticManager.gameManagerScript.testMode) {
			racingYellowDiamonds = DataManager.getHalfRacingDiamonds(); //chapu
		}
		else {
			racingYellowDiamonds = DataManager.getAllRacingDiamonds();
		}
		
		// Always two digits: 9 gives 0 and 9.
		racingCounterNumber1Index = racingYellowDiamonds/10;
		racingCounterNumber2Index = racingYellowDiamonds%10;
		
		/*
		 * Posició dels diamants per NIVELL SURVIVAL.
		 */
		survivalYellowDiamonds = DataManager.getSurvivalRecord(); //chapu
		
		// The digit count picks the diamond's x, moving it 15 units left per extra digit. A record
		// of 7 puts it at x 453 with one digit; 42 puts it at x 438 showing 4 and 2.
		if (survivalYellowDiamonds < 10) {
			survivalCounterDiamond = new Rect (453,611,40,40);				
			survivalCounterNumber1Index = survivalYellowDiamonds;
		}
		else if (survivalYellowDiamonds < 100) {
			survivalCounterDiamond = new Rect (438,611,40,40);
			doSurvivalCounterNumber2 = true;
			survivalCounterNumber1Index = survivalYellowDiamonds/10;
			survivalCounterNumber2Index = survivalYellowDiamonds%10;
		}
		else {
			// Records above 999 show only their last three digits: 1234 becomes 234, drawn from x
			// 423.
			survivalYellowDiamonds = survivalYellowDiamonds%1000;
			survivalCounterDiamond = new Rect (423,611,40,40);
			doSurvivalCounterNumber2 = true;
			doSurvivalCounterNumber3 = true;
			survivalCounterNumber1Index = survivalYellowDiamonds/100;
			survivalCounterNumber2Index = (survivalYellowDiamonds%100)/10;
			survivalCounterNumber3Index = survivalYellowDiamonds%10;
		}
		
		// These rects are built after the branch because they chain from the diamond x chosen
		// above.
		survivalCounterMult = new Rect(survivalCounterDiamond.x + 40, survivalCounterDiamond.y, 40, 40);
		survivalCounterNumber1 = new Rect (survivalCounterMult.x+30, survivalCounterDiamond.y-10, 60, 60);
		survivalCounterNumber2 = new Rect (survivalCounterNumber1.x+30, survivalCounterDiamond.y-10, 60, 60);
		survivalCounterNumber3 = new Rect (survivalCounterNumber2.x+30, survivalCounterDiamond.y-10, 60, 60);
		
		
		/*
		 * Posició dels diamants per NIVELL MATEMÁTICO.
		 */
		mathsYellowDiamonds = DataManager.getMathDiamonds(); //chapu
		
		// Same layout rule as survival, starting from x 811 and moving 15 units left per extra
		// digit.
		if (mathsYellowDiamonds < 10) {
			mathsCounterDiamond = new Rect (811, 561, 40, 40);
			mathsCounterNumber1Index = mathsYellowDiamonds;
		}
		else if (mathsYellowDiamonds < 100) {
			mathsCounterDiamond = new Rect (796, 561, 40, 40);
			doMathsCounterNumber2 = true;
			mathsCounterNumber1Index = mathsYellowDiamonds/10;
			mathsCounterNumber2Index = mathsYellowDiamonds%10;
		}
		else {
			mathsYellowDiamonds = mathsYellowDiamonds%1000;
			mathsCounterDiamond = new Rect (781, 561, 40, 40);
			doMathsCounterNumber2 = true;
			doMathsCounterNumber3 = true;
			mathsCounterNumber1Index = mathsYellowDiamonds/100;
			mathsCounterNumber2Index = (mathsYellowDiamonds%100)/10;
			mathsCounterNumber3Index = mathsYellowDiamonds%10;
		}
		
		mathsCounterMult = new Rect(mathsCounterDiamond.x + 40, mathsCounterDiamond.y, 40, 40);
		mathsCounterNumber1 = new Rect (mathsCounterMult.x+30, mathsCounterDiamond.y-10, 60, 60);
		mathsCounterNumber2 = new Rect (mathsCounterNumber1.x+30, mathsCounterDiamond.y-10, 60, 60);
		mathsCounterNumber3 = new Rect (mathsCounterNumber2.x+30, mathsCounterDiamond.y-10, 60, 60);
	}
	
	/// <summary>
	/// iTween calls this on every tween step. OnGUI reads buttonBackPos, so the button slides in.
	/// </summary>
	private void MoveBackButton(Rect newCoordinates) {
		this.buttonBackPos = newCoordinates;
	}
			
	void Update () {
		// GetTouch returns raw screen pixels and, along the way, runs press and release handling.
		// The stored c is then converted for the hit test in OnGUI.
		touch = GetTouch(out c);
		c = CoordScreen(c);
	} 
	
	void OnGUI () {
		// The background is sized to the whole screen, margins included. Everything after the
		// matrix line is laid out in 1024x768 design units.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BackgroundTexture, ScaleMode.ScaleAndCrop);
		GUI.matrix = scaledMatrix;
		GUI.DrawTexture(indicatorRect1, indicatorTexture1);
		GUI.DrawTexture(indicatorRect2, indicatorTexture2);
		for (int i=0;i<numberButtons;i++) {
			if (locked[i]) {
				GUI.DrawTexture(textureRects[i],LockedTexture[i]);
			}
			else if (i == selectedLevelIndex && i == this.preSelectedLevel){
				// highlight selected texture
				GUI.color = Color.gray; 
				// The greyed image and the counter appear only when the button is both under the
				// held pointer and where the press began, so dragging onto another button does not
				// highlight it.
				GUI.DrawTexture(textureRects[i], UnlockedTexture[i]);
				// Colour is reset so the counter and any later buttons draw untinted.
				GUI.color = Color.white;
				switch (i) {
				case 0:
					GUI.DrawTexture(adventureCounterDiamond,yellowDiamondOn);
					GUI.DrawTexture(adventureCounterNumber1,UnlockedNumbers[adventureCounterNumber1Index]);
					GUI.DrawTexture(adventureCounterNumber2,UnlockedNumbers[adventureCounterNumber2Index]);
					GUI.DrawTexture(adventureCounterNumber3,UnlockedNumbers[adventureCounterNumber3Index]);
					GUI.DrawTexture(adventureCounterSlash,slash);
					GUI.DrawTexture(adventureCounterNumber4,UnlockedNumbers[1]);
					GUI.DrawTexture(adventureCounterNumber5,UnlockedNumbers[0]);
					GUI.DrawTexture(adventureCounterNumber6,UnlockedNumbers[8]);
					break;
				case 1:
					GUI.DrawTexture(racingCounterDiamond,yellowDiamondOn);
					GUI.DrawTexture(racingCounterNumber1,UnlockedNumbers[racingCounterNumber1Index]);
					GUI.DrawTexture(racingCounterNumber2,UnlockedNumbers[racingCounterNumber2Index]);
					GUI.DrawTexture(racingCounterSlash,slash);
					GUI.DrawTexture(racingCounterNumber3,UnlockedNumbers[2]);
					GUI.DrawTexture(racingCounterNumber4,UnlockedNumbers[4]);
					break;
				case 2:
					GUI.DrawTexture(survivalCounterDiamond, yellowDiamondOn);
					GUI.DrawTexture(survivalCounterMult, mult);
					GUI.DrawTexture(survivalCounterNumber1, UnlockedNumbers[survivalCounterNumber1Index]);
					if (doSurvivalCounterNumber2) {
						GUI.DrawTexture(survivalCounterNumber2, UnlockedNumbers[survivalCounterNumber2Index]);
					}
					if (doSurvivalCounterNumber3) {
						GUI.DrawTexture(survivalCounterNumber3, UnlockedNumbers[survivalCounterNumber3Index]);
					}
					break;
				case 3:
					GUI.DrawTexture(mathsCounterDiamond, yellowDiamondOn);
					GUI.DrawTexture(mathsCounterMult, mult);
					GUI.DrawTexture(mathsCounterNumber1, UnlockedNumbers[mathsCounterNumber1Index]);
					if (doMathsCounterNumber2) {
						GUI.DrawTexture(mathsCounterNumber2, UnlockedNumbers[mathsCounterNumber2Index]);
					}
					if (doMathsCounterNumber3) {
						GUI.DrawTexture(mathsCounterNumber3, UnlockedNumbers[mathsCounterNumber3Index]);
					}
					break;
				}
			}
			else {
				GUI.DrawTexture(textureRects[i], UnlockedTexture[i]);
			}
		}
		
		// Rechecked on every pressed frame: hovering an unlocked button selects it, and moving off
		// the selected button clears it. Locked buttons are never selected here.
		if (touch) {
			for (int i=0;i<numberButtons;i++) {
				if (!locked[i] && textureRects[i].Contains(c)) {
					SelectedLevel(i);
				}
				else {
					if (i == selectedLevelIndex) {
						SelectedLevel(-1);
					}
				}
			}
		}
		
		/*
		 * Botó 'BACK'.
		 */ 
		if (GUI.Button(buttonBackPos, "", this.backStyle) && !this.buttonPresed ) {
			this.buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			Application.LoadLevel("Presentation");
		}
		
		// Called last in the pass, while the scaled matrix is still set.
		StaticManager.gameManagerScript.infoPanel();
	} 
	
	/*
	 * Detecta quin nivell és visualitzat amb la TOUCH FINGER o amb el CLICK DEL MOUSE. (JOC APRIETO)
	 */
	private void preSelectLevel (Vector2 c) {
		// Runs when a press starts. A locked button under the pointer shows a message instead of
		// being recorded, and the text depends on liteVersion.
		for (int i=0;i<numberButtons;i++) {
			if (!locked[i] && textureRects[i].Contains(c)) {
				this.preSelectedLevel = i;
			}
			else if (locked[i] && textureRects[i].Contains(c)) {
				if (StaticManager.gameManagerScript.liteVersion) StaticManager.gameManagerScript.showInfoPanel("Only in Full Version.");
				else StaticManager.gameManagerScript.showInfoPanel("Locked MiniGame.");
			}
		}
	}
	
	/*
	 * Detecta si el mateix nivell és visualitzat presionat quan hem aixecat el dit o el click del mouse. (JOC APRIETO)
	 */
	private void postSelectLevel (Vector2 c) {
		// Runs on release. It needs the release inside the rect where the press began and no scene
		// load already started; any other release clears the recorded press.
		if (this.preSelectedLevel != -1 && textureRects[preSelectedLevel].Contains(c) && !this.buttonPresed) {
			this.buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			switch (this.preSelectedLevel) {
				case 0:
					StaticManager.gameManagerScript.selectGameType(GameType.adventure);
					Application.LoadLevel("WorldSelection");
					break;
				case 1:
					StaticManager.gameManagerScript.selectGameType(GameType.racing);
					Application.LoadLevel("RacingSelection");
					break;
				case 2:
					StaticManager.gameManagerScript.selectGameType(GameType.survival);
					// Only the survival case also switches the game state to loadScene before
					// loading Preload.
					StaticManager.gameManagerScript.changeState(GameState.loadScene);
					Application.LoadLevel("Preload");
					break;
				case 3:
					StaticManager.gameManagerScript.selectGameType(GameType.mathematical);
					Application.LoadLevel("Preload");
					break;
			}
		}
		else {
			this.preSelectedLevel = -1;
		}
	}
	
	
	private void SelectedLevel (int i) {
		selectedLevelIndex = i;
	}
	

	/// <summary>
	/// Touch is read first. If the mouse is held or just released, mouse coordinates overwrite c.
	/// Press start and release pass design coordinates to the select methods, but the returned c
	/// stays in screen pixels.
	/// </summary>
	private bool GetTouch (out Vector2 c){
		c = new Vector2();
		bool pressed = false;
		/*
		 * Cercar en dispositiu mobil.
		 */
		if (Input.touchCount >0){
			pressed = true;
			c.x = Input.touches[0].position.x;
			c.y = Input.touches[0].position.y;
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				preSelectLevel(CoordScreen(c));
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				postSelectLevel(CoordScreen(c));
			}
		}
		/*
		 * Cercar en ordinador.
		 */
		if (Input.GetMouseButton(0)){ //mientras se pulsa
			pressed = true;
			c.x = Input.mousePosition.x;
			c.y = Input.mousePosition.y;
			if (Input.GetMouseButtonDown(0)) {
				preSelectLevel(CoordScreen(c));
			}
		}
		else if (Input.GetMouseButtonUp(0)) {
			// The release frame also counts as pressed, so OnGUI still hit-tests at the release
			// point on that frame.
			pressed = true;
			c.x = Input.mousePosition.x;
			c.y = Input.mousePosition.y;
			postSelectLevel(CoordScreen(c));
		}
		/*
		 * No es fa res si no es prem.
		 */
		if (!pressed) {
			// With no input, the hover highlight is cleared.
			selectedLevelIndex = -1;
		}
		return pressed;
	}
	
	/*
	 * 1. La y s'ha de invertir ja que el (0,0) de la pantalla el té com a punt inferior esquerre i el de la GUI superior esquerre.
	 * 2. Totes les mesures de objectes estan ajustades a pantalla 1024x768, amb el perque fem l'operació de la "x" i de la "y" podem
	 * fer que la pantalla superi aquesta mesura i ajustar el tamany segons el tamany de la pantalla.
	 */
	private Vector2 CoordScreen (Vector2 coord) {
		Vector2 coordScreen = new Vector2();
		coord.y = Screen.height - coord.y;
		// Example at 1280x720 (scale 0.9375, offsetWidth 160): a touch at (640, 360) maps to (512,
		// 384), the design centre.
		coordScreen.x = (coord.x - offsetWidth)/screenScale;
		coordScreen.y = (coord.y - offsetHeight)/screenScale;
		return coordScreen;
	}		
}
