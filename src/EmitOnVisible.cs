/*
 * Emits particles from start, then only while this object's renderer is visible to a camera.
 */
using UnityEngine;

public class EmitOnVisible : MonoBehaviour {
	
	public ParticleEmitter myParticleEmitter;

	// Use this for initialization
	void Start () {
	
		myParticleEmitter.emit = true;
	}
	
	void OnBecameVisible() {
		myParticleEmitter.emit = true;
	}
	
	void OnBecameInvisible() {
		myParticleEmitter.emit = false;
	}
}
