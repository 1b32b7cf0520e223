/*
 * At start, sets the screen sleep timeout to 0 and disables autorotation to every orientation.
 */
using UnityEngine;

public class WakeLock : MonoBehaviour {
	
	void Start () {
		Screen.sleepTimeout = 0f;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToLandscapeLeft = false;
	}	
	
}
