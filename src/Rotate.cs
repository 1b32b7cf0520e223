using UnityEngine;

/// <summary>
/// Spins around world-up at a constant rate.
/// </summary>
public class Rotate : MonoBehaviour {

	public float spinsPerSecond = .2f;
	
	private Transform selfTransform;
	private Vector3 vector3rotate ;
	
	// Use this for initialization
	void Start () 
	{
		selfTransform = transform;
		setSpinsPerSecond(spinsPerSecond);
	}
	
	// Update is called once per frame
	void Update () 
	{
		selfTransform.Rotate(vector3rotate * Time.deltaTime);
		
	}
	
	public void setSpinsPerSecond (float spinsPerSecond)
	{
		// Degrees per second; 0.2 spins gives 72 degrees per second, one turn in 5 seconds.
		vector3rotate = Vector3.up * 360 * spinsPerSecond;
	}
}
