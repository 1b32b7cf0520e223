/*
 * A circuit selection grid: eight circuits in two rows on a virtual 1024x768 canvas, each with
 * three diamond slots. Circuits 5 to 8 are locked until world 3 holds at least 30 yellow diamonds.
 * Update polls touch or mouse input. A press on an unlocked tile records it as pre-selected, and a
 * release inside that same tile loads the circuit. OnGUI greys the tile while the pointer stays on
 * it and handles the animated Back button.
 */
using UnityEngine;

public class RacingSelection : MonoBehaviour {

	public Texture2D BackgroundTexture;
	public Texture2D[] UnlockedCircuitTexture;
	public Texture2D[] LockedCircuitTexture;

	public Texture2D yellowDiamondOn;
	public Texture2D yellowDiamondOff;
	/// <summary>
	/// Indexed [circuit, slot]: the On or Off texture for each of the three diamonds per circuit.
	/// </summary>
	private Texture2D[ , ] yellowDiamondsTextures = new Texture2D[8,3];

	private Rect[ , ] yellowDiamondsRects = new Rect[8,3];
	
	/// <summary>
	/// Overwritten for all eight circuits in getRacingStatusInfo, so Inspector values do not last.
	/// </summary>
	public bool[] levelLocked = new bool[8];
	
	/// <summary>
	/// Latest pointer position in virtual canvas units, written in Update and read in OnGUI.
	/// </summary>
	Vector2 c;
	private float levelTextureSize = 180.0f;
	private float leftMargin = 60.8f;
	
	private float firstRow = 100.0f;
	private float secondRow = 350.0f;
	private Rect[] textureRects = new Rect[8];
	
	private int numberCircuits = 8;
	
	/// <summary>
	/// Tile under the held pointer, or -1 for none.
	/// </summary>
	private int selectedLevelIndex = -1;
	
	private Matrix4x4 scaledMatrix = Matrix4x4.identity;
	private float screenScale = 1.0f;
	/// <summary>
	/// Tile where the current press began, or -1 for none; the load happens only if the release
	/// lands on it.
	/// </summary>
	private int preSelectedLevel = -1;
	
	private bool touch;
	
	private float offsetWidth = 0.0f;
	private float offsetHeight = 0.0f;
	
	//BackButton
	private int buttonBackWidth;
	private int buttonBackHeight;
	private int buttonBackX;
	private int buttonBackY;
	private Rect buttonBackPos;
	private Rect buttonBackInitial;
	private Rect buttonBackFinal;
	public GUIStyle backStyle;
	
	//Pressed
	private  bool buttonPresed = false;
	
