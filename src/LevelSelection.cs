/*
 * Draws and runs the level picker for the current world on a 1024x768 virtual canvas scaled to fit
 * the screen. Start fits the canvas and lays out the twelve tiles. It then reads saved diamond
 * counts to set the locks and the total, and tweens the back and spin-selection buttons into
 * place. Update polls touch and mouse input: a press arms an unlocked tile and a release over that
 * same tile loads it. OnGUI draws the tiles, highlight, buttons and diamond counter, and
 * buttonPresed is shared by all three exits so only the first one fires.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
	
	/// <summary>
	/// Layout values are in canvas units: tiles are 150 square, six per row, starting at x 62, with
	/// rows at y 100 and 350.
	/// </summary>
	const float levelTextureSize = 150;
	const float leftMargin = 62;
	const float firstRow = 100;
	const float secondRow = 350;
	const int numberLevels = 12;
	
	public GUIStyle spinSelection;
	
	public Texture2D BackgroundTexture;
	public Texture2D[] WorldIcons = new Texture2D[3];
	/// <summary>
	/// Tiles draw entry i+1 for level index i, and the diamond counter draws entries 0 to 9 as
	/// digits, so these slots serve both uses.
	/// </summary>
	public Texture2D[] UnlockedNumbers = new Texture2D[13];
	public Texture2D[] LockedNumbers = new Texture2D[13];
	public Texture2D UnlockedSpinningTexture;
	public Texture2D LockedSpinningTexture;
	public Texture2D yellowDiamondOn;
	public Texture2D yellowDiamondOff;
	
	private int totalYellowDiamonds;
	private Vector2 c = new Vector2();
	/// <summary>
	/// For each tile, the three diamond icons (lit or unlit) and where they go, filled in
	/// getLevelStatusInfo.
	/// </summary>
	private Texture2D [,] yellowDiamondsTextures = new Texture2D [numberLevels,3];
	private Rect[,] yellowDiamondsRects = new Rect[numberLevels,3];
	/// <summary>
	/// Index i is level i+1; getLevelStatusInfo sets index 0 unlocked and the rest from saved
	/// progress.
	/// </summary>
	public bool[] levelLocked = new bool[numberLevels];
	private bool touch = false;
	/// <summary>
	/// Unlocked tile the pointer is over during a press, or -1; it is drawn gray only while it also
	/// equals preSelectedLevel.
	/// </summary>
	private int selectedLevelIndex = -1;
	private Rect[] textureRects = new Rect[numberLevels];
	private Rect[] textureNumberRects = new Rect[numberLevels];
	private Matrix4x4 scaledMatrix = Matrix4x4.identity;
	private float screenScale = 1;
	private float offsetWidth = 0;
	private float offsetHeight = 0;
	private int buttonBackWidth;
	private int buttonBackHeight;
	private int buttonBackX;
	private int buttonBackY;
	private Rect buttonBackPos;
	private Rect buttonBackInitial;
	private Rect buttonBackFinal;
	private int buttonSpinSelectionWidth;
	private int buttonSpinSelectionHeight;
	private int buttonSpinSelectionX;
	private int buttonSpinSelectionY;
	private Rect buttonSpinSelectionPos;
	private Rect buttonSpinSelectionInitial;
	private Rect buttonSpinSelectionFinal;
	/// <summary>
	/// Unlocked tile under the pointer when the press began, or -1; a release over the same tile
	/// loads it.
	/// </summary>
	private int preSelectedLevel = -1;
	
	public Texture2D slash;
	private Rect countDiamond;
	private Rect number1;
	private Rect number2;
	private Rect number3;
	private Rect number4;
	private Rect separator;
	private int number1Texture;
	private int number2Texture;

	public GUIStyle backStyle;
	
	/// <summary>
	/// Set by whichever of back, spin selection or a level load fires first, so later clicks while
	/// the scene loads do nothing.
	/// </summary>
	private bool buttonPresed = false;
	
	void Start ()
	{
		// Scale the screen
		if ((float)Screen.width/(float)Screen.height > 4.0f/3.0f)
		{
			// A screen wider than 4:3 fits the height and gets side bars: at 1920x1080 the scale
			// is 1080/768 = 1.40625 and offsetWidth is (1920 - 1440)/2 = 240.
			screenScale = (float)Screen.height/768.0f;
			offsetWidth = (Screen.width - 1024.0f*screenScale) * 0.5f;
		}
		else
		{
			// Otherwise the width fits and the bars go above and below.
			screenScale = (float)Screen.width/1024.0f;
			offsetHeight = (Screen.height - 768.0f*screenScale) * 0.5f;
		}
		// This matrix maps canvas units to pixels, and CoordScreen applies its inverse to input
		// positions.
		scaledMatrix.SetTRS(new Vector3(offsetWidth, offsetHeight, 0), Quaternion.identity, new Vector3(screenScale, screenScale, 1));
		
		// Create the level rects
		textureRects[0] = new Rect(leftMargin, firstRow, levelTextureSize, levelTextureSize);
		textureRects[1] = new Rect(212, firstRow, levelTextureSize, levelTextureSize);
		textureRects[2] = new Rect(362, firstRow, levelTextureSize, levelTextureSize);
		textureRects[3] = new Rect(512, firstRow, levelTextureSize, levelTextureSize);
		textureRects[4] = new Rect(662, firstRow, levelTextureSize, levelTextureSize);
		textureRects[5] = new Rect(812, firstRow, levelTextureSize, levelTextureSize);
		textureRects[6] = new Rect(leftMargin, secondRow, levelTextureSize, levelTextureSize);
		textureRects[7] = new Rect(212, secondRow, levelTextureSize, levelTextureSize);
		textureRects[8] = new Rect(362, secondRow, levelTextureSize, levelTextureSize);
		textureRects[9] = new Rect(512, secondRow, levelTextureSize, levelTextureSize);
		textureRects[10] = new Rect(662, secondRow, levelTextureSize, levelTextureSize);
		textureRects[11] = new Rect(812, secondRow, levelTextureSize, levelTextureSize);
		
		// Create the level numbers rects
		for (int i =0; i < numberLevels; i++)
		{
			// 		   	(textureRect.width - 75)/2              (textureRect.height - 75)/2
			textureNumberRects[i] = new Rect(textureRects[i].x +37.5f, textureRects[i].y+37.5f, 75f, 75f);
		}
		
		//Check level status (locked or not)
		getLevelStatusInfo();
		
		//Show Buttons Transitions
		buttonBackWidth = 170;
		buttonBackHeight = 85;
		buttonBackX = 512 - buttonBackWidth/2;
		buttonBackY = 650;
		
		// Starts 50 units below the real screen bottom, bars included, and slides up to y 650 over
		// 1.5 s; iTween passes each interpolated Rect to MoveBackButton.
		buttonBackPos = new Rect(buttonBackX, 768 + offsetHeight/screenScale + 50, buttonBackWidth, buttonBackHeight );
		buttonBackInitial = new Rect(buttonBackX, 768 + offsetHeight/screenScale + 50, buttonBackWidth, buttonBackHeight );
		buttonBackFinal = new Rect(buttonBackX, buttonBackY, buttonBackWidth, buttonBackHeight );
		
		iTween.ValueTo(gameObject,iTween.Hash("from", buttonBackInitial, "to", buttonBackFinal, "onupdate", "MoveBackButton", "easetype", "easeInOutExpo", "time", 1.5f));
		
		buttonSpinSelectionWidth = 256;
		buttonSpinSelectionHeight = 89;
		// The end spot is flush with the real top-right screen corner; dividing the pixel bars by
		// the scale turns them into canvas units.
		buttonSpinSelectionX = (int)(1024 - buttonSpinSelectionWidth + offsetWidth/screenScale);
		buttonSpinSelectionY = (int)(-offsetHeight/screenScale);
		
		// Starts fully left of the screen at canvas y 768 and tweens to that corner through
		// MoveSpinSelectionButton.
		buttonSpinSelectionPos = new Rect(-offsetWidth/screenScale - buttonSpinSelectionWidth, 768, buttonSpinSelectionWidth, buttonSpinSelectionHeight );
		buttonSpinSelectionInitial = new Rect(-offsetWidth/screenScale - buttonSpinSelectionWidth, 768, buttonSpinSelectionWidth, buttonSpinSelectionHeight );
		buttonSpinSelectionFinal = new Rect (buttonSpinSelectionX, buttonSpinSelectionY, buttonSpinSelectionWidth, buttonSpinSelectionHeight );
		
		iTween.ValueTo(gameObject,iTween.Hash("from", buttonSpinSelectionInitial, "to", buttonSpinSelectionFinal, "onupdate", "MoveSpinSelectionButton", "easetype", "easeInOutExpo", "time", 1.5f));
		
		//Create Yellow Diamond Rect next to back button
		countDiamond = new Rect(buttonBackX - 55, buttonBackY -buttonBackHeight/2 - 37.5f, 75f, 75f);
		//Create number rects next to back button
		number1 = new Rect(countDiamond.x+countDiamond.width, countDiamond.y, countDiamond.width, countDiamond.width);
		// Each later glyph is shifted 35 units (75 - 40), so the 75-wide glyphs overlap into a
		// tight row; with the back button at x 427, the diamond icon sits at x 372.
		number2 = new Rect(number1.x + countDiamond.width - 40, countDiamond.y, countDiamond.width, countDiamond.width);
		separator = new Rect(number2.x + countDiamond.width - 40, countDiamond.y, countDiamond.width, countDiamond.width);
		number3 = new Rect(separator.x + countDiamond.width - 40, countDiamond.y, countDiamond.width, countDiamond.width);
		number4 = new Rect(number3.x + countDiamond.width - 40, countDiamond.y, countDiamond.width, countDiamond.width);
	}
	
	/// <summary>
	/// Reads saved diamond counts for the current world and sets the tile locks, each tile's icons
	/// and the digits of the total. A count equal to yellowDiamondsWhenLevelNotCompleted marks the
	/// level as unfinished: it adds nothing to the total and keeps the next tile locked.
	/// </summary>
	void getLevelStatusInfo()
	{
		int currentWorld = StaticManager.gameManagerScript.currentWorld; 
		int yellowDiamondsInLevel = 0;
		
		//In order to select level one
		levelLocked[0] = false; 
		
		//LEVEL ONE
		yellowDiamondsInLevel = DataManager.getCollectedYellowDiamonds(currentWorld,1);
		// Tile k unlocks when level k is finished, so level 1's result decides index 1.
		if(yellowDiamondsInLevel != DataManager.yellowDiamondsWhenLevelNotCompleted)
		{	
			levelLocked[1] = false;			
		}
		else
		{	
			// Reset so the not-completed marker is neither added to the total nor drawn as lit
			// icons.
			yellowDiamondsInLevel = 0;
			levelLocked[1] = true;
		}
			
		totalYellowDiamonds += yellowDiamondsInLevel;
		
		for(int i=0;i<3;i++)
		{
			// Icons are 40 wide, start 15 in and sit 5 below the tile; three of them end at 135 of
			// the 150 width.
			yellowDiamondsRects[0,i] = new Rect(textureRects[0].x+15+(40*i) , textureRects[0].y+levelTextureSize+5, 40,40);
			// Lights the first n icons: a count of 2 gives lit, lit, unlit.
			if(i<yellowDiamondsInLevel)
				yellowDiamondsTextures[0,i] = yellowDiamondOn;
			else
				yellowDiamondsTextures[0,i] = yellowDiamondOff;
		}
		
		//LEVEL 2 TO 11
		for(int l=1;l<numberLevels -1 ;l++)
		{
			// Loop index l is tile l, which shows level l+1's diamonds, and that same result
			// unlocks tile l+1; the last pass, l = 10, unlocks the bonus tile.
			yellowDiamondsInLevel = DataManager.getCollectedYellowDiamonds(currentWorld,l+1);
			
			if(yellowDiamondsInLevel != DataManager.yellowDiamondsWhenLevelNotCompleted)
			{	
				levelLocked[l+1] = false;			
			}
			else
			{	
				yellowDiamondsInLevel = 0;
				levelLocked[l+1] = true;
			}
			
			//TO LOCK LEVEL 7 IN LITE VERSION
			if(StaticManager.gameManagerScript.liteVersion && l == 5)
			{
				// l = 5 forces tile 6 (level 7) to stay locked whatever the progress;
				// preSelectLevel shows the full-version message for locked tiles past index 5.
				levelLocked[l+1] = true;
			}
			
			totalYellowDiamonds += yellowDiamondsInLevel;
			
			for(int j=0;j<3;j++)
			{
				
				yellowDiamondsRects[l,j] = new Rect(textureRects[l].x+15+(40*j) , textureRects[l].y+levelTextureSize+5, 40,40);
				if(j<yellowDiamondsInLevel)
					yellowDiamondsTextures[l,j] = yellowDiamondOn;
				else
					yellowDiamondsTextures[l,j] = yellowDiamondOff;
		
			}
		}
		
		//LEVEL BONUS
		yellowDiamondsInLevel = DataManager.getCollectedYellowDiamonds(currentWorld,numberLevels);
		// The bonus result unlocks nothing because no tile follows it; only its diamonds count.
		if(yellowDiamondsInLevel == DataManager.yellowDiamondsWhenLevelNotCompleted)
		{	
			yellowDiamondsInLevel = 0;
		}
		
		totalYellowDiamonds += yellowDiamondsInLevel;
			
		for(int k=0;k<3;k++)
		{
		
			yellowDiamondsRects[numberLevels -1 ,k] = new Rect(textureRects[numberLevels -1 ].x+15+(40*k) , textureRects[numberLevels -1 ].y+levelTextureSize+5, 40,40);
			if(k<yellowDiamondsInLevel)
				yellowDiamondsTextures[numberLevels -1 ,k] = yellowDiamondOn;
			else
				yellowDiamondsTextures[numberLevels -1 ,k] = yellowDiamondOff;

		}
		// Splits the total into tens and units digits: 23 gives 2 and 3.
		number1Texture = totalYellowDiamonds/10;
		number2Texture = totalYellowDiamonds%10;
	}
	
	void showCollectedDiamonds(int level)
	{	
		for (int i=0; i< 3; i++)
		{
			GUI.DrawTexture(yellowDiamondsRects[level, i], yellowDiamondsTextures[level, i]);
		}
	}
	
	/// <summary>
	/// iTween onupdate callback; it stores the Rect that OnGUI uses for the button.
	/// </summary>
	void MoveBackButton(Rect newCoordinates)
	{
		buttonBackPos = newCoordinates;
	}	
	
	void MoveSpinSelectionButton(Rect newCoordinates)
	{
		buttonSpinSelectionPos = newCoordinates;
	}
	
	void Update ()
	{
		// GetTouch runs the press and release handlers itself; c is converted here for the hover
		// test in OnGUI.
		touch = GetTouch(out c);
		c=CoordScreen(c);
	}
	
	void OnGUI()
	{
		// Drawn before the matrix is set, so it fills the whole screen, bars included.
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), BackgroundTexture, ScaleMode.ScaleAndCrop);
		
		GUI.matrix = scaledMatrix;
		
		//Level textures
		for (int i = 0; i < numberLevels; i++)
		{
			if(levelLocked[i]) //Locked textures
			{
				GUI.DrawTexture(textureRects[i], LockedSpinningTexture);
				GUI.DrawTexture(textureNumberRects[i], LockedNumbers[i+1]);
			}
			else //Unlocked textures
			{
				// Grays the tile only while the current press both started on it and is still over
				// it.
				if(i == selectedLevelIndex && i == preSelectedLevel)
				{
					GUI.color = Color.gray;
					GUI.DrawTexture(textureRects[i], UnlockedSpinningTexture);
					GUI.DrawTexture(textureNumberRects[i], UnlockedNumbers[i+1]);
					GUI.color = Color.white;
				}
				else
				{
					GUI.DrawTexture(textureRects[i], UnlockedSpinningTexture);
					GUI.DrawTexture(textureNumberRects[i], UnlockedNumbers[i+1]);
				}	
					showCollectedDiamonds(i);				
			}		
		}
		
		// Tracks which unlocked tile the pointer is over, and moving off the tracked tile clears
		// it.
		if(touch)
		{
			for (int i = 0; i < numberLevels; i++)
			{
				if (levelLocked[i] == false && textureRects[i].Contains(c))
				{
					SelectedLevel(i);
				}
				else
				{
					if(i == selectedLevelIndex)
						SelectedLevel (-1);
				}		
			}
		}
		
		if (GUI.Button(buttonBackPos, new GUIContent(), backStyle) && !buttonPresed)
		{
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			Application.LoadLevel("WorldSelection");
		}
		
		if (GUI.Button(buttonSpinSelectionPos, new GUIContent(), spinSelection) && !buttonPresed)
		{
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			Application.LoadLevel("SpinSelection");
		}
		
		// Its bottom-right corner meets the real screen corner; currentWorld 1 to 3 picks icons 0
		// to 2.
		GUI.DrawTexture(new Rect(724+offsetWidth/screenScale, 468+offsetHeight/screenScale, 300, 300),WorldIcons[StaticManager.gameManagerScript.currentWorld-1]);
		
		GUI.DrawTexture(countDiamond,yellowDiamondOn);
		// A zero tens digit is not drawn.
		if(number1Texture != 0)
		{
			GUI.DrawTexture(number1,UnlockedNumbers[number1Texture]);
		}
		GUI.DrawTexture(number2,UnlockedNumbers[number2Texture]);
		GUI.DrawTexture(separator,slash);
		// The digits 3 and 6 match 36, which is twelve levels at three diamonds each.
		GUI.DrawTexture(number3,UnlockedNumbers[3]);
		GUI.DrawTexture(number4,UnlockedNumbers[6]);
		
		StaticManager.gameManagerScript.infoPanel();
	}
	
	void preSelectLevel(Vector2 c)
	{
		for (int i = 0; i < numberLevels; i++)
		{
			// A press on an unlocked tile arms it, and a press on a locked one only shows a
			// message.
			if (levelLocked[i] == false && textureRects[i].Contains(c))
			{
				preSelectedLevel = i;
			}
			else if (levelLocked[i] == true && textureRects[i].Contains(c))
			{
				if(StaticManager.gameManagerScript.liteVersion && i > 5)
				    StaticManager.gameManagerScript.showInfoPanel("Only in Full Version.");
				else
					StaticManager.gameManagerScript.showInfoPanel("Locked Level.");
			}
		}
	}
	
	void postSelectLevel(Vector2 c)
	{
		// Loads only when the release lands on the armed tile, and tile i loads level i+1; any
		// other release disarms.
		if (preSelectedLevel != -1 && textureRects[preSelectedLevel].Contains(c) && !buttonPresed)
		{
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			StaticManager.gameManagerScript.loadLevel(preSelectedLevel + 1);
		}
		else
		{
			preSelectedLevel = -1;
		}
	}
	
	void SelectedLevel (int i)
	{
	    selectedLevelIndex = i;
	}
	
	//*************
	// Input Area *
	//*************
	bool GetTouch(out Vector2 c)
	{
		c=new Vector2();
		bool t = false;
		
		// Detecting Touches
		if (Input.touchCount > 0)
		{
			t = true;
			c.x=Input.touches[0].position.x;
			c.y=Input.touches[0].position.y;
			if(Input.GetTouch(0).phase == TouchPhase.Began)
				preSelectLevel(CoordScreen(c));
			else if(Input.GetTouch(0).phase == TouchPhase.Ended)
				postSelectLevel(CoordScreen(c));
		} 

		// Detecting Clicks
		if (Input.GetMouseButton(0))
		{
			// The mouse is checked after touch, so when both are active the mouse position wins.
			t = true;
			c.x=Input.mousePosition.x;
			c.y=Input.mousePosition.y;
			if(Input.GetMouseButtonDown(0))
				preSelectLevel(CoordScreen(c));
		}
		else if(Input.GetMouseButtonUp(0))
		{
			// The frame of a mouse release still counts as input, so the release reaches
			// postSelectLevel.
			t = true;
			c.x=Input.mousePosition.x;
			c.y=Input.mousePosition.y;
			postSelectLevel(CoordScreen(c));
		}

		// With no input this frame, the hover highlight is dropped.
		if (t == false)
			selectedLevelIndex = -1;
		
		return t;
	}
	
	// Scaled version
    Vector2 CoordScreen(Vector2 coord)
	{
		Vector2 o = new Vector2();
		
		// Unity input measures y up from the bottom while GUI measures it down, so y is flipped
		// before the bars and scale are removed: in the 1920x1080 case, pixel x 960 gives (960 -
		// 240)/1.40625 = 512, the canvas centre.
		coord.y=Screen.height-coord.y;
		o.x = (coord.x - offsetWidth)/screenScale;
		o.y = (coord.y - offsetHeight)/screenScale;
		
		return o;

	}
}
