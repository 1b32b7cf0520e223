/*
 * Floor tile that reports the floor type under the ball. Awake adds a box collider matching the
 * layer's size. While the ball touches the tile, the contact point is mapped to a layer cell, and
 * a changed cell name is sent to Spinning. This marks the tile as the one that set the properties,
 * so only its exit sets the ball airborne.
 */
using UnityEngine;

public class Tile : MonoBehaviour, FloorColliderInterface {

	private string lastFloorType;
	private TileLayer layer;
	private Spinning spinningScript;
	private Transform selfTransform;
	private bool setFloorProperties = false;
	private string tmpCurrentFloorType;
	
	void Awake () {		
		layer = GetComponent<TileLayer>();
		spinningScript = StaticManager.spinningScript;
		
		//Generate collider (BoxCollider)
		BoxCollider tmpBoxCollider = (BoxCollider) gameObject.AddComponent("BoxCollider");
		tmpBoxCollider.size = new Vector3(layer.layerSize.x, layer.layerSize.y, 1);
		// Centring the box at half its size puts its corner at the tile's origin, so it spans from
		// 0 to the size along both axes.
		tmpBoxCollider.center = new Vector3(layer.layerSize.x / 2.0f, layer.layerSize.y / 2.0f, .5f);
		
		selfTransform = transform;
	}
	
	
	public void OnCollisionStay (Collision collisionInfo) {
		if(collisionInfo.contacts.Length > 0 && collisionInfo.contacts[0].otherCollider.tag == "superSphere"){			
			
			// Cell indices are the floored offsets from the tile's position. A point 3.7 past it
			// in x gives cell 3, and a point 0.5 before it gives -1.
			tmpCurrentFloorType = layer.GetName(
				(int) Mathf.Floor(collisionInfo.contacts[0].point.x - selfTransform.position.x),
				(int) Mathf.Floor(collisionInfo.contacts[0].point.z - selfTransform.position.z)
			);			
			
			if(tmpCurrentFloorType != null && !tmpCurrentFloorType.Equals(lastFloorType)){								
				spinningScript.setFloorProperties(tmpCurrentFloorType, this);
				lastFloorType = tmpCurrentFloorType;
				
				setFloorProperties = true;
			}
		}
	}
	
	public void OnCollisionExit (Collision collisionInfo) {
		// Only the tile that last set floor properties may mark the ball as airborne. An exit
		// carries no contact points, so the collider left tells the ball.
		if(setFloorProperties && collisionInfo.collider.tag == "superSphere"){
			spinningScript.setOnAir();
			setFloorProperties = false;
		
			lastFloorType = null;
		}
	}
	
	public void removeMyFloorPoperties(){
		setFloorProperties = false;
		lastFloorType = null;
	}
	
	
	private void OnLevelWasLoaded(int level) {
		if(StaticManager.gameManagerScript.gameType == GameType.survival){
			if(StaticManager.gameManagerScript.gameState == GameState.loadScene){
				StaticManager.gameManagerScript.changeState(GameState.launch);
			}
		}else{
			StaticManager.gameManagerScript.changeState(GameState.launch);
		}
	}
	
	
}
