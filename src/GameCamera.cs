/*
 * Orbits a camera around a followed transform using alpha and beta angles in degrees and a radius,
 * turns them into an offset through sine and cosine tables, and eases the camera there with
 * iTween.MoveUpdate. Game state changes, registered with the game manager in Start, pick the
 * target and the angle source. During start the angles lerp from the initial values to the on
 * values, during run they follow input, and while falling they lerp to the off values. A timed
 * bird view moves the camera through three phases and calls back to the game manager. Survival
 * runs use a fixed camera that follows only the target's x.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour {
	public bool manual=false;
	
	public float initialTime=3;
	public float fallingTime=2;
	
	public float initialAlpha=270;
	public float initialBeta=80;
	public float initialRadius=25;
	
	public float alpha;
	public float beta;
	public float radius;
	
	public float onAlpha=270;
	public float onBeta=45;
	public float onRadius=50;
	public float onRadiusFixed=50;
	
	public float fixedCameraOffsetX=6;
	
	public float offAlpha=270;
	public float offBeta=15;
	public float offRadius=30;
	
	
	public float maxMoveAlpha=45;
	public float maxMoveBetaUp=25;
	public float maxMoveRadiusUp=10;
	public float maxMoveBetaDown=25;
	public float maxMoveRadiusDown=10;
	
	public float maxDirectionX=0.4f;
	public float maxDirectionZ=0.4f;
	/// <summary>
	/// World-space offset from the target to the camera, rebuilt by calculateOffset and
	/// startBirdView.
	/// </summary>
	private Vector3 offset=new Vector3();
	
	
	/// <summary>
	/// Indexed by whole degrees; angles are cast to int before lookup, so they are truncated and
	/// must stay in 0 to 359.
	/// </summary>
	private float[] sin=new float[360];
	private float[] cos=new float[360];
	
	//variables para vista de pajaro
	private float timeStartBird;
	public float timeForStarting=1.5f;//tiempo que se tarda en llegar
	private bool startingBird;
	private float timeStarted;
	public float timeForStart=6;//tiempo que estamos en vista de pajaro
	private bool startedBird;
	private float timeStopBird;
	public float timeForStoping=1.5f;//tiempo que se tarda en volver
	private bool stopingBird;
	private bool birding;//indica que estamos en começando,comenzada o finalizando,simplemente se usa para saber quando se ha acabado el tiempo de finalizando
	public float birdAlpha;
	public float birdBeta;
	public float birdRadius;
	
	/// <summary>
	/// Smoothing time for the fixed survival camera, eased from TimeToMoveInit down to
	/// TimeToMoveFinish once run starts.
	/// </summary>
	private float fixedCameraTimeToMove=2.5f;
	
	private float startOffTime;
	private float startOffAlpha;
	private float startOffBeta;
	private float startOffRadius;
	
	private float targetRadius;
	
	private float sinB;
	private float cosB;
	private float cosA;
	private float sinA;
	private float time;
	private float onTime;
	private float offTime;
	
	private GameState gameState;
	
	private Transform cameraTransform;
	private Transform gameObjectToFollowTransform;
	private Transform superSphereTransform;
	private Transform spinModelTransform;
	private GameObject cameraGameObject;
	
	private GameManager gameManagerScript;
	
	private bool fixCamera=false;
	
	public float TimeToMoveInit=5;
	public float TimeToMoveFinish=2.5f;
	public float TimeToMoveInitDuration=3;
	
	
	private void getReferences(){
		gameManagerScript=StaticManager.gameManagerScript;
		superSphereTransform=StaticManager.superSphereTransform;
		spinModelTransform=StaticManager.spinModelTransform;
		cameraTransform=transform;
		cameraGameObject=gameObject;
	}
	
	private void putMyReferences(){
		StaticManager.gameCameraScript=this;
		StaticManager.gameCameraObject=gameObject;
	}
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
		// Publishing in Awake lets other scripts find the camera through StaticManager in their
		// own Start.
		putMyReferences();
	}
	
	void Start () {
		getReferences();
		gameManagerScript.addChangeState(new delegateChangeState(changeState));
		// 2π as a float.
		float fullCircleInRadians=6.2831855f;
		for(int d=0;d<360;d++) {
			float dEnRadianes=d*fullCircleInRadians/360;
			sin[d]=Mathf.Sin(dEnRadianes);
			cos[d]=Mathf.Cos(dEnRadianes);
		}
		changeState(GameState.menu);
		// Stays inactive until the launch state reactivates it.
		gameObject.SetActiveRecursively(false);
	}
	
	void Update () {
		birdViewManager();
		if(birding){
			// During bird view Update eases toward the fixed bird offset and FixedUpdate does not
			// move the camera.
			iTween.MoveUpdate(cameraGameObject,gameObjectToFollowTransform.position+offset,3);
		}
		if(!fixCamera){
			// The fixed camera never calls LookAt, so it keeps its current rotation.
			cameraTransform.LookAt(gameObjectToFollowTransform);
		}
	}
	
	void FixedUpdate () {
		if(fixCamera){
			// Tracks only the target's x plus fixedCameraOffsetX and keeps the camera's own y and
			// z.
			iTween.MoveUpdate(cameraGameObject,new Vector3(gameObjectToFollowTransform.position.x+fixedCameraOffsetX,cameraTransform.position.y,cameraTransform.position.z),fixedCameraTimeToMove);
		}else if(!birding){
			calculateOffset();
			iTween.MoveUpdate(cameraGameObject,gameObjectToFollowTransform.position+offset,1.5f);
		}
	}
	
	/// <summary>
	/// Moves the bird view on by elapsed time: starting for timeForStarting, then started for
	/// timeForStart, then stopping for timeForStoping, which with the defaults is 1.5 + 6 + 1.5 = 9
	/// seconds. Entering stopping calls initEndBirdView, and leaving it calls endBirdView and
	/// clears birding.
	/// </summary>
	private void birdViewManager(){
		if(startingBird){
			if(Time.time-timeStartBird>timeForStarting){
				startingBird=false;
				timeStarted=Time.time;
				startedBird=true;
			}
		}else if(startedBird){
			if(Time.time-timeStarted>timeForStart){
				startedBird=false;
				timeStopBird=Time.time;
				stopingBird=true;
				gameManagerScript.initEndBirdView();
				calculateOffset();
			}
		}else if(stopingBird){
			if(Time.time-timeStopBird>timeForStoping){
				stopingBird=false;
				gameManagerScript.endBirdView();
				birding=false;
			}
		}
	}
	
	public void startBirdView(){
		birding=true;
		timeStartBird=Time.time;
		startingBird=true;
		sinB=sin[(int)birdBeta];
		cosB=cos[(int)birdBeta];
		cosA=cos[(int)birdAlpha];
		sinA=sin[(int)birdAlpha];
		// Computed once, so the camera holds a fixed angle around the target for the whole bird
		// view.
		offset=new Vector3(cosA*sinB*birdRadius,cosB*birdRadius,sinA*sinB*birdRadius);
	}
	
	public void stopBirdView(){
		// Skips straight to the stopping phase from either earlier phase, with the same callback
		// and offset recompute as a timed stop.
		startingBird=false;
		startedBird=false;
		timeStopBird=Time.time;
		stopingBird=true;
		gameManagerScript.initEndBirdView();
		calculateOffset();
	}
	
	private void changeState(GameState gameState){
		this.gameState=gameState;
		switch(gameState){
		case GameState.menu:
			
			break;
		case GameState.launch:
			gameObject.SetActiveRecursively(true);
			alpha=initialAlpha;
			beta=initialBeta;
			radius=initialRadius;
			startingBird=false;
			startedBird=false;
			stopingBird=false;
			birding=false;
			gameObjectToFollowTransform=superSphereTransform;
			calculateOffset();
			// Launch resets the angles and all bird flags, follows the ball and places the camera
			// directly, without easing.
			cameraTransform.position=gameManagerScript.getInitialPosition()+offset;
			fixCamera=false;
			if(gameManagerScript.gameType==GameType.survival){
				targetRadius=onRadiusFixed;
			}else{
				targetRadius=onRadius;
			}
			break;
		case GameState.start:
			// Start time of the start-state lerp in calculateOffset.
			onTime=Time.time;
			break;
		case GameState.run:
			if(gameManagerScript.gameType==GameType.survival){
				fixCamera=true;
				fixedCameraTimeToMove=TimeToMoveInit;
				// iTween calls fixedCameraTimeToMoveUpdate by name with linear values; with
				// defaults it goes from 5 to 2.5 over 3 seconds, so it is 3.75 after 1.5 seconds.
				iTween.ValueTo(gameObject,iTween.Hash("from",TimeToMoveInit,"to",TimeToMoveFinish,"onupdate","fixedCameraTimeToMoveUpdate","easetype","linear","time",TimeToMoveInitDuration));
			}
			break;
		case GameState.falling:
			gameObjectToFollowTransform=spinModelTransform;
			startOffTime=Time.time;
			// The current angles become the starting point of the lerp to the off view.
			startOffAlpha=alpha; 
			startOffBeta=beta;
			startOffRadius=radius;
			birding=false;
			fixCamera=false;
			break;
		}
	}
	
	void fixedCameraTimeToMoveUpdate(float newTime){
		fixedCameraTimeToMove=newTime;
	}
	
	private void calculateOffset(){
		// With manual set, alpha, beta and radius come from the Inspector and are only clamped and
		// converted.
		if(!manual){
			switch(gameState){
			case GameState.start:
				// With initialTime 3, at 1.5 seconds the fraction is 0.5, so beta is 62.5 and
				// radius 37.5 for a target of 50; after 3 seconds the values stop changing.
				if(Time.time-onTime<initialTime){
					time=(Time.time-onTime)/initialTime;
					alpha=Mathf.Lerp(initialAlpha,onAlpha,time);
					beta=Mathf.Lerp(initialBeta,onBeta,time);
					radius=Mathf.Lerp(initialRadius,targetRadius,time);
				}
				break;
			case GameState.run:
				// With defaults, full right input (X 1) gives alpha 225, and Z 0.4 gives beta 55
				// and radius 46.
				alpha=onAlpha-InputManager.getDirectionX()*maxMoveAlpha;
				if(InputManager.getDirectionZ()>=0){
					beta=onBeta+InputManager.getDirectionZ()*maxMoveBetaUp;
					radius=onRadius-InputManager.getDirectionZ()*maxMoveRadiusUp;
				}else{
					beta=onBeta-InputManager.getDirectionZ()*maxMoveBetaDown;
					radius=onRadius-InputManager.getDirectionZ()*maxMoveRadiusDown;
				}
				break;
			case GameState.falling:
				// Mathf.Lerp clamps the fraction to 1, so after fallingTime the angles stay at the
				// off values.
				offTime=(Time.time-startOffTime)/fallingTime;
				alpha=Mathf.Lerp(startOffAlpha,offAlpha,offTime);
				beta=Mathf.Lerp(startOffBeta,offBeta,offTime);
				radius=Mathf.Lerp(startOffRadius,offRadius,offTime);
				break;
			}
		}
		// Keeping beta in 1 to 90 keeps the camera at or above the target's height and the table
		// index valid.
		beta=Mathf.Clamp(beta,1,90);
		if(radius<0){
			radius=0;
		}
		sinB=sin[(int)beta];
		cosB=cos[(int)beta];
		cosA=cos[(int)alpha];
		sinA=sin[(int)alpha];
		// Beta is measured down from vertical and alpha around it in the x-z plane; alpha 270,
		// beta 45 and radius 50 give about (0, 35.4, -35.4).
		offset=new Vector3(cosA*sinB*radius,cosB*radius,sinA*sinB*radius);
	}
	
}
