/*
 * Keeps a spinning-top model riding on a physics sphere, and switches its behaviour with the game
 * state that the game manager pushes through changeState. In start and run, Update turns
 * currentEnergy into a self-spin speed and a tilt angle. It then moves the model onto the sphere,
 * rotates it, blurs it, vibrates it and places its shadow. Floor colliders call
 * setFloorProperties, which sets energy loss, drag, jump force, vibration, lunar-gravity bobbing
 * and splash emitters. When energy reaches zero the game manager is asked to enter falling, and
 * there the model's rigidbody takes over from scripted motion. spinModelHalfHeight and modelOffset
 * are set only by selectSpin, so they stay zero until it runs.
 */
using UnityEngine;
using System;

public class Spinning : MonoBehaviour, FloorColliderInterface
{
	private const float TWO_PI = (float)(Math.PI * 2);

	/// <summary>
	/// Energy that drives the spin speed. EnergyLoss and AddEnergy clamp it to 0..initialEnergy,
	/// and CalculateEnergy requests falling once it is 0 or less.
	/// </summary>
	public float currentEnergy = 0;
	private float initialEnergy = 100;
	private float initialSelfSpinsPerSecond = 5;
	private float circularSpinsPerSecond = 1;
	/// <summary>
	/// Target self-spin speed is energy times this value, so energy 4 gives 20 spins per second,
	/// the point where blur starts.
	/// </summary>
	private float ratioEnergySpins = 5;
	/// <summary>
	/// Spin speed rises toward its target by at most this many spins per second each second, but
	/// drops to a lower target at once.
	/// </summary>
	private float spinsAccelerationPerSecond = 2;

	public Material[] spinningTextures;
	public AudioClip[] gameMusics;

	public GameObject[] spinningTrails;

	Vector3 shadowOffset = new Vector3(-1.3f, 0, 0.65f);

	Vector3 vector3zero = Vector3.zero;
	Vector3 tmpRotation = Vector3.zero;

	private float currentSelfSpinsPerSecond;
	/// <summary>
	/// Lower values are better: resetCurrentEnergy maps this value to a share of the initial
	/// energy, and the default 4 gives 25%.
	/// </summary>
	private float launchAccuracy = 4;
	/// <summary>
	/// Tilt in degrees is max(30 - spins * 2, 0) + 1, so 5 spins per second gives 21 and 15 or more
	/// gives 1.
	/// </summary>
	private float maxFallingAngle = 30;
	private float ratioSpinsAngle = 2;
	private float angleAccelerationPerSpin = 5;
	/// <summary>
	/// Between these two speeds the blur blend goes from 0 to 1; below the minimum, the visible
	/// rotation is capped instead.
	/// </summary>
	private float minimumSelfSpinsPerSecondToBlur = 20;
	private float maximumSelfSpinsPerSecondToBlur = 40;

	private bool onAir = true;
	private bool magicBoxBlocked;
	private bool invencible;

	private float lastDrag;

	private FloorPropertiesManager floorPropertiesManager;

	private float jumpForce;

	public GameObject waterSplash;
	public GameObject oilSplash;
	public GameObject lunarOilSplash;
	public GameObject jungleSandSplah;

	Vector3 modelOffset;

	private GameManager gameManagerScript;

	private GameObject spinningGameObject;
	private Transform spinningTransform;

	private GameObject rotateAxisGameObject;
	private Transform rotateAxisTransform;

	private Transform fallingTransform;

	private GameObject spinModelGameObject;
	private Rigidbody spinModelRigidbody;
	private Collider spinModelCollider;
	private Transform spinModelTransform;
	private Renderer spinModelRenderer;
	private Shader spinModelShader;

	private GameObject superSphereGameObject;
	private Rigidbody superSphereRigidbody;
	private Transform superSphereTransform;
	private SuperSphere superSphereScript;

	private GameObject shadowGameObject;
	private Renderer shadowRenderer;
	private Transform shadowTransform;

	private AudioSource spinningAudio;

	private float spinModelHalfHeight;
	private float superSphereHalfHeight;

	public float launchPhase = 0; //%
	private float totalLaunchSpins;

	private GameState gameState;

	private void Awake() {
		// The spinning object and its StaticManager entries survive scene loads.
		DontDestroyOnLoad (gameObject);
		putMyReferences ();
	}

