using UnityEngine;
using System.Collections;

public class LaunchPattern : MonoBehaviour {
	/// <summary>
	/// the paths
	/// </summary>
	public Transform[] controlPath;
	//launch seat
	public GameObject rope;
	public Transform follow;
	public Transform follower;
	public GameObject countdown;
	//private variables
	private Vector3 initialFollowerPosition;
	private float time = 1.0f;
	private float lookAheadAmount = 0.1f;
	private Vector3 tmpAngle = Vector3.zero;
	private bool completed;
	private Transform ortoCameraTransform;
	private Material countdownMaterial;
	public Camera ortoCamera;
	private GameManager gameManagerScript;
	private Spinning spinningScript;
	private AudioSource spinningAudio;
	private float tmpStartTime;
	private Vector3 tmpMouseWorldPosition;
	private Vector3 tmpPosition;
	private float accuracy;
	private float accuracyChecks;
	private float tmpAnimationStartTime;
	private float tmpSize;
	private float countdownSecondsByOffset = 1.0f;
	private Vector2[] countdownOffsets = new Vector2[] {new Vector2(0.0f, 0.5f),new Vector2(0.5f, 0.5f),new Vector2(0.0f, 0.0f),new Vector2(0.5f, 0.0f)};
	private int tmpOffsetNumber;
	//audio
	public AudioClip countdownAudioClip;
	public AudioClip countdownGoAudioClip;

	void OnDrawGizmos() {
		iTween.DrawPath(controlPath, Color.blue);
	}

	//Awake
	void Awake ()
	{
		// Survives scene loads and registers itself in StaticManager for other scripts.
		DontDestroyOnLoad (gameObject);
		StaticManager.launchPattern = this;
	}

	// Use this for initialization
	void Start ()
	{
		//scale the rope
		rope.transform.localScale = new Vector3((float)-Screen.width/(float)Screen.height, 0, -1);
		// Parking spot for the follower when nothing is pressed: x 5, at the depth of the path
		// start.
		initialFollowerPosition = new Vector3(5, 0.2f, (iTween.PointOnPath(controlPath, 0.0f)).z);
		//countdown init
		countdown.active = false;
		ortoCameraTransform = ortoCamera.transform;
		countdownMaterial = countdown.renderer.material;
		gameManagerScript = StaticManager.gameManagerScript;
		spinningScript = StaticManager.spinningScript;
		spinningAudio = StaticManager.spinningAudio;
		//stop
		stop();
	}

	void Update ()
	{
		moveFollower();
		if (!completed) {
			// A tmpStartTime of 0 means not started. Timing begins only once the follower is
			// within 1 unit of the follow.
			if (tmpStartTime == 0.0f) {
				if (Vector3.Distance(follower.position,follow.position)<1.0f) {
					tmpStartTime=Time.time;
				}
			} else {
				// Path parameter is elapsed/time, from 0 to 1. With time = 1 s, 0.4 s in gives
				// 0.4.
				if (Time.time < tmpStartTime+time) {
					moveFollow((Time.time-tmpStartTime)/time);
				} else {
					// have completed
					completed = true;
					StartCoroutine(completeCoroutine());
				}
			}
		}
	}

	void moveFollower() {
		// && binds before ||: an ongoing touch (not just begun), or the left mouse button held.
		if (Input.touchCount >= 1 && Input.GetTouch(0).phase != TouchPhase.Began || Input.GetMouseButton(0)) {
			//the help will show when the mouse is over the test area
			if (!gameManagerScript.helpShowed) {
				//mouse mode
				tmpMouseWorldPosition = ortoCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ortoCameraTransform.position.y));
				//correct height
				tmpMouseWorldPosition.y=0.2f;
				//refreh follower position
				follower.position = tmpMouseWorldPosition;
			} else {
				//set follower out
				follower.position = initialFollowerPosition;
			}
		} else {
			//set follower out
			follower.position = initialFollowerPosition;
		}
		//look at the follow
		pointTo (follower, follow.position);
	}



	void moveFollow(float pathPosition) {
		// interpolate the position of the follow along the path
		tmpPosition = iTween.PointOnPath(controlPath, pathPosition);
		tmpPosition.y=0.1f;
		// assign the follower this position
		follow.position = tmpPosition;
		// look at the object further ahead
		pointTo(follow, iTween.PointOnPath(controlPath, Mathf.Min (pathPosition + lookAheadAmount,1)));
		// set the launchPhase of spinningScript to the same value of pathPosition
		spinningScript.launchPhase = pathPosition;
		//all the time follow distance and people distance are the same except samll ln the beginning
		if (pathPosition < 0.9f) {
			accuracy += Vector2.Distance(new Vector2(follower.position.x, follower.position.z), new Vector2(follow.position.x, follow.position.z));
			accuracyChecks ++;
		}
	}

	void pointTo(Transform who, Vector3 target) {
		who.LookAt(target);
		// Keeps only yaw plus 90 degrees. tmpAngle x and z stay 0, so pitch and roll are dropped.
		tmpAngle.y = who.eulerAngles.y + 90;
		who.eulerAngles = tmpAngle;
	}

	IEnumerator completeCoroutine() {
		//hide rope, follow, follower
		rope.SetActiveRecursively(false);
		follow.gameObject.active=false;
		follower.gameObject.active=false;
		//show countdown
		countdown.active=true;
		//set launch accuracy to spinningScript
		spinningScript.setLaunchAccuracy(accuracy/accuracyChecks);
		gameManagerScript.changeState(GameState.start);
		//countdown animation
		tmpOffsetNumber = 0;
		// Four offsets, one per quarter of the countdown texture. The last plays the "go" clip
		// instead of the tick.
		foreach (Vector2 offset in countdownOffsets) {
			//refresh offset of texture in countdown
			countdownMaterial.mainTextureOffset = offset;
			//play sound
			if (tmpOffsetNumber<countdownOffsets.Length-1){
				spinningAudio.PlayOneShot(countdownAudioClip);
			} else {
				spinningAudio.PlayOneShot(countdownGoAudioClip);
			}
			//change zise by time
			tmpAnimationStartTime = Time.time;
			while (Time.time < tmpAnimationStartTime+countdownSecondsByOffset) {
				// t is elapsed seconds (Lerp clamps it to 1), so the scale grows from 0.2 to 1.2
				// over each one-second step.
				tmpSize = Mathf.Lerp(0.0f,countdownSecondsByOffset,(Time.time-tmpAnimationStartTime));
				countdown.transform.localScale = new Vector3(-0.2f-1f*tmpSize, 0.2f+1f*tmpSize, -0.2f-1f*tmpSize);
				yield return null;
			}
			tmpOffsetNumber++;
		}
		// The run state is set only after the full countdown, then every launch object is hidden.
		gameManagerScript.changeState(GameState.run);
		//stop all
		stop();
	}

	public void start() {
		//start private variables
		accuracy = 0;
		accuracyChecks = 0;
		completed = false;
		tmpStartTime = 0;
		// activate the orthographic camera
		ortoCamera.gameObject.active = true;
		// start components
		rope.SetActiveRecursively(true);
		follow.gameObject.active=true;
		follower.gameObject.active=true;
		//stop countdown
		countdown.active=false;
		//move the follow back to the beginning
		moveFollow (0);
	}

	public void stop() {
		//set all the components to false
		completed = true;
		ortoCamera.gameObject.active = false;
		rope.active=false;
		follow.gameObject.active=false;
		follower.gameObject.active=false;
		countdown.active=false;
	}
}
