using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, with an empty save, and drives it through the host's commands.
/// </summary>
public abstract class GameTest
{
	protected readonly List<string> lines = new List<string>();

	protected GameTest()
	{
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.output = lines.Add;
		Host.Start();
	}

	protected void Run(params string[] commands) { foreach (string c in commands) Host.Run(c); }

	protected GameManager Game { get { return StaticManager.gameManagerScript; } }
	protected Spinning Top { get { return StaticManager.spinningScript; } }
	protected float Energy { get { return Top.getCurrentEnergy(); } }
	protected string Scene { get { return Engine.loadedLevelName; } }

	protected void NoErrors() { Assert.True(Engine.errors.Count == 0, string.Join("\n", Engine.errors)); }

	/// <summary>What the last frame drew, as the host's show command prints it.</summary>
	protected List<string> Shown()
	{
		int from = lines.Count;
		Run("show");
		return lines.Skip(from).ToList();
	}

	protected bool Showing(string name) { return Shown().Any(l => l.StartsWith("button " + name + " at ") || l.StartsWith("texture " + name + " at ") || l.StartsWith("sprite " + name + " at ")); }

	/// <summary>Clicks the button or HUD sprite the screen shows under that name.</summary>
	protected void Press(string button)
	{
		string line = Shown().FirstOrDefault(l => l.StartsWith("button " + button + " at ") || l.StartsWith("sprite " + button + " at "));
		Assert.True(line != null, "no button " + button + " on screen in " + Scene);
		string[] w = line.Split(' ');
		Run("click " + w[3] + " " + w[4]);
	}

	/// <summary>The script of the scene object named after it, as the host builds them.</summary>
	protected static T Script<T>() where T : Component { return GameObject.Find(typeof(T).Name).GetComponent<T>(); }

	protected void Click(int x, int y) { Run("click " + x + " " + y); }

	/// <summary>The main menu, its buttons in place.</summary>
	protected void Menu() { Run("seconds 3"); Assert.Equal("Presentation", Scene); }

	protected static void Saved(int world, int levels, int diamonds)
	{
		for (int level = 1; level <= levels; level++) PlayerPrefs.SetInt("YELLOW_DIAMONDS_WORLD_" + world + "_LEVEL_" + level, diamonds);
	}

	/// <summary>Opens an adventure level as the level menu does, up to its launch.</summary>
	protected void Level(int world, int level)
	{
		Menu();
		Game.selectGameType(GameType.adventure);
		Game.loadWorld(world);
		Run("frames 2");
		Game.loadLevel(level);
		Run("seconds 3");
		Assert.Equal("W" + world + "L" + level, Scene);
	}

	/// <summary>Closes the help card and holds the rope at the screen's centre through the countdown.</summary>
	protected void Launch()
	{
		if (Game.helpShowed) Click(512, 384);
		Run("down 512 384", "seconds 6", "up");
		Assert.Equal(GameState.run, Game.gameState);
	}

	/// <summary>From the main menu, presses buy in the full version offer, the store simulator set to answer as given.</summary>
	protected void Buy(PurchaseResponse answer)
	{
		Press("buyStyle");
		Run("seconds 2");
		StaticManager.purchaseManager.purchaseResponse = answer;
		Press("buyStyle");
	}

	protected void Touch(params string[] names) { foreach (string n in names) Run("touch " + n); }
}