	/// <summary>
	/// Publishes this script, the model transform and its audio sources in StaticManager, sorting
	/// the sources by clip name. Any source whose clip matches none of the four names becomes
	/// spinningAudio, and if there are several, the last one wins.
	/// </summary>
	private void putMyReferences() {
		StaticManager.spinningScript = this;

		spinningTransform = transform;
		spinModelGameObject = spinningTransform.Find ("RotateAxis/Falling/SpinModel").gameObject;
		spinModelTransform = spinModelGameObject.transform;

		StaticManager.spinModelTransform = spinModelTransform;

		AudioSource[] spinModelAudios = spinModelGameObject.GetComponents<AudioSource> ();
		foreach (AudioSource spinModelAudio in spinModelAudios) {
			if(spinModelAudio.clip.name.Equals("youlose")) {
				StaticManager.youLoseAudio = spinModelAudio;
				continue;
			}
			else if(spinModelAudio.clip.name.Equals("youpass")) {
				StaticManager.youPassAudio = spinModelAudio;
				continue;
			}
			else if(spinModelAudio.clip.name.Equals("YellowDiamond")) {
				StaticManager.yellowDiamondAudio = spinModelAudio;
				continue;
			}
			else if(spinModelAudio.clip.name.Equals("BlueDiamond")) {
				StaticManager.buttonAudioInGame = spinModelAudio;
				continue;
			}
			else {
				spinningAudio = spinModelAudio;	
				StaticManager.spinningAudio = spinningAudio;
			}
		}
	}

	/// <summary>
	/// Reads sphere references from StaticManager, so those entries must be filled before Start
	/// runs.
	/// </summary>
	private void getReferences() {
		gameManagerScript = StaticManager.gameManagerScript;

		spinningGameObject = gameObject;
		rotateAxisGameObject = spinningTransform.Find ("RotateAxis").gameObject;
		rotateAxisTransform = rotateAxisGameObject.transform;
		fallingTransform = spinningTransform.Find ("RotateAxis/Falling").transform;
		spinModelRigidbody = spinModelGameObject.rigidbody;
		spinModelCollider = spinModelGameObject.collider;
		spinModelRenderer = spinModelGameObject.renderer;
		// Keeps the model's first shader so that setTransparent(false) can restore it.
		spinModelShader = spinModelRenderer.material.shader;

		superSphereGameObject = StaticManager.superSphereGameObject;
		superSphereRigidbody = StaticManager.superSphereRigidbody;
		superSphereTransform = StaticManager.superSphereTransform;
		superSphereScript = StaticManager.superSphereScript;

		shadowGameObject = spinningTransform.Find ("Shadow").gameObject;
		shadowTransform = shadowGameObject.transform;
		shadowRenderer = shadowGameObject.renderer;
	}

	private void Start () {
		getReferences ();
		gameManagerScript.addChangeState (changeState);
		floorPropertiesManager = new FloorPropertiesManager ();
		// Half the sphere's world height: mesh bounds height / 2 * scale, so a mesh 1 high at
		// scale 2 gives 1.
		superSphereHalfHeight = superSphereGameObject.GetComponent<MeshFilter>().mesh.bounds.size.y / 2 * superSphereTransform.localScale.y;
		// One full launchPhase turns the axis 5 * 360 = 1800 degrees.
		totalLaunchSpins = initialSelfSpinsPerSecond * 360;
		// Raises the rigidbody's angular speed cap so the spin set in the falling state is not
		// clipped.
		spinModelRigidbody.maxAngularVelocity = 200;
		changeState (GameState.menu);
	}
	
