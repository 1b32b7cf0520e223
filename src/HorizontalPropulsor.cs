/*
 * When the superSphere hits it, requests a horizontal bump of bumperVelocity from the shared
 * spinning script and plays objectToAnimate's animation.
 */
using UnityEngine;

public class HorizontalPropulsor : MonoBehaviour {
	
	public float bumperVelocity = 20;
	public GameObject objectToAnimate;

	private Spinning spinningScript;

	// Use this for initialization
	void Start () {
		
		spinningScript = StaticManager.spinningScript;
	}
	
	void OnCollisionEnter (Collision collisionInfo) 
	{	
		if (collisionInfo.contacts[0].otherCollider.tag == "superSphere")
		{
			spinningScript.HorizontalBump(bumperVelocity);
			objectToAnimate.animation.Play();
		}	
	}
	
}
