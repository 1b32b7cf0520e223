/*
 * Acts as the central game controller: it keeps itself alive across scene loads, drives the game
 * state machine (menu, launch, start, run, falling), tracks diamond pickups to decide when a level
 * ends, and draws the HUD. Awake registers the instance in StaticManager and finds the menu audio.
 * Start builds the GUI scaling, the pitch table, the progress bar and the sprite-pair UIElements,
 * then enters the menu state. changeState resets counters, UI and fades for each state and then
 * notifies listeners added through addChangeState, while Update and OnGUI read the current state
 * every frame. iTween fades call back by method name (youPass, youLose, postRestart, OnPostMenu,
 * postNext), so those names must stay in step with the strings. Racing mode runs a coroutine chain
 * that counts the diamond score down from three as the threshold times pass.
 */
using UnityEngine;
using System;
using System.Collections;

public class GameManager : MonoBehaviour 
{
	/// <summary>
	/// Overwritten in Awake from DataManager. When true, passing world 1 level 6, or pressing next
	/// in racing, leads to the buy screen.
	/// </summary>
	[HideInInspector]
	public bool                 liteVersion = true;
	
	/// <summary>
	/// Sizes blueDiamondsUI. drawBlueDiamonds only draws this many slots, so any further registered
	/// diamonds are counted but never shown.
	/// </summary>
	private const int			maxBlueDiamonds = 5;
	/// <summary>
	/// Sizes yellowDiamondsUI, so at most three yellow diamond icons are ever drawn.
	/// </summary>
	private const int 			maxYellowDiamonds = 3;

	/// <summary>
	/// Count of diamonds registered for the current level through addBlueDiamond.
	/// collectBlueDiamond compares the pickups against it to detect the end of the level.
	/// </summary>
	private int					blueDiamonds;
	/// <summary>
	/// Registered yellow diamonds. addYellowDiamond leaves it at zero in survival mode.
	/// </summary>
	private int					yellowDiamonds;
	/// <summary>
	/// Number of racing checkpoints on one lap. collectRacingDiamond uses it as the modulus for
	/// pickup order.
	/// </summary>
	private int					racingDiamonds;
	
	private int					collectedBlueDiamonds;
	/// <summary>
	/// Capped at yellowDiamonds by collectYellowDiamond. youPass reads it as the level's yellow
	/// score.
	/// </summary>
	public int					collectedYellowDiamonds;
	private int					collectedRacingDiamonds;

	/// <summary>
	/// The arrays are allocated here, but their elements are created only in Start, so the draw
	/// methods must not run before Start.
	/// </summary>
	private UIElement[]			blueDiamondsUI = new UIElement[maxBlueDiamonds];
	private UIElement[]			yellowDiamondsUI = new UIElement[maxYellowDiamonds];

	/// <summary>
	/// Survival pickups are kept apart from collectedYellowDiamonds and are shown as a text counter
	/// instead of icons.
	/// </summary>
	public int					collectedYellowDiamondsSurvival;
	private UIElement			survivalCounter;
	

	public GUIStyle 			textStyle;    // The GUIStyle to be used in UI text 

	/// <summary>
	/// Maps the 1024x768 design space onto the screen with a letterbox offset. Only infoPanel
	/// applies it.
	/// </summary>
	private Matrix4x4			scaledMatrix = Matrix4x4.identity; // The GUI matrix
	private float				screenScale = 1.0f; // The screen scale
    /// <summary>
    /// The bird view can be used once per attempt. The launch state refills it outside survival and
    /// maths, and reloadBirdView refills it during play.
    /// </summary>
    private bool                birdViewRemaining = true;
	

	/*
 	 * Racing 
	 */
	private UIElement			racingCounterDiamond1;
	private UIElement			racingCounterDiamond2;
	private UIElement			racingCounterDiamond3;
	/// <summary>
	/// racingCounterX expressed as a fraction of screen width, so the three racing diamond icons
	/// line up with the text counter.
	/// </summary>
	private float racingCounterDiamondDespX = 0.0f;
	
	
	
	/*
	 * Other References
	 */
	private UIElement			pauseButtonUI;
	private UIElement			birdButtonUI;
	private UIElement			helpButtonUI;
	private UIElement			resetMathButtonUI;
	
	private UIElement			magicCrazyMode;
	private UIElement			magicInvencible;
	private UIElement			magicVelocity;
	private UIElement			magicEnergyGain;
	private UIElement			magicBlind;
	private UIElement			magicEyeBird;
	
	
	/// <summary>
	/// Taken from StaticManager in getReferences, so another script must have stored it before this
	/// Start runs.
	/// </summary>
	private Spinning			spinningScript;
	
	private GameObject			uiCameraGameObject;
	private GameObject			progressBar;
	private Transform			progressBarTransform;
	private Renderer			progressBarForegroundRenderer;
	private Renderer			progressBarBackgroundRenderer;
	private Transform			progressBarForegroundTransform;
	
	private AudioSource 		spinningAudioSource; // The audioSource of the spinning
	private Light 				gameLight;
	private GameCamera 			gameCameraScript;

	
	/// <summary>
	/// Prefab instances for the overlay screens. They are destroyed when leaving to the menu or
	/// restarting.
	/// </summary>
	private GameObject			pauseMenuInstance;
	private GameObject			youPassInstance;
	private GameObject			youLoseInstance;
	private GameObject			helpInstance;
	
	private GameObject			menuMusic;
	
	/// <summary>
	/// A 101-entry pitch table indexed by the energy percentage from 0 to 100. It is filled in
	/// Start.
	/// </summary>
	private float[]				pitchValues;
	private int					screenWidth;
	private int					screenHeight;
	/// <summary>
	/// Letterbox margins in screen pixels. Only one of the two becomes non-zero, depending on the
	/// aspect ratio branch in Start.
	/// </summary>
	private float				offsetWidth = 0;
	private float				offsetHeight = 0;
	
	public bool					paused = false;
	/// <summary>
	/// Time scale saved when pausing, and put back on unpause.
	/// </summary>
	private float				tmpTimeScale;
	private bool				birdView = false;
	/// <summary>
	/// True while the camera is returning from the bird view, between initEndBirdView and
	/// endBirdView. During this time the bird button stays hidden.
	/// </summary>
	private bool				endingBirdView = false;
	public bool					helpShowed = false;
	
	private float				tmpProgressValue;
	/// <summary>
	/// Initial energy of the current attempt, set in the start state. The progress bar shows the
	/// current energy divided by this value.
	/// </summary>
	private float				tmpReferenceProgressValue;
	private Color				tmpProgressColor = new Color(0f, 1f, 0.1f);
	/// <summary>
	/// The normalised energy is multiplied by this ratio, so red and green meet at half energy.
	/// </summary>
	private float				tmpColorRatio = 2.0f;
	/// <summary>
	/// Subtracted from the background colour so the back bar is darker than the foreground.
	/// </summary>
	private float				tmpColorBack = 0.1f;
	
	/// <summary>
	/// Per-level spawn data for adventure, indexed by loadedLevel. There are 36 slots, matching the
	/// (world-1)*12 + (level-1) index from loadLevel for worlds 1 to 3.
	/// </summary>
	[HideInInspector]
	public Vector3[]			initialPositions = new Vector3[36];

	[HideInInspector]
	public int[]				initialEnergy = new int[36];

	/// <summary>
	/// Per-circuit spawn data for racing, indexed by currentLevel-1, so circuits run from 1 to 8.
	/// </summary>
	[HideInInspector]
	public Vector3[]			initialRacingPositions = new Vector3[8];
	[HideInInspector]
	public int[]				initialRacingEnergy = new int[8];
	
	[HideInInspector]
	public GameState 			gameState;
	/// <summary>
	/// Time.time when the run state began. racingCounter measures elapsed time from it.
	/// </summary>
	private float				racingStartTime;
	
	// To be set by scripts
	private int 				loadedLevel;
	
	[HideInInspector]
	public GameType				gameType;
	
	/// <summary>
	/// Set once the lose screen appears. Together with passed, it blocks the pause and bird buttons
	/// and freezes the racing clock and reference time.
	/// </summary>
	private bool				losed = false;
	/// <summary>
	/// Marks that the falling audio fade is pending, so OnMenu and restart can stop it by name
	/// before its youLose callback fires.
	/// </summary>
	private bool				iTweenYouLose = false;
	
	[HideInInspector]
	public bool					passed = false;
	/// <summary>
	/// Marks that a pass audio fade is pending, so OnMenu and restart can stop it before youPass
	/// fires.
	/// </summary>
	private bool				iTweenYouPass = false;

	
	/// <summary>
	/// Test-mode measure of energy spent this attempt. It is recomputed each run frame while
	/// calculeConsumedEnergy is true.
	/// </summary>
	private float 				consumedEnergy;
	private float				startingLaunchEnergy;

	[HideInInspector]
	public bool					testMode = false;
	
	/// <summary>
	/// Test-mode statistics read from DataManager for each count of yellow diamonds, 0 to 3, under
	/// the key "W&lt;world&gt;L&lt;level&gt;".
	/// </summary>
	private float				record0YD = 0;
	private float				average0YD = 0;
	private int					completed0YD = 0;
	private float				record1YD = 0;
	private float				average1YD = 0;
	private int					completed1YD = 0;
	private float				record2YD = 0;
	private float				average2YD = 0;
	private int					completed2YD = 0;
	private float				record3YD = 0;
	private float				average3YD = 0;
	private int					completed3YD = 0;
	
	// Settings
	public bool 				settingsMusic = true;
	/// <summary>
	/// Cleared in youPass so the consumed energy stays fixed at the value that was stored.
	/// </summary>
	private bool				calculeConsumedEnergy = true;
	
	public bool 				settingsBanners = true;
	
	/// <summary>
	/// Set false once a level is won. This stops the racing clock and the diamond countdown chain.
	/// </summary>
	public bool					calculeEnergy = true;
	
	// Survival

	private bool				showSurvivalCounter = false;
	
	/// <summary>
	/// Survival counter rectangle. X is measured leftward from the right screen edge. setHD
	/// replaces these values for large screens.
	/// </summary>
	private int					survCounterX = 109;
	private int					survCounterY = 4;
	private int					survCounterW = 80;
	private int					survCounterH = 24;
	