	private void Update () {
		switch (gameState) {
			case GameState.menu:
				break;
			case GameState.launch:
				// Sets an absolute yaw rather than adding to it, so launchPhase 0.5 puts the axis
				// at 900 degrees.
				tmpRotation.y = totalLaunchSpins * launchPhase;
				rotateAxisTransform.eulerAngles = tmpRotation;
				break;
			// Same per-frame work as run, but without energy loss or music pitch.
			case GameState.start:
				CalculateEnergy ();
				Follow (rotateAxisTransform, superSphereTransform, modelOffset);
				Spins (rotateAxisTransform, circularSpinsPerSecond);
				Falling (currentFallingAngle);
				// Visible self-rotation is capped at the blur minimum of 20 spins per second;
				// higher speeds show only through Blur.
				Spins (spinModelTransform, Mathf.Min(currentSelfSpinsPerSecond, minimumSelfSpinsPerSecondToBlur));
				Blur ();
				verticalVibration();
				Shadow ();
				break;
			case GameState.run:
				CalculateEnergy ();
				// Energy drains only while the game manager's calculeEnergy flag is set.
				if(gameManagerScript.calculeEnergy)
					EnergyLoss ();
				Follow (rotateAxisTransform, superSphereTransform, modelOffset);
				Spins (rotateAxisTransform, circularSpinsPerSecond);
				Falling (currentFallingAngle);
				Spins (spinModelTransform, Mathf.Min(currentSelfSpinsPerSecond, minimumSelfSpinsPerSecondToBlur));
				Blur ();
				verticalVibration();
				Shadow ();
				Music ();
				break;
			case GameState.falling:
				break;
		}
	}

	private void FixedUpdate() {
		// The random pushes are physics impulses, so they run in the physics step, and not while
		// invincible.
		if (gameState == GameState.run && gameManagerScript.calculeEnergy && !invencible)
			horizontalVibration ();
	}

	private void changeState(GameState gameState) {
		// The state is stored before the switch because setOnAir in the launch case only acts when
		// gameState is already launch or run.
		this.gameState = gameState;

		switch (gameState) {
			case GameState.menu:
				spinningGameObject.active = false;
				rotateAxisGameObject.SetActiveRecursively(false);
				shadowGameObject.active = false;
				break;
			case GameState.launch:
				addedEnergy = 0;
				
				launchPhase = 0;
				spinningGameObject.active = true;
				rotateAxisGameObject.SetActiveRecursively(true);
				for (int i = 0; i < spinningTrails.Length; i++) {
					// Worlds are numbered from 1, so only the trail at index currentWorld - 1 is
					// shown.
					spinningTrails[i].active = i == StaticManager.gameManagerScript.currentWorld - 1;
				}

				shadowGameObject.active = true;

				spinningAudio.Stop ();
				spinningAudio.volume = 0.3f;
				spinningAudio.pitch = 1;

				// Applies the "air" floor properties, which also sets drag, jump force and
				// splashes for the launch.
				setOnAir();

				// While scripted, the model is a kinematic trigger that follows the sphere without
				// physics pushing it.
				spinModelCollider.isTrigger = true;
				spinModelRigidbody.isKinematic = true;
				fallingTransform.rotation = Quaternion.Euler(0,0,0);
				spinModelTransform.rotation = Quaternion.Euler (0, 0, 0);
				shadowRenderer.enabled = true;
				spinModelRenderer.sharedMaterial.SetFloat ("_Blend", 0);
				shadowRenderer.sharedMaterial.SetFloat ("_Cutoff", 0);
				// Puts the axis at the start point, lifted by modelOffset in its own space, and
				// upright with tilt 0.
				rotateAxisTransform.position = gameManagerScript.getInitialPosition();
				rotateAxisTransform.Translate (modelOffset);
				Falling (0);
				Shadow ();
				break;
			case GameState.start:
				currentSelfSpinsPerSecond = initialSelfSpinsPerSecond;
				resetCurrentEnergy ();
				gameManagerScript.showInfoPanel ("Initial Energy: " + (int)currentEnergy);
				// Same tilt formula as CalculateEnergy: with the starting 5 spins per second it is
				// 30 - 10 + 1 = 21 degrees.
				currentFallingAngle = Mathf.Max (maxFallingAngle - currentSelfSpinsPerSecond * ratioSpinsAngle, 0) + 1;
				break;
			case GameState.run:
				if(gameManagerScript.settingsMusic)
					spinningAudio.Play ();
				break;
			case GameState.falling:
				// Stops the lunar-gravity loop and the splashes. It then hands the model to
				// physics, spinning at 10 rad/s about its up axis and carrying the sphere's
				// velocity.
				autoLunarGravity = false;
				waterSplash.particleEmitter.emit = false;
				oilSplash.particleEmitter.emit = false;
				lunarOilSplash.particleEmitter.emit = false;
				jungleSandSplah.particleEmitter.emit = false;
				spinModelCollider.isTrigger = false;
				spinModelRigidbody.isKinematic = false;
				spinModelRigidbody.angularVelocity = spinModelTransform.TransformDirection(Vector3.up) * 10;
				spinModelRigidbody.velocity = superSphereRigidbody.velocity;
				shadowRenderer.enabled = false;
				spinModelRenderer.sharedMaterial.SetFloat ("_Blend", 0);
				break;
		}
	}

