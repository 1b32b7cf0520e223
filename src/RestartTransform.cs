/*
 * Stores the local position and rotation at Start. In survival games it registers restart with the
 * parent's ModuleManager, otherwise with the game manager. Restart puts the pose back and zeroes
 * any rigidbody velocity; OnDestroy unregisters from the same place.
 */
using UnityEngine;

public class RestartTransform : MonoBehaviour
{
	Vector3 initialPosition;
	Quaternion initialRotation;
	Transform selfTransform;
	Rigidbody selfRigidBody;
	// Use this for initialization
	void Start ()
	{
		selfTransform = transform;
		selfRigidBody = rigidbody;
		initialPosition = selfTransform.localPosition;
		initialRotation = selfTransform.localRotation;
		if(StaticManager.gameManagerScript.gameType == GameType.survival)
		{
			// In survival games the parent must have a ModuleManager component.
			selfTransform.parent.GetComponent<ModuleManager>().addRestartSurvival(new delegateRestartSurvival(restart));
		}
		else
			StaticManager.gameManagerScript.addRestart(new delegateRestart(restart));
	}
	
	public void restart()
	{
		selfTransform.localPosition = initialPosition;
		selfTransform.localRotation = initialRotation;
		// Tests the rigidbody property on each call; selfRigidBody is the reference cached in
		// Start.
		if(rigidbody)
		{
			selfRigidBody.velocity = Vector3.zero;
			selfRigidBody.angularVelocity = Vector3.zero;
		}
	}
	
	void OnDestroy()
	{
		if(StaticManager.gameManagerScript.gameType == GameType.survival)
		{
			selfTransform.parent.GetComponent<ModuleManager>().removeRestartSurvival(new delegateRestartSurvival(restart));
		}
		else
			StaticManager.gameManagerScript.removeRestart(new delegateRestart(restart));
	}
}
