/*
 * Shows a help billboard picked by game type, slides it up from below a 1024x768 virtual screen
 * into the centre with an iTween bounce, and once it lands adds a tick button and a text strip
 * under it. Start chooses the texture, works out a letterbox scale and offset, and starts the
 * slide. OnGUI draws through that scale and offset, and miniTouchManager undoes the same transform
 * to test presses against the board. Each tick press flips the current mode's show-help flag in
 * DataManager and swaps the tick style's textures so its look follows the flag. A press inside the
 * board calls OnHelp on the game manager.
 */
using UnityEngine;
using System;
using System.Collections;

public class HelpMenu : MonoBehaviour
{
	// private variables
	static bool desktop = (Application.platform != RuntimePlatform.Android &&
        Application.platform != RuntimePlatform.IPhonePlayer);

	private Texture2D helpTexture;
	private int helpWidth = 921;
	private int helpHeight = 522;
	private float offsetWidth;
	private float offsetHeight;
	private Rect helpPos;
	private Rect helpInitialPos;
	private Rect helpFinalPos;
	private bool completed;
	private Matrix4x4 scaledMatrix = Matrix4x4.identity;
	private float screenScale = 1.0f;
	//public or desgined
	public GUIStyle ticStyle;
	public Texture2D textTexture;

	void Start ()
	{
		//ajust ticStyle
		ajustTicStyle();
		//load helpTexture
		if (StaticManager.gameManagerScript.gameType == GameType.survival) {
			helpTexture = (Texture2D)Resources.Load("Interface/HelpSurvival");
		} else if (StaticManager.gameManagerScript.gameType == GameType.racing) {
			helpTexture = (Texture2D)Resources.Load("Interface/HelpRacing");
		} else if (StaticManager.gameManagerScript.gameType == GameType.mathematical) {
			helpTexture = (Texture2D)Resources.Load("Interface/HelpMaths");
		} else {
			helpTexture = (Texture2D)Resources.Load("Interface/HelpAdventure");
		}
		// Wider than 4:3 fits the height and centres horizontally; otherwise it fits the width and
		// centres vertically. Example 1920x1080: 1.78 > 1.33, so screenScale = 1080/768 = 1.40625
		// and offsetWidth = (1920-1440)/2 = 240.
		if (((float)Screen.width/(float)Screen.height) > (4f/3f)) {
			screenScale = ((float)Screen.height/768f);
			offsetWidth = (Screen.width-(1024f*screenScale))*0.5f;
		} else {
			screenScale = ((float)Screen.width/1024f);
			offsetHeight = (Screen.height-(768f*screenScale))*0.5f;
		}
		// OnGUI and the press mapping in miniTouchManager both depend on this matrix, so it must
		// be built before either runs.
		scaledMatrix.SetTRS (new Vector3(offsetWidth,offsetHeight,0), Quaternion.identity, new Vector3 (screenScale, screenScale, 1));

		StartCoroutine(centralCoroutine());
	}

	IEnumerator centralCoroutine() {
		// The start y is below the bottom edge plus the letterbox margin in virtual units plus 50,
		// so the board starts off screen even with bars; x = (1024-921)/2 = 51.5.
		helpInitialPos = new Rect((1024f-helpWidth)/2f,768f+(offsetHeight/screenScale)+50,helpWidth,helpHeight);
		helpPos = new Rect((1024f-helpWidth)/2f,768f+(offsetHeight/screenScale)+50,helpWidth,helpHeight);
		// Centred vertically: (768-522)/2 = 123.
		helpFinalPos = new Rect((1024f-helpWidth)/2f,(768-helpHeight)/2f,helpWidth,helpHeight);

		// the animation
		iTween.ValueTo(gameObject,iTween.Hash("from",helpInitialPos,"to",helpFinalPos,
		                                      "onupdate","MoveBillBoard",
		                                      "oncomplete","animationCompleted",
		                                      "easetype","easeInOutBounce","time",0.5F));
		yield return new WaitForSeconds(0.5f);
	}
	//set the help position (helpPos)
	void MoveBillBoard(Rect newCoordinates) {
		// Called every frame by the iTween onupdate with the interpolated Rect.
		helpPos = newCoordinates;
	}
	//when the animation is completed
	void animationCompleted() {
		// Set by the tween's oncomplete, so the tick and text appear only after the board lands.
		completed = true;
	}

