/*
 * Resets one track module each time survival places it ahead. Listeners registered through
 * addRestartSurvival run first, then the accelerator's energy shrinks with the survival round,
 * then the accelerator and diamond jump to random preset local positions. Start must run before
 * restartSurvival, because it caches the accelerator script, its starting energy and the survival
 * manager.
 */
using UnityEngine;

public delegate void delegateRestartSurvival();

public class ModuleManager : MonoBehaviour {
	
	//path parts
	public GameObject diamond;
	public GameObject accelerator;
	
	public Vector3[] diamondPositions;
	public Vector3[] acceleratorPositions;
	
	/// <summary>
	/// Null while no listener is registered, hence the check before invoking.
	/// </summary>
	private event delegateRestartSurvival restarts;
	public void addRestartSurvival(delegateRestartSurvival restart){
		restarts += restart;
	}
	
	public void removeRestartSurvival(delegateRestartSurvival restart){
		restarts -= restart;
	}
	
	private float initialEnergy;
	private Accelerator acceleratorScript;
	
	/*time difficult*/
	public float timePerRoundReduction = 0.5f;
	public float minimumTimePercent = 0.35f;
	
	//We use this bool variables so that if there are not available positions
	//And the next position while not be initialized.
	private bool doAcceleratorPositionChange = true;
	private bool doDiamondPositionChange = true;
	
	private SurvivalManager survivalManager;
	
	public void restartSurvival(){
		if(restarts != null){
			restarts.Invoke();
		}
		
		// Energy drops by timePerRoundReduction each round but stays between minimumTimePercent of
		// the start value and the start value. With start 10, round 4 gives 8, and round 20 gives
		// 0, which is clamped up to 3.5.
		acceleratorScript.energy = Mathf.Clamp(initialEnergy - timePerRoundReduction * survivalManager.round, initialEnergy * minimumTimePercent, initialEnergy);
		
		//Next accelerator position
		int acceleratorPosition = Random.Range(0, acceleratorPositions.Length);
		if(doAcceleratorPositionChange){
			accelerator.transform.localPosition = acceleratorPositions[acceleratorPosition];
		}	
		
		//Diamond position
		if(doDiamondPositionChange){
			diamond.transform.localPosition = diamondPositions[Random.Range(0, diamondPositions.Length)];
		}
		
	}
	
	void Start () {
		//Initial energy
		acceleratorScript = accelerator.GetComponent<Accelerator>();
		initialEnergy = acceleratorScript.energy;
		
		//Restart Variables
		survivalManager = StaticManager.survivalManager;
		if(acceleratorPositions.Length == 0){
			doAcceleratorPositionChange = false;
		}
		if(diamondPositions.Length == 0 || diamond == null){
			doDiamondPositionChange = false;
		}
		
	}
	
}
