/*
 * Builds the endless survival track by recycling a fixed pool of floor and module pairs. Each
 * detector hit calls nextModule, which moves a randomly chosen free pair 60 units past the
 * previous one and resets its module. Once three pairs are in use, the oldest returns to the pool
 * and one of three side-plane pairs leaps forward. restart, registered with the game manager,
 * returns every pair to the pool and puts all positions, counters and the detector back at their
 * starting values.
 */
using UnityEngine;
using System.Collections;

public class SurvivalManager : MonoBehaviour {	
	
	//survival detector
	public GameObject survivalDetector;
	private Transform survivalDetectorTransform;
	private GameObject nextModuleGameObject;
	
	//floors
	public GameObject[] floors;
	private Transform[] floorsTransform;
	private float[] floorsInitialPosition;
	
	//modules	
	public GameObject[] modules;
	private Transform[] modulesTransform;
	private float[] modulesInitialPosition;

	//paramenters for new module
	private ModuleManager[] moduleManagers;
	private int randomModule;
	private int randomPosition;
	private int nextModulePosition = 102;
	public int round;
	
	//Random
	public System.Collections.ArrayList available = new System.Collections.ArrayList();
	/// <summary>
	/// available holds the indices of pairs free to place; used holds placed pairs in placement
	/// order, so the oldest dequeues first.
	/// </summary>
	public System.Collections.Queue used = new System.Collections.Queue();

	
	private void Awake () {
		StaticManager.survivalManager = this;
	}
	
	void Start () {
		survivalDetectorTransform = survivalDetector.transform;
	
		StaticManager.gameManagerScript.addRestart(new delegateRestart(restart));
		
		
		//Init
		for(int i = 0; i < floors.Length; i++){
			available.Add (i);
		}
		floorsTransform = new Transform[floors.Length];
		floorsInitialPosition = new float[floors.Length];
		
		modulesTransform = new Transform[floors.Length];
		modulesInitialPosition = new float[floors.Length];
		
		moduleManagers = new ModuleManager[floors.Length];
		
		for(int i = 0; i < floors.Length; i++){
			floorsTransform[i] = floors[i].transform;
			floorsInitialPosition[i] = floorsTransform[i].position.z;
			
			modulesTransform[i] = modules[i].transform;
			modulesInitialPosition[i] = modulesTransform[i].position.z;
			
			moduleManagers[i] = modules[i].GetComponent<ModuleManager>();
		}
		
		//Init paths
		planesDownTransform = new Transform[3];
		planesDownInitialPosition = new float[3];
		
		planesUpTransform = new Transform[3];
		planesUpInitialPosition = new float[3];
		
		for(int i = 0; i < 3; i++){
			planesDownTransform[i] = planesDown[i].transform;
			planesDownInitialPosition[i] = planesDownTransform[i].position.x;
			
			planesUpTransform[i] = planesUp[i].transform;
			planesUpInitialPosition[i] = planesUpTransform[i].position.x;
		}
		
	}
		
	public void nextModule(){
		//Random module
		randomPosition = Random.Range(0, available.Count);
		// available must not be empty here. Because three pairs stay in use after every call,
		// floors needs at least four entries.
		randomModule = (int) available[randomPosition];
		available.Remove(randomModule);
		used.Enqueue(randomModule);
		
		floorsTransform[randomModule].position = new Vector3(nextModulePosition, 0, 0);
		moduleManagers[randomModule].restartSurvival();
		modulesTransform[randomModule].position = new Vector3(nextModulePosition, 0, 0);
		
		//Recycle paths
		if(used.Count == 4){
			// used reaches 4 only right after a placement, so three pairs stay placed. Each of the
			// three plane pairs moves 180, three module lengths of 60, once every three calls,
			// which keeps pace with the modules.
			available.Add(used.Dequeue());
			
			this.planesDownTransform[planesCounter].position = new Vector3(this.planesDownTransform[planesCounter].position.x + 180, this.planesDownTransform[planesCounter].position.y, this.planesDownTransform[planesCounter].position.z);
			this.planesUpTransform[planesCounter].position = new Vector3(this.planesUpTransform[planesCounter].position.x + 180, this.planesUpTransform[planesCounter].position.y, this.planesUpTransform[planesCounter].position.z);
			
			this.planesCounter = (this.planesCounter + 1) % 3;
		}
		
		// Starting from 102, placements land at 102, 162 and 222. round counts them and feeds
		// ModuleManager's energy reduction.
		nextModulePosition += 60;
		round++;
	}
	
	//Clean a reset vars
	public void restart(){

		//Available modules		
		while(used.Count != 0){
			available.Add(used.Dequeue());
		}	
		
		//Positions
		for(int i = 0; i < floorsTransform.Length; i++){
			floorsTransform[i].position = new Vector3(0, 0, floorsInitialPosition[i]);
			modulesTransform[i].position = new Vector3(0, 0, modulesInitialPosition[i]);
		}
		
		//Survival detector
		for(int i = 0; i < 3; i++){
			planesDownTransform[i].position = new Vector3(planesDownInitialPosition[i], planesDownTransform[i].position.y, planesDownTransform[i].position.z);
			planesUpTransform[i].position = new Vector3(planesUpInitialPosition[i], planesUpTransform[i].position.y, planesUpTransform[i].position.z);
		}
		planesCounter = 0;
		survivalDetectorTransform.position = new Vector3(50, survivalDetectorTransform.position.y, survivalDetectorTransform.position.z);
		// Must be reset before the detector's positionX is derived from it below, giving 102 + 30
		// = 132, the detector's own default.
		nextModulePosition = 102;
		
		survivalDetector.GetComponent<SurvivalDetector>().positionX = nextModulePosition + 30;
		
		//Other variables
		round = 0;
		
	}
	
	void OnDestroy(){
		// A new delegate for the same object and method compares equal, so this removes the one
		// added in Start.
		StaticManager.gameManagerScript.removeRestart(new delegateRestart(restart));
	}
	
	//These gameObjects have to be fixed in position
	public GameObject[] planesDown;
	private Transform[] planesDownTransform;
	private float[] planesDownInitialPosition;
	public GameObject[] planesUp;
	private Transform[] planesUpTransform;
	private float[] planesUpInitialPosition;
	/// <summary>
	/// Index of the plane pair to move next, cycling through 0, 1 and 2.
	/// </summary>
	private int planesCounter;
	
}
