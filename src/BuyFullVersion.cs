/*
 * Full-version purchase screen drawn with immediate-mode GUI. Start fits a 1024x768 virtual canvas
 * to the screen and slides the back button in with an iTween tween. OnGUI draws the text image,
 * the buy button and, on iOS, a restore row. Purchases go to the shared purchase manager, and the
 * back button loads the Credits scene.
 */
using UnityEngine;

public class BuyFullVersion : MonoBehaviour {
	
	public Texture2D BackgroundTexture;
	public Texture2D text1Texture;
	public Texture2D text2Texture;
	public GUIStyle buyStyle;
	public GUIStyle restoreStyle;
	public bool iOS;
	
	private float offsetWidth;
	private float offsetHeight;
	
	private int buttonBackWidth;
	private int buttonBackHeight;
	private int buttonBackX;
	private int buttonBackY;
	
	private Rect buttonBackPos;
	private Rect buttonBackInitial;
	private Rect buttonBackFinal;
	
	public GUIStyle backStyle;

	private bool buttonPresed = false;
	
	private Matrix4x4 scaledMatrix = Matrix4x4.identity;
	private float screenScale = 1;
	
	// Use this for initialization
	void Start () {
		
		// Screens wider than 4:3 are scaled by height and centred with side bars, others by width
		// with bars top and bottom; e.g. 1920x1080 gives scale 1.40625 and offsetWidth (1920 -
		// 1440) / 2 = 240.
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
		
		buttonBackWidth = 170;
		buttonBackHeight = 85;
		buttonBackX = 512 - buttonBackWidth/2;
		buttonBackY = 650;
		
		// The start position is 50 units below the visible bottom edge, including the letterbox
		// band in canvas units, so the button begins off screen.
		buttonBackPos = new Rect(buttonBackX,768 + offsetHeight/screenScale + 50, buttonBackWidth,buttonBackHeight);  
		buttonBackInitial = new Rect(buttonBackX,768 + offsetHeight/screenScale + 50,buttonBackWidth,buttonBackHeight); 
		buttonBackFinal = new Rect(buttonBackX,buttonBackY,buttonBackWidth,buttonBackHeight);
		
		iTween.ValueTo(gameObject, iTween.Hash("from", buttonBackInitial, "to", buttonBackFinal,"onupdate", "MoveBackButton","easetype", "easeInOutExpo","time", 1.5f));
		
		
	}
	
	void MoveBackButton(Rect newCoordinates) {

  		buttonBackPos = newCoordinates;
	}
	
	#region Interface
	void OnGUI () {

		// The background is drawn before GUI.matrix is set so it fills the real screen. Every
		// later rectangle is in canvas units.
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), BackgroundTexture,ScaleMode.ScaleAndCrop);
		
		GUI.matrix = scaledMatrix;
		
		// GUI.Button is evaluated first, so the button is still drawn after a press; buttonPresed
		// only stops a second scene load.
		if (GUI.Button (buttonBackPos, new GUIContent(), backStyle) && !buttonPresed) {	
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			Application.LoadLevel("Credits");
		}
		
		if(!iOS)
		{
			GUI.DrawTexture(new Rect(0,75,1024,500), text1Texture,ScaleMode.StretchToFill);	
			
			// Because of short-circuiting, the buy button is not even drawn unless this is the
			// lite version and the purchase manager is ready.
			if(StaticManager.gameManagerScript.liteVersion && StaticManager.purchaseManager.readyForPurchase && 
				GUI.Button (new Rect(384,493,256,82), new GUIContent(), buyStyle) && !buttonPresed)
			{
				StaticManager.buttonAudioMenu.Play();
				StaticManager.purchaseManager.buyFullVersion();
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(0,0,1024,500), text1Texture,ScaleMode.StretchToFill);	
			
			if(StaticManager.gameManagerScript.liteVersion && StaticManager.purchaseManager.readyForPurchase && 
				GUI.Button (new Rect(384,420,256,82), new GUIContent(), buyStyle) && !buttonPresed)
			{
				StaticManager.buttonAudioMenu.Play();
				StaticManager.purchaseManager.buyFullVersion();
			}
			
			if(StaticManager.gameManagerScript.liteVersion && StaticManager.purchaseManager.readyForPurchase)
			{
				GUI.DrawTexture(new Rect(-40,540,724,70), text2Texture,ScaleMode.StretchToFill);	
				
				if(GUI.Button (new Rect(700,544,192,62), new GUIContent(), restoreStyle) && !buttonPresed)
				{
					StaticManager.buttonAudioMenu.Play();
					StaticManager.purchaseManager.restoreFullVersion();
				}
			}
		}		
		
		
		StaticManager.gameManagerScript.infoPanel();

	}
	
	#endregion
}
