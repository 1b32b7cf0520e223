using UnityEngine;

public class Door : MonoBehaviour {
	
	public float frecuency = 3;

	private Animation selfAnimation;
	
	private float tmpLastOpened;

	// Use this for initialization
	void Start () {
	
		selfAnimation = animation;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Replays the animation every frecuency seconds. tmpLastOpened starts at 0, so the first
		// play happens once Time.time passes frecuency.
		if(Time.time > tmpLastOpened + frecuency)
		{
			selfAnimation.Play();
			tmpLastOpened = Time.time;
		}
	}
}
