/*
 * Randomises a cactus at start: one of four preset flower placements, a scale around 1.5, a yaw
 * around 180 degrees and a small horizontal offset. A gizmo outlines the offset area.
 */
using UnityEngine;

public class Cactus : MonoBehaviour {

	public GameObject cactusFlower;
	
	private float positionRange = 1;
	private float rotationRange = 30;
	private Vector3 scaleRange = new Vector3(0.3f, 0.5f, 0.3f);
	
	/// <summary>
	/// The three flower arrays share one random index, so they must keep equal lengths.
	/// </summary>
	private Vector3[] flowerPositions = {
		new Vector3(-0.069f, 2.306f, 0.004f),
		new Vector3(0.008f, 1.236f, 0.243f),
		new Vector3(0.432f, 1.465f, 0.2f),
		new Vector3(-0.339f, 1.176f, 0.184f)
		};
		
	private Vector3[] flowerRotations = {
		new Vector3(18.257f, 12.626f, 17.128f),
		new Vector3(54.298f, 1.344f, 34.452f),
		new Vector3(54.298f, 1.344f, 34.452f),
		new Vector3(58.399f, -3.626f, -35.984f)
		};
		
	private Vector3[] flowerScales = {
		new Vector3(0.443f, 0.443f, 0.443f),
		new Vector3(0.3f, 0.3f, 0.3f),
		new Vector3(0.3f, 0.3f, 0.3f),
		new Vector3(0.3f, 0.3f, 0.3f),
		};
	
	void OnDrawGizmos() {
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(transform.position, new Vector3(positionRange * 2, 0.1f, positionRange * 2));
	}
	
	void Start () {
	
		int randomFlower = Random.Range(0, flowerPositions.Length);
		
		cactusFlower.transform.localPosition = flowerPositions[randomFlower];
		cactusFlower.transform.localEulerAngles = flowerRotations[randomFlower];
		cactusFlower.transform.localScale = flowerScales[randomFlower];
	
		// Each axis is drawn around 1.5, so x and z fall in 1.2 to 1.8 and y in 1.0 to 2.0.
		transform.localScale = new Vector3(
			Random.Range(1.5f - scaleRange.x, 1.5f + scaleRange.x),
			Random.Range(1.5f - scaleRange.y, 1.5f + scaleRange.y),
			Random.Range(1.5f - scaleRange.z, 1.5f + scaleRange.z));
		
		transform.localEulerAngles = new Vector3(0,180 + Random.Range(-rotationRange, rotationRange), 0);
		
		// The offset is applied after the rotation, along the rotated local axes, up to one unit
		// in x and z.
		transform.Translate(Random.Range(-positionRange, positionRange), 0, Random.Range(-positionRange, positionRange));
	}
}