	public bool isRunning() {
		return gameState == GameState.run;
	}

	Vector3 tmpDirection;
	/// <summary>
	/// Keeps only the sphere's horizontal heading, stops it, and relaunches it along that heading
	/// at bumperVelocity. If the sphere has no horizontal motion, Normalize yields zero and no push
	/// follows.
	/// </summary>
	public void HorizontalBump(float bumperVelocity) {
		if (gameState == GameState.run) {
			tmpDirection = superSphereRigidbody.velocity;
			tmpDirection.y = 0;
			tmpDirection.Normalize();
			superSphereRigidbody.velocity = vector3zero;
			Jump (bumperVelocity, tmpDirection);
		}
	}

	public void JumpTouch() {
		Jump (jumpForce);
	}

	public void Jump(float force) {
		Jump (force, Vector3.up);	
	}

	/// <summary>
	/// Acts only in run. It lifts the sphere's speed limit first, and VelocityChange makes the push
	/// independent of mass.
	/// </summary>
	public void Jump(float force, Vector3 direction) {
		if (gameState == GameState.run) {
			superSphereScript.noSpeedLimit();
			superSphereRigidbody.AddForce (direction * force, ForceMode.VelocityChange);
		}
	}

	float tmpExpectedSpinsPerSecond; 
	float tmpExpectedFallingAngle;
	private float currentFallingAngle;
	/// <summary>
	/// Spins rise gradually and fall instantly. With energy 2 the target is 10, so from 5 the speed
	/// climbs 2 per second. The tilt works the other way: it rises instantly to its target but
	/// eases down by 5 degrees per second.
	/// </summary>
	void CalculateEnergy() {
		tmpExpectedSpinsPerSecond = currentEnergy * ratioEnergySpins;
		if (currentSelfSpinsPerSecond < tmpExpectedSpinsPerSecond) {
			currentSelfSpinsPerSecond = Mathf.Min (tmpExpectedSpinsPerSecond, currentSelfSpinsPerSecond + spinsAccelerationPerSecond * Time.deltaTime);
		} else {
			currentSelfSpinsPerSecond = tmpExpectedSpinsPerSecond;
		}
		
		tmpExpectedFallingAngle = Mathf.Max(maxFallingAngle - currentSelfSpinsPerSecond * ratioSpinsAngle, 0) + 1;
		if (currentFallingAngle > tmpExpectedFallingAngle) {
			currentFallingAngle = Mathf.Max(0, currentFallingAngle - angleAccelerationPerSpin * Time.deltaTime);
		} else {
			currentFallingAngle = tmpExpectedFallingAngle;
		}

		// The game manager is asked for the state change; it is not set here directly.
		if (currentEnergy <= 0) {
			gameManagerScript.changeState (GameState.falling);
		}
	}

	public void setLaunchAccuracy(float launchAccuracy) {
		this.launchAccuracy = launchAccuracy;
	}

	public float getCurrentEnergy() {
		return currentEnergy;
	}

	/// <summary>
	/// Accuracy brackets: below 1.5 gives full energy, below 2.5 gives 75%, below 3.5 gives 50%,
	/// otherwise 25%. For example initial 100 and accuracy 2 give 75.
	/// </summary>
	public void resetCurrentEnergy() {
		initialEnergy = gameManagerScript.getInitialEnergy();
		if (launchAccuracy < 1.5f) {
			currentEnergy = initialEnergy;
		} else if (launchAccuracy < 2.5f) {
			currentEnergy = initialEnergy * 0.75f;
		} else if (launchAccuracy < 3.5f) {
			currentEnergy = initialEnergy * 0.50f;
		} else {
			currentEnergy = initialEnergy * 0.25f;
		}
	}

	/// <summary>
	/// Translate uses the follower's local axes, so the offset turns with the follower.
	/// </summary>
	private void Follow(Transform follower, Transform target, Vector3 offset) {
		follower.position = target.position;
		follower.Translate (offset);
	}

	private void Falling(float currentFallingAngle) {
		fallingTransform.localRotation = Quaternion.Euler (0, 0, currentFallingAngle);
	}

