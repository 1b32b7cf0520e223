/*
 * Plays the level-passed screen. Start reads the diamond count for the current mode, scales a
 * virtual 1024x768 canvas and sizes the per-diamond arrays before running centralCoroutine. The
 * coroutine slides the message in, flies each diamond in from the left to its slot, then shows
 * restart, menu and next buttons. It shows the new-record badge when the game manager's
 * doYouPassedRecord flag is set, and it saves no record itself. OnGUI draws the flying diamond,
 * every landed diamond and the buttons from the fields the coroutine and iTween callbacks update.
 */
using UnityEngine;
using System.Collections;
	
	public class YouPassed : MonoBehaviour {
		
		const int rX = 235,	rY = 449, mX = 448, mY = 449, nX = 661, nY = 449;	
		
		bool diamondsVisible = false;
		/// <summary>
		/// One entry per diamond, set true once that diamond has landed.
		/// </summary>
		bool[] diamondsVisibility;
		
		bool buttonsOn = false;
		
		public Texture2D youPassedTexture;
		public Texture2D yellowDiamondTexture;
		
		float offsetWidth;
		float offsetHeight;
		
		Rect youPassedPos, youPassedInitialPos, youPassedFinalPos;
		
		public int numberYellowDiamonds;
		Rect yellowPos, yellowInitialPos, yellowFinalPos;
		/// <summary>
		/// Landed positions, written in the same order as diamondsVisibility.
		/// </summary>
		Rect[] yellowPositions;
	
		public GUIStyle restartStyle;
		public GUIStyle menuStyle;
		public GUIStyle nextStyle;
		
		private Matrix4x4 scaledMatrix = Matrix4x4.identity;
		private float			screenScale = 1.0f;
		
		bool doNewRecord;
		float currentNewRecordWidth, currentNewRecordHeigth;
		int newRecordPosX = 269;
		int newRecordPosY = 70;
		int newRecordWidth = 320;
		int newRecordHeigth = 277;
		float newRecordSizeFactor = 1.27f;
		public Texture2D newRecord;
		float recordTime = 2.0f;
		public AudioClip newRecordSound;
		
		
		void Start () 
		{	
			
			// These settings stay on the shared AudioSource after this screen is gone.
			StaticManager.youPassAudio.volume = 0.2f;
			StaticManager.youPassAudio.pitch = 1.2f;
			StaticManager.youPassAudio.Play();
			
			if(StaticManager.gameManagerScript.gameType == GameType.adventure){
				numberYellowDiamonds = StaticManager.gameManagerScript.collectedYellowDiamonds;
			}else{
				if(StaticManager.gameManagerScript.gameType == GameType.racing){
					numberYellowDiamonds = StaticManager.gameManagerScript.racingYellowDiamondsScore;
				}else{
					// Modes not matched here keep the Inspector value of numberYellowDiamonds.
					if(	StaticManager.gameManagerScript.gameType == GameType.mathematical){
					
						numberYellowDiamonds = 1;
					}
				}
			}
	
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
			
			
			// Both arrays are sized from numberYellowDiamonds here. OnGUI loops to that same
			// count, so it must not change after Start.
			diamondsVisibility = new bool[numberYellowDiamonds];
			for( int i =0;i<numberYellowDiamonds; i++)
				diamondsVisibility[i] = false;
			
			yellowPositions = new Rect[numberYellowDiamonds];
			
			StartCoroutine(centralCoroutine());
	
		}
		
		IEnumerator centralCoroutine()
		{
			youPassedInitialPos = new Rect(512-youPassedTexture.width/2f - 100, 768 + offsetHeight/screenScale + 50 , youPassedTexture.width  + 200, youPassedTexture.height + 200);	
			youPassedPos = new Rect(512-youPassedTexture.width/2f - 100, 768 + offsetHeight/screenScale + 50, youPassedTexture.width + 200, youPassedTexture.height + 200);	
			youPassedFinalPos = new Rect(512-youPassedTexture.width/2f - 100, 384-youPassedTexture.height/2f - 100, youPassedTexture.width + 200, youPassedTexture.height + 200);	
	
			
			iTween.ValueTo(gameObject, iTween.Hash("from", youPassedInitialPos, "to", youPassedFinalPos, "onupdate", "MoveBillBoard", "easetype", "easeInOutBounce", "time", 1.5f));
			yield return new WaitForSeconds(1.5f);
		
			diamondsVisible = true;
			
			// Slots run leftward from initialX in steps of 96. Three diamonds land at 560, 464 and
			// 368. Two land at 512 and 416, and one lands at 464.
			int initialX = 560;
			switch (numberYellowDiamonds)
			{
				case 1: initialX-=96; break;
				case 2: initialX-=48; break;
			}
			
			int initialY = 316;  
			
			
			for( int i = 0; i<numberYellowDiamonds; i++)
			{
				//Mover hacia derecha
				yellowInitialPos = new Rect(-96 - offsetWidth - 250, initialY, 96,96 );
				yellowPos = new Rect(-96 - offsetWidth - 250, initialY, 96,96 );
				
				yellowFinalPos = new Rect( initialX-i*96, initialY, 96,96 );
				
				StaticManager.yellowDiamondAudio.Play();
				
				iTween.ValueTo(gameObject, iTween.Hash("from", yellowInitialPos, "to", yellowFinalPos, "onupdate", "MoveYellow", "easetype", "easeInOutBack", "time", 1.0f));
				
				// Waits the full 1.0 s flight before marking the diamond as landed, so the moving
				// copy and the landed copy never overlap in time.
				yield return new WaitForSeconds(1.0f);
				
				diamondsVisibility[i] = true;
				
				yellowPositions[i] = yellowFinalPos;
				
				
			}
			
			diamondsVisible = false;
			buttonsOn = true;
			
			// The record decision is made by the game manager, and this screen only shows the
			// badge.
			if(StaticManager.gameManagerScript.doYouPassedRecord)
			{
				iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", newRecordSizeFactor, "onupdate", "newRecordSizeUpdate", "easetype", "easeOutElastic", "time", recordTime));
				doNewRecord = true;
				
				StaticManager.yellowDiamondAudio.PlayOneShot(newRecordSound);
			}
			
	
		}
			
		void MoveBillBoard(Rect newCoordinates) {
			
			youPassedPos =  newCoordinates;
		}
		
		void MoveYellow(Rect newCoordinates) {
			
			yellowPos =  newCoordinates;
		}
	
		public void newRecordSizeUpdate( float newValue ){
			
			currentNewRecordWidth = newRecordWidth * newValue;	
			currentNewRecordHeigth = newRecordHeigth *newValue;
		}
		
		void OnGUI () 
		{
			
			GUI.matrix = scaledMatrix;
			
			GUI.DrawTexture(youPassedPos, youPassedTexture);
			
			if(diamondsVisible)
				GUI.DrawTexture(yellowPos, yellowDiamondTexture);
			
			// Draws every diamond that has landed, at its stored slot.
			for( int i = 0; i<numberYellowDiamonds; i++)
				if(diamondsVisibility[i])
					GUI.DrawTexture(yellowPositions[i], yellowDiamondTexture);
				
			if(buttonsOn)
			{
				if (GUI.Button( new Rect(rX,rY + 2, 128, 128), new GUIContent(),  restartStyle ))
				{	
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
				
				// Unlike the other end screens, a third button moves on to the next level.
				if (GUI.Button( new Rect(nX,nY, 128, 128), new GUIContent(), nextStyle ))
				{	
					buttonsOn = false;
					
					StaticManager.buttonAudioInGame.Play();
					
					StaticManager.gameManagerScript.next();
				}
				
				
				
			}
			
			if(doNewRecord)
			{
				GUI.DrawTexture(new Rect (newRecordPosX-currentNewRecordWidth/2, newRecordPosY-currentNewRecordWidth/4, currentNewRecordWidth, currentNewRecordHeigth) , newRecord);
			}
		}
		
	}
