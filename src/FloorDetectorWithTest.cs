using UnityEngine;

/// <summary>
/// Like FloorDetectorNoTest, but the floor counts only when the Spinning script accepts the contact
/// as its tip.
/// </summary>
public class FloorDetectorWithTest : MonoBehaviour, FloorColliderInterface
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
		// The tip test runs every stay until it passes, so contacts by the body alone are ignored.
		if(!setFloorProperties && spinningScript.testSpinningTip(collisionInfo)){
			spinningScript.setFloorProperties(floor,this);
			setFloorProperties=true;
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
