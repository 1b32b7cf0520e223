/*
 * Plays adventure levels through the host: each test opens a level with Level, launches it with
 * Launch, then sends touch, leave, visible and hidden commands to named scene objects while
 * advancing time, and checks game state, energy, rigidbody values and the textures on screen.
 * Touch commands bring the ball to an object, so no path through the level has to be steered.
 * Velocity and energy are read live, so a check made right after a command sees that command's
 * immediate effect. Game.restart() returns to launch with the help card up, so tests click it away
 * before launching again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A level, from its launch to its end.
public class PlayTests : GameTest
{
	/// <summary>
	/// Read from the ball's rigidbody on each access; store it in a local to compare before and
	/// after.
	/// </summary>
	Vector3 Velocity { get { return StaticManager.superSphereRigidbody.velocity; } }

	[Fact]
	public void LaunchShowsTheHelpCardThenTheRopeCountdownAndRun()
	{
		Level(1, 1);
		Assert.Equal(GameState.launch, Game.gameState);
		Assert.True(Showing("HelpAdventure"));
		Assert.True(Showing("ticStyle"));
		// The centre click closes the help card; the same point is then held as the rope.
		Click(512, 384);
		Assert.False(Game.helpShowed);
		// After 1.2 seconds of holding still at the centre, the game is in start and has printed
		// an initial energy of 75.
		Run("down 512 384", "seconds 1.2");
		Assert.Equal(GameState.start, Game.gameState);
		Assert.Contains("info \"Initial Energy: 75\"", lines);
		Run("seconds 4");
		Assert.Equal(GameState.run, Game.gameState);
		// The four countdown sounds come before the state reaches run.
		Assert.Equal(4, lines.Count(l => l.StartsWith("sound countdown")));
		NoErrors();
	}

	[Fact]
	public void StartEnergyFollowsTheLaunchAccuracy()
	{
		Level(1, 1);
		Click(512, 384);
		// Following the rope's path (0 to 4 world units right of the centre, 76.8 pixels a unit) is a perfect launch.
		Run("down 512 384");
		// The x position is 512 + 307.2 × frame / 50, so frame 50 is at 819.2, four units right,
		// and frames 51 to 54 carry on to about 844.
		for (int frame = 0; frame < 55; frame++) Run("move " + (512 + 76.8f * 4 * frame / 50f) + " 384");
		Run("up", "seconds 5");
		Assert.Contains("info \"Initial Energy: 100\"", lines);
		Game.restart();
		Run("seconds 2");
		Click(512, 384);
		// Held away from the path once the pull has started, it is the worst.
		Run("down 512 384", "frames 2", "move 512 700", "seconds 6", "up");
		Assert.Contains("info \"Initial Energy: 25\"", lines);
		NoErrors();
	}

	[Fact]
	public void SteeringJumpFloorsAndEnergyDrain()
	{
		Level(1, 1);
		Launch();
		Run("axis Horizontal 1", "seconds 0.5", "axis Horizontal 0");
		Assert.True(Velocity.x > 5);
		// The space key adds 10 to the vertical speed, checked to one decimal place.
		Run("touch Floor 0.5 0.5");   // asphalt
		float y = Velocity.y;
		Run("key space");
		Assert.Equal(y + 10, Velocity.y, 1);
		Run("touch Floor 1.5 0.5");   // sand
		// On sand the drag is 10 and energy drains by 5 a second, within 0.2.
		Assert.Equal(10, StaticManager.superSphereRigidbody.drag);
		float energy = Energy;
		Run("seconds 1");
		Assert.Equal(energy - 5, Energy, 0.2f);
		Run("leave Floor");           // the air's drag
		Assert.Equal(0.5f, StaticManager.superSphereRigidbody.drag);
		// PlaneLeft and Ramp count as ground too: touching either takes the top out of the air,
		// and leaving either puts it back.
		foreach (string floor in new[] { "PlaneLeft", "Ramp" })
		{
			Run("touch " + floor);
			Assert.False(Top.isOnAir());
			Run("leave " + floor);
			Assert.True(Top.isOnAir(), floor);
		}
		Run("touch Floor 2.5 0.5");   // oil
		Assert.Equal(0, StaticManager.superSphereRigidbody.drag);
		Assert.True(Top.oilSplash.particleEmitter.emit);
		NoErrors();
	}

	[Fact]
	public void CollectingEveryBlueDiamondPassesTheLevel()
	{
		Level(1, 1);
		Launch();
		// Yellow diamonds and the first blue one leave the run going; the blue HUD icon turns on,
		// and only the second blue diamond passes the level.
		Touch("YellowDiamond1", "YellowDiamond2", "BlueDiamond1");
		Assert.Equal(GameState.run, Game.gameState);
		Assert.True(Showing("diamant_blau_on.png"));
		Touch("BlueDiamond2");
		// Six seconds lets the win sequence finish, save the two yellow diamonds and show the end
		// screen.
		Run("seconds 6");
		Assert.Equal(2, PlayerPrefs.GetInt("YELLOW_DIAMONDS_WORLD_1_LEVEL_1", 0));
		Assert.Contains("info \"Get 20 yellow diamonds to unlock the Survival minigame.\"", lines);
		Assert.Equal(2, Shown().Count(l => l.StartsWith("texture yellowDiamondTexture")));
		Press("nextStyle");
		Run("seconds 3");
		Assert.Equal("W1L2", Scene);
		Assert.Equal(GameState.launch, Game.gameState);
		NoErrors();
	}

	[Fact]
	public void EnergyOutFallsToYouLoseWithRestartAndMenu()
	{
		Level(1, 1);
		Launch();
		// Tile 4.5 0.5 switches to falling within one frame; five more seconds bring up the lose
		// screen.
		Run("touch Floor 4.5 0.5", "frames 1");   // a hole
		Assert.Equal(GameState.falling, Game.gameState);
		Run("seconds 5");
		Assert.True(Showing("youLoseTexture"));
		Press("restartStyle");
		Run("seconds 1.5");
		Assert.Equal(GameState.launch, Game.gameState);
		Assert.False(Showing("youLoseTexture"));
		Launch();
		// Zero energy alone also ends the run, which is why the menu button can be pressed five
		// seconds later.
		Top.currentEnergy = 0;
		Run("seconds 5");
		Press("menuStyle");
		Run("seconds 2");
		Assert.Equal("LevelSelection", Scene);
		Assert.Equal(GameState.menu, Game.gameState);
		NoErrors();
	}

	[Fact]
	public void PassingLevelSixInLiteLeadsToTheFullVersionOffer()
	{
		Level(1, 6);
		Launch();
		Touch("BlueDiamond1", "BlueDiamond2");
		Run("seconds 3");
		Assert.Equal("BuyFullVersion", Scene);
		Assert.Equal(GameState.menu, Game.gameState);
	}

	[Fact]
	public void PassingTheLastLevelWinsAndEndsInTheCredits()
	{
		Level(3, 12);
		Launch();
		Touch("BlueDiamond1", "BlueDiamond2");
		Run("seconds 3");
		Assert.Equal("YouWin", Scene);
		Assert.Contains("sound total_win", lines);
		// A click at once is ignored; after ten seconds the same click leads to Credits.
		Click(512, 384);
		Assert.Equal("YouWin", Scene);
		Run("seconds 10");
		Click(512, 384);
		Assert.Equal("Credits", Scene);
		NoErrors();
	}

	[Fact]
	public void PauseMenuContinuesRestartsAndLeaves()
	{
		Level(1, 1);
		Launch();
		Press("pause_off.png");
		Assert.True(Game.paused);
		Run("seconds 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Showing("Pause"));
		Press("continueStyle");
		Assert.False(Game.paused);
		Assert.Equal(1, Time.timeScale);
		// A diamond is taken before the restart so the test can check the restart brings it back.
		Touch("BlueDiamond1");
		Press("pause_off.png");
		Run("seconds 1");
		Press("restartStyle");
		Run("seconds 1.5");
		Assert.Equal(GameState.launch, Game.gameState);
		Assert.True(GameObject.Find("BlueDiamond1").active);
		// A restart from the pause screen leaves the time scale at 1.
		Assert.Equal(1, Time.timeScale);
		Launch();
		Press("pause_off.png");
		Run("seconds 1");
		Press("menuStyle");
		Run("seconds 2");
		Assert.Equal("LevelSelection", Scene);
		NoErrors();
	}

	[Fact]
	public void BirdViewOnceARunAndHelpDuringLaunch()
	{
		Level(1, 1);
		Press("help_off.png");   // the help button closes the card...
		Assert.False(Game.helpShowed);
		Run("seconds 1");
		Press("help.png");       // ...and opens it again
		Assert.True(Game.helpShowed);
		Run("seconds 1");
		Launch();
		// The bird view can be turned on once per run: after ten seconds it has ended, its button
		// is gone, and a click at 1014 10 brings nothing back.
		Assert.True(Showing("bird_off.png"));
		Press("bird_off.png");
		Assert.True(Showing("bird_on.png"));
		Run("seconds 10");
		Assert.False(Showing("bird_off.png"));
		Click(1014, 10);
		Assert.False(Showing("bird_on.png"));
		NoErrors();
	}

	[Fact]
	public void AcceleratorGivesEnergyOnceARun()
	{
		Level(1, 1);
		Launch();
		// Energy is first set to 30 so the rise of 50 is measured from a known value.
		Top.currentEnergy = 30;
		float energy = Energy;
		Run("touch Accelerator");
		Assert.Equal(energy + 50, Energy, 0.5f);
		Assert.Contains("info \"Extra Energy: 50\"", lines);
		// A second touch a second later gives nothing, so energy stays below the first total as it
		// drains.
		Run("seconds 1", "touch Accelerator");
		Assert.True(Energy < energy + 50);
		NoErrors();
	}

	[Fact]
	public void MagicBoxGivesEachOfItsSixEffectsWithSignAndBanner()
	{
		string[] banners = { "Crazy Movement", "Invencible", "2 X Velocity", "Extra Energy: 25", "Blind", "Eyebird Reloaded" };
		string[] signs = { "mb_crazy.png", "mb_invencible.png", "mb_speed.png", "mb_energy.png", "mb_dark.png", "mb_bird.png" };
		Level(1, 1);
		Launch();
		MagicBox box = Script<MagicBox>();
		for (int effect = 0; effect < 6; effect++)
		{
			Top.currentEnergy = 40;
			// The seed is chosen so the next Range(0, 6) draw equals the effect index; the box
			// must make that draw next.
			NextRandom(6, effect);
			Run("touch MagicBox");
			Assert.Contains("info \"" + banners[effect] + "\"", lines);
			Assert.True(Showing(signs[effect]), signs[effect]);
			// Effects 3 and 5 are checked only through their banner and sign.
			if (effect == 0) Assert.True(StaticManager.superSphereScript.isCrazyMode());
			if (effect == 1) Assert.Equal("Transparent/Diffuse", StaticManager.spinModelTransform.renderer.material.shader.name);
			if (effect == 2) Assert.Equal(2, Time.timeScale);
			if (effect == 4) Assert.Equal(0, StaticManager.gameLight.intensity);
			// Eleven seconds outlast each effect; restarting the box lets it be touched again on
			// the next pass.
			Run("seconds 11");
			Assert.False(Showing(signs[effect]));
			Assert.True(Top.canUseMagicBox());
			box.restart();
		}
		// Once every effect has ended, time scale, light intensity and steering are back to
		// normal.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0.7f, StaticManager.gameLight.intensity);
		Assert.False(StaticManager.superSphereScript.isCrazyMode());
		NoErrors();
	}

	// Sets the random generator so that its next Range(0, count) is the given value.
	static void NextRandom(int count, int value)
	{
		// Tries seeds from 0 upward and draws once per seed; on a match it sets the same seed
		// again so the next draw repeats the value. The value must lie in 0 to count − 1 for any
		// seed to match.
		for (int seed = 0; ; seed++)
		{
			Random.seed = seed;
			if (Random.Range(0, count) == value) { Random.seed = seed; return; }
		}
	}

	[Fact]
	public void TeleporterSendsTheBallToItsPairAndCoolsDown()
	{
		Level(1, 1);
		Launch();
		Run("seconds 5", "touch TeleporterA");
		// The teleporter puts the ball two units above its pair.
		Assert.Equal(GameObject.Find("TeleporterB").transform.position + Vector3.up * 2, StaticManager.superSphereTransform.position);
		Run("touch TeleporterB");
		// Right after a jump, touching the arrival teleporter only places the ball on it; five
		// seconds later the same touch sends it back to A.
		Assert.Equal(GameObject.Find("TeleporterB").transform.position, StaticManager.superSphereTransform.position);
		Run("seconds 5", "touch TeleporterB");
		Assert.Equal(GameObject.Find("TeleporterA").transform.position + Vector3.up * 2, StaticManager.superSphereTransform.position);
		NoErrors();
	}

	[Fact]
	public void PropulsorsTrapsAndMoversDoTheirPart()
	{
		Level(1, 4);
		Launch();
		float y = Velocity.y;
		Run("touch VerticalPropulsor");
		// The vertical propulsor adds more than 40 upward and plays the spring; the horizontal one
		// sets the ground speed to 20.
		Assert.True(Velocity.y > y + 40);
		Assert.True(GameObject.Find("Spring").animation.isPlaying);
		Run("axis Horizontal 1", "seconds 0.5", "axis Horizontal 0", "touch HorizontalPropulsor");
		Assert.Equal(20, new Vector2(Velocity.x, Velocity.z).magnitude, 1);

		Vector3 barrel = GameObject.Find("Barrel1").transform.position;
		Run("touch TrapTrigger");
		Assert.Null(GameObject.Find("TrapStopper"));
		Assert.Equal(-10, GameObject.Find("Barrel1").rigidbody.velocity.x);
		// The barrel is moved by hand so the restart must restore its position as well as the
		// stopper and the zero velocity.
		GameObject.Find("Barrel1").transform.position += new Vector3(-1, 0, 0);
		Game.restart();
		Run("seconds 2");
		Assert.NotNull(GameObject.Find("TrapStopper"));
		Assert.Equal(barrel, GameObject.Find("Barrel1").transform.position);
		Assert.Equal(Vector3.zero, GameObject.Find("Barrel1").rigidbody.velocity);
		Launch();
		Run("touch TrapTrigger");
		Assert.Null(GameObject.Find("TrapStopper"));

		Vector3 mover = GameObject.Find("MovingElement").transform.position, rotator = GameObject.Find("Rotator").transform.eulerAngles;
		Run("seconds 1.3");
		Assert.NotEqual(mover, GameObject.Find("MovingElement").transform.position);
		Assert.NotEqual(rotator, GameObject.Find("Rotator").transform.eulerAngles);
		Assert.True(GameObject.Find("Door").animation.isPlaying);
		Run("visible Platform", "seconds 0.1");
		// The platform turns at 3 around y only while it is visible and stops when it is hidden.
		Assert.Equal(3, GameObject.Find("Platform").rigidbody.angularVelocity.y);
		Run("hidden Platform");
		Assert.Equal(Vector3.zero, GameObject.Find("Platform").rigidbody.angularVelocity);
		NoErrors();
	}

	[Fact]
	public void SceneryFollowsTheWorld()
	{
		Level(2, 1);
		// In world 2 the same objects get jungle floor names, a World02 material, a 10 × 5 texture
		// tiling and changed scenery sizes.
		Assert.Equal("jungleSand", GameObject.Find("PlaneLeft").GetComponent<FloorDetectorNoTest>().floor);
		Assert.StartsWith("World02.Fill", GameObject.Find("PlaneUp").renderer.material.name);
		Assert.Equal("jungleNormal", GameObject.Find("Floor").GetComponent<TileLayer>().GetName(0, 0));
		Assert.Equal(new Vector2(10, 5), GameObject.Find("PlaneLeft").renderer.material.mainTextureScale);
		Assert.Equal(0.1f, GameObject.Find("TreeShadow").transform.position.y, 3);
		float cactus = GameObject.Find("Cactus").transform.localScale.y;
		Assert.InRange(cactus, 1, 2);
		Assert.NotEqual(Vector3.one, GameObject.Find("Mask").transform.localScale);
		Launch();
		Run("touch Floor 2.5 0.5");   // oil, named jungleOil in this world
		Assert.True(Top.jungleSandSplah.particleEmitter.emit);
		Material sky = GameObject.Find("Sky").renderer.material;
		float offset = sky.mainTextureOffset.x;
		Run("seconds 1");
		// The sky's texture scrolls while time passes, and the emitter follows its own visibility.
		Assert.True(sky.mainTextureOffset.x > offset);
		Run("hidden Emitter");
		Assert.False(GameObject.Find("Emitter").particleEmitter.emit);
		Run("visible Emitter");
		Assert.True(GameObject.Find("Emitter").particleEmitter.emit);
		NoErrors();
	}
}