	// Racing
	private bool				showRacingCounter = false;

	/// <summary>
	/// Zero-padded strings for the running racing time. racingCounter rebuilds them on every
	/// repaint.
	/// </summary>
	private string				racingCounterMin;
	private string				racingCounterSec;
	private string				racingCounterCent;
	private int					racingCounterMinValue;
	private int					racingCounterSecValue;
	private int					racingCounterCentValue;
	
	/// <summary>
	/// Layout of the reference time, the top racing text. X is an offset from the right edge.
	/// </summary>
	private int					racingCounterX = 119;
	private int					racingCounterY = 2;
	private int					racingCounterW = 117;
	private int					racingCounterH = 25;
			
			 
	
	[HideInInspector]
	public int					racingYellowDiamondsScore = 3;
	
	private float				racingCurrentTime = 0;
	
	[HideInInspector]
	public float[]				racing3DiamondsTime;
	[HideInInspector]
	public float[]				racing2DiamondsTime;
	[HideInInspector]
	public float[]				racing1DiamondsTime;
	
	[HideInInspector]
	public bool					doYouPassedRecord = false;
	
	private string				racingCounterBestMin;
	private string				racingCounterBestSec;
	private string				racingCounterBestCent;
	private int					racingCounterMinBestValue;
	private int					racingCounterSecBestValue;
	private int					racingCounterCentBestValue;
	
	private int					racingCounterXBest = 173;
	private int					racingCounterYBest = 24;
	private int					racingCounterWBest = 171;
	
	private int					racingCounterXBestLabel = 173;
	private int					racingCounterYBestLabel = 24;
	private int					racingCounterWBestLabel = 56;

	/// <summary>
	/// Stored best time. Values of 999999 or more are shown as dashes.
	/// </summary>
	private float				racingBestTime;
	
	/// <summary>
	/// Next step of the countdown chain. racingCounterInit sets it to 3, and
	/// racingUpdateDiamondsScore moves it to 2, then 1, then 4, where 4 falls to the default case.
	/// </summary>
	private int					racingJumpToDiamonds = 2;

	private bool				racingShowDiamond1;
	private bool				racingShowDiamond2;
	private bool				racingShowDiamond3;
	/// <summary>
	/// Delay before the next countdown step. Case 2 also reads its previous value as the
	/// three-diamond threshold.
	/// </summary>
	private float				racingWaitFor = 0;
	
	private string				racingCounterReferenceMin;
	private string				racingCounterReferenceSec;
	private string				racingCounterReferenceCent;
	private int					racingCounterMinReferenceValue;
	private int					racingCounterSecReferenceValue;
	private int					racingCounterCentReferenceValue;
	
	private int					racingCounterXCurrent = 231;
	private int					racingCounterYCurrent = 46;
	private int					racingCounterWCurrent = 229;
	
	private int					racingCounterXCurrentLabel = 231;
	private int					racingCounterYCurrentLabel = 46;
	private int					racingCounterWCurrentLabel = 114;
	
	/// <summary>
	/// Info panel messages chosen by youPass from the world's yellow diamond total.
	/// </summary>
	private string				survivalUnlockedText = "You have unlocked the\nSurvival minigame.";
	private string				mathsUnlockedText = "You have unlocked the\nMaths minigame.";
	private string				racingCircuitsUnlockedText = "You have unlocked new circuits\nin the Racing minigame.";
	private string				racingCircuitsHintText = "Get 30 yellow diamonds to unlock\nnew circuits in the Racing minigame.";
	private string				jungleWorldHintText = "Get 30 yellow diamonds to\nunlock the Jungle world.";
	private string				moonWorldHintText = "Get 30 yellow diamonds to\nunlock the Moon world.";
	
	private string				survivalHintText = "Get 20 yellow diamonds to\nunlock the Survival minigame.";
	private string				mathsHintText = "Get 18 yellow diamonds to\nunlock the Maths minigame.";
	
	// Mathematical
	
	private bool				showMathsCounter = false;
	
	/// <summary>
	/// Layout of the maths counters, measured from the right edge. The reset label is also measured
	/// from the bottom edge.
	/// </summary>
	private int					mathsRoundX = 150;
	private int					mathsRoundY = 2;
	private int					mathsRoundW = 148;
	private int					mathsRoundH = 25;
	
	private int					mathsTargetX = 173;
	private int					mathsTargetY = 24;
	private int					mathsTargetW = 171;
	
	private int					mathsCurrentX = 192;
	private int					mathsCurrentY = 46;
	private int					mathsCurrentW = 190;
	
	private int					mathsResetX = 133;
	private int					mathsResetY = 25;
	private int					mathsResetW = 96;
	
	[HideInInspector]
	public bool					doInfoPanel = false;
	
	[HideInInspector]
	public bool					forceInfoPanel = false;
	
	[HideInInspector]
	public string				infoPanelText;
	
	[HideInInspector]
	public float 				timeStartInfoPanel;
	
	[HideInInspector]
	public int 					infoPanelHeight = 120;
	
	[HideInInspector]
	public TextAnchor 		infoPanelTextAnchorPrevious;
	[HideInInspector]
	public Font 				infoPanelTextFontPrevious;
	
	// World & level selection & Testing
	public int					currentWorld = 1;
	public int					currentLevel = 1;
	public int					testingInitialEnergy = 500;
	
	
	// Fonts
	public Font					fontHD;
	
	// Calibrations
	private float 				addedPositionZ;
	private int					checksPositionZ;
	private float				avergaePositionZ;
	
	/**
	 * Events
	 */
	private event delegateRestart restarts;
	
	/// <summary>
	/// Listeners called at the end of every changeState, after that state's own work is done.
	/// </summary>
	private event delegateChangeState changeStates;
	
	
	/**
	 * Awake && Start
	 */
	private void Awake () 
	{
		// Applied to the parent so the whole manager hierarchy survives Application.LoadLevel.
		// This requires the object to have a parent.
		DontDestroyOnLoad(transform.parent.gameObject);
		StaticManager.gameManagerScript = this;

		liteVersion = DataManager.liteVersion();
		
		// Menu music
		menuMusic = GameObject.Find("MenuMusic");
		// Audio sources are matched by clip name. Each source on MenuMusic needs a clip, because
		// clip.name is read without a check.
		AudioSource[] audios = menuMusic.GetComponents<AudioSource>();
		foreach(AudioSource audio in audios)
		{
			if(audio.clip.name.Equals("buttonSound"))
				StaticManager.buttonAudioMenu = audio;
			if(audio.clip.name.Equals("total_win"))
				StaticManager.winAudio = audio;
			if(audio.clip.name.Equals("menu"))
				StaticManager.menuAudio = audio;
		}
		
		// The music and banner settings are loaded once here. The setters below change them at
		// runtime.
		settingsMusic = DataManager.getMusic();
		settingsBanners = DataManager.getBanners();
		
		// Other References
		gameLight = GameObject.Find("GameLight").GetComponent<Light>();
		StaticManager.gameLight = gameLight;

	}
	
	/// <summary>
	/// Caches the scene objects and the StaticManager references. Child lookups expect Foreground
	/// and Background objects under ProgressBar.
	/// </summary>
	private void getReferences()
	{
		uiCameraGameObject = GameObject.Find("UICamera");
		progressBar = GameObject.Find("ProgressBar");
		progressBarTransform = progressBar.transform;
		progressBarForegroundTransform = progressBarTransform.Find("Foreground");
		progressBarForegroundRenderer = progressBarForegroundTransform.gameObject.renderer;
		progressBarBackgroundRenderer = progressBarTransform.Find("Background").gameObject.renderer;

		spinningScript = StaticManager.spinningScript;
		spinningAudioSource = StaticManager.spinningAudio;
		gameCameraScript = StaticManager.gameCameraScript;

	}
	
