/*
 * Selection screen that shows three spin images in a row on a scaled 1024x768 canvas. GetTouch
 * reads the first touch or the left mouse button and records the image where a press began. A
 * release over that same image confirms the choice through DataManager and StaticManager. OnGUI
 * grays the images that are neither stored nor held, and tracks which one is under the pointer.
 * Stored spin numbers are 1-based.
 */
using UnityEngine;

public class SpinSelection : MonoBehaviour {

	const float horizontalAlignment = 0f;
	/// <summary>
	/// One third of the 1024-wide canvas, so the three images fill it edge to edge.
	/// </summary>
	const float spinTextureSize = 341.33333f;
	const float verticalAlignment = 50f;
	const int numberSpins = 3;

	public Texture2D BackgroundTexture;

	public Texture2D[] texturesOn = new Texture2D[numberSpins];

	private Vector2 c = new Vector2 ();

	public bool[] spinSelected = new bool[numberSpins];

	private bool touch;

	private Rect[] textureRects = new Rect[numberSpins];
	/// <summary>
	/// Index under the pointer while it is pressed, or -1.
	/// </summary>
	private int selectedSpinIndex = -1;

	//GUI scaling variables
	private Matrix4x4 scaledMatrix = Matrix4x4.identity;
	private float offsetWidth;
	private float offsetHeight;
	private float screenScale = 1f;

	//Back Button
	private int buttonBackWidth;
	private int buttonBackHeight;
	private int buttonBackX;
	private int buttonBackY;
	private Rect buttonBackPos;
	private Rect buttonBackInitial;
	private Rect buttonBackFinal;
	public Texture2D backTexture;
	public GUIStyle backStyle;

	//Buttons
	private bool buttonPresed = false;

	/// <summary>
	/// Index where the current press began, or -1. A release selects only if it lands in this same
	/// image.
	/// </summary>
	private int preSelectedWorld = -1;




	// Use this for initialization
	void Start () {

		//Calculate of the screen
		if(((float)Screen.width/(float)Screen.height)>4f/3f)
		{
			screenScale = Screen.height/768f;
			offsetWidth = (Screen.width - 1024*screenScale)*0.5f;
		}
		else
		{
			screenScale = Screen.width/1024f;
			offsetHeight = (Screen.height - 768*screenScale)*0.5f;
		}
		scaledMatrix.SetTRS (new Vector3(offsetWidth,offsetHeight,0), Quaternion.identity,
		                     new Vector3 (screenScale, screenScale, 1f));


		//Calculate rectangles
		textureRects [0] = new Rect (0, 768f/2 - spinTextureSize/2 - verticalAlignment, spinTextureSize, spinTextureSize);
		// All three share y = 384 - 170.67 - 50 = 163.33, which lifts the row 50 units above
		// centre.
		textureRects [1] = new Rect (spinTextureSize, 768f/2 - spinTextureSize/2 - verticalAlignment, spinTextureSize, spinTextureSize);
		textureRects [2] = new Rect (spinTextureSize*2, 768f/2 - spinTextureSize/2 - verticalAlignment, spinTextureSize, spinTextureSize);


		SpinSelect (DataManager.getSelectedSpin () - 1);


		//Back Button position inicialization
		buttonBackWidth = 170;
		buttonBackHeight = 85;

		buttonBackX = 512 - buttonBackWidth/2;
		buttonBackY = 650;
		
		buttonBackPos = new Rect(buttonBackX,768 + offsetHeight/screenScale + verticalAlignment, buttonBackWidth, buttonBackHeight);
		buttonBackInitial = new Rect(buttonBackX,768 + offsetHeight/screenScale + verticalAlignment, buttonBackWidth, buttonBackHeight);
		buttonBackFinal = new Rect(buttonBackX, buttonBackY, buttonBackWidth, buttonBackHeight);
		
		iTween.ValueTo(gameObject, iTween.Hash("from", buttonBackInitial, "to", buttonBackFinal, 
		                                       "onupdate","MoveBackButton", "easetype", "easeInOutExpo", "time", 1.5f));

		
	
	}
	
	void MoveBackButton(Rect newCoordinates){
		buttonBackPos = newCoordinates;
	}

	// Update is called once per frame
	void Update () {

		// GetTouch returns raw pixels, so c is converted here before OnGUI tests it against canvas
		// rects.
		touch = GetTouch (out c);
		c = CoordScreen (c);

	}