	void OnGUI ()
	{
		// GUI.matrix is global GUI state, so it is set again on every OnGUI call.
		GUI.matrix = scaledMatrix;
		GUI.DrawTexture(helpPos, helpTexture);
		if (completed) {
			//tic button "continue"
			if (GUI.Button(new Rect(helpPos.xMin, helpPos.yMax + 15, 60, 60), new GUIContent(), ticStyle)) {
				//change tic style
				changeTicStyle();

				//change the bool to true
				if (StaticManager.gameManagerScript.gameType == GameType.adventure && DataManager.getShowHelpAtAdventure())
					DataManager.setShowHelpAtAdventure(false);
				else if (StaticManager.gameManagerScript.gameType == GameType.adventure)
					DataManager.setShowHelpAtAdventure(true);

				// Each pair inverts the flag for the current mode only, in step with the style
				// swap above.
				if (StaticManager.gameManagerScript.gameType == GameType.racing && DataManager.getShowHelpAtRacing())
					DataManager.setShowHelpAtRacing(false);
				else if (StaticManager.gameManagerScript.gameType == GameType.racing)
					DataManager.setShowHelpAtRacing(true);

				if (StaticManager.gameManagerScript.gameType == GameType.survival && DataManager.getShowHelpAtSurvival())
					DataManager.setShowHelpAtSurvival(false);
				else if (StaticManager.gameManagerScript.gameType == GameType.survival)
					DataManager.setShowHelpAtSurvival(true);

				if (StaticManager.gameManagerScript.gameType == GameType.mathematical && DataManager.getShowHelpAtMaths())
					DataManager.setShowHelpAtMaths(false);
				else if (StaticManager.gameManagerScript.gameType == GameType.mathematical)
					DataManager.setShowHelpAtMaths(true);
			}
			//text button
			GUI.DrawTexture(new Rect(helpPos.xMin + 60, helpPos.yMax + 15, 737, 60),textTexture);
		}

	}


	/// <summary>
	/// If the mode's flag is already off, one swap gives the tick its alternate look; since a swap
	/// undone by a second swap restores it, each later press keeps the look matched to the flag.
	/// </summary>
	private void ajustTicStyle() {
		//check if is in off mode
		bool mode = false;
		if (StaticManager.gameManagerScript.gameType == GameType.adventure && !DataManager.getShowHelpAtAdventure())
			mode = true;
		else if (StaticManager.gameManagerScript.gameType == GameType.racing && !DataManager.getShowHelpAtRacing())
			mode = true;
		else if (StaticManager.gameManagerScript.gameType == GameType.survival && !DataManager.getShowHelpAtSurvival())
			mode = true;
		else if (StaticManager.gameManagerScript.gameType == GameType.mathematical && !DataManager.getShowHelpAtMaths())
			mode = true;

		if (mode) {
			//change tic style
			changeTicStyle();
		}
	}

	private void changeTicStyle() {
		// Normal and active backgrounds trade places, and focused takes the old normal one.
		Texture2D temp = ticStyle.normal.background;
		ticStyle.normal.background = ticStyle.active.background;
		ticStyle.active.background = temp;
		ticStyle.focused.background = temp;
	}


	void Update() {
		//manage the mouse an touch
		miniTouchManager();
	}

	void miniTouchManager() {
		Vector2 tmpPosition = new Vector2(0, 0);
		//desktop mode
		if (desktop) {
			if (Input.GetMouseButtonDown(0)) {
				tmpPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			}
		} else {
			//mobile or tablet mode
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began) {
					tmpPosition = touch.position;
				}
			}
		}
		Vector2 newPosition = new Vector2();
		// Input measures y from the bottom and GUI from the top, so y is flipped, then the offset
		// and scale of scaledMatrix are undone.
		tmpPosition.y = Screen.height - tmpPosition.y;
		newPosition.x = (tmpPosition.x - offsetWidth) / screenScale;
		newPosition.y = (tmpPosition.y - offsetHeight) / screenScale;
		// With no press tmpPosition stays (0,0), which maps to x at or left of 0, outside the
		// board's xMin of 51.5. helpPos is the animated rect, so a press during the slide also
		// counts.
		if (helpPos.Contains(newPosition)) {
			//start gui
			StaticManager.gameManagerScript.OnHelp();
		}
	}
}