	private void Start () 
	{
		getReferences ();
		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		// Check HD screens (iPad & iPhone)
		int maxWidthOrHeightForSD = transform.parent.GetComponent<UI>().maxWidthOrHeightForSD;
		// A screen counts as HD when either dimension reaches the threshold set on the parent UI
		// component.
		if(screenWidth >= maxWidthOrHeightForSD || screenHeight >= maxWidthOrHeightForSD)
			setHD ();
		
		// Initialize relation screenScale
		if( (float)Screen.width/(float)Screen.height > 1.3333334f)
		{
			// Vertical scale
			screenScale = Screen.height/768.0f;
			offsetWidth = (Screen.width - (1024*screenScale))*0.5f;
			
		}
		else
		{
			// Horizontal scale
			screenScale = Screen.width/1024.0f;
			offsetHeight = (Screen.height - (768*screenScale))*0.5f;
			
		}
		
		// Calculate gui matrix at screenscale
		scaledMatrix.SetTRS(new Vector3(offsetWidth, offsetHeight, 0.0f), Quaternion.identity, new Vector3(screenScale, screenScale, 1.0f));

		// Pitch is 1 + 0.2*(1-i/100)^4. It is 1.2 at 0% energy, about 1.0125 at 50% and 1.0 at
		// 100%, so the sound rises sharply as energy runs low.
		pitchValues = new float[101];
		for(int i = 0; i < 101; i++)
			pitchValues[i] = 1.0f + 0.2f*Mathf.Pow(1.0f-(i/100.0f), 4);
		
		// Progress bar
		progressBarTransform.localScale = new Vector3(15, screenWidth/4, 15);
		progressBarTransform.position = new Vector3(screenWidth/4 + screenWidth/50, -30.0f, 25.0f);
		
		// UI elements
		pauseButtonUI = new UIElement("pause_off.png", "pause_on.png", new Vector2(0, 0), UIElement.positions.bottomLeft);
		birdButtonUI = new UIElement("bird_off.png", "bird_on.png", new Vector2(0, 0), UIElement.positions.bottomRight);
		helpButtonUI = new UIElement("help.png", "help_off.png", new Vector2(0, 0), UIElement.positions.topRight);
		resetMathButtonUI = new UIElement("math_reset.png", "math_reset.png", new Vector2(0, 0), UIElement.positions.bottomRight);

		// Blue icons sit in a row from the top right. Each one is shifted by its own width over
		// the screen width, so slot i lands i icon-widths along.
		for(int i = 0; i < maxBlueDiamonds; ++i)
		{
			blueDiamondsUI[i] = new UIElement("diamant_blau_on.png", "diamant_blau_off.png");
			blueDiamondsUI[i].setPosition (new Vector2(0, blueDiamondsUI[i].getWidth()*i/screenWidth), UIElement.positions.topRight);
		}
		
		// Yellow icons use the same row spacing, with the first component offset by one icon
		// height over the screen height relative to the blue row.
		for(int i = 0; i < maxYellowDiamonds; ++i)
		{
			yellowDiamondsUI[i] = new UIElement("diamant_groc_on.png", "diamant_groc_off.png");
			yellowDiamondsUI[i].setPosition (new Vector2(yellowDiamondsUI[i].getHeight()/screenHeight, yellowDiamondsUI[i].getWidth()*i/screenWidth), UIElement.positions.topRight);
		}
		
		/*
		* Survival 
		*/
		survivalCounter = new UIElement("diamant_groc_on.png", "diamant_groc_off.png", new Vector2(0, 0), UIElement.positions.topRight);
		
		/*
		* Racing 
		*/
		racingCounterDiamondDespX = (float)racingCounterX / (float)screenWidth;
		// The racing diamond icons start at the racing text counter's offset and are spaced one
		// icon width apart.
		racingCounterDiamond1 = new UIElement("diamant_groc_on.png", "diamant_groc_off.png", new Vector2(0, racingCounterDiamondDespX), UIElement.positions.topRight);
		racingCounterDiamond2 = new UIElement("diamant_groc_on.png", "diamant_groc_off.png", new Vector2(0, racingCounterDiamondDespX + racingCounterDiamond1.getWidth()/screenWidth), UIElement.positions.topRight);
		racingCounterDiamond3 = new UIElement("diamant_groc_on.png", "diamant_groc_off.png", new Vector2(0, racingCounterDiamondDespX + racingCounterDiamond1.getWidth()*2/screenWidth), UIElement.positions.topRight);
		
		 
		// Magic Banner effect
		magicCrazyMode = new UIElement("mb_crazy.png", "mb_crazy.png", new Vector2(yellowDiamondsUI[0].getHeight()/screenHeight/2, blueDiamondsUI[0].getWidth()*5/screenWidth), UIElement.positions.topRight);
		magicInvencible = new UIElement("mb_invencible.png", "mb_invencible.png", new Vector2(yellowDiamondsUI[0].getHeight()/screenHeight/2, blueDiamondsUI[0].getWidth()*5/screenWidth), UIElement.positions.topRight);
		magicVelocity = new UIElement("mb_speed.png", "mb_speed.png", new Vector2(yellowDiamondsUI[0].getHeight()/screenHeight/2, blueDiamondsUI[0].getWidth()*5/screenWidth), UIElement.positions.topRight);
		magicEnergyGain = new UIElement("mb_energy.png", "mb_energy.png", new Vector2(yellowDiamondsUI[0].getHeight()/screenHeight/2, blueDiamondsUI[0].getWidth()*5/screenWidth), UIElement.positions.topRight);
		magicBlind = new UIElement("mb_dark.png", "mb_dark.png", new Vector2(yellowDiamondsUI[0].getHeight()/screenHeight/2, blueDiamondsUI[0].getWidth()*5/screenWidth), UIElement.positions.topRight);
		magicEyeBird = new UIElement("mb_bird.png", "mb_bird.png", new Vector2(yellowDiamondsUI[0].getHeight()/screenHeight/2, blueDiamondsUI[0].getWidth()*5/screenWidth), UIElement.positions.topRight);

		// Starting in the menu state hides the HUD and starts the menu music on the first frame.
		changeState(GameState.menu);
	}
	
	public void addBlueDiamond()
	{
		blueDiamonds++;
	}

	public void addYellowDiamond()
	{
		// Survival counts pickups only through collectedYellowDiamondsSurvival, so no yellow slots
		// are registered in that mode.
		if(gameType != GameType.survival)
			yellowDiamonds++;
	}
	
	public void addRacingDiamond()
	{
		racingDiamonds++;
	}

	/// <summary>
	/// A slot shows its on sprite when collected, its off sprite when registered but not yet
	/// collected, and nothing otherwise. For example, blueDiamonds=3 and collected=1 gives on, off,
	/// off, hidden, hidden.
	/// </summary>
	private void drawBlueDiamonds()
	{
		for(int i = 0; i < maxBlueDiamonds; ++i)
		{
			if(i < collectedBlueDiamonds)
				blueDiamondsUI[i].setOn();
			else if(i < blueDiamonds)
				blueDiamondsUI[i].setOff();
			else
				blueDiamondsUI[i].hide();
		}
	}	
	
	private void drawYellowDiamonds() 
	{
		// Same three-way rule as drawBlueDiamonds, applied to the yellow slots.
		for(int i = 0; i < maxYellowDiamonds; ++i)
		{
			if(i < collectedYellowDiamonds)
				yellowDiamondsUI[i].setOn();
			else if(i < yellowDiamonds)
				yellowDiamondsUI[i].setOff();
			else
				yellowDiamondsUI[i].hide();
		}
	}
	
	/// <summary>
	/// Hides the in-game HUD and turns off the OnGUI counter flags. The help button is left as it
	/// is, because the launch state manages it.
	/// </summary>
	private void hideUI()
	{
		pauseButtonUI.hide();
		birdButtonUI.hide();
		
		survivalCounter.hide();
		
		racingCounterDiamond1.hide();
		racingCounterDiamond2.hide();
		racingCounterDiamond3.hide();
		
		resetMathButtonUI.hide();

		showSurvivalCounter = false;
		showRacingCounter = false;
		showMathsCounter = false;
		
		progressBar.SetActiveRecursively(false);
		
		foreach(UIElement ui in blueDiamondsUI)
			ui.hide();
		
		foreach(UIElement ui in yellowDiamondsUI)
			ui.hide();
		
		uiCameraGameObject.active = false;
	}
	
	/// <summary>
	/// Draws the HUD for the current game type. It must run after racingCounterInit so the
	/// racingShowDiamond flags are already set.
	/// </summary>
	private void showUI()
	{
		drawBlueDiamonds();
		drawYellowDiamonds();

		if(gameType == GameType.survival)
		{
			survivalCounter.setOn();
			showSurvivalCounter = true;
		}
		
		if(gameType == GameType.racing)
		{
			if(racingShowDiamond1)
				racingCounterDiamond1.setOn();
			else
				racingCounterDiamond1.hide();
			
			if(racingShowDiamond2)
				racingCounterDiamond2.setOn();
			else
				racingCounterDiamond1.hide();
			
			if(racingShowDiamond3)
				racingCounterDiamond3.setOn();
			else
				racingCounterDiamond1.hide();
			
			
			showRacingCounter = true;
		}
		
		if(gameType == GameType.mathematical)
		{
			showMathsCounter = true;
			resetMathButtonUI.setOn();
		}

		progressBar.SetActiveRecursively(true);
		uiCameraGameObject.active = true;
	}
	
	/**
	 * onPausePress
	 */
	public void OnPause()
	{
		// Pausing works only during play and before a result screen. Each press toggles the paused
		// flag.
		if(gameState == GameState.run || gameState == GameState.falling)
		{
			if(losed == false && passed == false)
			{
				paused = !paused;
				StaticManager.buttonAudioInGame.Play();
				
				if(paused)
				{
					// The current time scale is saved so it can be put back exactly on unpause.
					tmpTimeScale = Time.timeScale;
					spinningAudioSource.Pause();
					
					pauseMenuInstance = Instantiate(Resources.Load("Interface/PauseMenu"), Vector3.zero, Quaternion.identity) as GameObject;
					
					pauseButtonUI.setOff();
					birdButtonUI.hide();
				}
				else
				{
					Time.timeScale = tmpTimeScale;
					
					if(settingsMusic)
						spinningAudioSource.Play();
					
					Destroy(pauseMenuInstance);
					
					pauseButtonUI.setOn();
					
					// On resume, the bird button's look follows the bird view state: hidden while
					// ending, off while active, and on only if the single use is still left.
					if(birdView)
					{
						if(endingBirdView)
							birdButtonUI.hide();
						else
							birdButtonUI.setOff();
					}
					else if(birdViewRemaining)
							birdButtonUI.setOn();
				}
			}
		}
	}
	/**
	 * onBirdPress
	 */
	public void OnBird()
	{
		// The first press starts the bird view and spends the single use. A second press while it
		// is active, and not already ending, asks the camera to stop.
		if(gameState == GameState.run && paused == false && losed == false && passed == false)
		{
			if(!birdView && birdViewRemaining)
			{
				StaticManager.buttonAudioInGame.Play();
				
				birdView = true;
                birdViewRemaining = false;
				
				birdButtonUI.setOff();
				
				gameCameraScript.startBirdView();
			}
			else
			{
				if(birdView && !endingBirdView)
				{
					StaticManager.buttonAudioInGame.Play();
					
					birdButtonUI.hide();
					
					gameCameraScript.stopBirdView();
				}
			}
		}
	}
	
	/// <summary>
	/// Marks the camera's return phase. The button stays hidden until endBirdView.
	/// </summary>
	public void initEndBirdView()
	{
		birdButtonUI.hide();
		
		endingBirdView = true;
	}
	
	public void endBirdView ()
	{
		birdView = false;
		endingBirdView = false;
		
		// The button only reappears if reloadBirdView gave the use back during the bird view.
		if(birdViewRemaining)
			birdButtonUI.setOn();
	}
	
	/// <summary>
	/// Gives back the single bird view use. The button is shown at once unless the bird view is
	/// active.
	/// </summary>
	public void reloadBirdView ()
	{
		if(!birdViewRemaining)
		{
			birdViewRemaining = true;
			
			if(!birdView)
				birdButtonUI.setOn();
		}
	}
	
