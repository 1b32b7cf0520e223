/*
 * Invokes the subscribed stoppers when the ball enters while Spinning reports running.
 */
using UnityEngine;

public delegate void delegateStopper();

public class TrapTrigger : MonoBehaviour {
	
	private Spinning spinningScript;
	
	private event delegateStopper stoppers;
	
	void Start () {
		spinningScript = StaticManager.spinningScript;
	}

	private void OnTriggerEnter(Collider otherCollider) {
		if(stoppers != null && otherCollider.tag == "superSphere" && spinningScript.isRunning()){
			stoppers.Invoke();
		}
	}
	
	public void addStopper(delegateStopper stopper){
		// Removing first keeps at most one subscription per delegate, so repeated restarts never
		// stack duplicate calls.
		stoppers -= stopper;
		stoppers += stopper;
	}
	
	public void removeStopper(delegateStopper stopper){
		stoppers -= stopper;
	}
	
}
