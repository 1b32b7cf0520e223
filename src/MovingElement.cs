using UnityEngine;

/* Clase que mueve un objeto concreto entre dos posiciones
 * 
 * Uso: Se incrusta en un gameObject y haces funcionar
 * Objetos moviles en el scene
 * 
 * */

public class MovingElement : MonoBehaviour {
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
		// turn. Example: time 2, delay 1 rests 1 s at each end and moves for 2 s each way.
		tmpPingPong = Mathf.PingPong(Time.time, tmpTimeDelay);
		
		if (tmpPingPong < tmpHalfDelay) {
			selfTransform.position = startPosition;
		}
		else if (tmpPingPong > tmpTimeHalfDelay) {
			selfTransform.position = endPosition;
		}
		else {
			// Maps the moving span to 0..1, so time must be positive.
			tmpPingPong = (tmpPingPong-tmpHalfDelay)/time;
			
			selfTransform.position = startPosition + new Vector3(tmpPositionsDiff.x*tmpPingPong,tmpPositionsDiff.y*tmpPingPong,tmpPositionsDiff.z*tmpPingPong);
		}
	}
	
	//Draw in edit window
	void OnDrawGizmos () {
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(startPosition, endPosition);
	}
}