	/**
	 * onHelpPress
	 */
	public void OnHelp()
	{
		// Help can only be toggled in the launch state. The start state closes it if it is open.
		if(gameState == GameState.launch)
		{
			if(helpShowed)
			{
				helpShowed = false;
				helpButtonUI.setOn();
				StaticManager.buttonAudioInGame.Play();
				Destroy(helpInstance);
			}
			else
			{
				helpShowed = true;
				helpButtonUI.setOff();
				StaticManager.buttonAudioInGame.Play();
				helpInstance = (Instantiate(Resources.Load("Interface/Help"), Vector3.zero, Quaternion.identity)) as GameObject;
			}
		}
	}
	
	/**
	 * onMenuPress
	 */
	
	public void OnMenu()
	{
		// Fades to black over one real-time second, ignoring the time scale so it also works while
		// paused, then calls OnPostMenu by name. Pending pass or lose audio fades are stopped so
		// their callbacks do not fire.
		iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", 1, "oncomplete", "OnPostMenu", "oncompletetarget", this.gameObject, "ignoretimescale", true));
		
		if(iTweenYouLose)
			iTween.StopByName(this.gameObject, "iTweenYouLoseAnimation");
		
		if(iTweenYouPass)
			iTween.StopByName(this.gameObject, "iTweenYouPassAnimation");
	}
	
	public void OnPostMenu()
	{
		// When paused, OnPause toggles back, which destroys the pause menu and restores the time
		// scale. Otherwise the result screen is destroyed.
		if(paused)
			OnPause();
		else if(losed)
			Destroy(youLoseInstance);
		else if(passed)
			Destroy(youPassInstance);
		
		changeState(GameState.menu);
		
		// Each game type returns to its own selection scene.
		if(gameType == GameType.survival || gameType == GameType.mathematical)
			Application.LoadLevel("GoToGameSelection");
		else if (gameType == GameType.racing)
			Application.LoadLevel("GoToRacingSelection");
		else
			Application.LoadLevel("GoToLevelSelection");
	}	
	
	/**
	 * Update
	 */
	private void Update()
	{
		switch(gameState)
		{
			case GameState.menu:
			{
				break;
			}
			
			
			case GameState.launch:
			{
				break;
			}
			
			case GameState.start:
			{
				// During the start state, the bar and pitch follow the energy and the tilt is
				// sampled for the average.
				progressBarAndMusic();
				calibrateOnStart();
				break;
			}
			
			case GameState.run:
			{
				// Progress Bar
				progressBarAndMusic();
				
				// Check consumed energy
				if(testMode)
					if(calculeConsumedEnergy)
						calculateConsumedEnergy();
				
				break;
			}

			case GameState.falling:
			{

				break;
			}
		}
	}
	
	/// <summary>
	/// The energy ratio p is clamped to 0..1, and its floor of p*100 indexes pitchValues (0..100).
	/// The foreground bar is scaled by p and shifted by 1-p. The colour uses 2p: red = clamp(2-2p)
	/// and green = clamp(2p). So p=0.25 gives red 1 and green 0.5, and p=0.75 gives red 0.5 and
	/// green 1.
	/// </summary>
	private void progressBarAndMusic()
	{
		// Progress Bar && Music
		tmpProgressValue = Mathf.Clamp01(spinningScript.getCurrentEnergy()/tmpReferenceProgressValue);
		
		// The pitch is multiplied by the time scale so the sound follows slow-motion or speed
		// effects.
		spinningAudioSource.pitch = pitchValues[(int)Mathf.Floor(tmpProgressValue*100)]*Time.timeScale;
		
		progressBarForegroundTransform.localScale = new Vector3(1, tmpProgressValue, 1);
		progressBarForegroundTransform.localPosition = new Vector3(0, 1-tmpProgressValue, 0);
		
		tmpProgressValue = tmpProgressValue*tmpColorRatio;
		
		tmpProgressColor.r = Mathf.Clamp01(tmpColorRatio - tmpProgressValue);
		tmpProgressColor.g = Mathf.Clamp01(tmpProgressValue);
		tmpProgressColor.a = 0.8f;
		
		progressBarForegroundRenderer.material.color = tmpProgressColor;
		
		// The background uses the same colours minus tmpColorBack, at lower alpha.
		tmpProgressColor.r = Mathf.Clamp01(tmpColorRatio - tmpProgressValue - tmpColorBack);
		tmpProgressColor.g = Mathf.Clamp01(tmpProgressValue - tmpColorBack);
		tmpProgressColor.a = 0.4f;
		
		
		progressBarBackgroundRenderer.material.color = tmpProgressColor;
	}
	
	public void addRestart(delegateRestart restart)
	{
		restarts += restart;
	}
	
	public void removeRestart(delegateRestart restart)
	{
		restarts -= restart;
	}


	public void addChangeState(delegateChangeState changeState)
	{
		changeStates += changeState;
	}

	
	public void restart()
	{
		// Same fade and callback pattern as OnMenu, but it ends in postRestart.
		iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", 1, "oncomplete", "postRestart", "oncompletetarget", this.gameObject, "ignoretimescale", true));
		
		if(iTweenYouLose)
			iTween.StopByName(this.gameObject, "iTweenYouLoseAnimation");
		
		if(iTweenYouPass)
			iTween.StopByName(this.gameObject, "iTweenYouPassAnimation");
	}
	
	public void postRestart()
	{
		// Clears the pause menu or result screen in the same way as OnPostMenu.
		if(paused)
			OnPause();
		else if(losed)
			Destroy(youLoseInstance);
		else if(passed)
			Destroy(youPassInstance);

		// The launch state resets counters and UI first, and only then are the restart listeners
		// told.
		changeState(GameState.launch);		
		
		
		if(restarts != null)
			restarts();
		
		// Fades back in from the black screen left by restart.
		iTween.CameraFadeTo(0f, 1f);
	}
	
	public void setMusicSettings(bool music)
	{
		// Menu audio starts or stops at once so the setting takes effect while in the menus.
		if(music)
			StaticManager.menuAudio.Play();
		else
			StaticManager.menuAudio.Stop();
		
		settingsMusic = music;
	}
	
	public void setBannersSettings(bool banner)
	{
		settingsBanners = banner;
		
		// Turning banners on or off also drops any panel that is currently showing.
		infoPanelText = string.Empty;
		doInfoPanel = false;
	}

	
	public void changeState(GameState gameState)
	{
		// The new state is stored before the switch, so code called from here, such as OnHelp,
		// already sees it.
		this.gameState = gameState;
		
		switch(gameState)
		{
			case GameState.menu:
			{
				// Stop coroutines
				StopAllCoroutines();
				
				// Stop info panel
				doInfoPanel = false;
				
				// Change timescale
				Time.timeScale = 1;
				StaticManager.gameLight.intensity = 0.7f;
				
				// Hide magic banners
				StaticManager.gameManagerScript.hideSign(MagicBoxEffects.CrazyMode);
				StaticManager.gameManagerScript.hideSign(MagicBoxEffects.Invencible);
				StaticManager.gameManagerScript.hideSign(MagicBoxEffects.Velocity);
				StaticManager.gameManagerScript.hideSign(MagicBoxEffects.EnergyGain);
				StaticManager.gameManagerScript.hideSign(MagicBoxEffects.Blind);
				StaticManager.gameManagerScript.hideSign(MagicBoxEffects.EyeBird);
				
				hideUI();
				
				// Stops the launch pattern started in the launch state.
				StaticManager.launchPattern.stop();
				
				menuMusic.active = true;
				
				if(settingsMusic)
					StaticManager.menuAudio.Play();
				
				break;
			}
			
			case GameState.launch:
			{
				// Stop coroutines
				StopAllCoroutines();

				// Stop info panel
				doInfoPanel = false;

				// Change timescale
				Time.timeScale = 1;
				spinningScript.setInvencible(false);
				spinningScript.setCrazyMode(false);
				StaticManager.gameLight.intensity = 0.7f;
				
				// Hide magic banners
				StaticManager.gameManagerScript.hideSign(MagicBoxEffects.CrazyMode);
				StaticManager.gameManagerScript.hideSign(MagicBoxEffects.Invencible);
				StaticManager.gameManagerScript.hideSign(MagicBoxEffects.Velocity);
				StaticManager.gameManagerScript.hideSign(MagicBoxEffects.EnergyGain);
				StaticManager.gameManagerScript.hideSign(MagicBoxEffects.Blind);
				StaticManager.gameManagerScript.hideSign(MagicBoxEffects.EyeBird);
				spinningScript.setMagicBoxBlocked(false);
				
				// Start camara fade
				iTween.CameraFadeAdd();
				iTween.CameraFadeFrom(1f, 1f);
				
				consumedEnergy = 0;
				calculeConsumedEnergy = true;

				if(testMode)
					relodTestingValues();

				passed = false;
				losed = false;
				calculeEnergy = true;
				iTweenYouLose = false;
				birdView = false;
				
				// Survival and maths get no bird view. Their survival counter is reset here
				// instead.
				if(gameType != GameType.survival && gameType != GameType.mathematical)
					birdViewRemaining = true;
				else
				{
					birdViewRemaining = false;
					collectedYellowDiamondsSurvival = 0;
				}
					
				endingBirdView = false;
				birdButtonUI.hide();
				blueDiamonds = 0;
				yellowDiamonds = 0;
				racingDiamonds = 0;
				collectedBlueDiamonds = 0;
				collectedYellowDiamonds = 0;
				collectedRacingDiamonds = 0;
				
				hideUI();
				
				StaticManager.launchPattern.start();
				
				menuMusic.active = false;
				
				helpShowed = false;
				helpButtonUI.setOn();
				
				uiCameraGameObject.active = true;
				
				// Help
				if(gameType == GameType.adventure && DataManager.getShowHelpAtAdventure ())
					OnHelp();
				else if(gameType == GameType.racing && DataManager.getShowHelpAtRacing())
					OnHelp();
				else if(gameType == GameType.survival && DataManager.getShowHelpAtSurvival())
					OnHelp();
				else if(gameType == GameType.mathematical && DataManager.getShowHelpAtMaths())
					OnHelp();
				
				break;
			}
			
			case GameState.start:
			{
				// Calibrations
				addedPositionZ = 0;
				checksPositionZ = 0;
				avergaePositionZ = 0;
				
				// Actual reference
				tmpReferenceProgressValue = getInitialEnergy();
				
				// Hide Help
				if(helpShowed)
				{
					helpShowed = false;
					helpButtonUI.setOn();
					Destroy(helpInstance);
				}
				
				// Racing counter
				if(gameType == GameType.racing)
					racingCounterInit();
				
				showUI();
				
				// Hide Help Button
				helpButtonUI.hide();
				
				break;
			}
			
			case GameState.run:
			{
				doYouPassedRecord = false;
				
				if(gameType == GameType.racing)
				{
					// The racing clock starts from this frame. The coroutine first waits
					// racingWaitFor, which holds the three-diamond threshold.
					racingStartTime = Time.time;
					StartCoroutine(racingCoroutine());

				}

				startingLaunchEnergy = spinningScript.getCurrentEnergy();

				// The average tilt recorded during start becomes the neutral position, so a tilted
				// device at rest does not steer.
				InputManager.setInitialPositionZ(-avergaePositionZ);
				
				pauseButtonUI.setOn();
				
				if(birdViewRemaining)
					birdButtonUI.setOn();

				break;
			}
			
			case GameState.falling:
			{
				birdButtonUI.hide();
				birdViewRemaining = false;
				
				// Fades the spinning audio to silence over three seconds of scaled time, then
				// calls youLose. The name lets OnMenu and restart cancel it.
				iTween.AudioTo(this.gameObject, iTween.Hash("volume", 0f, "time", 3, "audiosource", StaticManager.spinningAudio, "oncomplete", "youLose", "oncompletetarget", this.gameObject, "ignoretimescale", false, "name", "iTweenYouLoseAnimation"));
				iTweenYouLose = true;
				
				break;
			}
		}
		
		if(changeStates != null)
			changeStates(gameState);
	}
	
