/*
 * Stores player progress and settings in Unity PlayerPrefs through static getters and setters,
 * each building a string key and most setters calling PlayerPrefs.Save right after writing.
 * Booleans are stored as 0/1 ints, best racing times as floats defaulting to 999999, and diamond
 * counts as ints defaulting to yellowDiamondsWhenLevelNotCompleted. Switching between lite and
 * full modes copies one block of progress into SAVED_ keys and back: world 1 levels 7-12, worlds
 * 2-3, circuits 5-8, the survival record and math diamonds. Racing values are keyed by
 * StaticManager.gameManagerScript.currentLevel, so that must be set before those calls.
 */
using UnityEngine;

public static class DataManager {

	public enum AccelerometerSensibility{Low, Medium, High}
	/// <summary>
	/// Value for a level or circuit with no result; it is the default for missing keys, and the
	/// summing methods skip it. Because it is below zero, a first result of 0 diamonds still counts
	/// as higher in the keep-the-higher checks.
	/// </summary>
	public const int yellowDiamondsWhenLevelNotCompleted = -1;

	public static bool getShowHelpAtAdventure(){
		// A missing key reads as 1, so help shows until turned off; any nonzero value counts as
		// shown.
		int val = PlayerPrefs.GetInt ("SHOW_HELP_ADVENTURE", 1);
		if (val == 0) {
						return false;
				}
		return true;
	}

	public static bool getShowHelpAtRacing(){
		int val = PlayerPrefs.GetInt ("SHOW_HELP_RACING", 1);
		if (val == 0) {
			return false;
		}
		return true;
	}

	public static bool getShowHelpAtSurvival(){
		
		int val = PlayerPrefs.GetInt ("SHOW_HELP_SURVIVAL", 1);
		if (val == 0) {
			return false;
		}
		return true;
	}

	public static bool getShowHelpAtMaths(){
		int val = PlayerPrefs.GetInt ("SHOW_HELP_MATHS", 1);
		if (val == 0) {
			return false;
		}
		return true;
	}

	public static void setShowHelpAtAdventure(bool val){
		if(val){
			PlayerPrefs.SetInt ("SHOW_HELP_ADVENTURE", 1);
		}
		else{
			PlayerPrefs.SetInt("SHOW_HELP_ADVENTURE", 0);
		}
		PlayerPrefs.Save ();
	}


	public static void setShowHelpAtRacing(bool val){
		if(val){
			PlayerPrefs.SetInt ("SHOW_HELP_RACING", 1);
		}
		else{
			PlayerPrefs.SetInt("SHOW_HELP_RACING", 0);
		}
		PlayerPrefs.Save ();
	}

	public static void setShowHelpAtSurvival(bool val){
		if(val){
			PlayerPrefs.SetInt ("SHOW_HELP_SURVIVAL", 1);
		}
		else{

			PlayerPrefs.SetInt("SHOW_HELP_SURVIVAL", 0);

		}

	}

	public static void setShowHelpAtMaths(bool val){
		if(val){
			PlayerPrefs.SetInt ("SHOW_HELP_MATHS", 1);
		}
		else{
			PlayerPrefs.SetInt("SHOW_HELP_MATHS", 0);
		
		}
		PlayerPrefs.Save ();
	}

	public static bool showPurchaseManager(){
				int val = PlayerPrefs.GetInt ("SHOW_PURCHASE_MANGER", 0);
		if (val == 0) {
						return false;
				}
		return true;
	}

	public static void changeShowPurchaseManager(){
		// Toggles from the current state: a stored 0 or missing key becomes 1, and any nonzero
		// value becomes 0.
		if (showPurchaseManager()) {
			PlayerPrefs.SetInt ("SHOW_PURCHASE_MANGER", 0);
		} else {
			PlayerPrefs.SetInt ("SHOW_PURCHASE_MANGER", 1);

				}
		PlayerPrefs.Save ();
	}

	//TEST VALUES
	public static bool playSetTest(){
		int val = PlayerPrefs.GetInt ("PLAY_SET", 0);
		if (val == 0) {
						return false;
				}
		// One-shot flag: a set PLAY_SET returns true once and is cleared first, so the next call
		// returns false until preparePlayTest sets it again.
		PlayerPrefs.SetInt ("PLAY_SET", 0);
		PlayerPrefs.Save ();
		return true;
	}

	public static void preparePlayTest(){


		PlayerPrefs.SetInt ("PLAY_SET", 1);
		PlayerPrefs.Save ();
	}

