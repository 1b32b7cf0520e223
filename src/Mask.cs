/*
 * On start, scales the object randomly to 0.7–1.3 on x and z and 0.8–1.2 on y. It turns the object
 * to a yaw within 30 degrees of 180 with up to 10 degrees of tilt, then moves it up to 1 unit
 * sideways and 0.2 to 1 unit down along its rotated axes.
 */
using UnityEngine;

public class Mask : MonoBehaviour {
	
	private float positionRange=1.0f;
	private float rotationRange=30.0f;
	private float horizontalRotationRange=10.0f;
	private Vector3 scaleRange=new Vector3(0.3f,0.2f,0.3f);
	

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(Random.Range(1.0f-scaleRange.x,1.0f+scaleRange.x),Random.Range(1.0f-scaleRange.y,1.0f+scaleRange.y),Random.Range(1.0f-scaleRange.z,1.0f+scaleRange.z));
		transform.localEulerAngles = new Vector3(Random.Range(-horizontalRotationRange,horizontalRotationRange),180+Random.Range(-rotationRange,rotationRange),Random.Range(-horizontalRotationRange,horizontalRotationRange));
		transform.Translate(Random.Range(-positionRange,positionRange),Random.Range(-0.2f,-1),Random.Range(-positionRange,positionRange));
	}
}
