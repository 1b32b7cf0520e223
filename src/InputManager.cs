using UnityEngine;

/* InputManager
 * Clase que controla las entradas (acelerometros, mouse, teclado)
 * 
 *	Como en algunos moviles no se permite el dormir la pantalla, para conseguir la calibracion hay
 *	que hacer una pausa y volver a jugar. Al reanudar el juego las variables se inicializan.
 * 
 * */

public static class InputManager {
	private static Spinning spinningScript;
	
	/// <summary>
	/// Anything other than Android or iPhone counts as desktop: keyboard and mouse instead of touch
	/// and accelerometer. The value is computed once, when the class is first used.
	/// </summary>
	public static bool desktop = (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer);
	
	//Static personalizaciones sensibilidad
	//Sensibilidad baja 0.6f, normal 0.4f, alta 0.2f
	public const float sensitivityLow = 0.6f;
	public const float sensitivityNormal = 0.4f;
	public const float sensitivityHight = 0.2f;
	public static float maxDirectionX = sensitivityNormal;
	public static float maxDirectionZ = sensitivityNormal;
	
	private static float directionX = 0;
	private static float directionZ = 0;
	
	private static float initialPositionZ = 0;
	
	//Personalizaciones Escena
	private static int screenButtonsSize = 32;	//Boton Pausa y reintentar
	private static int birdPositionX;
	
	private static int helpPositionX;
	private static int helpPositionY;
	
	private static Touch touch0;
	
	public static void Awake () {
		// The default Z offset equals the normal sensitivity. setInitialPositionZ replaces it with
		// a calibrated value.
		initialPositionZ = sensitivityNormal;
		
	//Calc width to set only one time
		birdPositionX = Screen.width-screenButtonsSize;
		helpPositionX = birdPositionX;
		helpPositionY = Screen.height-screenButtonsSize;
	}
	
	public static void Start () {
		spinningScript = StaticManager.spinningScript;
		
		setSensitivity(DataManager.getSensitivity());
	}
	
	public static void setSensitivity (float val) {
		maxDirectionX = val;
		maxDirectionZ = val;
	}
	
	/// <summary>
	/// Positions are in screen pixels with the origin at bottom left. Pause is bottom left, retry
	/// is bottom right and help is top right. Returns true only when pause or retry took the press,
	/// so the caller skips the jump. A help press still returns false and also jumps.
	/// </summary>
	private static bool screenButtons (float x, float y) {
		if (y < screenButtonsSize) {
			if (x < screenButtonsSize) {
				//Izquierda abajo PAUSE
				StaticManager.gameManagerScript.OnPause();
				return true; //Para que no salte
			}
			else if (x > birdPositionX) {
				//Abajo derecha REINTENTAR
				if (StaticManager.gameManagerScript.gameType == GameType.mathematical && StaticManager.gameManagerScript.gameState == GameState.run) {
					StaticManager.mathsManager.resetCalc();
				}
				else {
					StaticManager.gameManagerScript.OnBird(); //OnRestart() sin el pajaro
				}
				return true; //Para que no salte
			}
		} else if (y > helpPositionY && x > helpPositionX) {
			StaticManager.gameManagerScript.OnHelp();
		}
		
		return false;
	}
	
	public static void Update () {
		
		if (desktop) {
			if (Input.GetKeyDown(KeyCode.Space)) {
				spinningScript.JumpTouch();
			}
			
			if (Input.GetMouseButtonDown(0)) {
				if (! screenButtons(Input.mousePosition.x, Input.mousePosition.y) && !StaticManager.gameManagerScript.paused) spinningScript.JumpTouch();
			}
		}
		else if (Input.touchCount > 0) {
			touch0 = Input.GetTouch(0);
			if (touch0.phase == TouchPhase.Began) {
				// Only the first touch is read, and only in its Began phase, so a held finger
				// jumps once.
				if (! screenButtons(touch0.position.x, touch0.position.y) && !StaticManager.gameManagerScript.paused) spinningScript.JumpTouch();
			}
		}
	}
	
	public static void FixedUpdate () {
		//Normaliza y limita la direccion
		directionX = -Mathf.Clamp(Input.acceleration.y, -maxDirectionX, maxDirectionX)/maxDirectionX;
		// The offset moves the neutral tilt. With offset 0.4 and max 0.4, a flat device (x = 0)
		// already reads 1.
		directionZ = Mathf.Clamp(Input.acceleration.x + initialPositionZ, -maxDirectionZ, maxDirectionZ)/maxDirectionZ;
	}
	
	public static void setInitialPositionZ(float position) {
		initialPositionZ = position;
	}
	
	public static float getDirectionX () {
		if (desktop) {
			return Mathf.Clamp(Input.GetAxis("Horizontal"), -maxDirectionX, maxDirectionX)/maxDirectionX;
		}
		else return directionX;
	}
	public static float getDirectionZ () {
		if (desktop) {
			return Mathf.Clamp(Input.GetAxis("Vertical"), -maxDirectionZ, maxDirectionZ)/maxDirectionZ;
		}
		else return directionZ;
	}
	
	/// <summary>
	/// The edge positions are cached from screenButtonsSize, so they must be recomputed when the
	/// size changes.
	/// </summary>
	public static void setHD() {
		screenButtonsSize = 64;
		birdPositionX = Screen.width-screenButtonsSize;
		helpPositionX = birdPositionX;
		helpPositionY = Screen.height-screenButtonsSize;
	}
}