	//Lite version
	public static bool liteVersion(){
		// A missing key reads as 1, so a fresh install reports lite until setFullVersion stores 0.
		int val= PlayerPrefs.GetInt ("LITE_VERSION", 1);
		if (val == 0) {

			return false;
		}
		return true;
	}

	public static bool onceFullVersion(){
		// This class only ever writes 1 here, so once setFullVersion runs it stays true even after
		// setLiteVersion.
		int val= PlayerPrefs.GetInt ("ONCE_FULL_VERSION", 0);
		if (val == 0) {
			return false;
		}
				return true;
	}

	public static  void setFullVersion(){
		// Restoring only while still lite stops a repeated call from overwriting live progress
		// with the older SAVED_ copies. With no SAVED_ keys present, the restore writes the
		// defaults instead: -1 level diamonds, 999999 times and 0 for the other values.
		if (liteVersion ()) {
			restoreFullDiamonds ();
		}
		PlayerPrefs.SetInt ("LITE_VERSION", 0);
		PlayerPrefs.SetInt ("ONCE_FULL_VERSION", 1);
		PlayerPrefs.Save ();

	}

	public static void setLiteVersion(){
		// saveFullDiamonds must run before eraseFullDiamonds, otherwise the SAVED_ copies would
		// hold the reset values and setFullVersion could not bring progress back.
		PlayerPrefs.SetInt ("LITE_VERSION", 1);
		saveFullDiamonds ();
		eraseFullDiamonds ();
		PlayerPrefs.Save ();
	}

	private static void eraseFullDiamonds(){
		
		// World 1 levels 1-6 are not touched, so they keep their values in both modes. Circuits
		// 5-8 below likewise pair with getHalfRacingDiamonds, which sums circuits 1-4.
		for (int i = 7; i <= 12; i++) {
			PlayerPrefs.SetInt ("YELLOW_DIAMONDS_WORLD_" + 1 + "_LEVEL_" + i, DataManager.yellowDiamondsWhenLevelNotCompleted);
		}
		for (int i = 1; i <= 12; i++) {
			PlayerPrefs.SetInt ("YELLOW_DIAMONDS_WORLD_" + 2 + "_LEVEL_" + i, DataManager.yellowDiamondsWhenLevelNotCompleted);
		}
		for (int i = 1; i <= 12; i++) {
			PlayerPrefs.SetInt ("YELLOW_DIAMONDS_WORLD_" + 3 + "_LEVEL_" + i, DataManager.yellowDiamondsWhenLevelNotCompleted);
		}
		
		for (int a = 5; a <= 8; a++) {
			PlayerPrefs.SetFloat ("RACING_BEST_C" + a, 999999f);
			resetRacingDiamonds(a);
		}
		resetSurvivalRecord ();
		resetMathDiamonds ();
		PlayerPrefs.Save ();
	}

	private static void saveFullDiamonds(){
		PlayerPrefs.SetInt ("SAVED_FULL", 1);
		// Copies exactly the key ranges that eraseFullDiamonds resets, each into a key with a
		// SAVED_ prefix, using the same defaults for missing live keys.
		for (int i = 7; i <= 12; i++) {
			int val=PlayerPrefs.GetInt ("YELLOW_DIAMONDS_WORLD_" + 1 + "_LEVEL_" + i, DataManager.yellowDiamondsWhenLevelNotCompleted);
			PlayerPrefs.SetInt ("SAVED_YELLOW_DIAMONDS_WORLD_" + 1 + "_LEVEL_" + i,val);
		}
		
		for (int i = 1; i <= 12; i++) {
			int val=PlayerPrefs.GetInt ("YELLOW_DIAMONDS_WORLD_" + 2 + "_LEVEL_" + i, DataManager.yellowDiamondsWhenLevelNotCompleted);
			PlayerPrefs.SetInt ("SAVED_YELLOW_DIAMONDS_WORLD_" + 2 + "_LEVEL_" + i,val);
		}
		
		for (int i = 1; i <= 12; i++) {
			int val=PlayerPrefs.GetInt ("YELLOW_DIAMONDS_WORLD_" + 3 + "_LEVEL_" + i, DataManager.yellowDiamondsWhenLevelNotCompleted);
			PlayerPrefs.SetInt ("SAVED_YELLOW_DIAMONDS_WORLD_" + 3 + "_LEVEL_" + i,val);
		}
		
		for (int a = 5; a <= 8; a++) {
			float val = PlayerPrefs.GetFloat ("RACING_BEST_C" + a, 999999f);
			PlayerPrefs.SetFloat ("SAVED_RACING_BEST_C" + a, val);
			int val1= PlayerPrefs.GetInt ("RACING_DIAMONDS_C" + a, DataManager.yellowDiamondsWhenLevelNotCompleted);
			PlayerPrefs.SetInt ("SAVED_RACING_DIAMONDS_C" + a, val1);
		}
		int val9 = PlayerPrefs.GetInt ("SURVIVAL_RECORD", 0);
		PlayerPrefs.SetInt ("SAVED_SURVIVAL_RECORD", val9);
		int val10= PlayerPrefs.GetInt ("MATH_DIAMONDS", 0);
		PlayerPrefs.SetInt ("SAVED_MATH_DIAMONDS", val10);
		PlayerPrefs.Save ();
	}

