/*
 * Trigger that advances survival. When the ball enters, at most once per second, it asks the
 * survival manager for the next module, then jumps to positionX and moves positionX one increment
 * further, for example to 132 and then 192.
 */
using UnityEngine;

public class SurvivalDetector : MonoBehaviour {
	
	
	private SurvivalManager survivalManager;
	
	//start position
	public int increment = 60;
	public int positionX = 132;
	
	private Transform selfTransform;
	
	private float lastTouch = 0;
	
	void Start () {
		survivalManager = StaticManager.survivalManager;
		selfTransform = transform;		
	}
	
	
	void Update () {
		
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.tag.Equals("superSphere")){
			if(Time.time - lastTouch > 1){
				lastTouch = Time.time;
				
				survivalManager.nextModule();
				
				this.selfTransform.position = new Vector3(positionX, this.selfTransform.position.y, this.selfTransform.position.z);
				positionX += increment;
			}
		}
	}
}
