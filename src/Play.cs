/*
 * Draws the main menu (a logo, Play, Settings, Credits and Web buttons) on a virtual 1024x768
 * canvas that is scaled uniformly and centred on the real screen. Start computes the scale and the
 * margin, places every element off-screen, and starts one iTween value tween per element. Each
 * tween's onupdate callback writes the interpolated Rect into the position field that OnGUI draws,
 * so the elements slide into place. Each scene-changing button sets the shared buttonPresed flag,
 * so only the first press loads a scene. In lite mode a buy button is also drawn, in raw screen
 * pixels.
 */
using UnityEngine;

public class Play : MonoBehaviour
{

	public GUIStyle myStyle;
	public GUIStyle settingStyle;
	public GUIStyle creditsStyle;
	public GUIStyle buyStyle;
	public GUIStyle webStyle;
	public Texture2D playTexture;
	public Texture2D logoTexture;
	public Texture2D BackgroundTexture;
	/// <summary>
	/// Margins in screen pixels that centre the scaled canvas. Start sets at most one of them; the
	/// other stays zero.
	/// </summary>
	private float offsetWidth = 0.0f;
	private float offsetHeight = 0.0f;
	
	//Play
	private int buttonPlayWidth;
	private int buttonPlayHeight;
	private int buttonPlayX;
	private int buttonPlayY;
	private Rect buttonPlayPos;
	private Rect buttonPlayInitial;
	private Rect buttonPlayFinal;
	
	//Setting
	private int buttonSettingWidth;
	private int buttonSettingHeight;
	private int buttonSettingX;
	private int buttonSettingY;
	private Rect buttonSettingPos;
	private Rect buttonSettingInitial;
	private Rect buttonSettingFinal;
	
	//Credits
	private int buttonCreditsWidth;
	private int buttonCreditsHeight;
	private int buttonCreditsX;
	private int buttonCreditsY;
	private Rect buttonCreditsPos;
	private Rect buttonCreditsInitial;
	private Rect buttonCreditsFinal;
	
	//Web
	private int buttonWebWidth;
	private int buttonWebHeight;
	private int buttonWebX;
	private int buttonWebY;
	private Rect buttonWebPos;
	private Rect buttonWebInitial;
	private Rect buttonWebFinal;
	
	//Logo
	private int logoWidth;
	private int logoHeight;
	private int logoX;
	private int logoY;
	private Rect logoPos;
	private Rect logoInitial;
	private Rect logoFinal;
	
	//Pressed
	private  bool buttonPresed = false;
	
