// The start: a short host that does the engine's part. It builds the boot scene, runs frames, feeds
// input and physics contacts from a command script, and prints what the game shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Start routes engine output through this too, so reassigning it redirects every printed line.
	/// </summary>
	public static Action<string> output = Console.WriteLine;
	/// <summary>
	/// The panel text and start time after the last frame, kept so Frames prints the panel only
	/// when it changes.
	/// </summary>
	static string lastInfo;
	static float lastInfoTime = -1;

	public static void Main(string[] args)
	{
		Start();
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
			if (!Run(line)) break;
	}

	/// <summary>A fresh engine with the saved PlayerPrefs, the scenes registered and the boot scene built.</summary>
	public static void Start()
	{
		// The invariant culture keeps the dot as decimal separator in parsed arguments and printed
		// numbers on any machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		// A lambda, so a later reassignment of output still catches engine lines.
		Engine.output = line => output(line);
		lastInfo = null; lastInfoTime = -1;
		Scenes.RegisterAll();
		Engine.SwitchLevel("Boot");
		// Added after the boot scene is built, since that scene holds the game manager.
		StaticManager.gameManagerScript.addChangeState(state => output("state " + state));
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs one command line; false on quit.</summary>
	public static bool Run(string line)
	{
		// A '#' starts a comment that runs to the line's end; blank lines are skipped.
		int hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "frames": Frames(int.Parse(w[1])); break;
			// Seconds round to whole frames: with a frame time of 0.02, "seconds 1.5" runs 75
			// frames.
			case "seconds": Frames((int)Math.Round(Number(w[1]) / Engine.frameTime)); break;
			// Down one frame and up the next, so scripts see the press and the release separately.
			case "click": Mouse(w[1], w[2]); Input.SetMouseButton(0, true); Frames(1); Input.SetMouseButton(0, false); Frames(1); break;
			case "down": Mouse(w[1], w[2]); Input.SetMouseButton(0, true); Frames(1); break;
			case "up": Input.SetMouseButton(0, false); Frames(1); break;
			case "move": Mouse(w[1], w[2]); Frames(1); break;
			// Released with no frame after, so the release shows at the next command that runs
			// frames.
			case "key": Input.SetKey(Key(w[1]), true); Frames(1); Input.SetKey(Key(w[1]), false); break;
			// hold, release, axis, tilt and screen run no frame themselves.
			case "hold": Input.SetKey(Key(w[1]), true); break;
			case "release": Input.SetKey(Key(w[1]), false); break;
			case "axis": Input.SetAxis(w[1], Number(w[2])); break;
			case "tilt": Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), Number(w[3])); break;
			// The offset is read only when both numbers are given; "touch Ramp 2" uses none.
			case "touch": Contact(w[1], true, w.Length > 3 ? Number(w[2]) : 0, w.Length > 3 ? Number(w[3]) : 0); break;
			case "leave": Contact(w[1], false, 0, 0); break;
			case "visible": Message(w[1], "OnBecameVisible"); break;
			case "hidden": Message(w[1], "OnBecameInvisible"); break;
			case "screen": Screen.width = int.Parse(w[1]); Screen.height = int.Parse(w[2]); break;
			case "show": Show(); break;
			case "status": Status(); break;
			case "prefs": foreach (string p in PlayerPrefs.Dump()) output(p); break;
			case "quit": return false;
			default: output("unknown command: " + line.Trim()); break;
		}
		return true;
	}

	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }
	static void Mouse(string x, string y) { Input.mousePosition = new Vector3(Number(x), Number(y), 0); }

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Engine.Frame();
			GameManager gm = StaticManager.gameManagerScript;
			// Line breaks become spaces, keeping each panel on one output line.
			if (gm.doInfoPanel && (gm.infoPanelText != lastInfo || gm.timeStartInfoPanel != lastInfoTime))
				output("info \"" + gm.infoPanelText.Replace("\n", " ") + "\"");
			// Null while hidden, so the same text shown again prints again.
			lastInfo = gm.doInfoPanel ? gm.infoPanelText : null;
			lastInfoTime = gm.timeStartInfoPanel;
		}
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		// Callers then return without running a frame.
		if (go == null) output("no active object " + name);
		return go;
	}

	static void Message(string name, string message)
	{
		GameObject go = Find(name);
		if (go == null) return;
		foreach (Component c in go.GetComponents<Component>()) Engine.Send(c, message);
		Frames(1);
	}

	/// <summary>The host as physics: the ball is put at the object (plus an offset on x and z) and the
	/// trigger or collision messages reach both.</summary>
	static void Contact(string name, bool enter, float dx, float dz)
	{
		GameObject go = Find(name);
		if (go == null) return;
		Collider other = go.GetComponent<Collider>();
		GameObject ball = StaticManager.superSphereGameObject;
		Collider ballCollider = ball.GetComponent<Collider>();
		if (other == null) { output("no collider on " + name); return; }
		if (enter) ball.transform.position = go.transform.position + new Vector3(dx, 0, dz);
		if (other.isTrigger)
		{
			// A trigger exit sends no message and only runs a frame.
			if (!enter) { Frames(1); return; }
			foreach (Component c in go.GetComponents<Component>()) Engine.Send(c, "OnTriggerEnter", ballCollider);
			foreach (Component c in ball.GetComponents<Component>()) Engine.Send(c, "OnTriggerEnter", other);
		}
		else
		{
			// The contact point is the ball's bottom: the boot scene's 0.4 box mesh at scale 1
			// puts it 0.2 below the centre.
			Vector3 point = ball.transform.position - new Vector3(0, ball.GetComponent<MeshFilter>().mesh.bounds.size.y / 2 * ball.transform.localScale.y, 0);
			// Each side's collision names the other side's collider.
			Collision onObject = Hit(point, ballCollider, enter), onBall = Hit(point, other, enter);
			// An enter sends Enter then Stay in one frame; a leave sends Exit alone.
			foreach (string message in enter ? new[] { "OnCollisionEnter", "OnCollisionStay" } : new[] { "OnCollisionExit" })
			{
				foreach (Component c in go.GetComponents<Component>()) Engine.Send(c, message, onObject);
				foreach (Component c in ball.GetComponents<Component>()) Engine.Send(c, message, onBall);
			}
		}
		Frames(1);
	}

	// As in the engine, an exit carries no contact points, only the collider left.
	static Collision Hit(Vector3 point, Collider other, bool enter)
	{
		// The other body is taken as still, so the relative velocity is the ball's own.
		Vector3 velocity = StaticManager.superSphereRigidbody.velocity;
		return new Collision { relativeVelocity = velocity, collider = other, contacts = enter ? new[] { new ContactPoint { point = point, otherCollider = other } } : new ContactPoint[0] };
	}

	static void Show()
	{
		output("scene " + Engine.loadedLevelName);
		output("state " + StaticManager.gameManagerScript.gameState);
		foreach (GuiRecord r in Engine.gui) output(r.ToString());
		foreach (UISprite s in UI.firstToolkit.sprites.Where(s => s.onScreen))
			output("sprite " + s.name + " at " + (int)(s.x + s.width / 2) + " " + (int)(Screen.height - s.y - s.height / 2));
	}

	static void Status()
	{
		GameManager gm = StaticManager.gameManagerScript;
		output("scene " + Engine.loadedLevelName + " state " + gm.gameState + " energy " + StaticManager.spinningScript.getCurrentEnergy().ToString("0.##", CultureInfo.InvariantCulture)
			+ " velocity " + StaticManager.superSphereRigidbody.velocity + " timescale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
	}
}
