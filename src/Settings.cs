/*
 * Settings screen drawn with immediate-mode GUI on a virtual 1024x768 canvas that Start scales and
 * centres on the real screen. Start builds that transform, starts the back button's slide-in tween
 * and copies stored values from DataManager into paired or tripled bool flags. OnGUI reads those
 * flags every frame. The chosen option of each group is drawn as a plain texture, and the others
 * are buttons that apply the change, persist it with DataManager and flip the flags. The back and
 * reset buttons share buttonPresed, so only one of them can start loading the Presentation scene.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

	public Texture2D BackgroundTexture;

	/// <summary>
	/// Bars in pixels that centre the canvas. Start sets only one of the two, and the other stays
	/// 0.
	/// </summary>
	private float offsetWidth;
	private float offsetHeight;
	private int buttonBackWidth;
	private int buttonBackHeight;
	private int buttonBackX;
	private int buttonBackY;
	/// <summary>
	/// Current back-button rect, overwritten by MoveBackButton on every tween step. Initial and
	/// Final are the tween's end points.
	/// </summary>
	private Rect buttonBackPos;
	private Rect buttonBackInitial;
	private Rect buttonBackFinal;

	private Rect buttonReset;
	private int buttonResetWidth;
	private int buttonResetHeight;
	private float buttonResetX;
	private float buttonResetY;

	public Texture2D musicText;
	public Texture2D bannersText;
	public Texture2D racingText;
	public Texture2D survivalText;
	public Texture2D mathsText;
	public Texture2D sensitivityText;

	public GUIStyle musicOn;
	public GUIStyle musicOff;
	public GUIStyle sensitivityLow;
	public GUIStyle sensitivityNormal;
	public GUIStyle sensitivityHight;
	public Texture2D backTexture;
	public GUIStyle backStyle;
	public GUIStyle resetStyle;
	
	private float buttonSizeX = 153.6f;
	private float buttonSizeY = 64.8f;
	public bool musicOnActive = true;
	public bool musicOffActive = false;
	public bool bannersOnActive = true;
	public bool bannersOffActive = false;

	public bool sensitivityLowActive = true;
	public bool sensitivityNormalActive = false;
	public bool sensitivityHightActive = false;

	//Buttons
	private bool buttonPresed = false;

	//GUI scaling variables
	private Matrix4x4 scaledMatrix = Matrix4x4.identity;
	private float screenScale = 1f;


	// Use this for initialization
	void Start () {

		//Calculate of the screen
		if(((float)Screen.width/(float)Screen.height)>4f/3f)
		{
			// The screen is wider than 4:3, so fit the height and centre horizontally. For
			// example, 1920x1080 gives a scale of 1080/768 = 1.40625 and offsetWidth (1920 - 1440)
			// * 0.5 = 240.
			screenScale = Screen.height/768f;
			offsetWidth = (Screen.width - 1024*screenScale)*0.5f;
		}
		else
		{
			// The screen is exactly 4:3 or narrower, so fit the width and centre vertically.
			// 1024x768 gives a scale of 1 and no offset.
			screenScale = Screen.width/1024f;
			offsetHeight = (Screen.height - 768*screenScale)*0.5f;
		}
		// A canvas point p maps to offset + p * screenScale in pixels.
		scaledMatrix.SetTRS (new Vector3(offsetWidth,offsetHeight,0), Quaternion.identity,
		                     new Vector3 (screenScale, screenScale, 1f));

		//Back Button position inicialization
		buttonBackWidth = 170;
		buttonBackHeight = 85;

		// Centres the 170-wide button on the canvas: 512 - 85 = 427.
		buttonBackX = 512 - buttonBackWidth/2;
		buttonBackY = 650;

		// The start y lies 50 units below the visible bottom, counting any bottom letterbox band
		// converted to canvas units. For example, 1024x1024 has offsetHeight 128 and scale 1, so
		// the button starts at y 946.
		buttonBackPos = new Rect(buttonBackX,768 + offsetHeight/screenScale + 50f, buttonBackWidth, buttonBackHeight);
		buttonBackInitial = new Rect(buttonBackX,768 + offsetHeight/screenScale + 50f, buttonBackWidth, buttonBackHeight);
		buttonBackFinal = new Rect(buttonBackX, buttonBackY, buttonBackWidth, buttonBackHeight);

		// iTween interpolates the Rect over 1.5 seconds and passes each intermediate value to
		// MoveBackButton, sliding the button up to y 650.
		iTween.ValueTo(gameObject, iTween.Hash("from", buttonBackInitial, "to", buttonBackFinal, 
		                                       "onupdate","MoveBackButton", "easetype", "easeInOutExpo", "time", 1.5f));



		//button Reset position inicialization
		buttonResetWidth = 100;
		buttonResetHeight = 38;
		buttonResetX = 0;
		buttonResetY = 0;

		buttonReset = new Rect(buttonResetX, buttonResetY,
		                            buttonResetWidth, buttonResetHeight);

		//Get settings
		getSettingsParams ();
	}

	/// <summary>
	/// Sets the flag groups from stored values so the first OnGUI already shows the saved choices.
	/// </summary>
	void getSettingsParams (){
		
		/////////////////////////SENSITIVITY INPUT/////////////////////////
		float sensitivity = DataManager.getSensitivity();
		
		// This is an exact float comparison against the InputManager constants. If the stored
		// value matches none of them, the three sensitivity flags keep whatever they already hold.
		if (sensitivity == InputManager.sensitivityLow) {
			sensitivityLowActive = true;
			sensitivityNormalActive = false;
			sensitivityHightActive = false;
		}
		else if (sensitivity == InputManager.sensitivityNormal) {
			sensitivityLowActive = false;
			sensitivityNormalActive = true;
			sensitivityHightActive = false;
		}
		else if (sensitivity == InputManager.sensitivityHight) {
			sensitivityLowActive = false;
			sensitivityNormalActive = false;
			sensitivityHightActive = true;
		}

		/////////////////////////MUSIC/////////////////////////
		if (DataManager.getMusic ()) {
			musicOnActive = true;
			musicOffActive = false;
		} else {
			musicOnActive = false;
			musicOffActive = true;
		}

		/////////////////////////BANNERS/////////////////////////
		if (DataManager.getBanners ()) {
			bannersOnActive = true;
			bannersOffActive = false;
		} else {
			bannersOnActive = false;
			bannersOffActive = true;
		}

	}


	/// <summary>
	/// Target of iTween's onupdate callback, so its name must match the string passed in Start.
	/// </summary>
	void MoveBackButton(Rect newCoordinates){
		buttonBackPos = newCoordinates;
	}
	

	
	/// <summary>
	/// The background is drawn before GUI.matrix is set, so it fills the screen in pixels. Every
	/// later rect is in canvas units.
	/// </summary>
	void OnGUI(){
		
		
		//Background Texture
		GUI.DrawTexture( new Rect(0, 0, Screen.width, Screen.height), BackgroundTexture, ScaleMode.ScaleAndCrop);
		
		
		//Rectangle mouses
		GUI.matrix = scaledMatrix;
		
		
		/////////////////////////BACK BUTTON/////////////////////////
		if (GUI.Button (buttonBackPos, new GUIContent(), backStyle) && !buttonPresed) {
			// GUI.Button is evaluated before the flag, so a click after a load has started is
			// consumed but ignored. Setting the flag here also blocks the reset buttons.
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			Application.LoadLevel("Presentation");
		}
		
		
		
		/////////////////////////MUSIC/////////////////////////
		GUI.DrawTexture (new Rect(150f, 70f, 183, 65), musicText);
		// The current choice is only an image of the style's active background, so clicking it
		// does nothing. Only the other option is a live button.
		if (musicOnActive) {
			GUI.DrawTexture (new Rect(450f, 70f, buttonSizeX, buttonSizeY), musicOn.active.background);
		} else {
			if (GUI.Button (new Rect(450f, 70f, buttonSizeX, buttonSizeY), new GUIContent(), musicOn) && !buttonPresed) {
				StaticManager.buttonAudioMenu.Play();
				StaticManager.gameManagerScript.setMusicSettings(true);
				DataManager.setMusic (true);
				musicOnActive = true;
				musicOffActive = false;
			}
		}
		
		if (musicOffActive) {
			// The second column sits one button width plus a 5-unit gap to the right: 450 + 158.6
			// = 608.6.
			GUI.DrawTexture (new Rect(450f + (buttonSizeX+5), 70f, buttonSizeX, buttonSizeY), musicOff.active.background);
		} else {
			if (GUI.Button (new Rect(450f + (buttonSizeX+5), 70f, buttonSizeX, buttonSizeY), new GUIContent(), musicOff) && !buttonPresed) {
				StaticManager.buttonAudioMenu.Play();
				StaticManager.gameManagerScript.setMusicSettings(false);
				DataManager.setMusic (false);
				musicOnActive = false;
				musicOffActive = true;
			}
		}
		
		
		/////////////////////////BANNERS/////////////////////////
		
		GUI.DrawTexture (new Rect(150f, 160f, 248, 65), bannersText);
		
		
		if (bannersOnActive) {
			// The banner toggles reuse the music on/off styles and their textures.
			GUI.DrawTexture (new Rect(450f, 160f, buttonSizeX, buttonSizeY), musicOn.active.background);
		} else {
			if (GUI.Button (new Rect(450f, 160f, buttonSizeX, buttonSizeY), new GUIContent(), musicOn) && !buttonPresed) {
				StaticManager.buttonAudioMenu.Play();
				StaticManager.gameManagerScript.setBannersSettings(true);
				DataManager.setBanners (true);
				bannersOnActive = true;
				bannersOffActive = false;
			}
		}
		
		if (bannersOffActive) {
			GUI.DrawTexture (new Rect(450f + (buttonSizeX+5), 160f, buttonSizeX, buttonSizeY), musicOff.active.background);
		} else {
			if (GUI.Button (new Rect(450f + (buttonSizeX+5), 160f, buttonSizeX, buttonSizeY), new GUIContent(), musicOff) && !buttonPresed) {
				StaticManager.buttonAudioMenu.Play();
				StaticManager.gameManagerScript.setBannersSettings(false);
				DataManager.setBanners (false);
				bannersOnActive = false;
				bannersOffActive = true;
			}
		}
		
		/////////////////////////SENSITIVITY INPUT/////////////////////////
		GUI.DrawTexture (new Rect(150f, 250, 260, 116.8f), sensitivityText);
		
		if (sensitivityLowActive) {
			// Centres the 64.8-tall button in a 108-unit band: 250 + (108 - 64.8) / 2 = 271.6.
			GUI.DrawTexture (new Rect(450f, 250 + (108f-buttonSizeY)/2, buttonSizeX, buttonSizeY), sensitivityLow.active.background);
		} else {
			if (GUI.Button (new Rect(450f, 250 + (108f-buttonSizeY)/2, buttonSizeX, buttonSizeY), new GUIContent(), sensitivityLow) && !buttonPresed) {
				StaticManager.buttonAudioMenu.Play();
				// Sets the live sensitivity, then stores the same constant so getSettingsParams
				// can match it next time.
				InputManager.setSensitivity(InputManager.sensitivityLow);
				DataManager.setSensitivity(InputManager.sensitivityLow);
				sensitivityLowActive = true;
				sensitivityNormalActive = false;
				sensitivityHightActive = false;
			}
		}
		
		if (sensitivityNormalActive) {
			GUI.DrawTexture (new Rect(450f + (buttonSizeX+5), 250 + (108f-buttonSizeY)/2, buttonSizeX, buttonSizeY), sensitivityNormal.active.background);
		} else {
			if (GUI.Button (new Rect(450f + (buttonSizeX+5), 250 + (108f-buttonSizeY)/2, buttonSizeX, buttonSizeY), new GUIContent(), sensitivityNormal) && !buttonPresed) {
				StaticManager.buttonAudioMenu.Play();
				InputManager.setSensitivity(InputManager.sensitivityNormal);
				DataManager.setSensitivity(InputManager.sensitivityNormal);
				sensitivityLowActive = false;
				sensitivityNormalActive = true;
				sensitivityHightActive = false;
			}
		}
		
		if (sensitivityHightActive) {
			GUI.DrawTexture (new Rect(450f + (buttonSizeX+5)*2, 250 + (108f-buttonSizeY)/2, buttonSizeX, buttonSizeY), sensitivityHight.active.background);
		} else {
			if (GUI.Button (new Rect(450f + (buttonSizeX+5)*2, 250 + (108f-buttonSizeY)/2, buttonSizeX, buttonSizeY), new GUIContent(), sensitivityHight) && !buttonPresed) {
				StaticManager.buttonAudioMenu.Play();
				InputManager.setSensitivity(InputManager.sensitivityHight);
				DataManager.setSensitivity(InputManager.sensitivityHight);
				sensitivityLowActive = false;
				sensitivityNormalActive = false;
				sensitivityHightActive = true;
			}
		}
		
		/////////////////////////RACING RESET/////////////////////////
		GUI.DrawTexture (new Rect(150f, 380, 217, 78), racingText);
		// Each reset clears one stored record and returns straight to Presentation, under the same
		// buttonPresed guard.
		if (GUI.Button(new Rect(450f, 380, 153.3f, 58f), new GUIContent(), resetStyle) && !buttonPresed){
			buttonPresed = true;
			DataManager.resetRacing ();
			StaticManager.buttonAudioMenu.Play();
			Application.LoadLevel("Presentation");
		}
		
		/////////////////////////SURVIVAL RESET/////////////////////////
		GUI.DrawTexture (new Rect(150f, 470, 243, 66), survivalText);
		if (GUI.Button(new Rect(450f, 470, 153.3f, 58f), new GUIContent(), resetStyle) && !buttonPresed){
			buttonPresed = true;
			DataManager.resetSurvivalRecord ();
			StaticManager.buttonAudioMenu.Play();
			Application.LoadLevel("Presentation");
		}
		
		/////////////////////////MATHS SWAP RESET/////////////////////////
		GUI.DrawTexture (new Rect(150f, 560, 190, 65), mathsText);
		if (GUI.Button(new Rect(450f, 560, 153.3f, 58f), new GUIContent(), resetStyle) && !buttonPresed){
			buttonPresed = true;
			DataManager.resetMathDiamonds ();
			StaticManager.buttonAudioMenu.Play();
			Application.LoadLevel("Presentation");
		}
		
		
		// Called last, while GUI.matrix is still the scaled one.
		StaticManager.gameManagerScript.infoPanel ();
	}
	
}