	/// <summary>
	/// Extra tilt is capped at maxFallingAngle; CalculateEnergy then eases it back down at 5
	/// degrees per second.
	/// </summary>
	public void addFalling(int angle) {
		currentFallingAngle = Mathf.Min(maxFallingAngle, currentFallingAngle + angle);
	}

	/// <summary>
	/// Velocity is in turns per second: 1 turn per second at 60 frames per second rotates 6 degrees
	/// a frame.
	/// </summary>
	private void Spins(Transform transform, float velocity) {
		transform.Rotate(Vector3.up * 360 * velocity * Time.deltaTime);
	}

	private void Blur() {
		if (currentSelfSpinsPerSecond >= minimumSelfSpinsPerSecondToBlur) {
			// Blend is 0 at 20 spins per second and 1 at 40, so 30 gives 0.5. Below 20 the
			// previous value stays.
			spinModelRenderer.sharedMaterial.SetFloat ("_Blend", Mathf.InverseLerp (minimumSelfSpinsPerSecondToBlur, maximumSelfSpinsPerSecondToBlur, currentSelfSpinsPerSecond));
		}
	}

	private void Shadow() {
		// Puts the shadow under the model's bottom point in x and z, plus shadowOffset, keeping
		// its own height.
		shadowTransform.position = new Vector3(spinModelTransform.TransformPoint(-Vector3.up * spinModelHalfHeight).x, shadowTransform.position.y, spinModelTransform.TransformPoint(-Vector3.up * spinModelHalfHeight).z) + shadowOffset;
		// Cutoff grows with the height of the model's base: a base at y 1 gives 0.5, and 2 or more
		// gives 1.
		shadowRenderer.sharedMaterial.SetFloat ("_Cutoff", Mathf.Clamp01 ((spinModelTransform.position.y - spinModelHalfHeight) * 0.5f));
	}
	
	private void Music() {
		if(superSphereScript.isCrazyMode()) {
			// In crazy mode the pitch swings between 0.75 and 1.25; the launch state puts it back
			// to 1.
			spinningAudio.pitch = 0.75f + Mathf.PingPong(Time.time,0.5f);
		}
	}

	private void EnergyLoss() {
		if (invencible) {
			// While invincible the drain is a flat 1 per second, whatever the floor's rate.
			currentEnergy = Mathf.Clamp (currentEnergy - Time.deltaTime, 0, initialEnergy);
		} else {
			currentEnergy = Mathf.Clamp (currentEnergy - currentEnergyLoss * Time.deltaTime, 0, initialEnergy);
		}
	}

	private float currentEnergyLoss;
	public float addedEnergy = 0;
	
	public void setEnergyLoss(float energyLoss) {
		currentEnergyLoss = energyLoss;
	}

	public void AddEnergy(float energy) {
		// addedEnergy keeps the raw total since launch, while currentEnergy gets energy *
		// spinEnergyFactor, so 10 with factor 1.1 adds 11.
		addedEnergy += energy;
		currentEnergy = Mathf.Clamp (currentEnergy + energy * spinEnergyFactor, 0, initialEnergy);
		gameManagerScript.showInfoPanel ("Extra Energy: " + (int)(energy * spinEnergyFactor));
	}

	private float defaultDirectionalForceFrecuency;
	private Vector3 currentDirectionalForce;
	private float currentDirectionalForceFrecuency;
	private float lastDirectionalForce;

	private void DirectionalForce() {
		if (Time.time > lastDirectionalForce + currentDirectionalForceFrecuency) {
			superSphereRigidbody.AddForce (currentDirectionalForce, ForceMode.Impulse);
			lastDirectionalForce = Time.time;
		} 
	}

	private Vector3 defaultDirectionalForce = Vector3.zero;
	public void setDefaultDirectionalForce(Vector3 directionalForce, float directionalForceFrecuency) {
		defaultDirectionalForce = directionalForce;
		defaultDirectionalForceFrecuency = directionalForceFrecuency;
	}

	public void setDirectionalForce(Vector3 directionalForce, float directionalForceFrecuency) {
		this.currentDirectionalForce = directionalForce;
		this.currentDirectionalForceFrecuency = directionalForceFrecuency;
	}

	/// <summary>
	/// Restores the force and interval last given to setDefaultDirectionalForce.
	/// </summary>
	public void removeDirectionalForce() {
		setDirectionalForce (defaultDirectionalForce, defaultDirectionalForceFrecuency);	
	}

