/*
 * Freezes game time and slides a pause billboard into the centre of a 1024x768 virtual screen. In
 * adventure mode, two number sprites for the current world and level move with it. Start loads the
 * texture, computes the letterbox transform and starts three tweens that ignore the time scale,
 * because time is stopped. Only the board's tween enables the buttons. Restart, menu and continue
 * each disable the buttons, play the click sound and hand off to the game manager.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour {
	//start position neumbers
	private const int rX = 235;
	private const int rY = 449;
	private const int mX = 448;
	private const int mY = 449;
	private const int cX = 661;
	private const int cY = 449;

	/// <summary>
	/// Indexed by currentWorld-1 and currentLevel-1, so world or level 1 uses element 0.
	/// </summary>
	public Texture2D[] numbers;

	//for number animation
	private Rect worldPos;
	private Rect worldInitialPos;
	private Rect worldFinalPos;
	private Rect levelPos;
	private Rect levelInitialPos;
	private Rect levelFinalPos;

	//private variables
	private GameManager gameManagerScript;

	private bool buttonsOn;
	private Texture2D pauseTexture;
	private float offsetWidth;
	private float offsetHeight;
	private Rect pausePos;
	private Rect pauseInitialPos;
	private Rect pauseFinalPos;
	private Matrix4x4 scaledMatrix = Matrix4x4.identity;
	private float screenScale = 1.0f;
    /// <summary>
    /// Set only for adventure, the mode whose texture has room for the numbers.
    /// </summary>
    private bool doNumbers;
    
	//designer variables
	public GUIStyle restartStyle;
	public GUIStyle menuStyle;
	public GUIStyle continueStyle;

	void Start ()
	{
		gameManagerScript = StaticManager.gameManagerScript;
		//load pauseTexture
        if (gameManagerScript.gameType == GameType.adventure) {
            pauseTexture = (Texture2D)Resources.Load("Interface/Pause");
            doNumbers = true;
        }
        else
            pauseTexture = (Texture2D)Resources.Load("Interface/OnlyPause");

		// Same letterboxing as elsewhere; example 1024x1024: 1.0 is not above 1.33, so screenScale
		// = 1 and offsetHeight = (1024-768)/2 = 128.
		if (((float)Screen.width/(float)Screen.height) > (4f/3f)) {
			screenScale = ((float)Screen.height/768f);
			offsetWidth = (Screen.width-(1024f*screenScale))*0.5f;
		} else {
			screenScale = ((float)Screen.width/1024f);
			offsetHeight = (Screen.height-(768f*screenScale))*0.5f;
		}
		scaledMatrix.SetTRS (new Vector3(offsetWidth,offsetHeight,0), Quaternion.identity, new Vector3 (screenScale, screenScale, 1));

		StartCoroutine(centralCoroutine());
	}

	IEnumerator centralCoroutine() {
		// set time sacle to 0
		Time.timeScale = 0f;
		// The board is the texture padded by 100 on each side and starts below the visible bottom.
		// Example 400x300 texture: x = 512-200-100 = 212, width 600, final y = 384-150-100 = 134.
		pauseInitialPos = new Rect(512-(pauseTexture.width/2f)-100,768+(offsetHeight/screenScale)+50,pauseTexture.width+200,pauseTexture.height+200);
		pausePos = new Rect(512-(pauseTexture.width/2f)-100,768+(offsetHeight/screenScale)+50,pauseTexture.width+200,pauseTexture.height+200);
		pauseFinalPos = new Rect(512-(pauseTexture.width/2f)-100,384-(pauseTexture.height/2f)-100,pauseTexture.width+200,pauseTexture.height+200);
		// The world number keeps x = board x + width-25 and y = board y + 153 at start and end, so
		// it travels with the board; the level number sits 150 further right.
		worldInitialPos = new Rect(512+(pauseTexture.width/2f)-125,768+(offsetHeight/screenScale)+50+153,50,50);
		worldPos = new Rect(512+(pauseTexture.width/2f)-125,768+(offsetHeight/screenScale)+50+153,50,50);
		worldFinalPos = new Rect(512+(pauseTexture.width/2f)-125,384-(pauseTexture.height/2f)+53,50,50);
		levelInitialPos = new Rect(512+(pauseTexture.width/2f)+25,768+(offsetHeight/screenScale)+50+153,50,50);
		levelPos = new Rect(512+(pauseTexture.width/2f)+25,768+(offsetHeight/screenScale)+50+153,50,50);
		levelFinalPos = new Rect(512+(pauseTexture.width/2f)+25,384-(pauseTexture.height/2f)+53,50,50);

		// animations
		iTween.ValueTo(gameObject,iTween.Hash("from",pauseInitialPos,"to",pauseFinalPos,
		                                      "onupdate","MoveBillBoard",
		                                      "easetype","easeInOutBounce","time",0.5F,
		                                      "ignoretimescale",true,
		                                      "oncomplete","pauseComplete"));
		
		// This tween and the next have no oncomplete; they share the board's duration and easing.
		iTween.ValueTo(gameObject,iTween.Hash("from",worldInitialPos,"to",worldFinalPos,
		                                      "onupdate","MoveWorldNumber","easetype","easeInOutBounce","time",0.5F,
		                                      "ignoretimescale",true));
		
		iTween.ValueTo(gameObject,iTween.Hash("from",levelInitialPos,"to",levelFinalPos,
		                                      "onupdate","MoveLevelNumber","easetype","easeInOutBounce","time",0.5F,
		                                      "ignoretimescale",true));
		yield return null;
	}

	void pauseComplete() {
		// Buttons appear only once the board has landed.
		buttonsOn = true;
	}
	//set the billBoard position (pausePos)
	void MoveBillBoard(Rect newCoordinates) {
		pausePos = newCoordinates;
	}

	void MoveWorldNumber(Rect newCoordinates) {
		worldPos = newCoordinates;
	}

	void MoveLevelNumber(Rect newCoordinates) {
		levelPos = newCoordinates;
	}


	void OnGUI ()
	{
		GUI.matrix = scaledMatrix;
		GUI.DrawTexture(pausePos,pauseTexture);
        if (doNumbers) {
            // Draws the current world and level sprites at their animated positions.
            GUI.DrawTexture(worldPos, numbers[StaticManager.gameManagerScript.currentWorld - 1]);
            GUI.DrawTexture(levelPos, numbers[StaticManager.gameManagerScript.currentLevel - 1]);
        }
		if (buttonsOn) {
			// buttonsOn is cleared first so later OnGUI calls draw no buttons and a second press
			// cannot repeat the action.
			if (GUI.Button(new Rect(rX,451,128,128),new GUIContent(), restartStyle)) {
				buttonsOn = false;
				StaticManager.buttonAudioInGame.Play();
				gameManagerScript.restart();
			}

			if (GUI.Button(new Rect(mX,449,128,128),new GUIContent(), menuStyle)) {
				buttonsOn = false;
				StaticManager.buttonAudioInGame.Play();
				gameManagerScript.OnMenu();
			}

			if (GUI.Button(new Rect(cX,451,144,128),new GUIContent(), continueStyle)) {
				buttonsOn = false;
				StaticManager.buttonAudioInGame.Play();
				// Continue passes control to OnPause on the game manager.
				gameManagerScript.OnPause();
			}
		}
	}
}
