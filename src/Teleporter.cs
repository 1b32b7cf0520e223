/*
 * When the ball rests within 2 horizontal units of this pad's centre, moves it above the
 * destination and plays both pads' sounds. The particle emitter's emit flag acts as the ready
 * flag: Update turns it off for frecuency seconds after lastUsedTime, and the collision check
 * requires it. A use sets lastUsedTime on the destination's Teleporter, not on this pad. restart
 * is registered with the module manager in survival and with the game manager otherwise.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour {
	
	public Transform destination;
	public float frecuency=5;
	public GameObject particleSystem;
	
	private float lastUsedTime;
	private Transform selfTransform;
	private Transform superSphereTransform;
	private ParticleEmitter selfParticleEmmiter;
	private AudioSource selfAudioSource;
	private Spinning spinningScript;
	private Teleporter destinationScript;
	
	void OnDrawGizmosSelected(){
		if(destination!=null){
			Gizmos.color=Color.red;
			Gizmos.DrawWireSphere(destination.position,3);
		}
	}
	
	// Use this for initialization
	void Start () {
		selfTransform=transform;
		if(destination==null){
			// Without a destination the pad targets itself, so each use also starts its own
			// cooldown.
			destination=selfTransform;
		}
		superSphereTransform=StaticManager.superSphereTransform;
		selfParticleEmmiter=particleSystem.particleEmitter;
		selfAudioSource=audio;
		spinningScript=StaticManager.spinningScript;
		// The destination needs a Teleporter component, because its methods are called on every
		// use.
		getDestinationScript(destination.GetComponent<Teleporter>());
		if(StaticManager.gameManagerScript.gameType==GameType.survival){
			selfTransform.parent.GetComponent<ModuleManager>().addRestartSurvival(new delegateRestartSurvival(restart));
		}else{
			StaticManager.gameManagerScript.addRestart(new delegateRestart(restart));
		}
		restart();
	}
	
	void Update(){
		// If frecuency is 5 and the pad is used at time 10, emission stays off until after time
		// 15.
		if(selfParticleEmmiter.emit && Time.time<=lastUsedTime+frecuency){
			selfParticleEmmiter.emit=false;
		}else if(!selfParticleEmmiter.emit && Time.time>lastUsedTime+frecuency){
			selfParticleEmmiter.emit=true;
		}
	}
	
	void OnCollisionStay(Collision collisionInfo) {
		if(collisionInfo.contacts.Length!=0 && collisionInfo.contacts[0].otherCollider.tag=="superSphere"){
			if(Vector2.Distance(new Vector2(superSphereTransform.position.x,superSphereTransform.position.z),new Vector2(selfTransform.position.x,selfTransform.position.z))<2 && selfParticleEmmiter.emit){
				destinationScript.updateUsedTime();
				play();
				destinationScript.play();
				// The ball lands 2 units above the destination's position.
				spinningScript.teleport(destination.position+Vector3.up*2);
			}
		}
	}
	
	public void getDestinationScript(Teleporter teleporter){
		destinationScript=teleporter;
	}
	
	public void updateUsedTime(){
		lastUsedTime=Time.time;
	}
	
	public void play(){
		selfAudioSource.Play();
	}
	
	public void restart(){
		// With lastUsedTime at -frecuency, any Time.time above 0 is past the cooldown, so the pad
		// is ready.
		lastUsedTime=-frecuency;
	}
	
	void OnDestroy(){
		if(StaticManager.gameManagerScript.gameType==GameType.survival){
			// A new delegate for the same method and instance equals the registered one, so it can
			// match it on removal.
			selfTransform.parent.GetComponent<ModuleManager>().removeRestartSurvival(new delegateRestartSurvival(restart));
		}else{
			StaticManager.gameManagerScript.removeRestart(new delegateRestart(restart));
		}
	}
}
