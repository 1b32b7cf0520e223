/*
 * Credits screen. Start fits a 1024x768 virtual canvas to the screen, places three logo rectangles
 * and slides the back button in. Update converts each new tap or click into canvas coordinates to
 * open the matching creator website. It also tracks taps in the four screen corners as a hidden
 * code that enters test mode. OnGUI draws the credits image and the back button, which returns to
 * the Presentation scene.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	
	public Texture2D BackgroundTexture;
	public Texture2D creditsTexture;
	
	private float offsetWidth;
	private float offsetHeight;
	
	private int buttonBackWidth;
	private int buttonBackHeight;
	private int buttonBackX;
	private int buttonBackY;
	
	private Rect buttonBackPos;
	private Rect buttonBackInitial;
	private Rect buttonBackFinal;
	
	private Rect rectSydaria;
	private Rect rectaDORVIDEX;
	private Rect rectVELDEVIK;
	
	public Texture2D backTexture;
	public GUIStyle backStyle;
	
	private int testSequenceIndex = 0;
	private int[] testSequence = {3, 1, 1, 2, 2, 2, 4, 4, 4, 4, 0};

	private int rectSydariaX = 410;
	private int rectSydariaY = 70;
	private int rectSydariaWidth = 580;
	private int rectSydariaHeigth = 125;
	
	private int rectMYPX = 750;
	private int rectMYPY = 450;
	private int rectDORVIDEXWidth = 261;
	private int rectDORVIDEXHeigth = 103;
	
	private int rectUPVX = 370;
	private int rectUPVY = 404;
	private int rectVELDEVIKWidth = 328;
	private int rectVELDEVIKHeigth = 236;
	
	private Vector2 askedWeb;
	
	public int squareSize = 100;
	private Vector2 asked = new Vector2(0,0);
	
	private bool began;
	
	
	private bool buttonPresed = false;
	
	private Matrix4x4 scaledMatrix = Matrix4x4.identity;
	private float screenScale = 1;
	
	// Use this for initialization
	void Start () {
		
		
		// This is the same fit as the other menus; 2048x1536 is exactly 4:3, so it takes the else
		// branch with scale 2 and no offset.
		if((float)Screen.width / (float)Screen.height > 1024/768.0f )
		{
			screenScale = Screen.height / 768.0f;
			offsetWidth = (Screen.width - (1024 * screenScale)) * 0.5f;
		}
		else
		{
			screenScale = Screen.width / 1024.0f;
			offsetHeight = (Screen.height - (768 * screenScale)) * 0.5f;
		}
		
		scaledMatrix.SetTRS(new Vector3(offsetWidth,offsetHeight,0),
			Quaternion.identity,
		    new Vector3(screenScale,screenScale,1));
		
		// These rectangles are in canvas units, the space the tap is converted into below.
		rectSydaria = new Rect(rectSydariaX,rectSydariaY,rectSydariaWidth,rectSydariaHeigth);
    	rectaDORVIDEX = new Rect(rectMYPX,rectMYPY,rectDORVIDEXWidth,rectDORVIDEXHeigth);
    	rectVELDEVIK = new Rect(rectUPVX,rectUPVY,rectVELDEVIKWidth,rectVELDEVIKHeigth);
		
		buttonBackWidth = 170;
		buttonBackHeight = 85;
		buttonBackX = 512 - buttonBackWidth/2;
		buttonBackY = 650;
		
		buttonBackPos = new Rect(buttonBackX,768 + offsetHeight/screenScale + 50, buttonBackWidth,buttonBackHeight);  
		buttonBackInitial = new Rect(buttonBackX,768 + offsetHeight/screenScale + 50,buttonBackWidth,buttonBackHeight); 
		buttonBackFinal = new Rect(buttonBackX,buttonBackY,buttonBackWidth,buttonBackHeight);
		
		iTween.ValueTo(gameObject, iTween.Hash("from", buttonBackInitial, "to", buttonBackFinal,"onupdate", "MoveBackButton","easetype", "easeInOutExpo","time", 1.5f));
		
	}
	
	void MoveBackButton(Rect newCoordinates) {

  		buttonBackPos = newCoordinates;
	}
	
	void Update() 
	{
		if (haveTouch())
		{
			// getTouch sets began only for a press that starts this frame, so held touches do
			// nothing here.
			began = false;
			asked = getTouch();
			
			if(began){
			
				// Input positions start at the bottom left, so y is flipped to the GUI's top-left
				// origin before the offset and scale are removed. On 1920x1080, a tap at x 943.125
				// maps to (943.125 - 240) / 1.40625 = 500, inside the first logo's 410 to 990
				// range.
				askedWeb = new Vector2((asked.x - offsetWidth)/screenScale,(Screen.height - asked.y - offsetHeight)/screenScale);
				
				// Buttons to go to the different creators webs
				if(rectSydaria.Contains(askedWeb))
				{
					Application.OpenURL("http://www.studio-one.example/");
				}
				else if(rectaDORVIDEX.Contains(askedWeb))
				{
					Application.OpenURL("http://www.partner-two.example/");
				}
				else if(rectVELDEVIK.Contains(askedWeb))
				{
					Application.OpenURL("http://www.lab-three.example/");
				}
			}
			
			// Secret button to get into test mode (for homologation sequence)
			if (asked.x < squareSize && asked.y < squareSize && began)
			{
				if(testSequence[testSequenceIndex] == 1)
					testSequenceIndex++;
				else
					testSequenceIndex = 0;
			}
			else if (asked.x < squareSize && asked.y > Screen.height - squareSize && began)
			{
				if(testSequence[testSequenceIndex] == 2)
					testSequenceIndex++;
				else
					testSequenceIndex = 0;
			}
			else if (asked.x > Screen.width - squareSize && asked.y > Screen.height - squareSize && began)
			{
				if(testSequence[testSequenceIndex] == 3)
					testSequenceIndex++;
				else
					testSequenceIndex = 0;
			}
			else if (asked.x > Screen.width - squareSize && asked.y < squareSize && began)
			{
				if(testSequence[testSequenceIndex] == 4)
					testSequenceIndex++;
				else
					testSequenceIndex = 0;
			}
			
			// If all the sequence is complete
			if(testSequence[testSequenceIndex] == 0)
			{
				setTestMode();
				testSequenceIndex = 0;
			}
		}
		
	}
	
	bool haveTouch()
	{
		// On desktop only a press this frame counts; on touch devices any active touch passes, and
		// getTouch then filters for the Began phase.
		if (InputManager.desktop && Input.GetMouseButtonDown(0) ) return true;
		if (!InputManager.desktop && Input.touchCount > 0) return true;
		return false;
	}
	
	#region Touch
	Vector2 getTouch() {

				if (InputManager.desktop) {
						if (Input.GetMouseButtonDown (0)) {
								began = true;
								return new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
						}
				} else if (Input.touchCount > 0) {
						Touch touch = Input.GetTouch (0);
						if (touch.phase == TouchPhase.Began) {
								began = true;
								return new Vector2 (touch.position.x, touch.position.y);
						}
				}
		
				return new Vector2 (Screen.width / 2, Screen.height / 2);
		} 
	#endregion
	    
    void setTestMode () {
		StaticManager.buttonAudioMenu.Play();
		DataManager.preparePlayTest();
	}  

	#region Interface
	void OnGUI () {

		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), BackgroundTexture,ScaleMode.ScaleAndCrop);
		
		GUI.matrix = scaledMatrix;
		
		GUI.DrawTexture(new Rect(33,25,957,600), creditsTexture,ScaleMode.StretchToFill);
		
		// buttonPresed stops a second click from loading the scene again while the first load is
		// pending.
		if (GUI.Button (buttonBackPos, new GUIContent(), backStyle) && !buttonPresed) {	
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			Application.LoadLevel("Presentation");
		}
		
		StaticManager.gameManagerScript.infoPanel();
	
	}
	
	#endregion
}
