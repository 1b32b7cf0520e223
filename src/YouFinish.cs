	/*
	 * Plays the end-of-run screen for the survival and mathematical modes. The message slides up
	 * from below the screen. Then one diamond per point flies in from the left, and each landing
	 * raises an on-screen counter by one. After that the restart and menu buttons appear, and a
	 * new-record badge shows if the score beats or ties the stored one. Start takes the score from
	 * the game manager, sets up a virtual 1024x768 layout and launches centralCoroutine. iTween
	 * callbacks write the animated rects into fields, and OnGUI draws whatever those fields and
	 * the visibility flags hold on each call.
	 */
	using UnityEngine;
	using System.Collections;
	
	public class YouFinish : MonoBehaviour {
		
		/// <summary>
		/// Button corners in virtual 1024x768 units, where each button is 128 square.
		/// </summary>
		const int rX = 334,	rY = 449, mX = 562, mY = 449;	
		public float recordTime = 2.0f;
		bool diamondsVisible = false;
		bool counterVisible = false;
		bool buttonsOn = false;
		
		//----------------- YOU FINISH-------------------------------
		public Texture2D youFinishTexture;
		public Texture2D yellowDiamondTexture;
		
		/// <summary>
		/// These offsets are in real screen pixels. Only one of them is set in Start, so the other
		/// stays 0.
		/// </summary>
		float offsetWidth;
		float offsetHeight;
		
		Rect youFinishPos, youFinishInitialPos, youFinishFinalPos;
		
		public int numberYellowDiamonds;
		
		Rect yellowPos, yellowInitialPos, yellowFinalPos;
	
		public GUIStyle restartStyle;
		public GUIStyle menuStyle;
		public GUIStyle nextStyle;
		
		
		private Matrix4x4 scaledMatrix = Matrix4x4.identity;
		private float			screenScale = 1.0f;
		
		//--------------------------------- CONTADOR
		int initialCounterX = 560, initialCounterY = 316;
		/// <summary>
		/// Start overwrites this value, so anything set in the Inspector is replaced.
		/// </summary>
		public float timePerDiamondCounter = 1.0f;
		
		
		Rect yellowDiamond;
		Rect textMult;
		Rect textNumberYellowDiamonds1;
		Rect textNumberYellowDiamonds2;
		Rect textNumberYellowDiamonds3;
		
		public Texture2D [] numbers;
		public Texture2D mult;
		
		Texture2D number1, number2, number3;
		bool showNumber1, showNumber2, showNumber3;
		
		/// <summary>
		/// Counts the diamonds that have landed so far, and the counter shows this number.
		/// </summary>
		int currentNumber = 0;
		
		//------------------------------
		//NEW RECORD
		public Texture2D newRecord; 
		float currentNewRecordWidth, currentNewRecordHeigth;
		int newRecordPosX = 269;
		int newRecordPosY = 70;
		int newRecordWidth = 320;
		int newRecordHeigth = 277;
		float newRecordSizeFactor = 1.27f;
		public bool doNewRecord;
		public AudioClip newRecordSound;
		public int initialCurrentRecord = 0;
		//------------------------------
		
		
		void Start () 
		{	
			StaticManager.youLoseAudio.Play();
			
			// The icon sits at x=368, the multiply sign at 464, and the digits at 560, 605 and
			// 650, all on y=316.
			yellowDiamond = new Rect( initialCounterX-96*2, initialCounterY, 96,96);
			textMult = new Rect( initialCounterX-96, initialCounterY, 96,96);
			textNumberYellowDiamonds1 = new Rect( initialCounterX, initialCounterY, 96,96);
			textNumberYellowDiamonds2 = new Rect( initialCounterX+45, initialCounterY, 96,96);
			textNumberYellowDiamonds3 = new Rect( initialCounterX+45*2, initialCounterY, 96,96);
					
			// Set to the same rect as the static icon, so each flying diamond lands on top of it.
			yellowFinalPos = new Rect( initialCounterX-96*2, initialCounterY, 96,96 );
					
			if(StaticManager.gameManagerScript.gameType == GameType.survival){
				numberYellowDiamonds = StaticManager.gameManagerScript.collectedYellowDiamondsSurvival;
				calculateCounter(0);
				// Spreads the whole count over about 5 seconds, using 0.2 to 1.0 s per diamond.
				// For 10 diamonds this gives 0.5 s, and for 50 it gives 0.1, clamped to 0.2. Float
				// division by 0 gives infinity, which clamps to 1.0.
				timePerDiamondCounter = Mathf.Clamp( 5.0f/numberYellowDiamonds, 0.2f, 1.0f );				
			}
			else{				
				numberYellowDiamonds = StaticManager.mathsManager.round-1;
				calculateCounter(0);
				timePerDiamondCounter = Mathf.Clamp( 5.0f/numberYellowDiamonds, 0.2f, 1.0f );			
			}
				
			// Fits a 1024x768 canvas into the screen. For 1920x1080, the ratio 1.78 is above 4:3,
			// so screenScale = 1080/768 = 1.40625 and offsetWidth = (1920-1440)/2 = 240.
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
			
			// Maps virtual 1024x768 coordinates to centred screen pixels. OnGUI applies it, so
			// every rect in this class is in virtual units.
			scaledMatrix.SetTRS(new Vector3(offsetWidth, offsetHeight, 0), Quaternion.identity, new Vector3(screenScale,screenScale,1));
			
			// Starts off the left edge even on wide screens, once offsetWidth is known.
			yellowInitialPos = new Rect(-96 - offsetWidth - 250, initialCounterY, 96,96 );
			
			StartCoroutine(centralCoroutine());
	
		}
		
		IEnumerator centralCoroutine()
		{
			
			//------------ CONFIGURAR EL MENSAJE YOU FINISH
			youFinishInitialPos = new Rect(512-youFinishTexture.width/2f - 100, 768 + offsetHeight/screenScale + 50 , youFinishTexture.width  + 200, youFinishTexture.height + 200);	
			// The start rect sits 50 units below the visible bottom, with offsetHeight turned back
			// into virtual units. It is padded by 100 on each side and centred on x=512.
			youFinishPos = new Rect(512-youFinishTexture.width/2f - 100, 768 + offsetHeight/screenScale + 50, youFinishTexture.width + 200, youFinishTexture.height + 200);	
			// The final rect centres the padded texture on (512,384).
			youFinishFinalPos = new Rect(512-youFinishTexture.width/2f - 100, 384-youFinishTexture.height/2f - 100, youFinishTexture.width + 200, youFinishTexture.height + 200);	
	
			
			//------------- MOVER EL MENSAJE YOU FINISH	
			iTween.ValueTo(gameObject, iTween.Hash("from", youFinishInitialPos, "to", youFinishFinalPos, "onupdate", "MoveBillBoard", "easetype", "easeInOutBounce", "time", 1.5f));
			// Waits the same 1.5 s as the tween, so the counter starts only after the message has
			// settled.
			yield return new WaitForSeconds(1.5f);
		
			//--------- CONTADOR
			diamondsVisible = true;
			counterVisible = true;
			
			
			// Each pass restarts the flying diamond from the left and then waits the length of its
			// tween. As a result the flights run one after another, and each oncomplete fires
			// before the next flight begins.
			for( int i = 0; i<numberYellowDiamonds; i++)
			{
				//Mover hacia derecha
				yellowPos = yellowInitialPos;
				
				StaticManager.yellowDiamondAudio.Play();
				
				iTween.ValueTo(gameObject, iTween.Hash("from", yellowInitialPos, "to", yellowFinalPos, "onupdate", "MoveYellow", "oncomplete", "updateCounter", "easetype", "easeInOutBack", "time", timePerDiamondCounter));
				
				yield return new WaitForSeconds(timePerDiamondCounter);
			}
			diamondsVisible = false;
			buttonsOn = true;
			
			if(StaticManager.gameManagerScript.gameType == GameType.mathematical){
				// RECORD
				initialCurrentRecord = DataManager.getMathDiamonds();
				// A stored 0 needs at least one diamond. Any other stored value is matched or
				// beaten by >=. For example, stored 12 and scored 12 counts as a record and is
				// saved again.
				if((initialCurrentRecord == 0 && numberYellowDiamonds>0)|| (initialCurrentRecord != 0 && numberYellowDiamonds >= initialCurrentRecord)){
					
					iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", newRecordSizeFactor, "onupdate", "newRecordSizeUpdate", "easetype", "easeOutElastic", "time", recordTime));
				
					doNewRecord = true;
					
					StaticManager.yellowDiamondAudio.PlayOneShot(newRecordSound);
					
					DataManager.setMathDiamonds(numberYellowDiamonds);
					
				}
			}
			
			if(StaticManager.gameManagerScript.gameType == GameType.survival){
				initialCurrentRecord = DataManager.getSurvivalRecord();
				if((initialCurrentRecord == 0 && numberYellowDiamonds>0)|| (initialCurrentRecord != 0 && numberYellowDiamonds >= initialCurrentRecord)){
				
					iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", newRecordSizeFactor, "onupdate", "newRecordSizeUpdate", "easetype", "easeOutElastic", "time", recordTime));
				
					doNewRecord = true;
					
					StaticManager.yellowDiamondAudio.PlayOneShot(newRecordSound);
					
					DataManager.setSurvivalRecord(numberYellowDiamonds );
				}
			}
	
		}
			
		void MoveBillBoard(Rect newCoordinates) {
			
			youFinishPos =  newCoordinates;
		}
		
		void MoveYellow(Rect newCoordinates) {
			
			yellowPos =  newCoordinates;
		}
		
		void updateCounter()
		{
			// Pre-increment, so the first landing shows 1.
			calculateCounter(++currentNumber);
		}
		
		/// <summary>
		/// Picks digit textures for number, which is expected to be at least 0. Values 0 to 9 use
		/// one digit and 10 to 99 use two. From 100 up, only the last three digits of number are
		/// shown, so 1234 shows 2, 3, 4. numbers must hold ten textures indexed by digit.
		/// </summary>
		void calculateCounter(int number){
			
			int newNumber = number;
			
			if(number<10){
				
					showNumber1 = true;
					showNumber2 = false;
					showNumber3 = false;
					
					number1 = numbers[number];
				
				
			}else{
			
					if(number<100){
						
						showNumber1 = true;
						showNumber2 = true;
						showNumber3 = false;
						
						number1 = numbers[number/10];
						
						number2 = numbers[number%10];
				
					}else{
						
						showNumber1 = true;
						showNumber2 = true;
						showNumber3 = true;
						
						newNumber = number%1000;
						
						number1 = numbers[newNumber/100];
						
						number2 = numbers[(newNumber%100)/10];
						
						number3 = numbers[newNumber%10];
				
				}
			}
		}
		
		public void newRecordSizeUpdate( float newValue ){
			
			// Called by the tween from 0 to 1.27. At the end the badge is 406.4 by 351.79.
			currentNewRecordWidth = newRecordWidth * newValue;	
			currentNewRecordHeigth = newRecordHeigth *newValue;
		}
	
		
		void OnGUI () 
		{
			// Set on every OnGUI call so that the rects below are read as virtual units.
			GUI.matrix = scaledMatrix;
			
			GUI.DrawTexture(youFinishPos, youFinishTexture);
			
			if(diamondsVisible)
				GUI.DrawTexture(yellowPos, yellowDiamondTexture);
			
			if(counterVisible)
			{	
				GUI.DrawTexture(yellowDiamond, yellowDiamondTexture);
	       		GUI.DrawTexture(textMult, mult);
				
				if( showNumber1)
					GUI.DrawTexture(textNumberYellowDiamonds1, number1);
				if( showNumber2)
					GUI.DrawTexture(textNumberYellowDiamonds2, number2);
				if( showNumber3)
					GUI.DrawTexture(textNumberYellowDiamonds3, number3);
			}
		
			if(buttonsOn)
			{
				// Clearing buttonsOn hides both buttons, so a choice can't be made twice.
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
				
			}
			
			if(doNewRecord)
			{
				GUI.DrawTexture(new Rect (newRecordPosX-currentNewRecordWidth/2, newRecordPosY-currentNewRecordWidth/4, currentNewRecordWidth, currentNewRecordHeigth) , newRecord);
			}
		}
		

		
	}