	public static void restoreFullDiamonds(){
		for (int i = 7; i <= 12; i++) {
			PlayerPrefs.SetInt ("YELLOW_DIAMONDS_WORLD_" + 1 + "_LEVEL_" + i, PlayerPrefs.GetInt ("SAVED_YELLOW_DIAMONDS_WORLD_" + 1 + "_LEVEL_" + i, DataManager.yellowDiamondsWhenLevelNotCompleted));
		}
		
		for (int i = 1; i <= 12; i++) {
			PlayerPrefs.SetInt ("YELLOW_DIAMONDS_WORLD_" + 2 + "_LEVEL_" + i, PlayerPrefs.GetInt ("SAVED_YELLOW_DIAMONDS_WORLD_" + 2 + "_LEVEL_" + i, DataManager.yellowDiamondsWhenLevelNotCompleted));
		}
		
		for (int i = 1; i <= 12; i++) {
			PlayerPrefs.SetInt ("YELLOW_DIAMONDS_WORLD_" + 3 + "_LEVEL_" + i, PlayerPrefs.GetInt ("SAVED_YELLOW_DIAMONDS_WORLD_" + 3 + "_LEVEL_" + i, DataManager.yellowDiamondsWhenLevelNotCompleted));
		}
		
		for (int a = 5; a <= 8; a++) {
			PlayerPrefs.SetFloat ("RACING_BEST_C" + a, PlayerPrefs.GetFloat ("SAVED_RACING_BEST_C" + a, 999999f));
			PlayerPrefs.SetInt ("RACING_DIAMONDS_C" + a, PlayerPrefs.GetInt ("SAVED_RACING_DIAMONDS_C" + a,0));
		}
		
		PlayerPrefs.SetInt ("SURVIVAL_RECORD", PlayerPrefs.GetInt ("SAVED_SURVIVAL_RECORD", 0));
		PlayerPrefs.SetInt ("MATH_DIAMONDS", PlayerPrefs.GetInt ("SAVED_MATH_DIAMONDS", 0));
		PlayerPrefs.Save ();
	}

	//Diamonds in maths
	public static  int getMathDiamonds(){
		int val = PlayerPrefs.GetInt ("MATH_DIAMONDS", 0);
		return val;
	}
	
	public static void setMathDiamonds(int diamonds){
		PlayerPrefs.SetInt ("MATH_DIAMONDS", diamonds);
		PlayerPrefs.Save ();
	}

	public static void resetMathDiamonds(){
		PlayerPrefs.SetInt ("MATH_DIAMONDS", 0);
		PlayerPrefs.Save ();
	}

	// Selected spin

	public static int getSelectedSpin(){
		int val = PlayerPrefs.GetInt ("SELECTED_SPIN", 2);
		return val;
	}

	public static void setSelectedSpin(int spin){
		PlayerPrefs.SetInt ("SELECTED_SPIN", spin);
		PlayerPrefs.Save ();
	}


	//Record de survival
	public static int getSurvivalRecord(){
		int val = PlayerPrefs.GetInt ("SURVIVAL_RECORD", 0);
		return val;
		}


	public static void setSurvivalRecord(int record){
		PlayerPrefs.SetInt ("SURVIVAL_RECORD", record);
		PlayerPrefs.Save ();
	}

	public static void resetSurvivalRecord(){
		PlayerPrefs.SetInt ("SURVIVAL_RECORD", 0);
		PlayerPrefs.Save ();
	}
	
	public static void setRacingBest(float time){
		// Keeps the lowest time for the current circuit. Stored 42.5 with time 40.1 saves 40.1;
		// time 45 writes nothing. With no stored time, any time below 999999 is saved.
		float value = PlayerPrefs.GetFloat ("RACING_BEST_C"+StaticManager.gameManagerScript.currentLevel, 999999f);
		if (time < value) {
			PlayerPrefs.SetFloat ("RACING_BEST_C"+StaticManager.gameManagerScript.currentLevel, time);
			PlayerPrefs.Save ();
		}
	}

