/*
 * Transition script that disables the shared game camera object and unloads unused assets. Once
 * the unload finishes, it collects garbage and loads GameSelection a single time.
 */
using System;
using UnityEngine;

public class GoToGameSelection : MonoBehaviour {
	private AsyncOperation freeResources;
	private bool checkFreeAssets = true;

	void Start () {
		StaticManager.gameCameraObject.SetActiveRecursively(false);
		freeResources = Resources.UnloadUnusedAssets();
	}
	
	void Update () {
		if (this.checkFreeAssets == true && this.freeResources.isDone) {
			this.checkFreeAssets = false;
			System.GC.Collect(System.GC.MaxGeneration, System.GCCollectionMode.Optimized);
			Application.LoadLevel("GameSelection");
		}
	}	
}
