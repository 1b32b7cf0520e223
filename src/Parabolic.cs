/*
 * On start, scales each axis randomly to 0.5–1.1, turns the object to a yaw within 30 degrees of
 * 180, and moves it up to 1 unit along its rotated x and z axes.
 */
using UnityEngine;

public class Parabolic : MonoBehaviour {
	
	private float positionRange=1.0f;
	private float rotationRange=30.0f;
	private Vector3 scaleRange=new Vector3(0.3f,0.3f,0.3f);
	

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(Random.Range(0.8f-scaleRange.x,0.8f+scaleRange.x),Random.Range(0.8f-scaleRange.y,0.8f+scaleRange.y),Random.Range(0.8f-scaleRange.z,0.8f+scaleRange.z));
		transform.localEulerAngles = new Vector3(0,180+Random.Range(-rotationRange,rotationRange),0);
		transform.Translate(Random.Range(-positionRange,positionRange),0,Random.Range(-positionRange,positionRange));
	}
}
