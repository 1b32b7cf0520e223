/*
 * Collectible diamond, blue when type is false and yellow when true. Touching the superSphere
 * while the game runs hides it and reports it to the game manager; restart shows it again and
 * counts it back in. In mathematical mode it neither registers for restarts nor counts itself at
 * start, and a yellow diamond ends the level through youPassed.
 */
using UnityEngine;

public class Diamond : MonoBehaviour {
	
	private ParticleEmitter selfParticleEmmiter;
		
	public bool type;
	
	private GameObject renderGameObject;
	private Spinning spinningScript;
	private GameManager gameManagerScript;
	
	public GameObject destroyPrefab;
	public GameObject particleSystem;
	
	new void Start() 
	{
		selfParticleEmmiter = particleSystem.particleEmitter;
		renderGameObject = transform.Find("Render").gameObject;
		spinningScript = StaticManager.spinningScript;
		gameManagerScript = StaticManager.gameManagerScript;
		
		if(StaticManager.gameManagerScript.gameType == GameType.survival)
			transform.parent.GetComponent<ModuleManager>().addRestartSurvival(restart);
		else if(gameManagerScript.gameType != GameType.mathematical)
		   	StaticManager.gameManagerScript.addRestart(restart);
		   	
		if(gameManagerScript.gameType != GameType.mathematical)
			restart();
	}

	void OnTriggerEnter (Collider other) 
	{	
		// Checking active stops a second trigger once collect has deactivated the object.
		if (other.tag == "superSphere" && spinningScript.isRunning() && gameObject.active)
		{
			if(destroyPrefab != null)
			{
				Instantiate (destroyPrefab, transform.position + Vector3.up, transform.rotation);
			}
			collect ();
		}	
	}

	private void collect ()
	{
		gameObject.SetActiveRecursively(false);
		
		renderGameObject.active = false;
		selfParticleEmmiter.emit = false;
		
		
		if (!type)
			gameManagerScript.collectBlueDiamond();
		else
		{
			if(gameManagerScript.gameType == GameType.mathematical)
				gameManagerScript.youPassed();
			else
				gameManagerScript.collectYellowDiamond();
		}	
	}
	
	public void restart()
	{
		gameObject.SetActiveRecursively(true);
		renderGameObject.active = true;
		selfParticleEmmiter.emit = true;
		
		// Each restart adds this diamond to the game manager's totals, so restart is what makes it
		// count in the level.
		if (!type)
			gameManagerScript.addBlueDiamond();
		else
		{
			if(gameManagerScript.gameType != GameType.mathematical)
				gameManagerScript.addYellowDiamond();
		}	
	}
	
	void OnDestroy() {
		if(StaticManager.gameManagerScript.gameType == GameType.survival)
			transform.parent.GetComponent<ModuleManager>().removeRestartSurvival(restart);
		else if(gameManagerScript.gameType != GameType.mathematical)
		   	StaticManager.gameManagerScript.removeRestart(restart);
	}
}
