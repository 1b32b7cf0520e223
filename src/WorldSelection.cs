/*
 * Shows the world-selection menu in a fixed layout that is scaled and centred on the real screen.
 * Start computes the scale, the world rectangles and which worlds are locked by yellow-diamond
 * totals, and starts an iTween slide for the back button. Update polls touch or mouse: a press
 * over a world pre-selects it, and a release over that same world loads it. OnGUI draws the
 * worlds, highlights the pressed one and handles the back button.
 */
using UnityEngine;

public class WorldSelection : MonoBehaviour {
	public Texture2D BackgroundTexture;
		
	public Texture2D[] texturesOn = new Texture2D[numberWorlds];
	public Texture2D[] texturesOff = new Texture2D[numberWorlds];	
	public bool[] worldLocked = new bool[numberWorlds];
	
	private Rect[] textureRects = new Rect[numberWorlds];
	/// <summary>
	/// -1 means no world. Hovering sets it in OnGUI, and GetTouch clears it when nothing is
	/// pressed.
	/// </summary>
	private int selectedWorldIndex = -1;
	
	private Vector2 c;  
	private bool touch;
	//for different screens
	private float offsetWidth;
	private float offsetHeight;
	
	/*Do not chage*/	
	private const float horizontalAlignment = 0.0f;
	private const float worldTextureSize = 341.33334f;
	private const float verticalAlignment = 50f;
	private const int numberWorlds = 3;
	
	//For yellow diamonds worlds, this parameter
	public int yellowDiamondsForWorld2 = 30;
	public int yellowDiamondsForWorld3 = 30;
	
	public int levelsWorldRoad = 12;
	public int levelsWorldJungle = 12;	
	
	private Matrix4x4 scaledMatrix = Matrix4x4.identity;
	private float screenScale = 1f;
	
	/// <summary>
	/// A screen wider than 4:3 scales by height and centres horizontally; otherwise the layout
	/// scales by width and centres vertically. For 1920x1080 the scale is 1080/768 = 1.40625, the
	/// layout is 1440 wide, and offsetWidth is (1920 - 1440) / 2 = 240.
	/// </summary>
	void Start () {
		//Adpts the elements of the screen
		//The drawn area is always 1024x768
		if ((float) Screen.width/ (float) Screen.height > 1.3333334f) {
			screenScale = Screen.height / 768f;
			offsetWidth = (Screen.width  - (1024f * screenScale)) * 0.5f;
		} else {
			screenScale = Screen.width / 1024f;
			offsetHeight = (Screen.height  - (768f  * screenScale)) * 0.5f;
		}
		scaledMatrix.SetTRS(new Vector3(offsetWidth, offsetHeight, 0), Quaternion.identity, new Vector3(screenScale, screenScale, 1));
		
		//Draw rects
		textureRects[0] = new Rect(horizontalAlignment, 384f - (worldTextureSize / 2.0f) - verticalAlignment, worldTextureSize, worldTextureSize);
		// Three squares of 1024/3 fill the layout width. Their top edge is 384 - 170.67 - 50,
		// about 163.3, which lifts them 50 above the vertical centre.
		textureRects[1] = new Rect(horizontalAlignment + worldTextureSize, 384f - (worldTextureSize / 2.0f) - verticalAlignment, worldTextureSize, worldTextureSize);
		textureRects[2] = new Rect(horizontalAlignment + (worldTextureSize * 2.0f), 384f - (worldTextureSize / 2.0f) - verticalAlignment, worldTextureSize, worldTextureSize);
		
		//Locked worlds
		worldLocked[0] = false;
		worldLocked[1] = false;
		worldLocked[2] = false;
		
		// World index 1 unlocks only if every level of data world 1 is completed and the yellow
		// diamonds total at least yellowDiamondsForWorld2. Index 2 checks data world 2 against
		// yellowDiamondsForWorld3 the same way. Index 0 is never locked.
		int sum = 0;
		int yellowDiamond;
		for(int i = 0; i < levelsWorldRoad; i++){
			yellowDiamond = DataManager.getCollectedYellowDiamonds(1, i + 1);
			// A level still at the not-completed value locks the world at once, and that value is
			// never added to the sum.
			if(yellowDiamond == DataManager.yellowDiamondsWhenLevelNotCompleted){
				worldLocked[1] = true;
				break;
			}else{
				sum += yellowDiamond;
			}
		}
		if(!worldLocked[1] && sum < yellowDiamondsForWorld2){
			worldLocked[1] = true;
		}
		
		sum = 0;
		for(int i = 0; i < levelsWorldJungle; i++){
			yellowDiamond = DataManager.getCollectedYellowDiamonds(2, i + 1);
			if(yellowDiamond == DataManager.yellowDiamondsWhenLevelNotCompleted){
				worldLocked[2] = true;
				break;
			}else{
				sum += yellowDiamond;
			}
		}
		if(!worldLocked[2] && sum < yellowDiamondsForWorld3){
			worldLocked[2] = true;
		}
		
		//Back button
		buttonBackWidth = 170;
		buttonBackHeight = 85;
		buttonBackX = (1024/2) - (buttonBackWidth/2); 
		buttonBackY = 650;
		
		// Starts the back button below the layout, counting the letterbox margin in layout units.
		// It then tweens up to y 650 over 1.5 seconds through MoveBackButton, with x at 512 - 85 =
		// 427 to centre it.
		buttonBackPos = new Rect (buttonBackX, 768 + (offsetHeight / screenScale) + verticalAlignment, buttonBackWidth, buttonBackHeight);
		
		buttonBackInitial = new Rect (buttonBackX, 768 + (offsetHeight / screenScale) + verticalAlignment, buttonBackWidth, buttonBackHeight);
		buttonBackFinal = new Rect (buttonBackX, buttonBackY, buttonBackWidth, buttonBackHeight);
		
		iTween.ValueTo(gameObject, iTween.Hash("from", buttonBackInitial,
			"to", buttonBackFinal,          
			"onupdate", "MoveBackButton",
			"easetype", "easeInOutExpo",
			"time", 1.5f));
	}
	void MoveBackButton(Rect newCoordinates){
		buttonBackPos = newCoordinates;
	}
	