	public void collectBlueDiamond()
	{
		collectedBlueDiamonds++;
		
		// Reaching the registered count ends the level. Energy accounting stops, and a one-second
		// audio fade leads to youPass.
		if(collectedBlueDiamonds >= blueDiamonds)
		{
			calculeEnergy = false;
			
			iTween.AudioTo(this.gameObject, iTween.Hash("volume", 0f, "time", 1, "audiosource", StaticManager.spinningAudio, "oncomplete", "youPass", "oncompletetarget", this.gameObject, "ignoretimescale", false, "name", "iTweenYouPassAnimation"));
			iTweenYouPass = true;
		}

		drawBlueDiamonds();
		
	}
	
	public void collectYellowDiamond()
	{
		// Survival only counts pickups. Other modes cap the count at the registered total and
		// redraw only when the count changed.
		if(gameType==GameType.survival)
			collectedYellowDiamondsSurvival++;
		else
		{
			collectedYellowDiamonds++;
			if(collectedYellowDiamonds > yellowDiamonds) 
				collectedYellowDiamonds = yellowDiamonds;
			else
				drawYellowDiamonds();
		}
	}
	
	public int collectRacingDiamond(int number)
	{
		// Checkpoints must be taken in order. The expected index is collectedRacingDiamonds %
		// racingDiamonds, which needs racingDiamonds > 0. With 4 checkpoints, the expected
		// sequence is 0,1,2,3,0,1 and so on, and any other number returns 0 without counting.
		if(number == collectedRacingDiamonds % racingDiamonds)
		{
			collectedRacingDiamonds++;
			
			// Finishing takes three laps of pickups, for example 12 with 4 checkpoints.
			if(collectedRacingDiamonds == racingDiamonds * 3)
			{
				youPassed();
				
				// youPassed has just cleared calculeEnergy, so racingCurrentTime is frozen at the
				// last value drawn. A tie with the stored best also counts as a record.
				if(DataManager.getRacingBest() >= racingCurrentTime)
				{	
					doYouPassedRecord = true;
					DataManager.setRacingBest(racingCurrentTime);
				}
				
				DataManager.setRacingDiamonds(racingYellowDiamondsScore);
			}
			
			// Returns the lap of this pickup. With 4 checkpoints, the 5th pickup gives ceil(5/4) =
			// 2.
			return (int)Mathf.Ceil((float)collectedRacingDiamonds/(float)racingDiamonds);
		}
		return 0;
	}
	
	/// <summary>
	/// Used by racing to end a circuit. It follows the same fade to youPass as collectBlueDiamond.
	/// </summary>
	public void youPassed()
	{
		calculeEnergy = false;
		
		iTween.AudioTo(this.gameObject, iTween.Hash("volume", 0f, "time", 1, "audiosource", StaticManager.spinningAudio, "oncomplete", "youPass", "oncompletetarget", this.gameObject, "ignoretimescale", false, "name", "iTweenYouPassAnimation"));
		iTweenYouPass = true;
	}
	
	
	public void loadLevel(int level)
	{
		// Flattens world and level into the adventure index. For example, world 2 level 3 gives
		// 12+2 = 14.
		loadedLevel = ((currentWorld-1)*12) + (level-1);
		currentLevel = level;
		
		Application.LoadLevel("Preload");
	}
	
	public void loadCircuit(int circuit)
	{
		currentLevel = circuit;
		
		Application.LoadLevel("Preload");
	}
	
	public void loadWorld(int world)
	{
		currentWorld = world; 
		
		// Worlds other than 1 to 3 keep the previous background colour.
		switch(world)
		{
			case 1:
				StaticManager.gameCameraObject.camera.backgroundColor = new Color(0.40f, 0.35f, 0.26f);
				break;
			case 2:
				StaticManager.gameCameraObject.camera.backgroundColor = new Color(0.15f, 0.20f, 0.10f);
				break;
			case 3:
				StaticManager.gameCameraObject.camera.backgroundColor = new Color(0.47f, 0.47f, 0.47f);
				break;
		}
		
		spinningScript.setTexture(world);
		spinningScript.setMusic(world);
		
		Application.LoadLevel("LevelSelection");
	}
	
	public void selectGameType(GameType type)
	{
		gameType = type;
		
		// Adventure uses the player's chosen spin. Each minigame fixes spin 2 and the world whose
		// look it uses, and maths also restarts at level 1.
		switch(type)
		{
			case GameType.adventure:
				spinningScript.selectSpin(DataManager.getSelectedSpin());
				break;
			case GameType.racing:
				spinningScript.selectSpin(2);
				StaticManager.gameCameraObject.camera.backgroundColor = new Color(0.40f, 0.35f, 0.26f);
				currentWorld = 1;
				break;
				
			case GameType.survival:
				spinningScript.selectSpin(2);
				StaticManager.gameCameraObject.camera.backgroundColor = new Color(0.15f, 0.20f, 0.10f);
				currentWorld = 2;
				break;
				
			case GameType.mathematical:
				spinningScript.selectSpin(2);
				StaticManager.gameCameraObject.camera.backgroundColor = new Color(0.47f, 0.47f, 0.47f);
				currentWorld = 3;
				currentLevel = 1;
				break;
		}
		
		spinningScript.setTexture(currentWorld);
		spinningScript.setMusic(currentWorld);
	}
	
	/// <summary>
	/// Survival and maths use fixed spawn points. Racing and adventure index the per-level arrays,
	/// so currentLevel and loadedLevel must be in range.
	/// </summary>
	public Vector3 getInitialPosition()
	{
		if(gameType == GameType.survival) 
			return new Vector3(30f, 1.2f, 10f);
		else if(gameType == GameType.racing) 
			return initialRacingPositions[currentLevel-1];
		else if(gameType == GameType.mathematical) 
			return new Vector3(11f, 1.2f, 11f);
		else
			return initialPositions[loadedLevel];
	}
	
	public int getInitialEnergy()
	{
		if(gameType == GameType.survival) 
			return 100;
		else if(gameType == GameType.racing) 
			return initialRacingEnergy[currentLevel-1];
		else if(gameType == GameType.mathematical) 
			return 100;
		else
		{
			if(testMode)
				return testingInitialEnergy;
			
			// Adventure energy is scaled by the spin's factor and truncated. For example, 300 *
			// 1.25 gives 375.
			return (int)(initialEnergy[loadedLevel] * spinningScript.spinEnergyFactor);		
		}
	}
	
