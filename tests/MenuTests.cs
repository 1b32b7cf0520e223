/*
 * Drives the menu scenes through the host's press and click commands from an empty save, and
 * checks scene changes, printed info and url lines, saved preferences, and the lock arrays the
 * selection scripts build from saved yellow diamonds. Most tests first wait for the main menu with
 * Menu(), then alternate presses with waits of two or three seconds. Each wait lets the next scene
 * load and draw its buttons, since Press fails when the named button is not on screen. Saved()
 * seeds diamonds before a scene loads, so that scene's script reads them when it builds its locks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The menus.
public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuButtonsEachDoTheirPart()
	{
		Menu();
		Press("webStyle");
		// The web button changes no scene; its only visible effect is a url line in the host
		// output.
		Assert.Contains("url http://www.gamestudio.example/", lines);
		Press("buyStyle");
		Assert.Equal("BuyFullVersion", Scene);
		Run("seconds 2");
		// Back from the full version offer leads to Credits, not the main menu, so a second back
		// is needed before the settings button can be found.
		Press("backStyle");
		Assert.Equal("Credits", Scene);
		Run("seconds 2");
		Press("backStyle");
		Run("seconds 3");
		Press("settingStyle");
		Assert.Equal("Settings", Scene);
		Run("seconds 2");
		Press("backStyle");
		Run("seconds 3");
		Press("myStyle");
		Assert.Equal("GameSelection", Scene);
		NoErrors();
	}

	[Fact]
	public void SettingsAreSavedAppliedAndRecordsReset()
	{
		// Both records are seeded before the menu opens: the survival reset must zero its own key
		// and leave the racing best untouched.
		PlayerPrefs.SetInt("SURVIVAL_RECORD", 12);
		PlayerPrefs.SetFloat("RACING_BEST_C2", 40);
		Menu();
		Press("settingStyle");
		Run("seconds 2");
		Click(685, 665);   // music off
		Click(685, 575);   // banners off
		Click(844, 464);   // high sensitivity
		Assert.False(Game.settingsMusic);
		Assert.False(StaticManager.menuAudio.isPlaying);
		Assert.False(Game.settingsBanners);
		// The high sensitivity choice is applied to the input limit and saved as the same 0.2.
		Assert.Equal(0.2f, InputManager.maxDirectionX);
		Assert.Equal(0, PlayerPrefs.GetInt("MUSIC", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("BANNERS", 1));
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("SENSITIVITY", 0));
		Assert.True(Showing("musicOff.active"));
		// This reset also returns to the main menu, so the settings must be opened again before
		// the racing reset.
		Click(526, 269);   // survival reset, back to the menu
		Assert.Equal(0, PlayerPrefs.GetInt("SURVIVAL_RECORD", -5));
		Assert.Equal(40, PlayerPrefs.GetFloat("RACING_BEST_C2", 0));
		Run("seconds 3");
		Press("settingStyle");
		Run("seconds 2");
		Click(526, 359);   // racing reset
		// The racing reset writes 999999 as the best time rather than removing the key, and it too
		// ends on the main menu.
		Assert.Equal(999999f, PlayerPrefs.GetFloat("RACING_BEST_C2", 0));
		Assert.Equal("Presentation", Scene);
		NoErrors();
	}

	[Fact]
	public void CreditsOpenTheCreatorsAndTheCornerSequenceTurnsTestModeOn()
	{
		Menu();
		Press("creditsStyle");
		Run("seconds 2");
		Click(600, 638);
		Assert.Contains("url http://www.studio-one.example/", lines);
		Click(880, 267);
		Assert.Contains("url http://www.partner-two.example/", lines);
		// Corners 3, 1, 1, 2, 2, 2, 4, 4, 4, 4 (y up).
		foreach (string corner in "3 1 1 2 2 2 4 4 4 4".Split(' '))
			Click(corner == "3" || corner == "4" ? 1010 : 10, corner == "2" || corner == "3" ? 750 : 10);
		// Corners map to clicks as 1 → (10, 10), 2 → (10, 750), 3 → (1010, 750), 4 → (1010, 10),
		// so the loop clicks bottom-left twice after top-right, and so on; the full sequence
		// stores PLAY_SET = 1.
		Assert.Equal(1, PlayerPrefs.GetInt("PLAY_SET", 0));
		Press("backStyle");
		// Test mode is read only after the main menu has loaded again with PLAY_SET stored.
		Run("frames 2");
		Assert.True(Game.testMode);
		Game.selectGameType(GameType.adventure);
		Game.loadWorld(1);
		Run("frames 2");
		Game.loadLevel(1);
		Run("seconds 3");
		// In test mode a level's screen carries an extra label with the consumed energy.
		Assert.Contains(Shown(), l => l.StartsWith("label \"Current consumed energy"));
		NoErrors();
	}

	[Fact]
	public void AWrongCornerStartsTheSequenceAgain()
	{
		Menu();
		Press("creditsStyle");
		Run("seconds 2");
		// The third click goes to corner 2 where 1 was due, so the match starts over; the clicks
		// that follow never begin with a 3 again, and PLAY_SET stays 0.
		foreach (string corner in "3 1 2 1 2 2 2 4 4 4 4".Split(' '))
			Click(corner == "3" || corner == "4" ? 1010 : 10, corner == "2" || corner == "3" ? 750 : 10);
		Assert.Equal(0, PlayerPrefs.GetInt("PLAY_SET", 0));
	}

	[Fact]
	public void BuyingAnswersUnpaidAndTheGameStaysLite()
	{
		Menu();
		// default(PurchaseResponse) is the enum's zero value; the store answers it as unpaid, and
		// lite stays set both in memory and in the saved preference.
		Buy(default(PurchaseResponse));
		Assert.Contains("info \"Purchase failed\"", lines);
		Assert.True(Game.liteVersion);
		Assert.Equal(1, PlayerPrefs.GetInt("LITE_VERSION", 1));
		Press("backStyle");
		Assert.Equal("Credits", Scene);
	}

	[Fact]
	public void GameSelectionLocksSurvivalAndMathsAndShowsTotals()
	{
		// World 1 gets 7 × 3 = 21 and world 2 gets 5 × 3 = 15 yellow diamonds, 36 in all.
		Saved(1, 7, 3);
		Saved(2, 5, 3);
		Menu();
		Press("myStyle");
		Run("seconds 2");
		Assert.True(Showing("UnlockedTexture2"));
		Assert.True(Showing("LockedTexture3"));
		// This click lands on a locked entry: it prints the notice and stays on the scene.
		Click(870, 287);
		Assert.Contains("info \"Only in Full Version.\"", lines);
		Assert.Equal("GameSelection", Scene);
		// While the pointer is held down, the total 36 is drawn as digit textures 3 and 6, 30
		// pixels apart.
		Run("down 512 538", "frames 1");
		Assert.Contains("texture UnlockedNumbers3 at 472 329", Shown());
		Assert.Contains("texture UnlockedNumbers6 at 502 329", Shown());
		// Releasing the drag elsewhere selects nothing; only a full click at 512 237 opens
		// Survival.
		Run("move 512 237", "up");
		Assert.Equal("GameSelection", Scene);
		Click(512, 237);
		Run("seconds 3");
		Assert.Equal("Survival", Scene);
	}

	[Fact]
	public void AdventureMenusLeadThroughWorldLevelAndSpinToTheLevel()
	{
		Menu();
		Press("myStyle");
		Run("seconds 2");
		Click(512, 538);
		Run("seconds 2");
		Assert.Equal("WorldSelection", Scene);
		Click(512, 434);   // world 2 is locked
		Assert.Contains("info \"Only in Full Version.\"", lines);
		Click(170, 434);
		Run("seconds 2");
		Assert.Equal("LevelSelection", Scene);
		Press("spinSelection");
		Run("seconds 2");
		// This spin choice saves SELECTED_SPIN 3 and gives the top the extra-energy factor.
		Click(853, 434);
		Assert.Equal(3, PlayerPrefs.GetInt("SELECTED_SPIN", 0));
		Assert.Equal(Top.spinEnergyFactorExtraEnergy, Top.spinEnergyFactor);
		Press("backStyle");
		Run("seconds 2");
		Click(287, 593);   // level 2 is locked
		Assert.Contains("info \"Locked Level.\"", lines);
		Click(137, 593);
		Run("seconds 3");
		// Distinct keeps each scene line at its first appearance, so the array is the visited path
		// in order, including Boot, Preload and Loading.
		string[] scenes = lines.Where(l => l.StartsWith("scene ")).Distinct().ToArray();
		Assert.Equal(new[] { "scene Boot", "scene Presentation", "scene GameSelection", "scene WorldSelection", "scene LevelSelection", "scene SpinSelection", "scene Preload", "scene Loading", "scene W1L1" }, scenes);
		Assert.Equal(GameState.launch, Game.gameState);
		NoErrors();
	}

	[Fact]
	public void LevelLocksFollowSavedDiamondsAndLevelSevenNeedsTheFullVersion()
	{
		// Six levels at 2 diamonds open levels 1 to 6; in lite, level 7 is locked too, and after
		// setFullVersion only level 7 opens while level 8 stays locked.
		Saved(1, 6, 2);
		Menu();
		Game.loadWorld(1);
		Run("frames 2");
		LevelSelection menu = Script<LevelSelection>();
		Assert.Equal(new[] { false, false, false, false, false, false, true, true }, menu.levelLocked.Take(8).ToArray());
		Click(137, 343);
		Assert.Contains("info \"Only in Full Version.\"", lines);
		Game.setFullVersion();
		Game.loadWorld(1);
		Run("frames 2");
		menu = Script<LevelSelection>();
		Assert.False(menu.levelLocked[6]);
		Assert.True(menu.levelLocked[7]);
		Assert.Contains("texture UnlockedNumbers1 at 484 160", Shown());
	}

	[Fact]
	public void WorldsUnlockWithEveryLevelDoneAndThirtyDiamonds()
	{
		// Eleven levels at 3 (33 diamonds) leave a level undone, and twelve at 2 (24) stay under
		// thirty, so world 2 stays locked in both cases; twelve at 3 (36) opens it, and world 3
		// follows the same rule over world 2.
		Saved(1, 11, 3);
		Menu();
		Game.selectGameType(GameType.adventure);
		Game.loadWorld(1);
		Run("frames 2");
		// WorldSelection is reloaded after each Saved call so its script recomputes the locks from
		// the new preferences.
		Application.LoadLevel("WorldSelection");
		Run("frames 2");
		Assert.True(Script<WorldSelection>().worldLocked[1]);
		Saved(1, 12, 2);
		Application.LoadLevel("WorldSelection");
		Run("frames 2");
		Assert.True(Script<WorldSelection>().worldLocked[1]);
		Saved(1, 12, 3);
		Application.LoadLevel("WorldSelection");
		Run("frames 2");
		Assert.Equal(new[] { false, false, true }, Script<WorldSelection>().worldLocked);
		Saved(2, 12, 3);
		Application.LoadLevel("WorldSelection");
		Run("frames 2");
		Assert.Equal(new[] { false, false, false }, Script<WorldSelection>().worldLocked);
	}

	[Fact]
	public void RacingCircuitsFiveToEightNeedThirtyInWorldThree()
	{
		Menu();
		Press("myStyle");
		Run("seconds 2");
		Click(154, 287);
		Run("seconds 2");
		Assert.Equal("RacingSelection", Scene);
		Assert.Equal(new[] { false, false, false, false, true, true, true, true }, Script<RacingSelection>().levelLocked);
		Click(151, 328);
		Assert.Contains("info \"Only in Full Version.\"", lines);
		// Ten levels at 3 give world 3 exactly 30, enough to open circuits 5 to 8.
		Saved(3, 10, 3);
		Application.LoadLevel("RacingSelection");
		Run("frames 2");
		Assert.All(Script<RacingSelection>().levelLocked, Assert.False);
	}
}
