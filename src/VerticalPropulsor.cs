/*
 * When something tagged superSphere touches this collider at its first contact point, calls the
 * shared Spinning script's Jump with bumperVelocity and plays objectToAnimate's animation.
 */
using UnityEngine;

public class VerticalPropulsor : MonoBehaviour {
	
	public float bumperVelocity=80;
	public GameObject objectToAnimate;
	
	private Spinning spinningScript;
	
	
	// Use this for initialization
	void Start () {
		spinningScript=StaticManager.spinningScript;
	}
	
	void OnCollisionEnter( Collision collisionInfo ){
		if(collisionInfo.contacts[0].otherCollider.tag=="superSphere"){
			spinningScript.Jump(bumperVelocity);
			objectToAnimate.animation.Play();
		}
	}
}