	private void OnGUI()
	{
		// Test-mode labels are drawn for every GUI event. The counters below only draw on Repaint.
		if(testMode)
		{
			if(gameState != GameState.menu)
			{
				if(gameType == GameType.adventure)
				{
					GUILayout.Label("No Yellow Diamonds: (Record = " + record0YD + " , Average = " + average0YD + " , Completed = " + completed0YD + ")");
					GUILayout.Label("1 Yellow Diamonds: (Record = " + record1YD + " , Average = " + average1YD + " , Completed = " + completed1YD + ")");
					GUILayout.Label("2 Yellow Diamonds: (Record = " + record2YD + " , Average = " + average2YD + " , Completed = " + completed2YD + ")");
					GUILayout.Label("3 Yellow Diamonds: (Record = " + record3YD + " , Average = " + average3YD + " , Completed = " + completed3YD + ")");
					GUILayout.Label("Current consumed energy =  " + consumedEnergy);
				}
			}
		}
		
		if(Event.current.type == EventType.Repaint)
		{
			// Each text is drawn three times: white shifted up-left by 1, black shifted down-right
			// by 2, then blue on top, which gives an outlined look. X is measured from the right
			// edge.
			if(showSurvivalCounter)
			{
				textStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
				GUI.Label(new Rect(screenWidth-survCounterX-1, survCounterY-1, survCounterW, survCounterH),  string.Empty+collectedYellowDiamondsSurvival+" x ", textStyle);
				
				textStyle.normal.textColor = new Color(0.0f, 0.0f, 0.0f);
				GUI.Label(new Rect(screenWidth-survCounterX+2, survCounterY+2, survCounterW, survCounterH),  string.Empty+collectedYellowDiamondsSurvival+" x ", textStyle);
				
				textStyle.normal.textColor = new Color(2.0f/255.0f, 137.0f/255.0f, 1.0f);
				GUI.Label(new Rect(screenWidth-survCounterX, survCounterY, survCounterW, survCounterH),  string.Empty+collectedYellowDiamondsSurvival+" x ", textStyle);
			}
			
			// hideUI clears showRacingCounter when the level ends, so the extra terms keep the
			// racing counter on screen after a pass or a loss in racing.
			if(showRacingCounter || passed && gameState == GameState.run && gameType == GameType.racing || losed && gameState == GameState.falling && gameType == GameType.racing)
			{
				// Refreshes the time strings before drawing, so the clock advances once per
				// repaint.
				racingCounter();
					
				textStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
				GUI.Label(new Rect(screenWidth-racingCounterX-1, racingCounterY-1, racingCounterW, racingCounterH),  string.Empty+racingCounterReferenceMin+":"+racingCounterReferenceSec+":"+racingCounterReferenceCent, textStyle);
				GUI.Label(new Rect(screenWidth-racingCounterXBestLabel-1, racingCounterYBestLabel-1, racingCounterWBestLabel, racingCounterH),  "BEST", textStyle);
				GUI.Label(new Rect(screenWidth-racingCounterXBest-1, racingCounterYBest-1, racingCounterWBest, racingCounterH),  string.Empty+racingCounterBestMin+":"+racingCounterBestSec+":"+racingCounterBestCent, textStyle);
				GUI.Label(new Rect(screenWidth-racingCounterXCurrentLabel-1, racingCounterYCurrentLabel-1, racingCounterWCurrentLabel, racingCounterH),  "CURRENT", textStyle);
				GUI.Label(new Rect(screenWidth-racingCounterXCurrent-1, racingCounterYCurrent-1, racingCounterWCurrent, racingCounterH),  string.Empty+racingCounterMin+":"+racingCounterSec+":"+racingCounterCent, textStyle);
				
				textStyle.normal.textColor = new Color(0.0f, 0.0f, 0.0f);
				GUI.Label(new Rect(screenWidth-racingCounterX+2, racingCounterY+2, racingCounterW, racingCounterH),  string.Empty+racingCounterReferenceMin+":"+racingCounterReferenceSec+":"+racingCounterReferenceCent, textStyle);
				GUI.Label(new Rect(screenWidth-racingCounterXBestLabel+2, racingCounterYBestLabel+2, racingCounterWBestLabel, racingCounterH),  "BEST", textStyle);
				GUI.Label(new Rect(screenWidth-racingCounterXBest+2, racingCounterYBest+2, racingCounterWBest, racingCounterH),  string.Empty+racingCounterBestMin+":"+racingCounterBestSec+":"+racingCounterBestCent, textStyle);
				GUI.Label(new Rect(screenWidth-racingCounterXCurrentLabel+2, racingCounterYCurrentLabel+2, racingCounterWCurrentLabel, racingCounterH),  "CURRENT", textStyle);
				GUI.Label(new Rect(screenWidth-racingCounterXCurrent+2, racingCounterYCurrent+2, racingCounterWCurrent, racingCounterH),  string.Empty+racingCounterMin+":"+racingCounterSec+":"+racingCounterCent, textStyle);
				
				textStyle.normal.textColor = new Color(2.0f/255.0f, 137.0f/255.0f, 1.0f);
				GUI.Label(new Rect(screenWidth-racingCounterX, racingCounterY, racingCounterW, racingCounterH),  string.Empty+racingCounterReferenceMin+":"+racingCounterReferenceSec+":"+racingCounterReferenceCent, textStyle);
				GUI.Label(new Rect(screenWidth-racingCounterXBestLabel, racingCounterYBestLabel, racingCounterWBestLabel, racingCounterH),  "BEST", textStyle);
				GUI.Label(new Rect(screenWidth-racingCounterXBest, racingCounterYBest, racingCounterWBest, racingCounterH),  string.Empty+racingCounterBestMin+":"+racingCounterBestSec+":"+racingCounterBestCent, textStyle);
				GUI.Label(new Rect(screenWidth-racingCounterXCurrentLabel, racingCounterYCurrentLabel, racingCounterWCurrentLabel, racingCounterH),  "CURRENT", textStyle);
				GUI.Label(new Rect(screenWidth-racingCounterXCurrent, racingCounterYCurrent, racingCounterWCurrent, racingCounterH),  string.Empty+racingCounterMin+":"+racingCounterSec+":"+racingCounterCent, textStyle);
				
			}
			
			// Target, current value and round come from StaticManager.mathsManager. The reset
			// label is anchored to the bottom right.
			if(showMathsCounter)
			{
				textStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
				GUI.Label(new Rect(screenWidth-mathsTargetX-1, mathsTargetY-1, mathsTargetW, mathsRoundH),  "TARGET: "+StaticManager.mathsManager.operationSolution, textStyle);

				textStyle.normal.textColor = new Color(0.0f, 0.0f, 0.0f);
				GUI.Label(new Rect(screenWidth-mathsTargetX+2, mathsTargetY+2, mathsTargetW, mathsRoundH),  "TARGET: "+StaticManager.mathsManager.operationSolution, textStyle);
				
				textStyle.normal.textColor = new Color(2.0f/255.0f, 137.0f/255.0f, 1.0f);
				GUI.Label(new Rect(screenWidth-mathsTargetX, mathsTargetY, mathsTargetW, mathsRoundH),  "TARGET: "+StaticManager.mathsManager.operationSolution, textStyle);
				
				textStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
				GUI.Label(new Rect(screenWidth-mathsResetX-1, screenHeight-mathsResetY-1, mathsResetW, mathsRoundH), "RESET ", textStyle);
				GUI.Label(new Rect(screenWidth-mathsCurrentX-1, mathsCurrentY-1, mathsCurrentW, mathsRoundH),  "CURRENT: "+StaticManager.mathsManager.tmpSolution, textStyle);
				GUI.Label(new Rect(screenWidth-mathsRoundX-1, mathsRoundY-1, mathsRoundW, mathsRoundH), "ROUND "+StaticManager.mathsManager.round, textStyle);
				
				textStyle.normal.textColor = new Color(0.0f, 0.0f, 0.0f);
				GUI.Label(new Rect(screenWidth-mathsResetX+2, screenHeight-mathsResetY+2, mathsResetW, mathsRoundH), "RESET ", textStyle);
				GUI.Label(new Rect(screenWidth-mathsCurrentX+2, mathsCurrentY+2, mathsCurrentW, mathsRoundH),  "CURRENT: "+StaticManager.mathsManager.tmpSolution, textStyle);
				GUI.Label(new Rect(screenWidth-mathsRoundX+2, mathsRoundY+2, mathsRoundW, mathsRoundH), "ROUND "+StaticManager.mathsManager.round, textStyle);
				
				textStyle.normal.textColor = new Color(2.0f/255.0f, 137.0f/255.0f, 1.0f);	
				GUI.Label(new Rect(screenWidth-mathsResetX, screenHeight-mathsResetY, mathsResetW, mathsRoundH), "RESET ", textStyle);
				GUI.Label(new Rect(screenWidth-mathsCurrentX, mathsCurrentY, mathsCurrentW, mathsRoundH),  "CURRENT: "+StaticManager.mathsManager.tmpSolution, textStyle);
				GUI.Label(new Rect(screenWidth-mathsRoundX, mathsRoundY, mathsRoundW, mathsRoundH), "ROUND "+StaticManager.mathsManager.round, textStyle);
				
			}
			
			// Drawn last because it swaps the GUI matrix, font and alignment.
			infoPanel();
		}
	}
	
	public void youLose()
	{
		// Survival and maths have no losing condition of their own, so they show the finish screen
		// instead.
		if(gameType == GameType.survival || gameType == GameType.mathematical)
			youLoseInstance = Instantiate(Resources.Load("Interface/YouFinish"), Vector3.zero, Quaternion.identity) as GameObject;
		else
			youLoseInstance = Instantiate(Resources.Load("Interface/YouLose"), Vector3.zero, Quaternion.identity) as GameObject;
		
		losed = true;
		hideUI();
	}

	public void youPass()
	{
		// Test mode stores the attempt under the "W<world>L<level>" key and reloads the statistics
		// shown by OnGUI.
		if(testMode)
		{
			calculeConsumedEnergy = false;
			DataManager.setNewCompleted("W"+currentWorld+"L"+currentLevel, collectedYellowDiamonds, consumedEnergy);

			relodTestingValues();
		}

		if(gameType == GameType.adventure)
		{
			int tmpYellowDiamonds = 0;
			int tmpYellowDiamondsFinalScore = 0;
			int tmpStoredYellowDiamonds = 0;
			
			// tmpYellowDiamonds is the world total before this level. The stored value is replaced
			// if the sentinel for an uncompleted level comes back.
			tmpYellowDiamonds = DataManager.getYellowDiamondsWorld (currentWorld);
			tmpStoredYellowDiamonds = DataManager.getCollectedYellowDiamonds(currentWorld, currentLevel);
			
			if(tmpStoredYellowDiamonds == DataManager.yellowDiamondsWhenLevelNotCompleted)
				tmpStoredYellowDiamonds = 0;
			
			// The final total counts this level's best count. For example, a total of 18 with 1
			// stored and 3 collected gives 18-1+3 = 20.
			if(tmpStoredYellowDiamonds >= collectedYellowDiamonds)
				tmpYellowDiamondsFinalScore = tmpYellowDiamonds;
			else
				tmpYellowDiamondsFinalScore = tmpYellowDiamonds - tmpStoredYellowDiamonds + collectedYellowDiamonds;
			
			// Unlock new game
			if(currentWorld == 1)
			{
				if(tmpYellowDiamondsFinalScore < 20)
					showInfoPanel(survivalHintText);
				else if(tmpYellowDiamonds < 20 && tmpYellowDiamondsFinalScore >= 20)
					showInfoPanel(survivalUnlockedText);
				else if(tmpYellowDiamondsFinalScore < 30)
					showInfoPanel(jungleWorldHintText);
			}
			else if(currentWorld == 2)
			{
				if(tmpYellowDiamondsFinalScore < 18)
					showInfoPanel(mathsHintText);
				else if(tmpYellowDiamonds < 18 && tmpYellowDiamondsFinalScore >= 18)
					showInfoPanel(mathsUnlockedText);
				else if(tmpYellowDiamondsFinalScore < 30)
					showInfoPanel(moonWorldHintText);
			}
			else if(currentWorld == 3)
			{
				if(tmpYellowDiamondsFinalScore < 30)
					showInfoPanel(racingCircuitsHintText);
				else if(tmpYellowDiamonds < 30 && tmpYellowDiamondsFinalScore >= 30)
					showInfoPanel(racingCircuitsUnlockedText);
			}

			// Set new yellow diamonds
			DataManager.setCollectedYellowDiamonds(currentWorld, currentLevel, collectedYellowDiamonds);
		}

		// The lite version stops after world 1 level 6. World 3 level 12 leads to the win screen,
		// and any other level shows the pass screen.
		if(liteVersion && currentLevel == 6 && currentWorld == 1)
		{
				youBuy();
		} 
		else
		{
			if(currentLevel == 12 && currentWorld == 3)
			{
				youWin ();
			}
			else
			{
				youPassInstance = Instantiate(Resources.Load("Interface/YouPassed"), Vector3.zero, Quaternion.identity) as GameObject;
			}
		}
		
		// Marking the level as passed before hideUI keeps the racing counter visible through the
		// OnGUI condition.
		passed = true;
		hideUI();
	}
	
