/*
 * Drives the player ball's physics and impact sounds. Awake publishes the ball's object,
 * rigidbody, transform and script through StaticManager, and Start reads the shared references
 * back and subscribes changeState to the game manager, which switches physics per game state.
 * While the state is run, each physics step adds extra gravity when the ball is airborne, adds
 * input force unless the level is passed, and then caps speed unless noSpeedLimit skipped that one
 * step.
 */
using UnityEngine;

public class SuperSphere : MonoBehaviour {
	
	public float gravityForce = 20;
	public float maxSpeedXZ = 20;	
	public float maxSpeedY = 10;	
	
	/// <summary>
	/// Scratch vectors that are reused every physics step rather than created there.
	/// </summary>
	private Vector2 tmpSpeedXZ = new Vector2();
	private Vector3 tmpNewSpeed = new Vector3();	
	
	/// <summary>
	/// Stays 0, so input adds no force, until setMoveForce is called.
	/// </summary>
	private float moveForce;	
	
	private Rigidbody superSphereRigidbody;
	private Collider superSphereCollider;
	private Transform superSphereTransform;
	private AudioSource superSphereAudioSource;
	
	private Spinning spinningScript;
	private GameManager gameManagerScript;
	
	private float maxSpeedXZSquare;
	private Vector3 vectorGravityForce;
	
	public AudioClip[] shots;
	public AudioClip propulsor;
	
	private Vector3 tmpMoveDirection = new Vector3();
	
	
	//CrazyButton
	private bool crazyMode = false;
	
	//Survival
	public float survivalForce = 0.1f;
	public float survivalReduction = 0.05f;
	public float currentSurvivalForce;
	public float currenteForceX;
		
	private GameState gameState;
		
	private bool _noSpeedLimit = false;
	private float tmpSpeedY = 0;
		
	private void putMyReferences(){
		StaticManager.superSphereGameObject = gameObject;
		StaticManager.superSphereRigidbody = rigidbody;
		StaticManager.superSphereTransform = transform;
		StaticManager.superSphereScript = this;
	}
	
	private void getReferences(){
		gameManagerScript = StaticManager.gameManagerScript;
		superSphereRigidbody = StaticManager.superSphereRigidbody;
		
		superSphereCollider = collider;
		superSphereTransform = StaticManager.superSphereTransform;
		
		spinningScript = StaticManager.spinningScript;
		
		superSphereAudioSource = audio;
	}
	
	
	private void Awake () {
		putMyReferences();
	}
	
	void Start () {
		getReferences();
		
		gameManagerScript.addChangeState(new delegateChangeState(changeState));
		
		maxSpeedXZSquare = Mathf.Pow(maxSpeedXZ,2);
		
		vectorGravityForce = Vector3.down * gravityForce;
		
		
		//state
		changeState(GameState.menu);
	}
	
	void Update () {
		
		
	}
	
	void FixedUpdate () {
		switch(gameState){
						
			case GameState.run:					
				
				if(spinningScript.isOnAir()){
					//Gravity Force
					GravityForce();
				}
					
				//Touches -> ball
				if(!gameManagerScript.passed){
					InputMove ();
				}				
								
				//Limit speed
				if(_noSpeedLimit){
					// The skip lasts exactly one physics step: the flag is cleared here and the
					// cap applies again on the next step.
					_noSpeedLimit = false;
				}else{
					LimitSpeed ();
				}				
				
			break;
			
			
			case GameState.falling:
				
			break;
			
				
			
		}
		
	}
	
	//Play sound, impact!
	void OnCollisionEnter(Collision collisionInfo){
		// Compares the collision's relative speed with the ball's own speed. Only gaps above 3
		// count as an impact; they are passed to addFalling truncated to int and play a sound.
		float diferenceVelocity = Mathf.Abs (collisionInfo.relativeVelocity.magnitude - superSphereRigidbody.velocity.magnitude);			
		if (diferenceVelocity > 3) {
			spinningScript.addFalling((int) diferenceVelocity);
			// Propulsor hits play their clip at normal pitch, while other hits pick a random shot
			// clip at a pitch from 0.8 to 1.2.
			if(collisionInfo.contacts[0].otherCollider.tag == "propulsor"){
				superSphereAudioSource.pitch = 1f;
				superSphereAudioSource.PlayOneShot(propulsor);
			}else{
				superSphereAudioSource.pitch = Random.Range(0.8f, 1.2f);
				superSphereAudioSource.PlayOneShot(shots[Random.Range(0, shots.Length)]);
			}					
		}
	}
	
