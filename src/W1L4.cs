/*
 * Sets up a one-shot barrel trap that is rearmed on each game restart. restart reactivates this
 * object and subscribes trapTouched to the trigger. When the trap fires, it deactivates the
 * object, gives each barrel a velocity change of direction times force, and unsubscribes.
 */
using UnityEngine;

public class W1L4  : MonoBehaviour {
	public GameObject trigger;
	public GameObject[] barrels;
	public Vector3 direction;
	public float force;
	private TrapTrigger triggerScript;
	private GameObject selfGameObject;
	// Use this for initialization
	void Start () {
		triggerScript = trigger.GetComponent<TrapTrigger>();
		selfGameObject = this.gameObject;
		
		StaticManager.gameManagerScript.addRestart(new delegateRestart(restart));
		restart();
		
		
	}
	
	void restart()
	{
		selfGameObject.active = true;
		triggerScript.addStopper(new delegateStopper(trapTouched));
	}
	
	void trapTouched()
	{
		selfGameObject.active = false;
		foreach (GameObject barrel in barrels)
		{
			barrel.rigidbody.AddForce(direction*force,ForceMode.VelocityChange);
		}
		triggerScript.removeStopper(new delegateStopper(trapTouched));
	}
	
	void OnDestroy()
	{
		StaticManager.gameManagerScript.removeRestart(new delegateRestart(restart));
	}
}
