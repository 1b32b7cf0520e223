/*
 * Keeps this object alive across scene loads from its first frame.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {
	
	void Start () {
			
		DontDestroyOnLoad( this );
	}

}
