/*
 * Runs the arithmetic minigame. next() deals random values into the operand boxes, draws an
 * operator order and computes the target. OperandBox triggers then call useOperand and
 * useOperator, which take turns through the currentOperand/currentOperator pair. Once the last
 * slot is filled and the result matches the target, the yellow diamond restarts.
 */
using UnityEngine;

/* Clase que controla el minijuego matematico
 * 
 * */

public class MathsManager : MonoBehaviour {
	
	public GameObject yellowDiamond;
	private Diamond diamondScript;
	
	public GameObject[] operands;
	public GameObject[] operators;
	
	private int[] operationOperands;
	private int[] operationOperators;
	/// <summary>
	/// Target is evaluated strictly left to right, with no operator precedence, the same way
	/// calcTmpSolution evaluates the player's expression.
	/// </summary>
	public int operationSolution;
	private int[] usedOperands;
	private int currentOperand;
	public int[] usedOperators;
	public int currentOperator;
	public int tmpSolution;
	
	public int round = 1;

	public AudioClip wrong;
	
	void Awake() {
		StaticManager.mathsManager = this;
	}
	
	void Start () {
		StaticManager.gameManagerScript.addRestart(new delegateRestart(restart));
		
		diamondScript = yellowDiamond.GetComponent<Diamond>();
		restart();
	}
	
	public void useOperand (int operand) {
		if (canUseOperand()) {
			usedOperands[currentOperand]=operand;
			// Incrementing currentOperator, not currentOperand, is what flips the turn: after a
			// reset they are 0 and -1, so the first operand leaves both at 0 and only an operator
			// is accepted next.
			currentOperator++;
	
			calcTmpSolution();
			
			// With four operand boxes this fires once currentOperand reaches 3, meaning every slot
			// of the expression has been filled.
			if (currentOperand >= (operands.Length-1)) {
				if (tmpSolution == operationSolution) {
					diamondScript.restart();
				}
			}
		}
	}
	public void useOperator (int operation) {
		if (canUseOperator()) {
			usedOperators[currentOperator]=operation;
			// Moving currentOperand one past the operator slot makes the pair differ again, so an
			// operand is accepted next.
			currentOperand=currentOperator+1;
		}
	}
	
	public void unuseAllOperatorsButThis (GameObject go) {
		for(int a=0;a<operators.Length;a++){
			if (operators[a] != go) {
				operators[a].GetComponent<OperandBox>().setUsed(false);
			}
		}
	}
	
	public void resetCalc () {
		usedOperands = new int[4]; //No en la top class porque inicializaba a mayores y no deseaba null pointer
		currentOperand = 0;
		
		usedOperators = new int[3];
		currentOperator = -1;
		
		tmpSolution=0;
		
		for (int a=0; a<operands.Length; a++) {
			operands[a].GetComponent<OperandBox>().setUsed(false);
		}
			
		// Passing null resets every operator box, since no entry equals null.
		unuseAllOperatorsButThis(null);
		
		StaticManager.buttonAudioInGame.Play();
			
		yellowDiamond.SetActiveRecursively(false);
	}
	
	public bool canUseOperand () {
		return (! (currentOperand == currentOperator));
	}
	
	public bool canUseOperator () {
		return (currentOperator == currentOperand && currentOperator > -1);
	}
	
	private void calcTmpSolution() {
		// Folds over the operators placed so far: operands 3, 2, 4 with + then * give (3+2)*4 =
		// 20.
		tmpSolution=(usedOperands[0]);
		
		for (int a=0; a<currentOperator; a++) {
			tmpSolution=(doOperation(tmpSolution, usedOperators[a], usedOperands[a+1]));
		}
	}
	
	private int doOperation (int operand1, int operation, int operand2) {
		switch(operation){
		case 0: // +
			return operand1 + operand2;
		case 1: // -
			return operand1 - operand2;
		case 2: // *
			return operand1 * operand2;
		default:
			// Any code other than 0, 1 or 2 yields 0.
			return 0;
		}
	}
	
	public void restart() {
		// Zero because next() increments it, so a restart begins at round 1.
		round=0;
		next();
	}
	
	public void next() {
		operationOperands = new int[operands.Length];
		operationOperators = new int[operands.Length-1];
		
		int[] auxTrack = new int[operands.Length];
		int[] auxTrack2 = new int[operands.Length-1];

		round++;
		
		for(int b=0;b<operands.Length;b++){
			auxTrack[b]=b;
		}
		
		for(int b=0;b<operators.Length;b++){
			auxTrack2[b]=b;
		}
		
		for(int a=0;a<operands.Length;a++) {
			// The upper bound is exclusive, so rounds 1-5 draw 1..4, rounds 6-10 draw 1..5, and
			// from round 26 on the range stays 1..9.
			int got = Random.Range(1, 5 + Mathf.Min(5, (round-1)/5));
			operationOperands[a]=got;
			// Partial Fisher-Yates shuffle: each value goes to a random box not yet filled, and
			// the swap moves the unused index into the remaining range.
			int randomPos=Random.Range(a, operands.Length);
			operands[auxTrack[randomPos]].GetComponent<OperandBox>().setOperand(got);
			auxTrack[randomPos]=auxTrack[a];
		}
		
		operationSolution = operationOperands[0];
		for(int a=0;a<(operationOperators.Length);a++){
			// The same shuffle over operator codes, so no code is drawn twice within a round.
			int randomPos=Random.Range(a, auxTrack2.Length);
			operationOperators[a] = auxTrack2[randomPos];
			operationSolution = doOperation(operationSolution, auxTrack2[randomPos], operationOperands[a+1]);
			auxTrack2[randomPos]=auxTrack2[a];
		}
			
		resetCalc();
		yellowDiamond.SetActiveRecursively(false);
	}
	
	void OnDestroy() {
		StaticManager.gameManagerScript.removeRestart(new delegateRestart(restart));
	}
}
