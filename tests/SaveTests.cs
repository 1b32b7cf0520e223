/*
 * Checks what the game writes to PlayerPrefs as levels are passed and purchases are answered, and
 * what it reads back. PassLevel launches the level already opened, touches the given yellow
 * diamonds and both blue ones, and waits for the end screen, so it must follow Level or a restart
 * or next press that ends in launch. One test points PLAYERPREFS_FILE at a temporary file and
 * starts the host twice to read the progress back.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Saved progress and the rules it rests on.
public class SaveTests : GameTest
{
	void PassLevel(params string[] yellows)
	{
		Launch();
		Touch(yellows);
		Touch("BlueDiamond1", "BlueDiamond2");
		Run("seconds 6");
	}

	[Fact]
	public void ProgressSurvivesARestartOfTheProgram()
	{
		// A fresh file name per run; the finally block clears the variable and deletes the file
		// even when a check fails.
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
		try
		{
			Host.Start();
			Level(1, 1);
			PassLevel("YellowDiamond1");
			Host.Start();
			Menu();
			Assert.True(Game.settingsMusic);
			Game.loadWorld(1);
			Run("frames 2");
			Assert.False(Script<LevelSelection>().levelLocked[1]);
			Assert.Equal(1, PlayerPrefs.GetInt("YELLOW_DIAMONDS_WORLD_1_LEVEL_1", 0));
		}
		finally
		{
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
			File.Delete(file);
		}
	}

	[Fact]
	public void YellowDiamondsAreSavedOnlyWhenBetter()
	{
		Level(1, 1);
		PassLevel("YellowDiamond1", "YellowDiamond2");
		Press("restartStyle");
		Run("seconds 1.5");
		// A replay with one yellow diamond keeps the better 2; level 2 passed with none still
		// stores 0, which the -5 default shows.
		PassLevel("YellowDiamond3");
		Assert.Equal(2, PlayerPrefs.GetInt("YELLOW_DIAMONDS_WORLD_1_LEVEL_1", 0));
		Press("nextStyle");
		Run("seconds 3");
		PassLevel();
		Assert.Equal(0, PlayerPrefs.GetInt("YELLOW_DIAMONDS_WORLD_1_LEVEL_2", -5));
		Assert.Equal(2, DataManager.getYellowDiamondsWorld(1));
		Game.loadWorld(1);
		Run("frames 2");
		Assert.False(Script<LevelSelection>().levelLocked[2]);
		Assert.True(Script<LevelSelection>().levelLocked[3]);
	}

	[Fact]
	public void UnlockHintsFollowTheWorldTotal()
	{
		// Levels 2 to 7 give 18, so level 1 with 1, 2 and 3 yellows makes totals of 19, 20 and 21,
		// and each pass prints the hint for the next target.
		for (int level = 2; level <= 7; level++) PlayerPrefs.SetInt("YELLOW_DIAMONDS_WORLD_1_LEVEL_" + level, 3);
		Level(1, 1);
		PassLevel("YellowDiamond1");
		Assert.Contains("info \"Get 20 yellow diamonds to unlock the Survival minigame.\"", lines);
		Press("restartStyle");
		Run("seconds 1.5");
		PassLevel("YellowDiamond1", "YellowDiamond2");
		Assert.Contains("info \"You have unlocked the Survival minigame.\"", lines);
		Press("restartStyle");
		Run("seconds 1.5");
		PassLevel("YellowDiamond1", "YellowDiamond2", "YellowDiamond3");
		Assert.Contains("info \"Get 30 yellow diamonds to unlock the Jungle world.\"", lines);
	}

	[Fact]
	public void OnlyATestsOwnCallMakesThePurchaseSucceedAndUnlicensedFullGoesBackToLite()
	{
		Menu();
		Buy(PurchaseResponse.Succeeded);
		Assert.Contains("info \"Purchase succeeded. Thank you!\"", lines);
		Assert.False(Game.liteVersion);
		Assert.Equal(0, PlayerPrefs.GetInt("LITE_VERSION", 1));
		Assert.Equal("Credits", Scene);
		PlayerPrefs.SetInt("YELLOW_DIAMONDS_WORLD_2_LEVEL_3", 2);
		PlayerPrefs.SetFloat("RACING_BEST_C6", 33);
		PlayerPrefs.SetInt("YELLOW_DIAMONDS_WORLD_1_LEVEL_2", 1);

		// Back to the main menu checks the licence: lite returns, world 2 diamonds read -1, the
		// racing best reads 999999, and world 1 keeps its value; buying again brings back 2 and
		// 33.
		Run("seconds 2");
		Press("backStyle");
		Run("frames 2");
		Assert.Contains("info \"Your Full Version is not licensed.\"", lines);
		Assert.True(Game.liteVersion);
		Assert.Equal(-1, PlayerPrefs.GetInt("YELLOW_DIAMONDS_WORLD_2_LEVEL_3", 0));
		Assert.Equal(999999f, PlayerPrefs.GetFloat("RACING_BEST_C6", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("YELLOW_DIAMONDS_WORLD_1_LEVEL_2", 0));

		Run("seconds 3");
		Buy(PurchaseResponse.Succeeded);
		Assert.False(Game.liteVersion);
		Assert.Equal(2, PlayerPrefs.GetInt("YELLOW_DIAMONDS_WORLD_2_LEVEL_3", 0));
		Assert.Equal(33, PlayerPrefs.GetFloat("RACING_BEST_C6", 0));
		NoErrors();
	}

	[Fact]
	public void CancelledPurchaseSaysSoAndStaysLite()
	{
		Menu();
		Buy(PurchaseResponse.Cancelled);
		Assert.Contains("info \"Purchase cancelled\"", lines);
		Assert.True(Game.liteVersion);
	}
}

// The three slips mended, and the floor fallback.
public class RuleTests : GameTest
{
	[Fact]
	public void CameraOffsetUsesTheLastEntryOfItsTables()
	{
		Level(1, 1);
		Launch();
		// An angle just under 360 must move the camera more than 10 units right of the ball within
		// three seconds.
		StaticManager.gameCameraScript.onAlpha = 359.5f;
		Run("seconds 3");
		Assert.True(StaticManager.gameCameraObject.transform.position.x > StaticManager.superSphereTransform.position.x + 10);
	}

	[Fact]
	public void HelpTickTogglesOnlyTheCurrentGamesFlag()
	{
		PlayerPrefs.SetInt("SHOW_HELP_RACING", 0);
		Level(1, 1);
		Run("seconds 1");
		Press("ticStyle");
		Assert.Equal(0, PlayerPrefs.GetInt("SHOW_HELP_ADVENTURE", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("SHOW_HELP_RACING", 1));
		Assert.Equal(7, PlayerPrefs.GetInt("SHOW_HELP_SURVIVAL", 7));
		Assert.Equal(7, PlayerPrefs.GetInt("SHOW_HELP_MATHS", 7));
		Press("ticStyle");
		Assert.Equal(1, PlayerPrefs.GetInt("SHOW_HELP_ADVENTURE", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("SHOW_HELP_RACING", 1));
		// A third tick turns the adventure help off again, so the restart reaches launch with no
		// card.
		Press("ticStyle");
		Game.restart();
		Run("seconds 2");
		Assert.Equal(GameState.launch, Game.gameState);
		Assert.False(Game.helpShowed);
	}

	[Fact]
	public void AnUnknownFloorGetsTheDefaultProperties()
	{
		Level(1, 1);
		Launch();
		GameObject.Find("Ramp").GetComponent<FloorDetectorWithTest>().floor = "marble";
		// Sand is touched first so the ramp's unknown floor must replace its values: drag 0.5 and
		// a drain of 1 a second.
		Run("touch Floor 1.5 0.5", "touch Ramp");
		Assert.Equal(0.5f, StaticManager.superSphereRigidbody.drag);
		float energy = Energy;
		Run("seconds 1");
		Assert.Equal(energy - 1, Energy, 0.1f);
	}
}