	public void youWin()
	{
		changeState(GameState.menu);
		StaticManager.menuAudio.Stop();
		Application.LoadLevel("GoToYouWin");
	}
	
	public void youBuy()
	{
		changeState(GameState.menu);
		Application.LoadLevel("GoToBuyFullVersion");
	}
	
	public void next()
	{
		// Fades out, then calls postNext by name.
		iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", 1, "oncomplete", "postNext", "oncompletetarget", this.gameObject, "ignoretimescale", true));
	}
	
	public void postNext()
	{
		if(gameType == GameType.racing && liteVersion)
		{
			changeState(GameState.menu);
			Application.LoadLevel("GoToBuyFullVersion");
		}
		else
		{
			// Racing returns to circuit selection after circuit 8, or after circuit 4 while world
			// 3 has under 30 yellow diamonds.
			if(gameType == GameType.racing && ((currentLevel == 8) || (currentLevel == 4 && DataManager.getYellowDiamondsWorld(3) < 30)))
			{
				changeState(GameState.menu);
				Application.LoadLevel("GoToRacingSelection");
			}
			else
			{
				// Maths moves to the next round in place by relaunching the same scene.
				if(gameType == GameType.mathematical)
				{
					StaticManager.mathsManager.next();
					Destroy(youPassInstance);
					changeState(GameState.launch);
					iTween.CameraFadeTo(0f, 1f);
				}

				else
				{
					// Level 12 ends a world, and any other level loads the next one through
					// loadLevel.
					if(currentLevel == 12)
					{
						changeState(GameState.menu);
						Application.LoadLevel("GoToWorldSelection");
					}
					else
					{
						changeState(GameState.menu);
						loadLevel(currentLevel+1);
					}
				}

			}
		}
	}

	public void calculateConsumedEnergy()
	{
		// Energy spent is the start energy plus gains minus what is left. For example, 500 + 50 -
		// 120 gives 430.
		consumedEnergy = startingLaunchEnergy + spinningScript.addedEnergy - spinningScript.currentEnergy;
	}
	
	public void setTestingMode(bool test)
	{
		testMode = test;
	}
	
	public void relodTestingValues()
	{
		record0YD = DataManager.getRecord("W"+currentWorld+"L"+currentLevel, 0);
		average0YD = DataManager.getAverage("W"+currentWorld+"L"+currentLevel, 0);
		completed0YD = DataManager.getCompleted("W"+currentWorld+"L"+currentLevel, 0);
		record1YD = DataManager.getRecord("W"+currentWorld+"L"+currentLevel, 1);
		average1YD = DataManager.getAverage("W"+currentWorld+"L"+currentLevel, 1);
		completed1YD = DataManager.getCompleted("W"+currentWorld+"L"+currentLevel, 1);
		record2YD = DataManager.getRecord("W"+currentWorld+"L"+currentLevel, 2);
		average2YD = DataManager.getAverage("W"+currentWorld+"L"+currentLevel, 2);
		completed2YD = DataManager.getCompleted("W"+currentWorld+"L"+currentLevel, 2);
		record3YD = DataManager.getRecord("W"+currentWorld+"L"+currentLevel, 3);
		average3YD = DataManager.getAverage("W"+currentWorld+"L"+currentLevel, 3);
		completed3YD = DataManager.getCompleted("W"+currentWorld+"L"+currentLevel, 3);
	}
	
	
	/*
	 * Racing counter methods
	 */
	private void racingCounter()
	{
		// The clock runs only until the circuit is won or lost, so the last value stays on screen.
		if(calculeEnergy && !losed)
			racingCurrentTime = Time.time - racingStartTime;
		
		if(gameState == GameState.start)
		{
			
			racingCounterMin = " - - ";
			racingCounterSec = " - - ";
			racingCounterCent = " - - ";
			
		}
		else
		{
			// The cast binds before the division. For example, 75.437 s gives minutes 75/60 = 1,
			// seconds 75%60 = 15 and hundredths 7543%100 = 43, which is shown as "01:15:43" after
			// padding.
			racingCounterMinValue = (int) racingCurrentTime / 60;
			racingCounterSecValue = (int) racingCurrentTime % 60;
			racingCounterCentValue = (int) (racingCurrentTime * 100) % 100;
			
			racingCounterMin = string.Empty + racingCounterMinValue;
			racingCounterSec = string.Empty + racingCounterSecValue;
			racingCounterCent = string.Empty + racingCounterCentValue;
			
			if(racingCounterMinValue < 10) racingCounterMin = "0" + racingCounterMin;
			if(racingCounterSecValue < 10) racingCounterSec = "0" + racingCounterSec;
			if(racingCounterCentValue < 10) racingCounterCent = "0" + racingCounterCent;
		}
	}
	
	/// <summary>
	/// Waits in scaled time, then takes one countdown step. Steps 2 and 1 start the next wait
	/// themselves.
	/// </summary>
	private IEnumerator racingCoroutine()
	{
		yield return new WaitForSeconds(racingWaitFor);
		racingUpdateDiamondsScore();
	}
	
	private void racingUpdateDiamondsScore()
	{
		// Thresholds are absolute times from the run start, so each wait is the gap to the next
		// one. With thresholds 30, 40 and 50 s, three diamonds last until 30 s, two until 40 s,
		// one until 50 s, and zero after that.
		if(calculeEnergy)
		{
			switch(racingJumpToDiamonds)
			{
				case 1:
				{
					racingShowDiamond1 = true;
					
					racingShowDiamond2 = false;
					racingCounterDiamond2.hide();
					racingShowDiamond3 = false;
					racingCounterDiamond3.hide();
					
					racingYellowDiamondsScore = 1;
					
					racingJumpToDiamonds = 4;
					
					racingWaitFor = racing1DiamondsTime[currentLevel-1] - racing2DiamondsTime[currentLevel-1];
					
					updateRacingTimeReferenceTo(racing1DiamondsTime[currentLevel-1]);
					
					StartCoroutine(racingCoroutine());
					
					break;
				}
				
				case 2:
				{
					racingShowDiamond1 = true;
					
					racingShowDiamond2 = true;
					
					racingShowDiamond3 = false;
					racingCounterDiamond3.hide();
					
					racingYellowDiamondsScore = 2;
					
					racingJumpToDiamonds = 1;
					
					// racingWaitFor still holds the three-diamond threshold here, so the wait
					// becomes t2 - t3.
					racingWaitFor = racing2DiamondsTime[currentLevel-1] - racingWaitFor;
					
					updateRacingTimeReferenceTo(racing2DiamondsTime[currentLevel-1]);
					
					StartCoroutine(racingCoroutine());
					
					break;
				}
				
				case 3:
				{
					racingShowDiamond1 = true;
					
					racingShowDiamond2 = true;
					
					racingShowDiamond3 = true;
					
					racingYellowDiamondsScore = 3;
					
					racingJumpToDiamonds = 2;
					
					// Step 3 runs from racingCounterInit, and no coroutine is started here. The
					// run state starts the first wait instead.
					racingWaitFor = racing3DiamondsTime[currentLevel-1];
					
					updateRacingTimeReferenceTo(racingWaitFor);
					
					break;
				}
				
				default:
				{
					racingShowDiamond1 = false;
					racingCounterDiamond1.hide();
					racingShowDiamond2 = false;
					racingCounterDiamond2.hide();
					racingShowDiamond3 = false;
					racingCounterDiamond3.hide();
					
					racingYellowDiamondsScore = 0;
					
					// Once the circuit has ended, the reference keeps its last value instead of
					// switching to dashes.
					if(!passed && !losed)
					{
						racingCounterReferenceMin = " - - ";
						racingCounterReferenceSec = " - - ";
						racingCounterReferenceCent = " - - ";
					}
					
					break;
				}
			}
		}
	}
	
	public void racingCounterInit()
	{
		racingBestTime = DataManager.getRacingBest();
		
		// A best time of 999999 or more means no time has been recorded yet.
		if(racingBestTime >= 999999.0f)
		{
			racingCounterBestMin = " - - ";
			racingCounterBestSec = " - - ";
			racingCounterBestCent = " - - ";
		}
		else
		{
			racingCounterMinBestValue = (int) racingBestTime / 60;
			racingCounterSecBestValue = (int) racingBestTime % 60;
			racingCounterCentBestValue = (int) (racingBestTime * 100) % 100;
				
			racingCounterBestMin = string.Empty + racingCounterMinBestValue;
			racingCounterBestSec = string.Empty + racingCounterSecBestValue;
			racingCounterBestCent = string.Empty + racingCounterCentBestValue;
			
			if(racingCounterMinBestValue < 10) racingCounterBestMin = "0" + racingCounterBestMin;
			if(racingCounterSecBestValue < 10) racingCounterBestSec = "0" + racingCounterBestSec;
			if(racingCounterCentBestValue < 10) racingCounterBestCent = "0" + racingCounterBestCent;
		}
		
		// Resets the chain to its first step, which shows three diamonds and the three-diamond
		// reference time.
		racingJumpToDiamonds = 3;
		
		racingUpdateDiamondsScore();
	}
	
