/*
 * Drives one box of the maths minigame, which shows either a number or an operator texture. When
 * the object named SuperSphere enters its trigger during a run, the box passes its value to
 * MathsManager.
 */
using UnityEngine;

/* Clase de los operadores o operandos situados en la pantalla del juego matematico
 * 
 * */

public class OperandBox : MonoBehaviour {
	public GameObject plane;
	public Texture2D[] operands;
	public Texture2D[] operators;
	
	public GameObject mathsManager;

	private int operand;
	private bool used = false;
	
	private MathsManager mathsManagerScript;
	
	/// <summary>
	/// -1 marks a number box; a value of 0 or more set in the inspector turns the box into an
	/// operator at Start.
	/// </summary>
	public int operation = -1;

	void Start () {
		mathsManagerScript = mathsManager.GetComponent<MathsManager>();
		
		if (operation > -1) {
			setOperator(operation);
		}
	}
	
	public void setOperand (int operand) {
		this.operand = operand;
		this.operation = -1;
		// Values start at 1, so value 1 uses texture 0.
		plane.renderer.material.mainTexture = operands[(operand-1)];
	}
	public void setOperator (int operation) {
		this.operand = -1;
		this.operation = operation;
		plane.renderer.material.mainTexture = operators[operation];
	}
	
	public void setUsed (bool used) {
		this.used = used;
		
		if (used) {
			// Used boxes are tinted red and free ones green.
			renderer.material.color = new Color(1f,0.5f,0.5f);
		}
		else {
			renderer.material.color = new Color(0.5f,1f,0.5f);
		}
	}
	
	private bool isOperator () {
		return (operation > -1);
	}
	
	private bool isOperand () {
		return (operand > -1);
	}
	
	void OnTriggerEnter (Collider other) {
		if( other.name == "SuperSphere" && StaticManager.spinningScript.isRunning()) {
			// A box that is already used, or one the manager refuses on its current turn, plays
			// the wrong clip instead.
			if (!used) {
				if (isOperator()) {
					if (mathsManagerScript.canUseOperator()) {
						mathsManagerScript.useOperator(operation);
						setUsed(true);
						StaticManager.buttonAudioInGame.Play();
					}
					else
						StaticManager.buttonAudioInGame.PlayOneShot(mathsManagerScript.wrong);
				}
				else {
				    // Boxes whose operation is -1 take this branch.
				    if (mathsManagerScript.canUseOperand()) {
						StaticManager.buttonAudioInGame.Play();
						
						mathsManagerScript.useOperand(operand);
						setUsed(true);
					}
					else
						StaticManager.buttonAudioInGame.PlayOneShot(mathsManagerScript.wrong);						
				}
			} else {
				StaticManager.buttonAudioInGame.PlayOneShot(mathsManagerScript.wrong);
			}
		}
	}
}
