/*
 * Tells the shared Spinning script when the ball, found by the tag of StaticManager's ball object,
 * rests on this collider, passing this collider's floor string. Once that is sent, a flag stops
 * further reports, and the ball leaving calls setOnAir. The flag stays set until
 * removeMyFloorPoperties clears it.
 */
using UnityEngine;

public class FloorDetectorNoTest : MonoBehaviour, FloorColliderInterface
{
	public string floor;
	
	private Spinning spinningScript;
	private string superSphereTag;
	private bool setFloorProperties=false;
	
	// Use this for initialization
	void Start () {
		spinningScript=StaticManager.spinningScript;
		superSphereTag=StaticManager.superSphereGameObject.tag;
	}
	
	void OnCollisionStay ( Collision collisionInfo){
		if(!setFloorProperties){
			foreach(ContactPoint contact in collisionInfo.contacts){
				if(contact.otherCollider.tag.Equals(superSphereTag)){
					spinningScript.setFloorProperties(floor,this);
					setFloorProperties=true;
				}
			}
		}
	}
	
	void OnCollisionExit ( Collision collisionInfo){
		if(setFloorProperties){
			// An exit carries no contact points, so the collider left tells the ball.
			if(collisionInfo.collider.tag.Equals(superSphereTag)){
				spinningScript.setOnAir();
			}
		}
	}
	
	public void removeMyFloorPoperties(){
		setFloorProperties=false;
	}
}
