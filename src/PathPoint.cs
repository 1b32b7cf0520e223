using UnityEngine;

/* Clase que marca el editor como objeto de camino
 * 
 * */

public class PathPoint : MonoBehaviour {
	/// <summary>
	/// Editor marker only. A 0.25 wire sphere makes path points visible in the Scene view.
	/// </summary>
	void OnDrawGizmos () {
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, 0.25f);
	}
}
