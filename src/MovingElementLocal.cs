using UnityEngine;

/* Clase que mueve un objeto concreto entre dos posiciones
 * 
 * Uso: Se incrusta en un gameObject y haces funcionar
 * Objetos moviles en el scene
 * 
 */

public class MovingElementLocal : MonoBehaviour {
	public Vector3 startPosition = new Vector3();
	public Vector3 endPosition = new Vector3();
	public float time; //En segundos
	public float delay; //en segundos
	
	private Transform selfTransform;
	
	private Vector3 tmpPositionsDiff;
	private float tmpHalfDelay;
	private float tmpTimeDelay;
	private float tmpTimeHalfDelay;
	private float tmpPingPong;

	void Start() {
		selfTransform = base.transform;
		
		// Cached once. Changing time, delay or the positions after Start leaves these stale.
		tmpPositionsDiff = (endPosition - startPosition);
		tmpHalfDelay = delay * 0.5f;
		tmpTimeDelay = time + delay;
		tmpTimeHalfDelay = time + tmpHalfDelay;
	}

	void FixedUpdate () {
		// The value swings between 0 and time+delay. Half the delay is held at each side of each
		// turn, so the object rests a full delay at each end.
		tmpPingPong = Mathf.PingPong(Time.time, tmpTimeDelay);
		
		if (tmpPingPong < tmpHalfDelay) {
			// Positions are relative to the parent, so the path moves with it.
			selfTransform.localPosition = startPosition;
		}
		else if (tmpPingPong > tmpTimeHalfDelay) {
			selfTransform.localPosition = endPosition;
		}
		else {
			tmpPingPong = (tmpPingPong-tmpHalfDelay)/time;
			
			selfTransform.localPosition = startPosition + new Vector3(tmpPositionsDiff.x*tmpPingPong,tmpPositionsDiff.y*tmpPingPong,tmpPositionsDiff.z*tmpPingPong);
		}
	}
	
	//Draw in edit window
	void OnDrawGizmos () {
		Gizmos.color = Color.blue;
		if (transform.parent == null) {
			Gizmos.DrawLine(startPosition, endPosition);
		}
		else {
			// Only the parent's position is added. Parent rotation and scale are not applied to
			// the drawn line.
			Gizmos.DrawLine(transform.parent.position + startPosition, transform.parent.position + endPosition);
		}
	}
}
