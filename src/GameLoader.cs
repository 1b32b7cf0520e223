using UnityEngine;

public class GameLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Only opens the intro scene; this scene has no other job.
		Application.LoadLevel("Presentation");
	}
	
	
}
