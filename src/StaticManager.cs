/*
 * Static fields shared across scenes that give every script one reference to the game manager,
 * spinning top, ball, cameras, light, managers and audio sources. No field is checked, so each
 * stays null until some script assigns it. The host itself reads the game manager, the spinning
 * script and the ball's object and rigidbody.
 */
using UnityEngine;

/// <summary>
/// Shared references that the scripts publish in their Awake and read in their Start.
/// </summary>
public static class StaticManager {
	public static GameManager gameManagerScript;
	public static Spinning spinningScript;
	
	public static GameObject superSphereGameObject;
	public static Rigidbody superSphereRigidbody;
	public static Transform superSphereTransform;
	public static SuperSphere superSphereScript;
	public static Transform spinModelTransform;
	
	public static GameCamera gameCameraScript;
	public static GameObject gameCameraObject;
	public static LaunchPattern launchPattern;
	public static MathsManager mathsManager;
	public static SurvivalManager survivalManager;
	public static PurchaseManager purchaseManager;
	public static Light gameLight;
	
	public static AudioSource buttonAudioMenu;
	public static AudioSource buttonAudioInGame;
	public static AudioSource winAudio;
	public static AudioSource menuAudio;
	public static AudioSource youLoseAudio;
	public static AudioSource youPassAudio;
	public static AudioSource yellowDiamondAudio;
	public static AudioSource spinningAudio;
}
