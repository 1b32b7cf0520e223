/*
 * A racing collectible with three stages. Each time the superSphere tag touches it while spinning
 * runs, the game manager returns the new count. The diamond then recolours red, orange or green
 * and switches its particle emitter, or at the third hit hides itself. Restart reactivates it and
 * registers it again via addRacingDiamond.
 */
using UnityEngine;

public class RacingDiamond : MonoBehaviour 
{
	public int number = 0;
	public GameObject[] destroyPrefabs;
	public GameObject[] particleSystems;
	public GameObject renderGameObject;
	
	Spinning spinningScript;
	GameManager gameManagerScript; 
	
	private Color[] colors = {new Color(1,0,0,0.7f), new Color(1,0.5f,0,0.7f), new Color(0,1,0,0.7f)};
	
	void Start ()
	{
		spinningScript = StaticManager.spinningScript;
		gameManagerScript = StaticManager.gameManagerScript;
		gameManagerScript.addRestart(new delegateRestart(restart));
		
		restart();
	}
	
	void OnTriggerEnter (Collider other) 
	{
			
		if (other.tag == "superSphere" && spinningScript.isRunning() && gameObject.active)
			{  
				collect();
			}
	}
	
	private void collect()
    {	
    	// A result of 0 or less changes nothing. 1 or 2 recolours the diamond; 3 deactivates it.
    	int collected = gameManagerScript.collectRacingDiamond(number);
    	if(collected > 0)
    	{
    		if(collected == 3)
	    	{
	    		gameObject.SetActiveRecursively(false);
	        	renderGameObject.active = false;
	        	for(int i=0; i < particleSystems.Length; i++)
	        	{
	        		particleSystems[i].particleEmitter.emit = false;
	        	}
	    	}
	    	else
	    		setColor(collected);
        
        	// Spawns destroyPrefabs[collected - 1] one unit above the diamond. For example, the
        	// second hit spawns entry 1, if the array has at least two entries.
        	if(destroyPrefabs.Length >= collected && destroyPrefabs[collected-1] != null)
        		Instantiate(destroyPrefabs[collected-1], transform.position+Vector3.up ,transform.rotation);   
    	}
	}
	
	public void restart()
    {   
    	gameObject.SetActiveRecursively(true);

        renderGameObject.active = true;
        
        gameManagerScript.addRacingDiamond();
        setColor(0);
    }
    
    /// <summary>
    /// color must be 0 to 2 to index colors. particleSystems needs an entry at that index; only
    /// that emitter keeps emitting.
    /// </summary>
    public void setColor(int color)
    {
    	renderGameObject.renderer.material.color = colors[color];
    	for(int i=0; i < particleSystems.Length; i++)
        {
        	particleSystems[i].particleEmitter.emit = (i==color);
        }
        renderGameObject.GetComponent<EmitOnVisible>().myParticleEmitter = particleSystems[color].particleEmitter;
    }
    
    void OnDestroy()
	{
		// A new delegate for the same instance method compares equal, so this removes the one
		// added in Start.
		gameManagerScript.removeRestart(new delegateRestart(restart));
	}
}
