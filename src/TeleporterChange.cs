/*
 * Randomises which of a module's teleporters leads onward. Every teleporter is pointed at the
 * initial teleporter, then one chosen at random is pointed at the final one. This runs once in
 * Start and again whenever the module's ModuleManager restarts for survival.
 */
using UnityEngine;

public class TeleporterChange : MonoBehaviour {
	
	public Transform[] teleporters;
	public Transform finalTeleporter;
	public Transform initialTeleporter;
	
	private Teleporter[] teleportersScripts;
	private Teleporter finalTeleporterScript;
	private Teleporter initialTeleporterScript;
	private int random;
	
	void Start () {
		transform.GetComponent<ModuleManager>().addRestartSurvival(new delegateRestartSurvival(restart));
		
		teleportersScripts = new Teleporter[teleporters.Length];
		for(int i = 0; i < teleporters.Length; i++){
			teleportersScripts[i] = teleporters[i].GetComponent<Teleporter>();
			
		}
		finalTeleporterScript = finalTeleporter.GetComponent<Teleporter>();
		initialTeleporterScript = initialTeleporter.GetComponent<Teleporter>();
		
		restart();
	}
	
	public void restart(){
		for(int i = 0; i < teleporters.Length; i++){
			teleportersScripts[i].destination = this.initialTeleporter;
			teleportersScripts[i].getDestinationScript(this.initialTeleporterScript);
		}
		// Skipped when there are no teleporters, since there is then no index to pick.
		if(teleporters.Length != 0){
			random = Random.Range(0, teleporters.Length);
			teleportersScripts[random].destination = this.finalTeleporter;
			teleportersScripts[random].getDestinationScript(this.finalTeleporterScript);
		}
	}
	
	private void OnDestroy(){
		transform.GetComponent<ModuleManager>().removeRestartSurvival(new delegateRestartSurvival(restart));
	}
}