	private float minVerticalVibration;
	private float maxVerticalVibration;
	private float verticalVibrationFrecuency;
	private int verticalVibrationProbability;
	private bool verticalVibrationActive;
	private float lastVerticalVibration;

	private void verticalVibration() {
		// Checks once per interval: with probability 30, Random.Range(0, 100) below 30 gives a 30%
		// chance of a random height. Otherwise the model goes back to local zero, which also
		// resets its x and z.
		if (verticalVibrationActive && Time.time > lastVerticalVibration + verticalVibrationFrecuency) {
			if (UnityEngine.Random.Range (0, 100) < verticalVibrationProbability) {
				spinModelTransform.localPosition = new Vector3(spinModelTransform.localPosition.x, UnityEngine.Random.Range (minVerticalVibration, maxVerticalVibration), spinModelTransform.localPosition.z);
			} else {
				spinModelTransform.localPosition = Vector3.zero;
			}
			lastVerticalVibration = Time.time;
		}
	}

	/// <summary>
	/// Lunar gravity is a loop: lunarGravity tweens the model up to one of three random heights,
	/// returnLunarGravity tweens it back, then calls lunarGravity again. Clearing autoLunarGravity
	/// ends the loop on its next turn and clears doingLunarGravity.
	/// </summary>
	private bool autoLunarGravity = true;
	public float[] lunarGravityHeigth = new float[3];
	public float lunarGravityTime = 1;
	private bool doingLunarGravity;
	private float lastLunarGravityHigth;
	private void lunarGravity() {
		if (autoLunarGravity) {
			doingLunarGravity = true;
			// The integer Random.Range(0, 3) returns 0, 1 or 2, one of the three heights.
			lastLunarGravityHigth = lunarGravityHeigth[UnityEngine.Random.Range(0, 3)];
			// iTween calls updateLunarGravity and returnLunarGravity by name on this game object.
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", lastLunarGravityHigth, "onupdate", "updateLunarGravity", "oncomplete", "returnLunarGravity", "easetype", "linear", "time", lunarGravityTime));
		} else {
			doingLunarGravity = false;
		}
	}

	void updateLunarGravity(float newCoordinates) {
		spinModelTransform.localPosition = new Vector3(spinModelTransform.localPosition.x, newCoordinates, spinModelTransform.localPosition.z);
	}
	
	void returnLunarGravity() {
		iTween.ValueTo(gameObject, iTween.Hash("from", lastLunarGravityHigth, "to", 0f, "onupdate", "updateLunarGravity", "oncomplete", "lunarGravity", "easetype", "linear", "time", lunarGravityTime));
	}

	public void setVerticalVibration(float minVerticalVibration, float maxVerticalVibration, float verticalVibrationFrecuency, int verticalVibrationProbability) {
		this.minVerticalVibration = minVerticalVibration;
		this.maxVerticalVibration = maxVerticalVibration;
		this.verticalVibrationFrecuency = verticalVibrationFrecuency;
		this.verticalVibrationProbability = verticalVibrationProbability;
		this.verticalVibrationActive = true;
	}

	private float horizontalVibrationForce;
	private float horizontalVibrationFrecuency;
	private float horizontalVibrationProbability;
	private bool horizontalVibrationActive;
	private float lastHorizontalVibration;

	private void horizontalVibration() {
		if (horizontalVibrationActive && Time.time > lastHorizontalVibration + horizontalVibrationFrecuency) {
			// Picks a random horizontal direction and pushes the sphere by
			// horizontalVibrationForce, after lifting its speed limit.
			if (UnityEngine.Random.Range (0, 100) < horizontalVibrationProbability) {
				superSphereScript.noSpeedLimit();
				superSphereRigidbody.AddForce (new Vector3 (UnityEngine.Random.Range (-1f, 1f), 0, UnityEngine.Random.Range (-1f, 1f)).normalized * horizontalVibrationForce, ForceMode.Impulse);
			}
			lastHorizontalVibration = Time.time;
		}
	}

	public void setHorizontalVibrationForce(float horizontalVibrationForce, float horizontalVibrationFrecuency, float horizontalVibrationProbability) {
		this.horizontalVibrationForce = horizontalVibrationForce;
		this.horizontalVibrationFrecuency = horizontalVibrationFrecuency;
		this.horizontalVibrationProbability = horizontalVibrationProbability;
		this.horizontalVibrationActive = true;
	}

