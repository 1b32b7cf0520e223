using System.Collections.Generic;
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
		Host.output = lines.Add;
		Host.Start();
	}

	protected void Run(params string[] commands) { foreach (string c in commands) Host.Run(c); }

	protected GameManager Game { get { return StaticManager.gameManagerScript; } }

	protected void NoErrors() { Assert.Empty(Engine.errors); }

	/// <summary>What the last frame drew, as the host's show command prints it.</summary>
	protected List<string> Shown()
	{
		int from = lines.Count;
		Run("show");
		return lines.Skip(from).ToList();
	}
}