	/// <summary>
	/// Clears all three flags and marks only index i.
	/// </summary>
	void SpinSelect(int i)
	{
		spinSelected [0] = false;
		spinSelected [1] = false;
		spinSelected [2] = false;



		spinSelected [i] = true;
	}

	void OnGUI()
	{
		
		//Background Texture
		GUI.DrawTexture( new Rect(0, 0, Screen.width, Screen.height), BackgroundTexture, ScaleMode.ScaleAndCrop);

		
		//Rectangle mouses
		GUI.matrix = scaledMatrix;

		for (int cont = 0; cont<numberSpins; cont++) {
			// Full colour when the image is both under the pointer and where the press began, or
			// when it is the stored choice. Otherwise it is tinted gray.
			if (cont == selectedSpinIndex && cont == preSelectedWorld) {
				GUI.DrawTexture (textureRects [cont], texturesOn [cont]);
			}
			else if (spinSelected [cont]) {
				GUI.DrawTexture (textureRects [cont], texturesOn [cont]);
			}
			else{
				GUI.color = Color.gray;
				GUI.DrawTexture (textureRects [cont], texturesOn [cont]);
				GUI.color = Color.white;
			}

		}

		if (touch) {
			
			for (int cont = 0; cont<numberSpins; cont++) {

				// Entering an image marks it as hovered, and leaving the hovered one clears the
				// index.
				if (textureRects [cont].Contains (c)) {
					SelectedSpin (cont);
				} else if (cont == selectedSpinIndex) {
					SelectedSpin (-1);
				}
			}
		}


		/////////////////////////BACK BUTTON/////////////////////////
		if (GUI.Button (buttonBackPos, new GUIContent(), backStyle) && !buttonPresed) {
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			Application.LoadLevel("LevelSelection");
		}

		StaticManager.gameManagerScript.infoPanel ();

	}

	void preSelectWorld(Vector2 c){
		for (int cont = 0; cont<numberSpins; cont++) {
			if (textureRects [cont].Contains (c))
				preSelectedWorld = cont;
		}
	}

	void postSelectWorld(Vector2 c){
		// A release elsewhere, or after the back button was pressed, clears preSelectedWorld.
		if (preSelectedWorld != -1 && textureRects [preSelectedWorld].Contains (c) && !buttonPresed) {
			StaticManager.buttonAudioMenu.Play();
			SpinSelect (preSelectedWorld);
			DataManager.setSelectedSpin (preSelectedWorld + 1);
			StaticManager.spinningScript.selectSpin (preSelectedWorld + 1);
		} else
			preSelectedWorld = -1;
	}

	void SelectedSpin(int i){
		selectedSpinIndex = i;
	}
				
	bool GetTouch (out Vector2 c)
	{
		c = new Vector2 ();
		bool touch = false;
		
		if (Input.touchCount > 0) {
			touch = true;
			c.x= Input.touches [0].position.x;
			c.y= Input.touches [0].position.y;
			
			// Touch and mouse are both checked. If the mouse is held, its position overwrites the
			// touch position.
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				preSelectWorld (CoordScreen(c));
			}
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				postSelectWorld (CoordScreen(c));
			}
		} 
		if(Input.GetMouseButton(0))
		{
			touch = true;
			c.x = Input.mousePosition.x;
			c.y = Input.mousePosition.y;

			if(Input.GetMouseButtonDown(0)){
				preSelectWorld(CoordScreen(c));

			}
		} 
		else if (Input.GetMouseButtonUp(0))
		{
			// On the release frame GetMouseButton is already false, so this branch handles
			// mouse-up and confirms the selection.
			touch = true;
			c.x = Input.mousePosition.x;
			c.y = Input.mousePosition.y;

			postSelectWorld(CoordScreen(c));
		}

		
		// With no input this frame, the hover highlight is cleared.
		if (touch == false) {
			selectedSpinIndex = -1;

		}
		return touch;
	}
	
	Vector2 CoordScreen(Vector2 coord){

		Vector2 new_coord;
		new_coord = new Vector2 ();
		
		// Input y counts up from the bottom while GUI y counts down from the top, so y is flipped
		// first. Then the letterbox offset is removed and the result is divided by the scale. At
		// 1920x1080, pixel (960, 540) becomes (512, 384), inside image 1.
		coord.y = Screen.height - coord.y;
		
		new_coord.x = (coord.x- offsetWidth)/ screenScale;
		new_coord.y = (coord.y- offsetHeight)/ screenScale;
		
		return new_coord;
	}
}
