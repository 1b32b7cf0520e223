/*
 * Plays the racing, survival and maths games through the GameTest helpers. Each test reaches a
 * game scene, either through menu presses and screen clicks or through direct Game calls. It then
 * feeds host commands such as "seconds" and "touch" to Run and checks game state, PlayerPrefs, the
 * emitted lines and what Shown and Showing report. Circuit and Maths are the shared ways in, and
 * Laps touches the racing diamonds in order. For maths, Shows reads each box's number back from
 * its texture name, and Solution tries orderings of the boxes from Permutations, evaluated by
 * Apply, until one reaches the target.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The racing, survival and maths games.
public class GamesTests : GameTest
{
	/// <summary>
	/// Skips the menu clicks by choosing the game type and circuit directly, then gives the scene 3
	/// seconds to load before checking its name; circuit 2 must end up in scene "C2".
	/// </summary>
	void Circuit(int circuit)
	{
		Menu();
		Game.selectGameType(GameType.racing);
		Game.loadCircuit(circuit);
		Run("seconds 3");
		Assert.Equal("C" + circuit, Scene);
		Launch();
	}

	/// <summary>
	/// One lap is four touches, RacingDiamond0 to RacingDiamond3 in turn as i % 4 cycles, so
	/// Laps(2) sends 8 touches and ends on RacingDiamond3.
	/// </summary>
	void Laps(int laps) { for (int i = 0; i < 4 * laps; i++) Run("touch RacingDiamond" + (i % 4)); }

	[Fact]
	public void RacingThreeLapsInOrderSavesTimeAndDiamonds()
	{
		Menu();
		Press("myStyle");
		Run("seconds 2");
		Click(154, 287);
		Run("seconds 2");
		Click(151, 578);
		Run("seconds 3");
		Assert.Equal("C1", Scene);
		Launch();
		Assert.Contains("label \"00:30:00\" at 963 753", Shown());
		Laps(2);
		Assert.False(Game.passed);
		Assert.Equal(new Color(0, 1, 0, 0.7f).ToString(), GameObject.Find("RacingDiamond0").transform.Find("Render").gameObject.renderer.material.color.ToString());
		Laps(1);
		// Find gives null for an object that is inactive or destroyed, so this holds either way
		// once the third lap's last diamond is touched.
		Assert.Null(GameObject.Find("RacingDiamond3"));
		Run("seconds 6");
		Assert.True(Game.doYouPassedRecord);
		Assert.Equal(3, PlayerPrefs.GetInt("RACING_DIAMONDS_C1", 0));
		// The laps were touched without waiting in between, so the saved best time is small, well
		// under the 00:30:00 limit shown at launch.
		Assert.InRange(PlayerPrefs.GetFloat("RACING_BEST_C1", 0), 0.1f, 2);
		// A full score of 3 diamonds draws the yellow diamond texture three times.
		Assert.Equal(3, Shown().Count(l => l.StartsWith("texture yellowDiamondTexture")));
		Press("nextStyle");
		Run("seconds 3");
		Assert.Equal("BuyFullVersion", Scene);
		NoErrors();
	}

	[Fact]
	public void RacingCountsDiamondsOnlyInOrder()
	{
		Circuit(2);
		Run("touch RacingDiamond1");
		Assert.Equal(0, Game.collectRacingDiamond(2));
		// Diamond 0 is touched first, then 2 out of order, then 1, and the colors below tell them
		// apart: orange for diamond 1 and red for diamond 2.
		Run("touch RacingDiamond0", "touch RacingDiamond2", "touch RacingDiamond1");
		Assert.Equal(new Color(1, 0.5f, 0, 0.7f).ToString(), GameObject.Find("RacingDiamond1").transform.Find("Render").gameObject.renderer.material.color.ToString());
		Assert.Equal(new Color(1, 0, 0, 0.7f).ToString(), GameObject.Find("RacingDiamond2").transform.Find("Render").gameObject.renderer.material.color.ToString());
	}

	[Fact]
	public void RacingDiamondsCountDownWithTimeAndTheBestTimeIsKept()
	{
		Circuit(1);
		// Worked through: the score is 3 at launch, 2 once 30.5 seconds have passed, 1 after 40.5
		// and 0 after 50.5, and the label moves on from 00:30:00 to the next limit, 00:40:00.
		Assert.Equal(3, Game.racingYellowDiamondsScore);
		Run("seconds 30.5");
		Assert.Equal(2, Game.racingYellowDiamondsScore);
		Assert.Contains("label \"00:40:00\" at 963 753", Shown());
		Run("seconds 10");
		Assert.Equal(1, Game.racingYellowDiamondsScore);
		Run("seconds 10");
		Assert.Equal(0, Game.racingYellowDiamondsScore);
		Top.currentEnergy = 100;
		Laps(3);
		// The default of -5 makes a missing key fail, so this checks that a 0 was actually
		// written.
		Assert.Equal(0, PlayerPrefs.GetInt("RACING_DIAMONDS_C1", -5));
		float best = PlayerPrefs.GetFloat("RACING_BEST_C1", 0);
		// About 50.5 seconds ran before the laps, so the first best time falls between 50 and 52.
		Assert.InRange(best, 50, 52);
		Run("seconds 6");
		Press("restartStyle");
		Run("seconds 1.5");
		Launch();
		Laps(3);
		// A quick run after the restart replaces both the saved diamond count and the best time.
		Assert.Equal(3, PlayerPrefs.GetInt("RACING_DIAMONDS_C1", -5));
		Assert.InRange(PlayerPrefs.GetFloat("RACING_BEST_C1", 0), 0.1f, 2);
		Game.restart();
		Run("seconds 1.5");
		Launch();
		Run("seconds 2");
		Laps(3);
		// This run waits 2 seconds before its laps, so it is slower than the stored record, and
		// both saved values must stay unchanged.
		Assert.False(Game.doYouPassedRecord);
		Assert.InRange(PlayerPrefs.GetFloat("RACING_BEST_C1", 0), 0.1f, 2);
		Assert.Equal(3, PlayerPrefs.GetInt("RACING_DIAMONDS_C1", -5));
		NoErrors();
	}

	[Fact]
	public void SurvivalLaunchesPlacesModulesCountsDiamondsAndSavesTheRecord()
	{
		Saved(1, 7, 3);
		Menu();
		Press("myStyle");
		Run("seconds 2");
		Click(512, 237);
		Run("seconds 3");
		Assert.Equal("Survival", Scene);
		Assert.Equal(1, lines.Count(l => l == "state launch"));
		Launch();
		// IndexOf gives each state's first position, so this passes only if "state start" comes
		// after "state launch" and before "state run".
		Assert.InRange(lines.IndexOf("state start"), lines.IndexOf("state launch"), lines.IndexOf("state run"));
		SurvivalManager manager = Script<SurvivalManager>();
		Run("touch SurvivalDetector");
		Assert.Equal(1, manager.round);
		// After the first detector touch, exactly one floor sits at x 102, and the detector has
		// moved on to x 132, 30 beyond it.
		Assert.Single(manager.floors, f => f.transform.position.x == 102);
		Assert.Equal(132, GameObject.Find("SurvivalDetector").transform.position.x);
		Run("touch YellowDiamond0", "touch YellowDiamond1");
		Assert.Equal(2, Game.collectedYellowDiamondsSurvival);
		Assert.Contains("label \"2 x \" at 955 752", Shown());
		Run("touch SurvivalFloor0 2.5 0", "seconds 8");
		Assert.True(Showing("youFinishTexture"));
		Assert.True(Showing("numbers2"));
		// The record saved equals the 2 yellow diamonds collected in this run.
		Assert.Equal(2, PlayerPrefs.GetInt("SURVIVAL_RECORD", 0));
		Press("menuStyle");
		Run("seconds 2");
		Assert.Equal("GameSelection", Scene);
		NoErrors();
	}

	[Fact]
	public void SurvivalRecyclesModulesAfterFourAndShrinksTheAcceleratorEnergy()
	{
		Saved(1, 7, 3);
		Menu();
		Game.selectGameType(GameType.survival);
		Game.changeState(GameState.loadScene);
		Application.LoadLevel("Preload");
		Run("seconds 3");
		Launch();
		SurvivalManager manager = Script<SurvivalManager>();
		// The planes' x positions are taken before any recycling, so the moved first plane can be
		// compared against them later.
		float[] planes = manager.planesDown.Select(p => p.transform.position.x).ToArray();
		for (int pass = 1; pass <= 4; pass++)
		{
			Run("touch SurvivalDetector", "seconds 1.1");
			// The energy drops by 0.5 for each pass: 10, 9.5, 9 and then 8.5 for passes 1 to 4.
			Assert.Equal(10 - 0.5f * (pass - 1), Placed(manager).accelerator.GetComponent<Accelerator>().energy);
		}
		// After four placements, three modules are in use and two are free, and the first plane
		// has moved 180 along x.
		Assert.Equal(3, manager.used.Count);
		Assert.Equal(2, manager.available.Count);
		Assert.Equal(planes[0] + 180, manager.planesDown[0].transform.position.x);
		// Setting round directly skips ahead. At round 8 the energy is 6, still on the 0.5 steps
		// from 10. At round 40 it is 3.5, above what those steps would give. The last comparison
		// uses 3 decimals.
		manager.round = 8;
		Run("touch SurvivalDetector", "seconds 1.1");
		Assert.Equal(6, Placed(manager).accelerator.GetComponent<Accelerator>().energy);
		manager.round = 40;
		Run("touch SurvivalDetector", "seconds 1.1");
		Assert.Equal(3.5f, Placed(manager).accelerator.GetComponent<Accelerator>().energy, 3);
		Teleporter[] teleporters = new[] { "Teleporter0", "Teleporter1" }.Select(n => GameObject.Find(n).GetComponent<Teleporter>()).ToArray();
		// Exactly one teleporter leads to the final teleporter and the other leads back to the
		// initial one.
		Assert.Single(teleporters, t => t.destination.name == "FinalTeleporter");
		Assert.Single(teleporters, t => t.destination.name == "InitialTeleporter");
		NoErrors();
	}

	static ModuleManager Placed(SurvivalManager manager)
	{
		// The module furthest along x is taken to be the one placed most recently.
		return manager.modules.OrderBy(m => m.transform.position.x).Last().GetComponent<ModuleManager>();
	}

	// The number each maths box shows, read from its texture.
	static int Shows(string box)
	{
		string texture = GameObject.Find(box).GetComponent<OperandBox>().plane.renderer.material.mainTexture.name;
		// The digits in the texture name are parsed, and textures named "operands..." add 1; for
		// example a name ending in 4 reads as 5. Operator boxes give their digit as is, which
		// Apply reads as 0 for add, 1 for subtract and anything else for multiply.
		return int.Parse(new string(texture.Where(char.IsDigit).ToArray())) + (texture.StartsWith("operands") ? 1 : 0);
	}

	/// <summary>
	/// The operation is applied to two values only, so Solution evaluates a chain strictly left to
	/// right, with no precedence.
	/// </summary>
	static int Apply(int a, int operation, int b) { return operation == 0 ? a + b : operation == 1 ? a - b : a * b; }

	// An order of the boxes, operand, operator, operand..., whose result is the target.
	static List<string> Solution(int target)
	{
		// Tries the 24 orders of the operands against the 6 orders of the operators, 144 in all,
		// and returns the first whose result equals the target; null means none does.
		string[] operands = { "Operand0", "Operand1", "Operand2", "Operand3" }, operators = { "Operator0", "Operator1", "Operator2" };
		foreach (string[] a in Permutations(operands))
			foreach (string[] o in Permutations(operators))
			{
				int value = Shows(a[0]);
				for (int i = 0; i < 3; i++) value = Apply(value, Shows(o[i]), Shows(a[i + 1]));
				if (value == target) return new List<string> { a[0], o[0], a[1], o[1], a[2], o[2], a[3] };
			}
		return null;
	}

	static IEnumerable<string[]> Permutations(string[] items)
	{
		// A single item is its own only ordering. Otherwise each item in turn goes first, and the
		// others are found by removing it by value; this works because all the box names are
		// distinct.
		if (items.Length == 1) { yield return items; yield break; }
		foreach (string first in items)
			foreach (string[] rest in Permutations(items.Where(i => i != first).ToArray()))
				yield return new[] { first }.Concat(rest).ToArray();
	}

	void Maths()
	{
		Saved(2, 6, 3);
		Menu();
		Press("myStyle");
		Run("seconds 2");
		Click(870, 287);
		Run("seconds 3");
		Assert.Equal("M1", Scene);
		Launch();
	}

	[Fact]
	public void MathsReachesTheTargetForTheYellowDiamondAndTheNextRound()
	{
		Maths();
		MathsManager maths = StaticManager.mathsManager;
		Assert.Contains("label \"TARGET: " + maths.operationSolution + "\" at 938 729", Shown());
		List<string> solution = Solution(maths.operationSolution);
		// Touches only the first operand, operator and operand, so the CURRENT label shows that
		// partial result.
		Touch(solution[0], solution[1], solution[2]);
		Assert.Contains("label \"CURRENT: " + Apply(Shows(solution[0]), Shows(solution[1]), Shows(solution[2])) + "\" at 929 707", Shown());
		Click(1014, 10);   // reset
		Assert.Equal(0, maths.tmpSolution);
		Assert.False(maths.yellowDiamond.active);
		// The full solution brings tmpSolution to the target, which makes the yellow diamond
		// appear.
		Touch(solution.ToArray());
		Assert.Equal(maths.operationSolution, maths.tmpSolution);
		Assert.True(maths.yellowDiamond.active);
		Touch("YellowDiamond");
		Run("seconds 5");
		Assert.Single(Shown(), l => l.StartsWith("texture yellowDiamondTexture"));
		Press("nextStyle");
		Run("seconds 1.5");
		// Pressing next starts round 2, and the game returns to the launch state.
		Assert.Equal(2, maths.round);
		Assert.Equal(GameState.launch, Game.gameState);
		Launch();
		// With the energy at 0, the game ends within the 8 seconds, and the one diamond collected
		// is saved.
		Top.currentEnergy = 0;
		Run("seconds 8");
		Assert.True(Showing("youFinishTexture"));
		Assert.Equal(1, PlayerPrefs.GetInt("MATH_DIAMONDS", 0));
		NoErrors();
	}

	[Fact]
	public void MathsTakesOperandAndOperatorInTurnAndEachBoxOnce()
	{
		Maths();
		MathsManager maths = StaticManager.mathsManager;
		// An operator touched before any operand is refused, so currentOperator stays -1.
		Touch("Operator0");
		Assert.Equal(-1, maths.currentOperator);
		// Operand1 is refused because an operator is due after Operand0.
		Touch("Operand0", "Operand1");
		Assert.Equal(Shows("Operand0"), maths.tmpSolution);
		Assert.Equal(0, maths.currentOperator);
		// Operator2 is taken, and Operator1 is refused because an operand is due next.
		Touch("Operator2", "Operator1");
		Assert.Equal(2, maths.usedOperators[0]);
		// Operand0 was already used, so it is refused and the value stays the same.
		Touch("Operand0");
		Assert.Equal(Shows("Operand0"), maths.tmpSolution);
		Touch("Operand3");
		Assert.Equal(Shows("Operand0") * Shows("Operand3"), maths.tmpSolution);
		// There are four refusals in all: Operator0, Operand1, Operator1 and the second Operand0.
		// Each one plays one wrong sound.
		Assert.Equal(4, lines.Count(l => l == "sound wrong"));
		NoErrors();
	}
}