	public static float getRacingBest(){
			return PlayerPrefs.GetFloat ("RACING_BEST_C"+StaticManager.gameManagerScript.currentLevel, 999999f);
	}

	public static void resetRacing(){
		// Covers circuits 1-8, unlike the lite-mode erase, which touches only 5-8.
		for (int i = 1; i <= 8; i++) {
						PlayerPrefs.SetFloat ("RACING_BEST_C" + i, 999999f);
						resetRacingDiamonds (i);
				}
				
				PlayerPrefs.Save ();
		}

	public static void setRacingDiamonds(int diamonds){
		// Keeps the higher count for the current circuit; an unplayed circuit reads -1, so a first
		// result of 0 is stored.
		int val = getRacingDiamonds (StaticManager.gameManagerScript.currentLevel);
		if (val< diamonds) {
			PlayerPrefs.SetInt ("RACING_DIAMONDS_C" + StaticManager.gameManagerScript.currentLevel, diamonds);
			PlayerPrefs.Save ();
		}
	}

	public static int getRacingDiamonds(int circuit){
		return PlayerPrefs.GetInt ("RACING_DIAMONDS_C"+circuit, yellowDiamondsWhenLevelNotCompleted);
	}

	public static void resetRacingDiamonds(int circuit){
		PlayerPrefs.SetInt ("RACING_DIAMONDS_C"+circuit, yellowDiamondsWhenLevelNotCompleted);
		PlayerPrefs.Save ();
	}

	public static int getAllRacingDiamonds(){
		int total = 0;
		int circuitVal = 0;
		// Sums circuits 1-8, skipping -1; for example 3, 2 and six circuits at -1 give 5.
		for (int i = 1; i <= 8; i++) {
			circuitVal = getRacingDiamonds(i);
			if(circuitVal != yellowDiamondsWhenLevelNotCompleted){
				total+=circuitVal;
			}
		}
		return total;
	}

	public static int getHalfRacingDiamonds(){
		int total = 0;
		int circuitVal = 0;
		for (int i = 1; i <= 4; i++) {
			circuitVal = getRacingDiamonds(i);
			if(circuitVal != yellowDiamondsWhenLevelNotCompleted){
				total+=circuitVal;
			}
		}
		return total;
	}

	public static int getCollectedYellowDiamonds(int world, int level){
		// In test mode every level reports 3 when not lite, while in lite only world 1 levels 1-6
		// do. For example, lite with world 2 level 1 falls through to the stored value. The lite
		// check reads gameManagerScript.liteVersion, not the LITE_VERSION key.
		if (StaticManager.gameManagerScript.testMode) {
						if (!StaticManager.gameManagerScript.liteVersion || (level <= 6 && world==1)) {
								return 3;
						}
				}
		int val = PlayerPrefs.GetInt ("YELLOW_DIAMONDS_WORLD_" + world + "_LEVEL_" + level, yellowDiamondsWhenLevelNotCompleted);
				return val;
	}

	public static void setCollectedYellowDiamonds(int world, int level, int yellowDiamonds){
		// Writes only a higher count and never in test mode. The comparison goes through the
		// getter, so an empty key's -1 lets 0 or more be saved.
		if (yellowDiamonds > getCollectedYellowDiamonds(world, level) && !StaticManager.gameManagerScript.testMode) {
			PlayerPrefs.SetInt ("YELLOW_DIAMONDS_WORLD_" + world + "_LEVEL_" + level, yellowDiamonds);
			PlayerPrefs.Save ();
		}
	}
	
	public static void setSensitivity(float val){
		PlayerPrefs.SetFloat ("SENSITIVITY", val);
		PlayerPrefs.Save ();
		
	}
	public static float getSensitivity(){
		return PlayerPrefs.GetFloat ("SENSITIVITY", InputManager.sensitivityNormal);
	}
	
	public static void setMusic(bool music){
		if (music) {
			PlayerPrefs.SetInt ("MUSIC", 1);
		} else {
			PlayerPrefs.SetInt ("MUSIC", 0);
		}
		PlayerPrefs.Save ();
	}
	
