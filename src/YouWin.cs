/*
 * Shows the final win screen in real screen pixels, with no scaling matrix. A background fills the
 * screen while the win text runs through a chain of iTween moves. It grows from zero size at top
 * centre to 70% of the screen width in the middle, then shrinks toward the bottom. After that it
 * keeps swinging between 40% and 50% width, with thirdMovement and fourthMovement calling each
 * other through oncomplete. Update switches to menu music once the win clip has played, and after
 * delay seconds any click or touch loads the Credits scene.
 */
using UnityEngine;

public class YouWin : MonoBehaviour {
	
	public Texture2D backgroundWin;
	public Texture2D textWin;
	
	private float screenWidth, screenHeight;
	private Rect rectBackground;
	private float timeLoaded;
	/// <summary>
	/// Seconds after load before input is accepted.
	/// </summary>
	public float delay = 9.5f;
	
	//WIN TEXT 
	private Rect initialPositionRect, frontalPositionRect, reposePositionRect, repose2PositionRect, currentePositionRect;
	/// <summary>
	/// Start overwrites these public values, so anything set in the Inspector is replaced.
	/// </summary>
	public float initialY;
	public float initialWidth;
	private float initialHeight;
	public float frontalY;
	public float frontalWidth;	
	private float frontalHeight;
	
	public float reposeY;
	public float reposeWidth;
	private float reposeHeigth;
	public float repose2Y;
	public float repose2Width;
	private float repose2Heigth;
	/// <summary>
	/// Fraction of the screen height where the resting text is centred.
	/// </summary>
	public float factor = 0.93f;
	
	private float audioDuration;
	
	/// <summary>
	/// Stays true until the menu music has been started by the timer in Update.
	/// </summary>
	private bool doPlay = true;
	
	public bool algo = true;
	
	void Start() {
		
		// The clip length is used to start the menu music once the win clip has finished.
		audioDuration = StaticManager.winAudio.clip.length;
		StaticManager.winAudio.Play();
		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		rectBackground = new Rect(0, 0, screenWidth, screenHeight);
		
		timeLoaded = Time.time;
		
		// Calcular coordenadas para el texto
		
		initialY = 0;
		initialWidth = 0;
		initialHeight = initialWidth/2;
		
		frontalY = screenHeight/2;
		frontalWidth = screenWidth*0.7f;
		frontalHeight = frontalWidth/2f;
		
		// On a 1024x768 screen, the resting text is 409.6 by 204.8, and reposeY = 714.24 - 102.4 =
		// 611.84.
		reposeWidth = screenWidth*0.4f;
		reposeHeigth = reposeWidth/2f;
		reposeY = screenHeight*factor-reposeHeigth/2;
		
		repose2Width = screenWidth*0.5f;
		repose2Heigth = repose2Width/2f;
		repose2Y = screenHeight*factor-reposeHeigth/2;
		
		initialPositionRect = new Rect(screenWidth/2-initialWidth/2, initialY-initialHeight/2, initialWidth, initialHeight);
		frontalPositionRect = new Rect(screenWidth/2-frontalWidth/2, frontalY-frontalHeight/2, frontalWidth, frontalHeight);
		reposePositionRect = new Rect(screenWidth/2-reposeWidth/2, reposeY-reposeHeigth/2, reposeWidth, reposeHeigth);
		repose2PositionRect = new Rect(screenWidth/2-repose2Width/2, repose2Y-repose2Heigth/2, repose2Width, repose2Heigth);
		
		//Mover win	
		currentePositionRect = new Rect(screenWidth/2-initialWidth/2, initialY-initialHeight/2, initialWidth, initialHeight);
		// Starts the chain of moves: secondMovement, then thirdMovement and fourthMovement
		// repeating.
		iTween.ValueTo(gameObject, iTween.Hash("from", initialPositionRect, "to", frontalPositionRect, "onupdate", "MoveWin", "oncomplete", "secondMovement", "easetype", "easeOutElastic", "time", 5.0f));
		
	}
	
	void MoveWin(Rect newCoordinates) 
	{
		currentePositionRect =  newCoordinates;
	}
	
	void secondMovement() {
		
		iTween.ValueTo(gameObject, iTween.Hash("from", frontalPositionRect, "to", reposePositionRect, "onupdate", "MoveWin", "oncomplete", "thirdMovement", "easetype", "easeInOutElastic", "time", 3.0f));
	}
	
	void thirdMovement() {
		
		iTween.ValueTo(gameObject, iTween.Hash("from", reposePositionRect, "to", repose2PositionRect, "onupdate", "MoveWin", "oncomplete", "fourthMovement", "easetype", "linear", "time", 1.0f));
	}
	
	void fourthMovement() {
		
		// Sends control back to thirdMovement, so the size change never ends.
		iTween.ValueTo(gameObject, iTween.Hash("from", repose2PositionRect, "to", reposePositionRect, "onupdate", "MoveWin", "oncomplete", "thirdMovement", "easetype", "linear", "time", 1.0f));
	}
	
	void Update () {
		if(Time.time>timeLoaded+delay)
			if(Input.GetMouseButtonDown(0) || Input.touchCount>0)
			{
				// Starts the menu music on exit if the timer in Update has not started it yet.
				if(StaticManager.gameManagerScript.settingsMusic && doPlay){
					StaticManager.menuAudio.Play();
				}
				Application.LoadLevel("Credits");
			}
		//----- AUDIO
		if(Time.time > timeLoaded+audioDuration && doPlay)
		{
			doPlay = false;
			
			if(StaticManager.gameManagerScript.settingsMusic){
				StaticManager.menuAudio.Play();
			}
		}
	}
	
	void OnGUI() {
		GUI.DrawTexture(rectBackground, backgroundWin, ScaleMode.ScaleAndCrop);
		
		// Movimiento texto
		GUI.DrawTexture(currentePositionRect, textWin, ScaleMode.ScaleToFit);	
	}
}