	private void changeState(GameState gameState){
		this.gameState = gameState;
		
		switch(gameState){
			// Deactivating the object stops FixedUpdate and collisions until launch reactivates
			// it; Start enters this state first.
			case GameState.menu:
				gameObject.active = false;			
			break;
			
			// Launch restores a dynamic, solid body at the game manager's start position with zero
			// velocity, undoing what falling sets.
			case GameState.launch:
				gameObject.active = true;
				superSphereRigidbody.isKinematic = false;
				superSphereCollider.isTrigger = false;
				superSphereTransform.position = gameManagerScript.getInitialPosition();
				superSphereRigidbody.velocity = new Vector3();
			break;			
			
			case GameState.start:
				
			break;		
			
			case GameState.run:
				
			break;
			
			case GameState.falling:
				// Falling makes the body kinematic and its collider a trigger, so physics no
				// longer moves it or blocks it.
				superSphereRigidbody.isKinematic = true;
				superSphereCollider.isTrigger = true;
			break;
			
		}
	}
	
	
	public void noSpeedLimit(){
		_noSpeedLimit = true;
	}
	
	/// <summary>
	/// Caps horizontal speed by magnitude while keeping its direction, and clamps vertical speed on
	/// its own. With the default limits, velocity (30, 15, 40) has an XZ magnitude of 50, which is
	/// rescaled to (12, 16), and y 15 clamps to 10, giving (12, 10, 16).
	/// </summary>
	private void LimitSpeed(){
		
		tmpSpeedXZ.x = superSphereRigidbody.velocity.x;
		tmpSpeedXZ.y = superSphereRigidbody.velocity.z;
		
		tmpSpeedY = Mathf.Clamp(superSphereRigidbody.velocity.y, -maxSpeedY, maxSpeedY);
		
		// Compares against the square cached in Start, so no square root is taken.
		if(tmpSpeedXZ.sqrMagnitude > maxSpeedXZSquare){
			tmpSpeedXZ.Normalize();
			tmpSpeedXZ *= maxSpeedXZ;
		}
		
		tmpNewSpeed.x = tmpSpeedXZ.x;
		tmpNewSpeed.y = tmpSpeedY;
		tmpNewSpeed.z = tmpSpeedXZ.y;
		
		superSphereRigidbody.velocity = tmpNewSpeed;
		
	}
	
	private void GravityForce () {
		superSphereRigidbody.AddForce(vectorGravityForce);
	}
	
	private void InputMove () {	
		tmpMoveDirection.x = InputManager.getDirectionX();	
		tmpMoveDirection.y = 0;
		tmpMoveDirection.z = InputManager.getDirectionZ();
		
		if(crazyMode){
			tmpMoveDirection *= -1;
		}
		
		if(gameManagerScript.gameType == GameType.survival){
			
			// In survival, a push along negative x is dropped while x speed is under 0.5. For
			// example, x speed 0.3 with input x -1 leaves only the z input.
			if(tmpMoveDirection.x < 0){
				//Be careful, speed Limit
				if(superSphereRigidbody.velocity.x < 0.5){
					tmpMoveDirection.x =  0;
				}
			}
		}
		
		superSphereRigidbody.AddForce(tmpMoveDirection * moveForce);
	}
	
	//Apply Module force
	public void setMoveForce(float moveForce){
		this.moveForce = moveForce;
	}
	
	
	//Crazy mode
	public void setCrazyMode(bool crazyMode){
		this.crazyMode = crazyMode;
	}
	
	public bool isCrazyMode(){
		return crazyMode;
	}
	
		
}