	public static bool getMusic(){
		// Only an exact 1 counts as on, unlike the help getters, which accept any nonzero value; a
		// missing key reads as 1. getBanners follows the same rule.
		int val = PlayerPrefs.GetInt ("MUSIC", 1);
		if (val == 1) {
			return true;
		} else {

			return false;	
		}
	}

	
	public static void setBanners(bool banners){
		if (banners) {
			PlayerPrefs.SetInt ("BANNERS", 1);
		} else {
			PlayerPrefs.SetInt ("BANNERS", 0);
		}
		PlayerPrefs.Save ();
	}
	
	public static bool getBanners(){
		int val = PlayerPrefs.GetInt ("BANNERS", 1);
		if (val == 1) {
			return true;
		} else {
			
			return false;
		}
	}

	public static void resetYellowDiamonds(){
		// Resets all 36 level keys (3 worlds by 12 levels), including world 1 levels 1-6, which
		// the lite-mode erase leaves alone.
		for (int i = 1; i <= 3; i++) {
			for (int j = 1; j <= 12; j++) {
				PlayerPrefs.SetInt ("YELLOW_DIAMONDS_WORLD_" + i + "_LEVEL_" + j, DataManager.yellowDiamondsWhenLevelNotCompleted);
			}
		}
		PlayerPrefs.Save ();
		
	}

	public static int getYellowDiamondsWorld(int world){
		int total = 0;
		int collectedDiamonds = 0;
		// Sums levels 1-12 of one world, skipping -1. The test-mode override applies here too, so
		// a non-lite world in test mode totals 36.
		for (int i = 1; i<=12; i++) {
			collectedDiamonds = getCollectedYellowDiamonds(world, i);
			if(collectedDiamonds != yellowDiamondsWhenLevelNotCompleted){
				total+=collectedDiamonds;
			}
		}
		return total;
	}

	
	public static float getRecord(string level, int diamonds){
		// Key example: level W1L3 with 2 diamonds gives RECORD_LEVEL_W1L3_DIAMONDS2; a missing
		// record reads as 0.
		float val = PlayerPrefs.GetFloat ("RECORD_LEVEL_"+level+"_DIAMONDS"+diamonds, 0);
		return val;
	}
	
	public static float getAverage(string level, int diamonds){
		float val = PlayerPrefs.GetFloat ("AVERAGE_LEVEL_"+level+"_DIAMONDS"+diamonds, 0);
		return val;
	}
	
	public static int getCompleted(string level, int diamonds){
		int val = PlayerPrefs.GetInt ("COMPLETED_LEVEL_"+level+"_DIAMONDS"+diamonds, 0);
		return val;
	}
	
	public static void setRecord(string level, int diamonds, float val){
		PlayerPrefs.SetFloat ("RECORD_LEVEL_"+level+"_DIAMONDS"+diamonds, val);
		PlayerPrefs.Save ();
	}
	
	public static void setAverage(string level, int diamonds, float val){
		PlayerPrefs.SetFloat ("AVERAGE_LEVEL_"+level+"_DIAMONDS"+diamonds, val);
		PlayerPrefs.Save ();
	}
	
	public static void setCompleted(string level, int diamonds, int val){
		PlayerPrefs.SetInt ("COMPLETED_LEVEL_"+level+"_DIAMONDS"+diamonds, val);
		PlayerPrefs.Save ();
	}

	public static void setNewCompleted(string level, int diamonds, float energy){
		
		// A stored 0 means no record yet, so the first energy is always saved; after that only a
		// lower energy replaces it. For example, record 0 with energy 7 stores 7, then energy 9
		// leaves 7.
		if (energy < getRecord(level, diamonds) || getRecord(level, diamonds)==0) {
			setRecord(level, diamonds,energy);
		}
		
		// The running mean uses the old count, so setCompleted must stay after this line. For
		// example, mean 10 over 2 runs plus energy 16 gives (10*2+16)/3 = 12, and the count
		// becomes 3.
		setAverage(level, diamonds, (getAverage(level, diamonds)*getCompleted(level, diamonds)+energy)/(getCompleted(level, diamonds)+1));
		setCompleted(level, diamonds, getCompleted(level, diamonds)+1);
	}
	
	
	public static void resetTestingValues(){
		// Clears 144 combinations: 3 worlds by 12 levels by diamond counts 0-3, using
		// W<world>L<level> strings. Each setter calls Save on its own.
		for (int i = 1; i <= 3; i++) {
			for (int j = 1; j <= 12; j++) {
				for(int k =0; k<=3;k++){
					setRecord("W"+i+"L"+j, k, 0);
					setAverage("W"+i+"L"+j, k, 0);
					setCompleted("W"+i+"L"+j, k, 0);
				}
			}
		}
	}
	
}