	// Use this for initialization
	void Start () 
	{   
		
		if((float)Screen.width/(float)Screen.height > 1024.0f/768.0f)
		{		
			screenScale = (float)Screen.height/768.0f;
			offsetWidth = (Screen.width - 1024.0f*screenScale)*0.5f;		
		}
		else
		{		
			screenScale = (float)Screen.width/1024.0f;
			offsetHeight = (Screen.height - 768.0f*screenScale)*0.5f;
		}
		scaledMatrix.SetTRS(new Vector3(offsetWidth,offsetHeight,0), Quaternion.identity, new Vector3(screenScale,screenScale,1.0f));
		
		textureRects[0] =new Rect(leftMargin,firstRow,levelTextureSize,levelTextureSize);
		// Columns step by 240.8 units. The last tile ends at 963.2, leaving the same 60.8 margin
		// as on the left.
		textureRects[1] =new Rect(301.6f,firstRow,levelTextureSize,levelTextureSize);
		textureRects[2] =new Rect(542.4f,firstRow,levelTextureSize,levelTextureSize);
		textureRects[3] =new Rect(783.2f,firstRow,levelTextureSize,levelTextureSize);
		textureRects[4] =new Rect(leftMargin,secondRow,levelTextureSize,levelTextureSize);
		textureRects[5] =new Rect(301.6f,secondRow,levelTextureSize,levelTextureSize);
		textureRects[6] =new Rect(542.4f,secondRow,levelTextureSize,levelTextureSize);
		textureRects[7] =new Rect(783.2f,secondRow,levelTextureSize,levelTextureSize);
		
		getRacingStatusInfo();
		
		//White Back Button
		buttonBackWidth = 170;
		buttonBackHeight = 85;
		
		buttonBackX = 512-buttonBackWidth/2;
		buttonBackY = 650;
		
		buttonBackPos = new Rect (buttonBackX,768+offsetHeight/screenScale+50.0f,buttonBackWidth,buttonBackHeight);
		
		buttonBackInitial = new Rect (buttonBackX,768+offsetHeight/screenScale+50.0f,buttonBackWidth,buttonBackHeight);
		buttonBackFinal = new Rect (buttonBackX,buttonBackY,buttonBackWidth,buttonBackHeight);
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from",buttonBackInitial,"to",buttonBackFinal,"onupdate","MoveBackButton",
		"easetype","easeInOutExpo","time",1.5f));
	}

	void getRacingStatusInfo()
	{
		int circuitStatus;
		
		bool full = (DataManager.getYellowDiamondsWorld(3) >= 30);
		for(int i=0; i<numberCircuits; i++)
		{
			levelLocked[i] = false;
			if(!full)
			{
				if(i >= 4)
				{
					levelLocked[i] = true;
				}
			}
			
			circuitStatus = DataManager.getRacingDiamonds(i+1);
			for(int j=0; j<3; j++) 
			{
				// Slots sit directly under the tile at x + 15, + 65 and + 115, each 50 units
				// square.
				yellowDiamondsRects[i,j] = new Rect(textureRects[i].x+15+(20*2+10)*j,textureRects[i].y+levelTextureSize,50,50);
				// circuitStatus is how many slots are lit; for example, 2 turns on slots 0 and 1.
				if(j<circuitStatus) yellowDiamondsTextures[i,j] = yellowDiamondOn;
				else yellowDiamondsTextures[i,j] = yellowDiamondOff;
			}
		}

	}
	
	private void showCollectedDiamonds(int level)
	{
		for(int i=0; i<3; i++) 
		{
			GUI.DrawTexture (yellowDiamondsRects[level,i], yellowDiamondsTextures[level,i]);
		}
	}
	
	void MoveBackButton(Rect newCoordinates)
	{
		buttonBackPos = newCoordinates;
	}
	
	void Update ()
	{	
		// GetTouch also runs the press and release handling. It returns raw screen coordinates,
		// which are then converted to canvas units.
		touch = GetTouch(out c);			
		c = CoordScreen(c);
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), BackgroundTexture, ScaleMode.StretchToFill);
		
		GUI.matrix = scaledMatrix;
		for(int i=0; i< numberCircuits; i++)
		{	if (levelLocked[i])
			{
				GUI.DrawTexture(textureRects[i],LockedCircuitTexture[i]);
			}
			else
			{
				// Greyed only while the pointer is on the same tile the press started on.
				if((i == selectedLevelIndex)&&(i == preSelectedLevel))
				{
					GUI.color = Color.gray;
					GUI.DrawTexture(textureRects[i],UnlockedCircuitTexture[i]);
					GUI.color = Color.white;
				}
				else
				{
					GUI.DrawTexture(textureRects[i],UnlockedCircuitTexture[i]);
				}
				showCollectedDiamonds(i);
			}
		}
		
		if(touch)
		{	
			// Sets the selection to the unlocked tile under the pointer. It clears the selection
			// when that tile is no longer under the pointer.
			for(int i=0; i< numberCircuits; i++)
			{	if ((!levelLocked[i])&&(textureRects[i].Contains(c)))
				{
					SelectedLevel(i);
				}					
				else if(i == selectedLevelIndex)
				{
					SelectedLevel(-1);
				}
			}
		}
		
		//Back Button
		if (GUI.Button(buttonBackPos,new GUIContent(),backStyle) && !buttonPresed)
		{
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			Application.LoadLevel("GameSelection");
		}
		StaticManager.gameManagerScript.infoPanel();
	}
	
	private void preSelectLevel(Vector2 c)
	{
		for(int i=0; i< numberCircuits; i++)
		{	if ((!levelLocked[i])&&(textureRects[i].Contains(c)))
			{	
				preSelectedLevel = i;
			}
			else if ((levelLocked[i])&&(textureRects[i].Contains(c)))
			{
				// A press on a locked tile shows a message instead of selecting it.
				if(StaticManager.gameManagerScript.liteVersion) StaticManager.gameManagerScript.showInfoPanel("Only in Full Version.");
				else StaticManager.gameManagerScript.showInfoPanel("Locked Circuit.");
			}
		}
	}
		
	private void postSelectLevel(Vector2 c)
	{	
		// The release must fall inside the tile that was pressed; otherwise the pre-selection is
		// dropped.
		if((preSelectedLevel != -1) && textureRects[preSelectedLevel].Contains(c) && !buttonPresed)
		{
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			// Circuits are numbered from 1, so tile index 0 loads circuit 1.
			StaticManager.gameManagerScript.loadCircuit(preSelectedLevel+1);
		}
		else
		{
			preSelectedLevel = -1;
		}
	}
	
	private void SelectedLevel(int i)
	{
		selectedLevelIndex = i;
	}
	
	bool GetTouch(out Vector2 c)
	{
		c = new Vector2();

		bool posted = false;
		
		//Touch input for mobile
		if (Input.touchCount>0)
		{
			posted = true;
			c.x = Input.touches[0].position.x;
			c.y = Input.touches[0].position.y;

			// Only the first touch is read.
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				preSelectLevel(CoordScreen(c));
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				postSelectLevel(CoordScreen(c));
			}                
		}
			
		//Mouse (or drag) input for editor
		if(Input.GetMouseButton(0))
		{
			posted = true;
			c.x = Input.mousePosition.x;
			c.y = Input.mousePosition.y;
			
			if (Input.GetMouseButtonDown(0)) 
			{			
				preSelectLevel(CoordScreen(c));
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			posted = true;
			c.x = Input.mousePosition.x;
			c.y = Input.mousePosition.y;	
			
			postSelectLevel(CoordScreen(c));
		}  
		// With no input, the grey highlight is cleared.
		if (!posted)
		{
			selectedLevelIndex = -1;
		}  
		return posted;
	}
	
	Vector2 CoordScreen(Vector2 coord)
	{	
		Vector2 newCoord = new Vector2();
		// Flips y because Input measures from the bottom-left and GUI from the top-left. With
		// 1920x1080 (scale 1.40625, offsetWidth 240), the point (960, 540) maps to (512, 384).
		coord.y = Screen.height-coord.y;
		newCoord.x = (coord.x-offsetWidth)/screenScale;
		newCoord.y = (coord.y-offsetHeight)/screenScale;
		
		return newCoord;
	}
}