	/// <summary>
	/// The current factors are copied from the Regular, LowFriction or ExtraEnergy values by
	/// selectSpin.
	/// </summary>
	public float spinDragFactor = 1;
	public float spinDragFactorRegular = 1;
	public float spinDragFactorLowFriction = 0.5f;
	public float spinDragFactorExtraEnergy = 2;
	
	public float spinEnergyFactor = 1;
	public float spinEnergyFactorRegular = 1;
	public float spinEnergyFactorLowFriction = 0.9f;
	public float spinEnergyFactorExtraEnergy = 1.1f;
	public void setDrag(float drag) {
		// The scaled floor drag is always kept, so useLastDrag can restore it after invincibility;
		// floor drag 2 with factor 0.5 gives 1.
		lastDrag = drag * spinDragFactor;
		if (invencible) {
			useDefaultDrag();
		} else {
			useLastDrag();
		}
	}

	public void useDefaultDrag() {
		superSphereRigidbody.drag = new FloorProperties().drag;
	}

	public void useLastDrag() {
		superSphereRigidbody.drag = lastDrag;
	}

	public void setAngularDrag(float drag) {
		superSphereRigidbody.angularDrag = drag;
	}
	
	private FloorColliderInterface floorPropertiesAuthor;
	private FloorProperties currentFloorProperties;
	public void setFloorProperties(String floor, FloorColliderInterface author) {
		// Floors are ignored outside launch and run. The previous author is told first; if that
		// was this script, through setOnAir, onAir becomes false.
		if (gameState == GameState.run || gameState == GameState.launch) {
			if (floorPropertiesAuthor != null) {
				floorPropertiesAuthor.removeMyFloorPoperties();
			}
			currentFloorProperties = floorPropertiesManager.getFloorProperties (floor);
			if (currentFloorProperties.verticalVibrationActive) {
				setVerticalVibration (currentFloorProperties.minVibration, currentFloorProperties.maxVibration, currentFloorProperties.vibrationFrecuency, currentFloorProperties.vibrationProbability);	
			} else {
				verticalVibrationActive = false;
				spinModelTransform.localPosition = Vector3.zero;
			}
			if (currentFloorProperties.horizontalVibrationActive) {
				setHorizontalVibrationForce(currentFloorProperties.horizontalVibrationForce, currentFloorProperties.horizontalVibrationFrecuency, currentFloorProperties.horizontalVibrationProbability);	
			} else {
				horizontalVibrationActive = false;
			}
			if (currentFloorProperties.lunarGravity) {
				autoLunarGravity = true;
				lunarGravityHeigth[0] = currentFloorProperties.lunarGravityHeigth0;
				lunarGravityHeigth[1] = currentFloorProperties.lunarGravityHeigth1;
				lunarGravityHeigth[2] = currentFloorProperties.lunarGravityHeigth2;
				lunarGravityTime = currentFloorProperties.lunarGravityTime;
				// Prevents a second tween chain while one is already running.
				if (!doingLunarGravity) {
					lunarGravity ();
				}
			} else {
				autoLunarGravity = false;
			}
			
			setEnergyLoss (currentFloorProperties.energyLoss);
			setDrag (currentFloorProperties.drag);
			setAngularDrag (currentFloorProperties.angularDrag);
			superSphereScript.setMoveForce (currentFloorProperties.moveForce);
			
			jumpForce = currentFloorProperties.jumpForce;

			waterSplash.particleEmitter.emit = currentFloorProperties.waterSplash;
			oilSplash.particleEmitter.emit = currentFloorProperties.oilSplash;
			lunarOilSplash.particleEmitter.emit = currentFloorProperties.lunarOilSplash;
			jungleSandSplah.particleEmitter.emit = currentFloorProperties.jungleSandSplah;
			
			floorPropertiesAuthor = author;
		}
	}
	
	/// <summary>
	/// Called when another floor replaces the air properties this script set.
	/// </summary>
	public void removeMyFloorPoperties () {
		onAir = false;
	}
	