	//Scale
	private  Matrix4x4 scaledMatrix = Matrix4x4.identity;
	/// <summary>
	/// Uniform factor from virtual canvas units to screen pixels, taken from whichever screen side
	/// constrains the 1024x768 canvas.
	/// </summary>
	private float screenScale = 1.0f;
	
		
	void Start ()
	{ 
		// Testing mode is cleared first, so if setTestMode runs it always toggles from false to
		// true.
		StaticManager.gameManagerScript.setTestingMode(false); 
		if (DataManager.playSetTest()) 
		{
			setTestMode();
		}
		// Wider than 4:3 fits the height. For 1920x1080, scale = 1080/768 = 1.40625 and
		// offsetWidth = (1920 - 1440) * 0.5 = 240. Otherwise the width fits: 1024x1024 gives scale
		// 1 and offsetHeight 128.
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
		// Scales virtual coordinates by screenScale, then shifts them by the pixel margins. All
		// Rects below are in virtual units.
		scaledMatrix.SetTRS(new Vector3(offsetWidth,offsetHeight,0), Quaternion.identity, new Vector3(screenScale,screenScale,1.0f)); 
		
		//Logo
		logoWidth = 350;
		logoHeight = 350;
		
		// Centres the logo on x = 512: 512 - 175 = 337.
		logoX = 512-logoWidth/2;
		logoY = 10;
		
		// Starts 50 units below the visible bottom. The pixel margin is divided by screenScale to
		// convert it to virtual units, so the start stays hidden even when letterboxed.
		logoPos = new Rect (logoX,768+offsetHeight/screenScale+50.0f,logoWidth,logoHeight);
		
		logoInitial = new Rect (logoX,768+offsetHeight/screenScale+50.0f,logoWidth,logoHeight);
		logoFinal = new Rect(logoX,logoY,logoWidth,logoHeight);
		
		// iTween calls MoveLogo by name on each tween update with the interpolated Rect.
		iTween.ValueTo(this.gameObject, iTween.Hash("from",logoInitial,"to",logoFinal,"onupdate","MoveLogo",
		"easetype","easeInOutElastic","time",2.0f));
		
		//Play
		buttonPlayWidth = 300;
		buttonPlayHeight = 115;
		
		buttonPlayX = 512-buttonPlayWidth/2;
		buttonPlayY = 350;
		
		buttonPlayPos = new Rect (buttonPlayX,768+offsetHeight/screenScale+50.0f,buttonPlayWidth,buttonPlayHeight);
		
		buttonPlayInitial = new Rect (buttonPlayX,768+offsetHeight/screenScale+50.0f,buttonPlayWidth,buttonPlayHeight);
		buttonPlayFinal = new Rect(buttonPlayX,buttonPlayY,buttonPlayWidth,buttonPlayHeight);
		
		// The 0.5 s delay makes Play arrive after the logo starts moving.
		iTween.ValueTo(this.gameObject, iTween.Hash("from",buttonPlayInitial,"to",buttonPlayFinal,"onupdate","MovePlayButton",
		"easetype","easeInOutExpo","delay",0.5f,"time",1.5f));
		
		//Setting
		buttonSettingWidth = 230;
		buttonSettingHeight = 115;
		
		buttonSettingX = 512-buttonSettingWidth/2;
		buttonSettingY = 460;
		
		// Settings starts above the top edge: its height plus 50 units plus the converted top
		// margin.
		buttonSettingPos = new Rect (buttonSettingX,-offsetHeight/screenScale-buttonSettingHeight-50.0f,buttonSettingWidth,buttonSettingHeight);
		
		buttonSettingInitial = new Rect (buttonSettingX,-offsetHeight/screenScale-buttonSettingHeight-50.0f,buttonSettingWidth,buttonSettingHeight);
		buttonSettingFinal = new Rect (buttonSettingX,buttonSettingY,buttonSettingWidth,buttonSettingHeight);
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from",buttonSettingInitial,"to",buttonSettingFinal,"onupdate","MoveSettingButton",
		"easetype","easeInOutExpo","delay",1.0f,"time",1.5f));
		
		//Credits
		buttonCreditsWidth = 230;
		buttonCreditsHeight = 115;
		
		// Credits ends at x = 272 with its right edge at 502, and Web starts at 522. Together they
		// sit 10 units either side of the centre line.
		buttonCreditsX = 512-buttonCreditsWidth-10;
		buttonCreditsY = 550;
		
		// Credits enters from beyond the right edge, Web (below) from beyond the left edge.
		buttonCreditsPos = new Rect (1024+offsetWidth/screenScale+50.0f,buttonCreditsY,buttonCreditsWidth,buttonCreditsHeight);
		
		buttonCreditsInitial = new Rect (1024+offsetWidth/screenScale+50.0f,buttonCreditsY,buttonCreditsWidth,buttonCreditsHeight);
		buttonCreditsFinal = new Rect (buttonCreditsX,buttonCreditsY,buttonCreditsWidth,buttonCreditsHeight);
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from",buttonCreditsInitial,"to",buttonCreditsFinal,"onupdate","MoveCreditsButton",
		"easetype","easeInOutExpo","delay",1.0f,"time",1.5f));
		
		//Web
		buttonWebWidth = 230;
		buttonWebHeight = 115;
		
		buttonWebX = 522;
		buttonWebY = 550;
		
		buttonWebPos = new Rect (-offsetWidth/screenScale-50-buttonWebWidth,buttonWebY,buttonWebWidth,buttonWebHeight);
		
		buttonWebInitial = new Rect (-offsetWidth/screenScale-50-buttonWebWidth,buttonWebY,buttonWebWidth,buttonWebHeight);
		buttonWebFinal = new Rect (buttonWebX,buttonWebY+2,buttonWebWidth,buttonWebHeight);
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from",buttonWebInitial,"to",buttonWebFinal,"onupdate","MoveWebButton",
		"easetype","easeInOutExpo","delay",1.0f,"time",1.5f));
		
	}      
    
	void MovePlayButton(Rect newCoordinates)
	{
		buttonPlayPos = newCoordinates;
	}
	
	void MoveSettingButton(Rect newCoordinates)
	{
		buttonSettingPos = newCoordinates;
	}
	
	void MoveCreditsButton(Rect newCoordinates)
	{
		buttonCreditsPos = newCoordinates;
	}
	
	void MoveWebButton(Rect newCoordinates)
	{
		buttonWebPos = newCoordinates;
	}
	
	void MoveLogo(Rect newCoordinates)
	{
		logoPos = newCoordinates;
	}
    
    /// <summary>
    /// Flips the game manager's testMode. It also swaps the Play style's normal and active
    /// backgrounds (focused gets the old normal), so the Play button shows its pressed look as a
    /// marker.
    /// </summary>
    private void setTestMode ()
	{	Texture2D normalBackground = myStyle.normal.background;
		Texture2D activeBackground = myStyle.active.background;
		if (StaticManager.gameManagerScript.testMode) 
		{
			StaticManager.gameManagerScript.setTestingMode(false);
		} 
		else
		{
			StaticManager.gameManagerScript.setTestingMode(true);
		}
		myStyle.normal.background = activeBackground;
		myStyle.active.background=normalBackground;
		myStyle.focused.background=normalBackground;	
	}
	
	void OnGUI ()
	{
		// Drawn before GUI.matrix is set, so it stretches over the whole screen in pixels, margins
		// included.
		GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height), BackgroundTexture, ScaleMode.StretchToFill);
		
		if (StaticManager.gameManagerScript.liteVersion)
		{
			// Sized and placed in raw pixels: width is a fifth of the screen width, height is
			// width / 15.6, inset 25 px from the right and 20 px from the bottom.
			if(StaticManager.purchaseManager.readyForPurchase)
			if (GUI.Button(new Rect (Screen.width-Screen.width/5-25,Screen.height-Screen.width/15.6f-20,Screen.width/5, Screen.width/15.6f), new GUIContent(), buyStyle) && !buttonPresed) 
			{
				StaticManager.buttonAudioMenu.Play();
				buttonPresed = true;
				Application.LoadLevel("BuyFullVersion");
			}
		}
		
		// Everything drawn after this uses virtual canvas coordinates.
		GUI.matrix = scaledMatrix;
		GUI.DrawTexture (logoPos, logoTexture);
		
		// GUI.Button is called first so the button is still drawn after a press. The flag then
		// blocks a second scene load while this one is under way.
		if (GUI.Button (buttonPlayPos, new GUIContent(), myStyle) && !buttonPresed)
		{	
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			Application.LoadLevel ("GameSelection");
		}
		
		if (GUI.Button (buttonSettingPos, new GUIContent(), settingStyle) && !buttonPresed)
		{	
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			Application.LoadLevel ("Settings");
		}
		
		
		if (GUI.Button (buttonCreditsPos, new GUIContent(), creditsStyle) && !buttonPresed)
		{
			buttonPresed = true;
			StaticManager.buttonAudioMenu.Play();
			
			Application.LoadLevel ("Credits");
		}
		
		
		// Does not set buttonPresed: opening the page leaves the menu active, so the button can be
		// pressed again.
		if (GUI.Button (buttonWebPos, new GUIContent(), webStyle) && !buttonPresed)
		{
			StaticManager.buttonAudioMenu.Play();
			Application.OpenURL("http://www.gamestudio.example/");
		}
		
		// Drawn last, under the scaled matrix, so it appears on top of the menu.
		StaticManager.gameManagerScript.infoPanel();
	}
}
