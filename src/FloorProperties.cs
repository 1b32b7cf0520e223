/*
 * Holds one floor's tuning for the ball: vertical and horizontal vibration, energy loss, drag,
 * movement and jump forces, splash flags and lunar gravity heights. Field initializers supply the
 * defaults, and other code reads and sets the public fields.
 */
using UnityEngine;

public class FloorProperties
{
	public bool verticalVibrationActive;
	public float minVibration;
	public float maxVibration;
	public int vibrationProbability;
	public float vibrationFrecuency=1000;
	
	public bool horizontalVibrationActive;
	public float horizontalVibrationForce;
	public float horizontalVibrationProbability;
	public float horizontalVibrationFrecuency=1000;
	
	public float energyLoss=1;
	public float drag=0.5f;
	public float angularDrag=5;
	public float moveForce=90;
	public float jumpForce=10;
	
	public bool waterSplash=false;
	public bool oilSplash=false;
	public bool lunarOilSplash=false;
	public bool jungleSandSplah=false;
	
	public bool lunarGravity=false;
	public float lunarGravityTime=1;
	public float lunarGravityHeigth0;
	public float lunarGravityHeigth1;
	public float lunarGravityHeigth2;
}