	public bool testSpinningTip(Collision collisionInfo) {
		// World height of the sphere's bottom; a contact with a collider that shares the sphere's
		// tag within 0.05 of it counts as the tip.
		float distance = (superSphereTransform.position.y - superSphereHalfHeight);
		foreach (ContactPoint contact in collisionInfo.contacts) {
			if (contact.otherCollider.tag.Equals (superSphereGameObject.tag)) {
			if (Mathf.Abs(distance - contact.point.y) < 0.05) {
					return true;
				}
			}
		}
		return false;
	}

	public void setOnAir() {
		// setFloorProperties clears onAir via removeMyFloorPoperties when this script was the last
		// author, so onAir is set only afterwards.
		setFloorProperties("air", this);
		onAir = true;
	}

	public Spinning() {
	}

	public void teleport(Vector3 destination) {
		// Only in run: stops the sphere's linear and angular motion before moving it.
		if (gameState == GameState.run) {
			superSphereRigidbody.velocity = Vector3.zero;
			superSphereRigidbody.angularVelocity = Vector3.zero;
			superSphereTransform.position = destination;
		}
	}

	public bool isOnAir() {
		return onAir;
	}

	/// <summary>
	/// Invincibility shows the model transparent and uses default drag; ending it restores the
	/// shader and the stored floor drag.
	/// </summary>
	public void setInvencible(bool invencible) {
		this.invencible = invencible;
		if (invencible) {
			setTransparent (true);
			useDefaultDrag ();
		} else {
			setTransparent (false);
			useLastDrag ();
		}
	}

	public void setTransparent(bool transparent) {
		if (transparent) {
			spinModelRenderer.material.shader = Shader.Find ("Transparent/Diffuse");
		} else {
			spinModelRenderer.material.shader = spinModelShader;
		}
	}

	public void setMagicBoxBlocked(bool magicBoxBlocked) {
		this.magicBoxBlocked = magicBoxBlocked;
	}

	public bool canUseMagicBox() {
		return !magicBoxBlocked;
	}

	public void setTexture(int world) {
		// World numbers start at 1, so world 1 uses index 0; the same holds for setMusic.
		spinModelRenderer.material = spinningTextures[world - 1];
	}

	public void setMusic(int world) {
		spinningAudio.clip = gameMusics[world - 1];
	}

	public void setCrazyMode(bool crazyMode) {
		superSphereScript.setCrazyMode (crazyMode);
	}

	/// <summary>
	/// Spin 1 is low friction, 2 regular, 3 extra energy. Each sets the factors and reapplies drag,
	/// and other values keep the current mesh. If no floor has been applied yet, default floor
	/// properties stand in.
	/// </summary>
	public void selectSpin(int spin) {
		GameObject mesh = null;
		if (currentFloorProperties == null) {
			currentFloorProperties = new FloorProperties();
		}
		switch (spin) {
			case 1:
				mesh = Resources.Load("Spinning/LowFrictionMesh") as GameObject;
				spinDragFactor = spinDragFactorLowFriction;
				spinEnergyFactor = spinEnergyFactorLowFriction;
				setDrag(currentFloorProperties.drag);
				
				break;
			case 2:
				mesh = Resources.Load("Spinning/RegularMesh") as GameObject;
				spinDragFactor = spinDragFactorRegular;
				spinEnergyFactor = spinEnergyFactorRegular;
				setDrag(currentFloorProperties.drag);
				break;
			case 3:
				mesh = Resources.Load("Spinning/ExtraEnergyMesh") as GameObject;
				spinDragFactor = spinDragFactorExtraEnergy;
				spinEnergyFactor = spinEnergyFactorExtraEnergy;
				setDrag(currentFloorProperties.drag);
				break;
		}

		if (mesh != null) {
			Mesh newMesh = mesh.GetComponent<MeshFilter>().sharedMesh;
			spinModelGameObject.GetComponent<MeshFilter> ().mesh = newMesh;
			((MeshCollider)spinModelCollider).sharedMesh = newMesh;
		}
		// Half the model's world height: mesh bounds height / 2 * scale.
		spinModelHalfHeight = spinModelGameObject.GetComponent<MeshFilter>().mesh.bounds.size.y / 2 * spinModelTransform.localScale.y;

		// Lifts the model so its base meets the sphere's base: half heights 0.5 and 0.25 give an
		// offset of 0.25 up.
		modelOffset = new Vector3 (0, spinModelHalfHeight - superSphereHalfHeight, 0);
		
	}
}
