using UnityEngine;

/// <summary>
/// Forwards collisions to the owning Tile, which must be the grandparent.
/// </summary>
public class floorElevation : MonoBehaviour {
	private Material walls;
	private Tile tile;
	private float height;
	
	public floorElevation(){
		
	}
	
	void Awake () {
		tile=transform.parent.parent.GetComponent<Tile>();
	}
	
	void Start () {
		// Contacts below 90% of the scaled height above the block's base, in world units, are side
		// hits and are not forwarded.
		height=transform.position.y+transform.lossyScale.z*0.9f;
	}
	
	void OnCollisionStay(Collision collisionInfo) {
		if(collisionInfo.contacts.Length!=0){
			if(collisionInfo.contacts[0].point.y>height){
				tile.OnCollisionStay(collisionInfo);
			}
		}
	}
	
	void OnCollisionExit(Collision collisionInfo) {
		// Every exit is forwarded, even when the matching stay was filtered out.
		tile.OnCollisionExit(collisionInfo);
	}
}
