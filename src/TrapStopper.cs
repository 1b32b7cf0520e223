/*
 * Blocker that disappears when its trap trigger fires. restart, run at Start and on every game
 * restart, shows the blocker and subscribes it to the trigger; trapTouched hides it and
 * unsubscribes it.
 */
using UnityEngine;

public class TrapStopper : MonoBehaviour {
	
	public GameObject trigger;
	private TrapTrigger triggerScript;
	
	private GameObject selfGameObject;
	
	void Start () {
		triggerScript = trigger.GetComponent<TrapTrigger>();
		selfGameObject = gameObject;
		
		StaticManager.gameManagerScript.addRestart(new delegateRestart(restart));
		restart();
	}	
	
	private void restart(){
		selfGameObject.active = true;
		triggerScript.addStopper(new delegateStopper(trapTouched));
	}
	
	private void trapTouched(){
		selfGameObject.active = false;
		triggerScript.removeStopper(new delegateStopper(trapTouched));
	}
	
	private void OnDestroy(){
		StaticManager.gameManagerScript.removeRestart(new delegateRestart(restart));
	}
}