	//For the back button
	public Texture2D backTexture;
	public GUIStyle backStyle;
	private int buttonBackWidth;
	private int buttonBackHeight;
	private int buttonBackX;
	private int buttonBackY;
	private Rect buttonBackPos;
	private Rect buttonBackInitial;
	private Rect buttonBackFinal;
	
	/// <summary>
	/// Shared by the back button and world loading, so only the first of these actions runs on this
	/// screen.
	/// </summary>
	private bool buttonPresed;
	
	void Update () {
		touch = GetTouch(out c);
		c = CoordScreen(c);
	}	
	
	private int preSelectedWorld = -1;
	
	void OnGUI () {
		// Drawn before GUI.matrix is set, so the background covers the real screen rather than the
		// scaled layout.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BackgroundTexture, ScaleMode.ScaleAndCrop);
		
		GUI.matrix = scaledMatrix;
		for(int i = 0; i < numberWorlds; i++){
			if(worldLocked[i]){
				GUI.DrawTexture(textureRects[i], texturesOff[i]);
			}else{
				// Greyed only while the pointer is over the world the press started on.
				if(i == selectedWorldIndex && i == preSelectedWorld){
					GUI.color = Color.gray;
					GUI.DrawTexture(textureRects[i], texturesOn[i]);
					GUI.color = Color.white;
				}else{
					GUI.DrawTexture(textureRects[i], texturesOn[i]);
				}				
			}
		}
		
		// Hovering an unlocked world selects it, and leaving the selected world clears the
		// selection.
		if(touch){
			for(int i = 0; i < numberWorlds; i++){
				if(!worldLocked[i] && textureRects[i].Contains(c)){
					SelectedWorld(i);
				}else if(i == selectedWorldIndex){
					SelectedWorld(-1);
				}
			}
		}
	
		if(GUI.Button(buttonBackPos, new GUIContent(), backStyle) && !buttonPresed){
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			
			Application.LoadLevel("GameSelection");
		}
		
		StaticManager.gameManagerScript.infoPanel();
	}
	
	private void preSelectWorld(Vector2 c){
		for(int i = 0; i < numberWorlds; i++){
			if(!worldLocked[i] && textureRects[i].Contains(c)){
				preSelectedWorld = i;
			}else if(worldLocked[i] && textureRects[i].Contains(c)){//Locked worlds
				if(StaticManager.gameManagerScript.liteVersion){
					StaticManager.gameManagerScript.showInfoPanel("Only in Full Version.");
				}else{
					StaticManager.gameManagerScript.showInfoPanel("Locked World.");
				}
			}
		}
	}
	
	private void postSelectWorld(Vector2 c){
		// Loads only when the release lands over the pre-selected world, using 1-based world
		// numbers. Any other release drops the pre-selection.
		if(preSelectedWorld != -1 && textureRects[preSelectedWorld].Contains(c) && !buttonPresed){
			
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			
			//Loads the world avaiable
			StaticManager.gameManagerScript.loadWorld(preSelectedWorld + 1);
		}else{
			preSelectedWorld = -1;
		}
	}
	
	private void SelectedWorld (int i){
		selectedWorldIndex = i;
	}
	
	
	//Screen scale
	private bool GetTouch (out Vector2 c)
	{
		c = new Vector2 ();
		bool touch = false;
		if (Input.touchCount > 0 ) {
			touch = true;//Touches.length > 0
			c.x = Input.touches [0].position.x;
			c.y = Input.touches [0].position.y;
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				preSelectWorld(CoordScreen(c));
			}else if(Input.GetTouch(0).phase == TouchPhase.Ended){
				postSelectWorld(CoordScreen(c));
			}
		}
		
		
		//Computer controller		
		if(Input.GetMouseButton(0)){
			// Mouse input is read after touches, so it overrides c when both are present.
			touch = true;
			c.x = Input.mousePosition.x;
			c.y = Input.mousePosition.y;
			
			if(Input.GetMouseButtonDown(0)){
				preSelectWorld(CoordScreen(c));
			}
		}else if(Input.GetMouseButtonUp(0)){
			// The release frame also counts as a touch, so postSelectWorld runs with that frame's
			// position.
			touch = true;
			c.x = Input.mousePosition.x;
			c.y = Input.mousePosition.y;
			postSelectWorld(CoordScreen(c));
		}
		
		//Default
		if(!touch){
			selectedWorldIndex = -1;
		}
		return touch;
	}
	
	private Vector2 CoordScreen (Vector2 coord)
	{
		Vector2 res;
		res = new Vector2 ();
		
		// Input measures y from the bottom and GUI from the top. On 1920x1080 the screen centre
		// (960, 540) maps to (512, 384).
		coord.y = Screen.height - coord.y;
		res.x = (coord.x - offsetWidth) / screenScale;
		res.y = (coord.y - offsetHeight) / screenScale;
		
		return res;
	}
}
