/*
 * Energy pad. The first time the superSphere hits it while the spinning script is running, it adds
 * energy, plays its sound and goes dark until restart. setUsed swaps the cylinder's texture and
 * spin speed. restart is registered with the parent's ModuleManager in survival mode and with the
 * game manager otherwise, and OnDestroy removes it the same way.
 */
using UnityEngine;

public class Accelerator : MonoBehaviour {
	
	public float spinsPerSecond = 3;
	public float energy = 50;
	
	public Texture textureOn;
	public Texture textureOff;
	
	public Transform destroyPrefab;

	private bool used;
	private Transform selfTransform;
	private Material cilindroMaterial;
	private Rotate cilindroRotate;
	private Spinning spinningScript;
	private AudioSource myAudio;
	
	new void Start() 
	{
		selfTransform = transform;
		cilindroMaterial = selfTransform.Find("cilindro").GetComponent<Renderer>().material;
		cilindroRotate = selfTransform.Find("cilindro").GetComponent<Rotate>();
		spinningScript = StaticManager.spinningScript;
		myAudio = audio;
		
		if(StaticManager.gameManagerScript.gameType == GameType.survival)
			selfTransform.parent.GetComponent<ModuleManager>().addRestartSurvival(restart);
		else
			StaticManager.gameManagerScript.addRestart(restart);
			
		setUsed(false);
	}

	void OnCollisionEnter (Collision collisionInfo) 
	{	
		// The used flag makes the pad fire only once per restart. Only the first contact's
		// collider is checked.
		if (!used && collisionInfo.contacts[0].otherCollider.tag == "superSphere" && spinningScript.isRunning())
		{
			setUsed(true);
			spinningScript.AddEnergy(energy);
			myAudio.Play();
		}	
	}
	
	public void setUsed(bool used)
	{
		this.used = used;
		
		cilindroMaterial.SetTexture("_MainTex", used ? textureOff : textureOn);
		cilindroRotate.setSpinsPerSecond(used ? 0 : spinsPerSecond);
		
		// Only the switch to used spawns the effect, one unit above the pad, so the reset in Start
		// and restart does not.
		if(used && destroyPrefab != null)
		{
			Instantiate (destroyPrefab, selfTransform.position + Vector3.up, selfTransform.rotation);
		}
	}
	
	public void restart()
	{
		setUsed(false);
	}
	
	void OnDestroy() {
		if(StaticManager.gameManagerScript.gameType == GameType.survival)
			selfTransform.parent.GetComponent<ModuleManager>().removeRestartSurvival(restart);
		else
		   	StaticManager.gameManagerScript.removeRestart(restart);
	}
}
