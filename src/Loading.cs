/*
 * Shows a loading screen with the current world's art and a pulsing label, then starts the
 * asynchronous load of the scene chosen by the game manager's game type. Update starts that load
 * once, after more than one second has passed since Start.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	
	public Texture2D worldOneLoadingTexture;
	public Texture2D worldTwoLoadingTexture;
	public Texture2D worldThreeLoadingTexture;
	public Texture2D backgroundLoading;
	public Texture2D textLoading;
	
	//Loading controls
	private float initialLoadingSize;
	private float loadingPositionX;
	private float loadingPositionY;
	private float loadingSize;
	private float loadingSizeOffset;
	private float screenWidth;
	private float screenHeight;
	private float worldSize;
	private Rect rectWorld;
	private Rect rectBackground;
	
	private GUIStyle style;
	
	private float timeStartWaitingForGC;
	private bool waitForGC = true;
	
	void Awake()
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		initialLoadingSize = screenWidth * 0.2f;
		
		loadingPositionX = screenWidth/2;
		loadingPositionY = screenHeight * 0.85f;
		
		worldSize = screenHeight * 0.40f;
		
		// Update overwrites this each frame with its own formula.
		loadingSize = (0.5f + Mathf.PingPong(Time.time,2.0f)/4) * initialLoadingSize;
		
		rectBackground = new Rect(0,0,screenWidth,screenHeight);
		rectWorld = new Rect(screenWidth/2 - worldSize/2, screenHeight/2- worldSize/2, worldSize, worldSize);
	}
	
	// Use this for initialization
	void Start () {
		
		timeStartWaitingForGC = Time.time;
		style = new GUIStyle();
		style.normal.textColor = new Color(1,0,0);		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if(waitForGC && Time.time - timeStartWaitingForGC > 1)
		{
			waitForGC = false;
			
			// Scene names come from the manager's state: racing level 3 gives C3, and world 2
			// level 5 in the default case gives W2L5.
			if(StaticManager.gameManagerScript.gameType == GameType.survival)
				Application.LoadLevelAsync("Survival");
			else if(StaticManager.gameManagerScript.gameType == GameType.racing)
				Application.LoadLevelAsync("C" + StaticManager.gameManagerScript.currentLevel);
			else if (StaticManager.gameManagerScript.gameType == GameType.mathematical)
				Application.LoadLevelAsync("M1");
			else
				Application.LoadLevelAsync("W" + StaticManager.gameManagerScript.currentWorld + "L" + StaticManager.gameManagerScript.currentLevel);
		}
		
		// PingPong with length 1 runs 0 to 1 and back every 2 seconds, so the label swings between
		// half and all of initialLoadingSize, which is 20% of the screen width.
		loadingSize = (0.5f + Mathf.PingPong(Time.time,1)/2) * initialLoadingSize;
		loadingSizeOffset = loadingSize/2;
		
	}
	
	void OnGUI(){
		
		GUI.DrawTexture(rectBackground,backgroundLoading,ScaleMode.StretchToFill);
		
		// Worlds outside 1 to 3 draw no world art.
		switch (StaticManager.gameManagerScript.currentWorld)
		{
			case 1:
				GUI.DrawTexture(rectWorld, worldOneLoadingTexture, ScaleMode.ScaleAndCrop);
				break;
			case 2:
				GUI.DrawTexture(rectWorld, worldTwoLoadingTexture, ScaleMode.ScaleAndCrop);
				break;
			case 3:
				GUI.DrawTexture(rectWorld, worldThreeLoadingTexture, ScaleMode.ScaleAndCrop);
				break;
		}
		// The label is twice as wide as it is tall and is centered on loadingPosition.
		GUI.DrawTexture(new Rect(loadingPositionX - loadingSizeOffset*2,loadingPositionY-loadingSizeOffset , loadingSize*2, loadingSize), textLoading, ScaleMode.ScaleAndCrop);
	}
}
