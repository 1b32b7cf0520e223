	/*
	 * Plays the losing screen. Start scales a virtual 1024x768 canvas to fit the screen and starts
	 * centralCoroutine. The coroutine slides the message up from below the screen with iTween and
	 * then turns on the restart and menu buttons. MoveBillBoard receives each tweened rect, and
	 * OnGUI draws the message and, once enabled, the buttons.
	 */
	using UnityEngine;
	using System.Collections;
public class YouLose : MonoBehaviour {
		/// <summary>
		/// Button corners in virtual 1024x768 units, where each button is 128 square.
		/// </summary>
		const int rX = 334,	rY = 449, mX = 562, mY = 449;	
		
		bool buttonsOn = false;
		
		public Texture2D youLoseTexture;
	
		float offsetWidth;
		float offsetHeight;
		
		Rect youLosePos, youLoseInitialPos, youLoseFinalPos;
		
		public GUIStyle restartStyle;
		public GUIStyle menuStyle;
		
		
		private Matrix4x4 scaledMatrix = Matrix4x4.identity;
		private float			screenScale = 1.0f;
		
		void Start () 
		{	
			StaticManager.youLoseAudio.Play();
				
			// On screens wider than 4:3 the height sets the scale and the sides are padded.
			// Otherwise the width sets the scale and the top and bottom are padded.
			if( (float)Screen.width/(float)Screen.height > 4.0f/3.0f )
			{
				screenScale = Screen.height/(float)768;
				offsetWidth = (Screen.width - 1024*screenScale)*0.5f;
			}
			else
			{
				screenScale = Screen.width/(float)1024;
				offsetHeight = (Screen.height - 768*screenScale)*0.5f;
			}
			
			scaledMatrix.SetTRS(new Vector3(offsetWidth, offsetHeight, 0), Quaternion.identity, new Vector3(screenScale,screenScale,1));
			
			StartCoroutine(centralCoroutine());
	
		}
		
		IEnumerator centralCoroutine()
		{
			
			//------------ CONFIGURAR EL MENSAJE YOU LOSE
			youLoseInitialPos = new Rect(512-youLoseTexture.width/2f - 100, 768 + offsetHeight/screenScale + 50 , youLoseTexture.width  + 200, youLoseTexture.height + 200);	
			// Starts 50 virtual units below the visible bottom, padded by 100 on each side.
			youLosePos = new Rect(512-youLoseTexture.width/2f - 100, 768 + offsetHeight/screenScale + 50, youLoseTexture.width + 200, youLoseTexture.height + 200);	
			youLoseFinalPos = new Rect(512-youLoseTexture.width/2f - 100, 384-youLoseTexture.height/2f - 100, youLoseTexture.width + 200, youLoseTexture.height + 200);	
	
			
			//------------- MOVER EL MENSAJE YOU LOSE	
			iTween.ValueTo(gameObject, iTween.Hash("from", youLoseInitialPos, "to", youLoseFinalPos, "onupdate", "MoveBillBoard", "easetype", "easeInOutBounce", "time", 1.5f));
			// Matches the tween time, so the buttons appear only once the message has stopped.
			yield return new WaitForSeconds(1.5f);
		
		
			buttonsOn = true;
		}
		
		
		void MoveBillBoard(Rect newCoordinates) {
			
			youLosePos =  newCoordinates;
		}

		
		void OnGUI () 
		{
			GUI.matrix = scaledMatrix;
			
			GUI.DrawTexture(youLosePos, youLoseTexture);
		
			if(buttonsOn)
			{
				if (GUI.Button( new Rect(rX,rY + 2, 128, 128), new GUIContent(),  restartStyle ))
				{	
					// Hides the buttons first, so a second click can't fire another action.
					buttonsOn = false;
					
					StaticManager.buttonAudioInGame.Play();
					
					StaticManager.gameManagerScript.restart();
				}
				
				if (GUI.Button( new Rect(mX,mY, 128, 128), new GUIContent(), menuStyle )) 
				{
					buttonsOn = false;
					
					StaticManager.buttonAudioInGame.Play();
					
					StaticManager.gameManagerScript.OnMenu();
				}
								
				
			}
		}
		
}
