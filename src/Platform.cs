/*
 * Spins the rigidbody about world up at angularVelocity only while a camera sees it, applying the
 * velocity every physics step and setting it to zero when it leaves view.
 */
using UnityEngine;

public class Platform : MonoBehaviour {
	
	public float angularVelocity=3;
	
	private Rigidbody selfRigidbody;
	private bool tmpOnView=false;
	
	// Use this for initialization
	void Start () {
		selfRigidbody=rigidbody;
	}
	
	void FixedUpdate(){
		if(tmpOnView){
			selfRigidbody.angularVelocity=Vector3.up*angularVelocity;
		}
	}
	
	void OnBecameVisible(){
		tmpOnView=true;
	}
	
	void OnBecameInvisible(){
		selfRigidbody.angularVelocity=Vector3.zero;
		tmpOnView=false;
	}
}
