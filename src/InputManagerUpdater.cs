using UnityEngine;

/* Clase que inicializa InputManager para no llamar a sus funciones desde estaticos
 * 
 * */

public class InputManagerUpdater : MonoBehaviour {
	void Awake () {
		InputManager.Awake();
	}
	
	void Start () {
		InputManager.Start();
	}
	
	void Update () {
		// In the render state input is not forwarded. On Android, Escape quits.
		if (StaticManager.gameManagerScript.gameState == GameState.render) {
			if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape)) {
				Application.Quit();
			}
		}
		else InputManager.Update();
	}
	
	void FixedUpdate () {
		InputManager.FixedUpdate();
	}
}
