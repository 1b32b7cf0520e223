/*
 * Builds a fixed table of surface settings keyed by floor name when an instance is created, then
 * hands them out by name. There are three themed sets (plain, jungle and lunar), each with normal,
 * oil, sand, three roughness, water and hole entries, plus entries for objects and air. Lookups
 * never throw: a null or unknown name yields default settings. The table is filled once in the
 * constructor, and nothing in this class changes it afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloorPropertiesManager {
		
	/// <summary>
	/// Keys use the default string comparer, so lookups are case-sensitive and must match the
	/// spelling here exactly, as in asphalTrelief.
	/// </summary>
	Dictionary<string, FloorProperties> floorTypes;


	/// <summary>
	/// The table is built here, so every lookup after construction is just a dictionary read.
	/// </summary>
	public FloorPropertiesManager(){
		makeFloorTypes ();
	}
	
	//Obtiene las propiedades del suelo pasado por parámetro. Si no lo encuentra las propiedades devueltas son las de asfalto
	public FloorProperties getFloorProperties(string floor){
		// Checked on its own because Dictionary.ContainsKey throws on a null key. Null and unknown
		// names both get an unmodified FloorProperties, set up the same way as asphaltNormal,
		// jungleNormal and bridgeFloor.
		if (floor == null) {
						return new FloorProperties ();
				}
		if (floorTypes.ContainsKey (floor)) {
						return floorTypes [floor];		
				}
		return new FloorProperties ();
	}
	
	
	void makeFloorTypes(){
		
		// Each floor gets a fresh FloorProperties before its fields are set, so settings from one
		// floor never carry into the next. Dictionary.Add throws on a repeated name, so any new
		// floor needs a unique key.
		floorTypes = new Dictionary<string, FloorProperties> ();
		FloorProperties properties = new FloorProperties();

		//FUNCIONES DEL SUELO
		
		//Suelo normal de asfalto
		properties = new FloorProperties ();
		// Left entirely at the FloorProperties defaults, matching what getFloorProperties returns
		// for an unknown name.
		floorTypes.Add ("asphaltNormal", properties);

		//Aceite
		properties = new FloorProperties ();
		// Drag and angular drag drop to 0 and moveForce is 10, with no vibration. lunarOil repeats
		// these values but sets lunarOilSplash instead of oilSplash.
		properties.drag = 0;
		properties.angularDrag = 0;
		properties.moveForce = 10;
		properties.oilSplash = true;
		properties.jumpForce = 0;
		floorTypes.Add ("oil", properties);

		//Arena
		properties = new FloorProperties ();
		// Both vertical and horizontal vibration are on here. jungleSand repeats every value, so a
		// change meant for both sands has to be made in both entries.
		properties.verticalVibrationActive = true;
		properties.minVibration = 0.05f;
		properties.maxVibration = 0.1f;
		properties.vibrationFrecuency = 0.01f;
		properties.vibrationProbability = 80;
		properties.drag = 10;
		properties.angularDrag = 20;
		properties.energyLoss = 5;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 10;
		properties.horizontalVibrationFrecuency = 0.2f;
		properties.horizontalVibrationProbability = 75;
		properties.jumpForce = 0;
		floorTypes.Add ("sand", properties);

		//Asfalto muy rugoso
		properties = new FloorProperties ();
		// This entry and asphalTrelief differ only in vibrationProbability, 20 here against 80
		// there. The jungle and lunar roughness entries repeat both sets value for value.
		properties.verticalVibrationActive = true;
		properties.minVibration = 0.15f;
		properties.maxVibration = 0.25f;
		properties.vibrationFrecuency = 0.03f;
		properties.vibrationProbability = 20;
		properties.drag = 6;
		properties.energyLoss = 3;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 3;
		properties.horizontalVibrationFrecuency = 0.03f;
		properties.horizontalVibrationProbability = 30;
		floorTypes.Add ("asphaltStrongRoughness", properties);

		//Asfalto poco rugoso
		properties = new FloorProperties ();
		properties.verticalVibrationActive = true;
		properties.minVibration = 0.15f;
		properties.maxVibration = 0.25f;
		properties.vibrationFrecuency = 0.03f;
		properties.vibrationProbability = 80;
		properties.drag = 6;
		properties.energyLoss = 3;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 3;
		properties.horizontalVibrationFrecuency = 0.03f;
		properties.horizontalVibrationProbability = 30;
		floorTypes.Add ("asphalTrelief", properties);

		//Asfalto normal
		properties = new FloorProperties ();
		// The mildest of the three roughness sets: vibration range 0.1-0.15, drag 3, energyLoss 2
		// and horizontal force 1, against 0.15-0.25, drag 6, energyLoss 3 and force 3 on the other
		// two.
		properties.verticalVibrationActive = true;
		properties.minVibration = 0.1f;
		properties.maxVibration = 0.15f;
		properties.vibrationFrecuency = 0.03f;
		properties.vibrationProbability = 60;
		properties.drag = 3;
		properties.energyLoss = 2;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 1;
		properties.horizontalVibrationFrecuency = 0.03f;
		properties.horizontalVibrationProbability = 30;
		floorTypes.Add ("asphaltSoftRoughness", properties);

		//Agua
		properties = new FloorProperties ();
		// The vibration range here, -0.3 to -0.2, sits below zero, which it shares only with
		// jungleOil. Drag 15 is the highest in the table. jungleWater and lunarWater repeat these
		// values exactly, including waterSplash.
		properties.verticalVibrationActive = true;
		properties.minVibration = -0.3f;
		properties.maxVibration = -0.2f;
		properties.vibrationFrecuency = 0.01f;
		properties.vibrationProbability = 100;
		properties.drag = 15;
		properties.energyLoss = 4;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 3;
		properties.horizontalVibrationFrecuency = 0.3f;
		properties.horizontalVibrationProbability = 50;
		properties.jumpForce = 2;
		properties.waterSplash= true;
		floorTypes.Add ("water", properties);

		//Precipicio
		properties = new FloorProperties ();
		// energyLoss 50000 compares with 2-5 on the other floors; jungleHole and lunarHole use the
		// same value and set nothing else.
		properties.energyLoss = 50000;
		floorTypes.Add ("asphaltHole", properties);


		//SUELOS DE JUNGLA

		//Suelo normal de jungla
		properties = new FloorProperties ();
		floorTypes.Add ("jungleNormal", properties);

		//Aceite de jungla
		properties = new FloorProperties ();
		// Unlike plain oil, this entry takes the water-style vertical vibration and jumpForce 2.
		// It adds drag 8, moveForce 50 and horizontal force 7, and sets jungleSandSplah rather
		// than an oil or water splash flag.
		properties.verticalVibrationActive = true;
		properties.minVibration = -0.3f;
		properties.maxVibration = -0.2f;
		properties.vibrationFrecuency = 0.01f;
		properties.vibrationProbability = 100;
		properties.drag = 8;
		properties.energyLoss = 4;
		properties.moveForce = 50;
		properties.jumpForce = 2;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 7;
		properties.horizontalVibrationFrecuency = 0.3f;
		properties.horizontalVibrationProbability = 50;
		properties.jungleSandSplah = true;
		floorTypes.Add ("jungleOil", properties);
		
		//Arena de jungla
		properties = new FloorProperties ();
		properties.verticalVibrationActive = true;
		properties.minVibration = 0.05f;
		properties.maxVibration = 0.1f;
		properties.vibrationFrecuency = 0.01f;
		properties.vibrationProbability = 80;
		properties.drag = 10;
		properties.angularDrag = 20;
		properties.energyLoss = 5;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 10;
		properties.horizontalVibrationFrecuency = 0.2f;
		properties.horizontalVibrationProbability = 75;
		properties.jumpForce = 0;
		floorTypes.Add ("jungleSand", properties);
		
		//Asfalto muy rugoso de jungla
		properties = new FloorProperties ();
		properties.verticalVibrationActive = true;
		properties.minVibration = 0.15f;
		properties.maxVibration = 0.25f;
		properties.vibrationFrecuency = 0.03f;
		properties.vibrationProbability = 20;
		properties.drag = 6;
		properties.energyLoss = 3;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 3;
		properties.horizontalVibrationFrecuency = 0.03f;
		properties.horizontalVibrationProbability = 30;
		floorTypes.Add ("jungleStrongRoughness", properties);
		
		//Asfalto poco rugoso de jungla
		properties = new FloorProperties ();
		properties.verticalVibrationActive = true;
		properties.minVibration = 0.15f;
		properties.maxVibration = 0.25f;
		properties.vibrationFrecuency = 0.03f;
		properties.vibrationProbability = 80;
		properties.drag = 6;
		properties.energyLoss = 3;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 3;
		properties.horizontalVibrationFrecuency = 0.03f;
		properties.horizontalVibrationProbability = 30;
		floorTypes.Add ("jungleTrelief", properties);
		
		//Asfalto normal de jungla
		properties = new FloorProperties ();
		properties.verticalVibrationActive = true;
		properties.minVibration = 0.1f;
		properties.maxVibration = 0.15f;
		properties.vibrationFrecuency = 0.03f;
		properties.vibrationProbability = 60;
		properties.drag = 3;
		properties.energyLoss = 2;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 1;
		properties.horizontalVibrationFrecuency = 0.03f;
		properties.horizontalVibrationProbability = 30;
		floorTypes.Add ("jungleSoftRoughness", properties);
		
		//Agua de jungla
		properties = new FloorProperties ();
		properties.verticalVibrationActive = true;
		properties.minVibration = -0.3f;
		properties.maxVibration = -0.2f;
		properties.vibrationFrecuency = 0.01f;
		properties.vibrationProbability = 100;
		properties.drag = 15;
		properties.energyLoss = 4;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 3;
		properties.horizontalVibrationFrecuency = 0.3f;
		properties.horizontalVibrationProbability = 50;
		properties.jumpForce = 2;
		properties.waterSplash= true;
		floorTypes.Add ("jungleWater", properties);
		
		//Precipicio de jungla
		properties = new FloorProperties ();
		properties.energyLoss = 50000;
		floorTypes.Add ("jungleHole", properties);



		//SUELOS DE LA LUNA:

		//Suelo normal de la luna
		properties = new FloorProperties ();
		// The three lunarGravityHeigth values rise 0.2, 0.4, 0.6 with lunarGravityTime 1;
		// lunarSand uses 0.6, 0.8, 1 with time 0.5.
		properties.lunarGravity = true;
		properties.lunarGravityHeigth0 = 0.2f;
		properties.lunarGravityHeigth1 = 0.4f;
		properties.lunarGravityHeigth2 = 0.6f;
		properties.lunarGravityTime = 1;
		floorTypes.Add ("lunarNormal", properties);
		
		//Aceite de la luna
		properties = new FloorProperties ();
		properties.drag = 0;
		properties.angularDrag = 0;
		properties.moveForce = 10;
		properties.lunarOilSplash = true;
		properties.jumpForce = 0;
		floorTypes.Add ("lunarOil", properties);
		
		//Arena de la luna
		properties = new FloorProperties ();
		// Same drag, angular drag, energyLoss and horizontal vibration as sand, but with no
		// vertical vibration and with lunar gravity turned on.
		properties.drag = 10;
		properties.angularDrag = 20;
		properties.energyLoss = 5;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 10;
		properties.horizontalVibrationFrecuency = 0.2f;
		properties.horizontalVibrationProbability = 75;
		properties.jumpForce = 0;
		properties.lunarGravity = true;
		properties.lunarGravityHeigth0 = 0.6f;
		properties.lunarGravityHeigth1 = 0.8f;
		properties.lunarGravityHeigth2 = 1;
		properties.lunarGravityTime = 0.5f;
		floorTypes.Add ("lunarSand", properties);
		
		//Asfalto muy rugoso de la luna
		properties = new FloorProperties ();
		// Among the lunar floors only lunarNormal and lunarSand set lunarGravity. The lunar
		// roughness, oil, water and hole entries stay the same as their plain counterparts apart
		// from the oil splash flag.
		properties.verticalVibrationActive = true;
		properties.minVibration = 0.15f;
		properties.maxVibration = 0.25f;
		properties.vibrationFrecuency = 0.03f;
		properties.vibrationProbability = 20;
		properties.drag = 6;
		properties.energyLoss = 3;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 3;
		properties.horizontalVibrationFrecuency = 0.03f;
		properties.horizontalVibrationProbability = 30;
		floorTypes.Add ("lunarStrongRoughness", properties);
		
		//Asfalto poco rugoso de la luna
		properties = new FloorProperties ();
		properties.verticalVibrationActive = true;
		properties.minVibration = 0.15f;
		properties.maxVibration = 0.25f;
		properties.vibrationFrecuency = 0.03f;
		properties.vibrationProbability = 80;
		properties.drag = 6;
		properties.energyLoss = 3;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 3;
		properties.horizontalVibrationFrecuency = 0.03f;
		properties.horizontalVibrationProbability = 30;
		floorTypes.Add ("lunarTrelief", properties);
		
		//Asfalto normal de la luna
		properties = new FloorProperties ();
		properties.verticalVibrationActive = true;
		properties.minVibration = 0.1f;
		properties.maxVibration = 0.15f;
		properties.vibrationFrecuency = 0.03f;
		properties.vibrationProbability = 60;
		properties.drag = 3;
		properties.energyLoss = 2;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 1;
		properties.horizontalVibrationFrecuency = 0.03f;
		properties.horizontalVibrationProbability = 30;
		floorTypes.Add ("lunarSoftRoughness", properties);
		
		//Agua de la luna
		properties = new FloorProperties ();
		properties.verticalVibrationActive = true;
		properties.minVibration = -0.3f;
		properties.maxVibration = -0.2f;
		properties.vibrationFrecuency = 0.01f;
		properties.vibrationProbability = 100;
		properties.drag = 15;
		properties.energyLoss = 4;
		properties.horizontalVibrationActive = true;
		properties.horizontalVibrationForce = 3;
		properties.horizontalVibrationFrecuency = 0.3f;
		properties.horizontalVibrationProbability = 50;
		properties.jumpForce = 2;
		properties.waterSplash= true;
		floorTypes.Add ("lunarWater", properties);
		
		//Precipicio de la luna
		properties = new FloorProperties ();
		properties.energyLoss = 50000;
		floorTypes.Add ("lunarHole", properties);


		//FUNCIONES DE OBJETO EXTRA
		
		properties = new FloorProperties ();
		// Of the object surfaces, bridge, speed bump, step, teleporter and vertical propulsor stay
		// at defaults. Only the platform changes angularDrag (30) and the ramp changes moveForce.
		floorTypes.Add ("bridgeFloor", properties);
		
		properties = new FloorProperties ();
		properties.angularDrag = 30;
		floorTypes.Add ("platformFloor", properties);
		
		properties = new FloorProperties ();
		// moveForce 100 is the largest in the table, against 10 on oil, 45 on air and 50 on
		// jungleOil.
		properties.moveForce = 100;
		floorTypes.Add ("rampFloor", properties);
		
		properties = new FloorProperties ();
		floorTypes.Add ("speedBumpFloor", properties);
		
		properties = new FloorProperties ();
		floorTypes.Add ("stepFloor", properties);
		
		properties = new FloorProperties ();
		floorTypes.Add ("teleporterFloor", properties);
		
		properties = new FloorProperties ();
		floorTypes.Add ("verticalPropulsorFloor", properties);

		properties = new FloorProperties ();
		// Looked up by name like any floor; jumpForce 0 and moveForce 45 are its only changes from
		// the defaults.
		properties.jumpForce = 0;
		properties.moveForce = 45;
		floorTypes.Add ("air", properties);
	}
}