	private void updateRacingTimeReferenceTo(float time)
	{
		// The reference is frozen once the circuit has ended.
		if(!passed && !losed)
		{
			racingCounterMinReferenceValue = (int) time / 60;
			racingCounterSecReferenceValue = (int) time % 60;
			racingCounterCentReferenceValue = (int) (time * 100) % 100;
				
			racingCounterReferenceMin = string.Empty + racingCounterMinReferenceValue;
			racingCounterReferenceSec = string.Empty + racingCounterSecReferenceValue;
			racingCounterReferenceCent = string.Empty + racingCounterCentReferenceValue;
			
			if(racingCounterMinReferenceValue < 10) racingCounterReferenceMin = "0" + racingCounterReferenceMin;
			if(racingCounterSecReferenceValue < 10) racingCounterReferenceSec = "0" + racingCounterReferenceSec;
			if(racingCounterCentReferenceValue < 10) racingCounterReferenceCent = "0" + racingCounterReferenceCent;
		}
	}
	
	/// <summary>
	/// Replaces the layout values and the font for large screens. Racing icon offsets are computed
	/// later from the new racingCounterX, because Start calls this first.
	/// </summary>
	private void setHD()
	{
		InputManager.setHD();

		// Survival
		survCounterX = 202;
		survCounterY = 13;
		survCounterW = 146;
		survCounterH = 40;
		
		textStyle.font = fontHD;
		
		// Racing
		racingCounterX = 206;
		racingCounterY = 4;
		racingCounterW = 203;
		racingCounterH = 43;
			
		racingCounterXBest = 316;
		racingCounterYBest = 48;
		racingCounterWBest = 313;
		
		racingCounterXBestLabel = 316;
		racingCounterYBestLabel = 48;
		racingCounterWBestLabel = 100;
		
		racingCounterXCurrentLabel = 422;
		racingCounterYCurrentLabel = 90;
		racingCounterWCurrentLabel = 207;
		racingCounterXCurrent = 422;
		racingCounterYCurrent = 90;
		racingCounterWCurrent = 419;
		
		// Maths
		mathsRoundX = 373;
		mathsRoundY = 4;
		mathsRoundW = 370;
		mathsRoundH = 43;
		
		mathsTargetX = 373;
		mathsTargetY = 48;
		mathsTargetW = 371;
		
		mathsCurrentX = 392;
		mathsCurrentY = 90;
		mathsCurrentW = 390;
		
		mathsResetX = 218;
		mathsResetY = 43;
		mathsResetW = 143;
	}
	
	public void showInfoPanel(string text)
	{
		showInfoPanel(text, false);
	}
	
	public void showInfoPanel(string text, bool force)
	{

		// A forced panel ignores the banner setting. Each call restamps the start time and starts
		// its own five-second timeout.
		if(force || settingsBanners)
		{
			infoPanelText = text;
			
			doInfoPanel = true;
			
			if(force)
				forceInfoPanel = true;
			else
				forceInfoPanel = false;
				
			timeStartInfoPanel = Time.time;
			
			StartCoroutine(infoRoutine());
		}
	}
	
	/// <summary>
	/// Clears the panel after five seconds only if no newer panel has started since. For example,
	/// with panels at t=10 and t=12, the first timeout at 15 sees the changed stamp and leaves the
	/// second, which clears at 17.
	/// </summary>
	private IEnumerator infoRoutine()
	{
		float myTime = timeStartInfoPanel;
		yield return new WaitForSeconds(5);
		
		if(timeStartInfoPanel == myTime)
		{
			infoPanelText = string.Empty;
			doInfoPanel = false;
			forceInfoPanel = false;

		}
	}
	
	public void setFullVersion()
	{
		liteVersion = false;
		DataManager.setFullVersion();
	}
	
	public void setLiteVersion()
	{
		liteVersion = true;
		DataManager.setLiteVersion();
	}
	
	public void infoPanel()
	{
		if(doInfoPanel)
		{
			if(settingsBanners || forceInfoPanel)
			{
				// The scaled matrix lets the panel be laid out in 1024x768 design space. The
				// shadow offsets are divided by screenScale so they stay 1 and 2 screen pixels.
				GUI.matrix = scaledMatrix;
				
				infoPanelTextAnchorPrevious = textStyle.alignment;
				textStyle.alignment = TextAnchor.LowerCenter;
				
				infoPanelTextFontPrevious = textStyle.font;
				textStyle.font = fontHD;
				
				textStyle.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
				// The panel is a band infoPanelHeight tall across the full 1024 width at the
				// bottom of the design area.
				GUI.Label(new Rect(-1.0f/screenScale, (768-infoPanelHeight)+offsetHeight/screenScale-1.0f/screenScale, 1024, infoPanelHeight), infoPanelText, textStyle);
				
				textStyle.normal.textColor = new Color(0.0f, 0.0f, 0.0f);
				GUI.Label(new Rect(2.0f/screenScale, (768-infoPanelHeight)+offsetHeight/screenScale+2.0f/screenScale, 1024, infoPanelHeight), infoPanelText, textStyle);
				
				textStyle.normal.textColor = new Color(2.0f/255.0f, 137.0f/255.0f, 1.0f);
				GUI.Label(new Rect(0.0f, (768-infoPanelHeight)+offsetHeight/screenScale, 1024, infoPanelHeight), infoPanelText, textStyle);
				
				// The saved alignment and font are restored so the other counters keep their
				// style.
				textStyle.alignment = infoPanelTextAnchorPrevious;
				textStyle.font = infoPanelTextFontPrevious;
			}
		}
	}
	
	private void calibrateOnStart()
	{
		// Each start frame adds one sample. For example, readings 0.1 and 0.3 give an average of
		// 0.2, and run passes -0.2 to InputManager.
		addedPositionZ += Input.acceleration.x;
		checksPositionZ ++;
		
		avergaePositionZ = addedPositionZ/checksPositionZ;
	}
	
	/// <summary>
	/// Banners are turned on one at a time, and all of them share the same screen spot.
	/// </summary>
	public void showSign(MagicBoxEffects sign)
	{
		switch(sign)
		{
			case MagicBoxEffects.Blind:
				magicBlind.setOn();
				break;
			case MagicBoxEffects.CrazyMode:
				magicCrazyMode.setOn();
				break;
			case MagicBoxEffects.EnergyGain:
				magicEnergyGain.setOn();
				break;
			case MagicBoxEffects.EyeBird:
				magicEyeBird.setOn();
				break;
			case MagicBoxEffects.Invencible:
				magicInvencible.setOn();
				break;
			case MagicBoxEffects.Velocity:
				magicVelocity.setOn();
				break;
		}
	}
	
	public void hideSign(MagicBoxEffects sign)
	{
		switch(sign)
		{
			case MagicBoxEffects.Blind:
				magicBlind.hide();
				break;
			case MagicBoxEffects.CrazyMode:
				magicCrazyMode.hide();
				break;
			case MagicBoxEffects.EnergyGain:
				magicEnergyGain.hide();
				break;
			case MagicBoxEffects.EyeBird:
				magicEyeBird.hide();
				break;
			case MagicBoxEffects.Invencible:
				magicInvencible.hide();
				break;
			case MagicBoxEffects.Velocity:
				magicVelocity.hide();
				break;
		}
	}
	
	/// <summary>
	/// Wraps an on and an off sprite on UI.firstToolkit that share one anchored position. Only one
	/// of the two is shown at a time, and the other is moved to hiddenPosition. setOn, setOff and
	/// hide choose the visible sprite, and the width and height use the larger of the two so layout
	/// math does not depend on which one is showing.
	/// </summary>
	private class UIElement
	{
		/// <summary>
		/// Chooses which screen corner the position is measured from, and so which positionFrom
		/// call showSprite uses.
		/// </summary>
		public enum positions {topLeft = 0, topRight = 1, bottomLeft = 2, bottomRight = 3}
		
		private UISprite onSprite;
		private UISprite offSprite;
		/// <summary>
		/// Where hidden sprites are parked, measured from the top left.
		/// </summary>
		private Vector2 hiddenPosition = new Vector2(-1.0f, -1.0f);
		private Vector2 visiblePosition;
		private positions positionFrom;
		
		
		/*
		* Constructors
		*/
		public UIElement(string onSprite, string offSprite)
		{
			setSprites (onSprite, offSprite);
		}
		
		public UIElement(string onSprite, string offSprite, Vector2 onPosition, positions positionFrom)
		{
			setSprites (onSprite, offSprite);
			setPosition (onPosition, positionFrom);
		}
		
		public void setSprites(string onSprite, string offSprite)
		{
			// Each UIElement adds two sprites to the toolkit, so elements should be created once,
			// as Start does, rather than on every frame.
			this.onSprite = UI.firstToolkit.addSprite(onSprite,-1,-1,1);
			this.offSprite = UI.firstToolkit.addSprite(offSprite,-1,-1,1);
		}
		
		public void setPosition(Vector2 onPosition, positions positionFrom)
		{
			this.visiblePosition = onPosition;
			this.positionFrom = positionFrom;
		}

		public float getWidth()
		{ 
			return Mathf.Max(onSprite.width, offSprite.width); 
		}
		
		public float getHeight()
		{
			return Mathf.Max(onSprite.height, offSprite.height);
		}
		

		/// <summary>
		/// The visible position is applied relative to the corner chosen in setPosition.
		/// </summary>
		private void showSprite(UISprite sprite)
		{
			switch(positionFrom)
			{
				case positions.topLeft:
					sprite.positionFromTopLeft(visiblePosition.x, visiblePosition.y);
					break;
				
				case positions.topRight:
					sprite.positionFromTopRight(visiblePosition.x, visiblePosition.y);
					break;
				
				case positions.bottomLeft:
					sprite.positionFromBottomLeft(visiblePosition.x, visiblePosition.y);
					break;
				
				case positions.bottomRight:
					sprite.positionFromBottomRight(visiblePosition.x, visiblePosition.y);
					break;
			}
		}
		
		private void hideSprite(UISprite sprite)
		{
			sprite.positionFromTopLeft(hiddenPosition.x,hiddenPosition.y);
		}
		
		public void setOn()
		{
			showSprite(onSprite);
			hideSprite(offSprite);
		}
		
		public void setOff()
		{
			showSprite(offSprite);
			hideSprite(onSprite);
		}
		
		public void hide()
		{
			hideSprite(onSprite);
			hideSprite(offSprite);
		}
	}
	
}
