/*
 * Starts unloading unused assets, then waits in Update for that to finish. When it does, it forces
 * a full garbage collection and loads the Loading scene; checkFreeAssets makes this happen once.
 */
using UnityEngine;

public class Preload : MonoBehaviour {

	private AsyncOperation freeResources;
	private bool checkFreeAssets = true;
	
	// Use this for initialization
	void Start ()
	{
		freeResources = Resources.UnloadUnusedAssets();
	}
	
	void Update ()
	{
		if(checkFreeAssets && freeResources.isDone)
		{
			checkFreeAssets = false;
			System.GC.Collect(System.GC.MaxGeneration,System.GCCollectionMode.Forced);
			Application.LoadLevel("Loading");
		}
	}
}
