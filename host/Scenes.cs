// The scenes' data, as the engine's editor would hold it: the boot scene's persistent objects, a
// builder for every scene the scripts load, the Resources they read, and blank placeholder art
// named after the field that holds it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each name is both a scene and, through Engine.FindType below, the script its single object
	/// carries; Presentation and BuyFullVersion are built on their own.
	/// </summary>
	public static readonly string[] Menus = { "Presentation", "Settings", "Credits", "GameSelection", "WorldSelection", "LevelSelection",
		"SpinSelection", "RacingSelection", "Preload", "Loading", "BuyFullVersion", "YouWin",
		"GoToGameSelection", "GoToLevelSelection", "GoToWorldSelection", "GoToRacingSelection", "GoToBuyFullVersion", "GoToYouWin" };

	public static void RegisterAll()
	{
		Engine.Register("Boot", Scene(Boot));
		// The Presentation scene carries the Play script rather than one named after it, plus the
		// purchase manager.
		Engine.Register("Presentation", Scene(() => { Add<Play>(Obj("Play")); Purchase(); }));
		Engine.Register("BuyFullVersion", Scene(() => { Add<BuyFullVersion>(Obj("BuyFullVersion")); Purchase(); }));
		foreach (string menu in Menus.Where(m => m != "Presentation" && m != "BuyFullVersion"))
		{
			Type script = Engine.FindType(menu);
			// The foreach variable is fresh each pass, so each closure keeps its own name and
			// type, the type looked up once at registration.
			Engine.Register(menu, Scene(() => Obj(menu).AddComponent(script)));
		}
		for (int world = 1; world <= 3; world++)
			for (int level = 1; level <= 12; level++)
			{
				// The for variable is shared by all passes, so this copy gives each closure its
				// own world; without it every level would see 4, the value after the loop.
				int w = world;
				// Thirty-six scenes, W1L1 to W3L12, share one builder that differs only by world.
				Engine.Register("W" + world + "L" + level, Scene(() => Level(w)));
			}
		// C1 to C8 all get the same circuit.
		for (int circuit = 1; circuit <= 8; circuit++) Engine.Register("C" + circuit, Scene(Circuit));
		Engine.Register("Survival", Scene(Survival));
		Engine.Register("M1", Scene(Maths));
		RegisterResources();
	}

	// Wraps a builder so that every asset field it leaves empty gets its placeholder.
	static Action Scene(Action build)
	{
		return () => {
			// A snapshot taken before building, so only the objects this builder creates get
			// placeholders and objects already alive are left alone.
			HashSet<GameObject> before = new HashSet<GameObject>(Engine.liveObjects);
			build();
			foreach (GameObject go in Engine.liveObjects.Where(o => !before.Contains(o)).ToList()) Art(go);
		};
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// The position is local, relative to the parent when one is given.
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static T Collide<T>(GameObject go, bool trigger = false) where T : Collider
	{
		T c = go.AddComponent<T>();
		c.isTrigger = trigger;
		return c;
	}

	static Mesh Box(float size)
	{
		float h = size / 2;
		// Only two opposite corners and no triangles, enough for Mesh.bounds, which is taken from
		// the vertices: Box(1) spans -0.5 to 0.5 on each axis.
		return new Mesh { name = "Box", vertices = new[] { new Vector3(-h, -h, -h), new Vector3(h, h, h) } };
	}

	// Blank placeholder art: every empty texture, style, clip, material or font field of the object's
	// scripts gets one named after the field; arrays the scripts index get their entries.
	static void Art(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			// Built-in engine components are skipped; only the game's scripts get placeholders.
			if (c.GetType().Namespace == "UnityEngine") continue;
			// Only public instance fields are filled.
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				object value = f.GetValue(c);
				Type t = f.FieldType;
				if (t.IsArray && value == null && Placeholder(t.GetElementType(), f.Name) != null)
					value = Array.CreateInstance(t.GetElementType(), t.GetElementType() == typeof(Texture2D) ? 13 : 6);
				if (value is Array)
				{
					Array array = (Array)value;
					for (int i = 0; i < array.Length; i++)
						if (array.GetValue(i) == null) array.SetValue(Placeholder(t.GetElementType(), f.Name + i), i);
					f.SetValue(c, array);
				}
				else if (value == null) f.SetValue(c, Placeholder(t, f.Name));
			}
		}
	}

	static object Placeholder(Type t, string name)
	{
		// A field typed Texture also gets a 64 x 64 Texture2D.
		if (t == typeof(Texture2D) || t == typeof(Texture)) return new Texture2D(64, 64) { name = name };
		if (t == typeof(AudioClip)) return new AudioClip { name = name };
		if (t == typeof(Material)) return new Material { name = name };
		if (t == typeof(Font)) return new Font { name = name };
		if (t == typeof(GUIStyle))
		{
			GUIStyle s = new GUIStyle { name = name };
			s.normal.background = new Texture2D(64, 64) { name = name + ".normal" };
			// The active and focused states share one texture.
			s.active.background = s.focused.background = new Texture2D(64, 64) { name = name + ".active" };
			return s;
		}
		return null;
	}

	static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		// Each clip is given length 10 rather than the stub's default of 1.
		source.clip = new AudioClip { name = clip, length = 10 };
		return source;
	}

	static GameObject Emitter(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		Add<ParticleEmitter>(go);
		return go;
	}

	// The persistent objects the scripts look up by name or keep across scenes.
	static void Boot()
	{
		GameObject ui = Obj("UI");
		Add<UI>(ui);
		// The game manager is a child of UI.
		GameManager gm = Add<GameManager>(Obj("GameManager", ui));
		// Thirty-six entries, as many as the adventure scenes, each starting at (0.5, 1.2, 0.5)
		// with energy 100.
		for (int i = 0; i < 36; i++) { gm.initialPositions[i] = new Vector3(0.5f, 1.2f, 0.5f); gm.initialEnergy[i] = 100; }
		// Eight entries, as many as the circuits; each threshold is 30 for three diamonds, 40 for
		// two and 50 for one.
		gm.racing3DiamondsTime = new float[8]; gm.racing2DiamondsTime = new float[8]; gm.racing1DiamondsTime = new float[8];
		for (int i = 0; i < 8; i++)
		{
			gm.initialRacingPositions[i] = new Vector3(0.5f, 1.2f, 0.5f);
			gm.initialRacingEnergy[i] = 100;
			gm.racing3DiamondsTime[i] = 30; gm.racing2DiamondsTime[i] = 40; gm.racing1DiamondsTime[i] = 50;
		}
		GameObject music = Obj("MenuMusic", ui);
		// One object holds three sources, one per clip.
		Sound(music, "buttonSound"); Sound(music, "total_win"); Sound(music, "menu");
		Add<Light>(Obj("GameLight", ui));
		Add<Camera>(Obj("UICamera", ui));
		GameObject bar = Obj("ProgressBar", ui);
		Add<MeshRenderer>(Obj("Foreground", bar));
		Add<MeshRenderer>(Obj("Background", bar));
		Add<InputManagerUpdater>(Obj("InputManagerUpdater", ui));

		GameObject spinningObject = Obj("Spinning");
		Spinning spinning = Add<Spinning>(spinningObject);
		// The calls nest inside out: Spinning holds RotateAxis, which holds Falling, which holds
		// SpinModel.
		GameObject model = Obj("SpinModel", Obj("Falling", Obj("RotateAxis", spinningObject)));
		Add<MeshFilter>(model).mesh = Box(1);
		Add<MeshRenderer>(model);
		Add<Rigidbody>(model);
		Add<MeshCollider>(model);
		// The model carries five sources, one per clip.
		Sound(model, "youlose"); Sound(model, "youpass"); Sound(model, "YellowDiamond"); Sound(model, "BlueDiamond"); Sound(model, "spin");
		Add<MeshRenderer>(Obj("Shadow", spinningObject));
		spinning.waterSplash = Emitter("WaterSplash", spinningObject);
		spinning.oilSplash = Emitter("OilSplash", spinningObject);
		spinning.lunarOilSplash = Emitter("LunarOilSplash", spinningObject);
		spinning.jungleSandSplah = Emitter("JungleSandSplash", spinningObject);
		spinning.spinningTrails = new[] { Obj("Trail1", spinningObject), Obj("Trail2", spinningObject), Obj("Trail3", spinningObject) };
		spinning.spinningTextures = new[] { new Material { name = "World1Spin" }, new Material { name = "World2Spin" }, new Material { name = "World3Spin" } };

		GameObject ball = Obj("SuperSphere");
		ball.tag = "superSphere";
		// First, so that it keeps the ball before SuperSphere's Start deactivates it.
		Add<DontDestroyOnLoad>(ball);
		Add<SuperSphere>(ball);
		Add<MeshFilter>(ball).mesh = Box(0.4f);
		Add<Rigidbody>(ball);
		// The radius 0.2 is half the 0.4 box mesh, so both give the ball the same size.
		Add<SphereCollider>(ball).radius = 0.2f;
		Add<AudioSource>(ball);

		GameObject cameraObject = Obj("GameCamera");
		// The MainCamera tag lets Camera.mainCamera find this camera while it is active.
		cameraObject.tag = "MainCamera";
		Add<Camera>(cameraObject);
		Add<GameCamera>(cameraObject);

		// The orthographic camera looks down from above the path's start, so the start is at the
		// screen's centre.
		GameObject launchObject = Obj("LaunchPattern");
		LaunchPattern launch = Add<LaunchPattern>(launchObject);
		// Three path points at x 0, 2 and 4 along the launch object.
		launch.controlPath = new[] { 0f, 2f, 4f }.Select(x => Add<PathPoint>(Obj("PathPoint", launchObject, x, 0, 0)).transform).ToArray();
		launch.rope = Obj("Rope", launchObject);
		launch.follow = Obj("Follow", launchObject).transform;
		launch.follower = Obj("Follower", launchObject).transform;
		launch.countdown = Obj("Countdown", launchObject);
		Add<MeshRenderer>(launch.countdown);
		GameObject orto = Obj("OrtoCamera", launchObject, 0, 20, 0);
		orto.transform.localRotation = Quaternion.Euler(90, 0, 0);
		launch.ortoCamera = Add<Camera>(orto);
		launch.ortoCamera.orthographic = true;
		// Twenty units above the launch object and turned 90 degrees about x, it looks straight
		// down; size 5 shows 5 units above and below the screen's centre.
		launch.ortoCamera.orthographicSize = 5;

		Add<WakeLock>(Obj("WakeLock"));
		Add<GameLoader>(Obj("GameLoader"));
	}

	static void Purchase()
	{
		PurchaseManager purchase = Add<PurchaseManager>(Obj("PurchaseManager"));
		purchase.androidFullVersionIdProduct = "full_version";
		// Both stores use the same product id.
		purchase.iOSFullVersionIdProduct = "full_version";
	}

	static void RegisterResources()
	{
		// Prefabs are keyed by their Resources path and get placeholder art inside Prefab, since
		// they are built outside any Scene wrapper.
		Engine.resources["Interface/PauseMenu"] = Prefab<PauseMenu>("PauseMenu");
		Engine.resources["Interface/Help"] = Prefab<HelpMenu>("Help");
		Engine.resources["Interface/YouLose"] = Prefab<YouLose>("YouLose");
		Engine.resources["Interface/YouFinish"] = Prefab<YouFinish>("YouFinish");
		Engine.resources["Interface/YouPassed"] = Prefab<YouPassed>("YouPassed");
		foreach (string texture in new[] { "Pause", "OnlyPause", "HelpAdventure", "HelpRacing", "HelpSurvival", "HelpMaths" })
			Engine.resources["Interface/" + texture] = new Texture2D(512, 384) { name = texture };
		foreach (string mesh in new[] { "RegularMesh", "LowFrictionMesh", "ExtraEnergyMesh" })
		{
			GameObject go = new GameObject(mesh);
			// The regular mesh is 1 wide, the other two 1.2.
			go.AddComponent<MeshFilter>().sharedMesh = Box(mesh == "RegularMesh" ? 1 : 1.2f);
			Engine.resources["Spinning/" + mesh] = Engine.Prefab(go);
		}
		for (int world = 1; world <= 3; world++)
			Engine.resources["WorldFill/World0" + world + ".Fill"] = new Material { name = "World0" + world + ".Fill" };
	}

	static GameObject Prefab<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.AddComponent<T>();
		Art(go);
		return Engine.Prefab(go);
	}

	// A floor tile map: one layer whose cells name floor types from a tileset.
	static GameObject Floor(string name, string tileset, int[] cells, float x = 0, float z = 0)
	{
		GameObject floor = Obj(name, null, x, 0, z);
		floor.transform.localRotation = Quaternion.Euler(90, 0, 0);
		TileLayer layer = Add<TileLayer>(floor);
		// One row, as wide as the cell list.
		layer.layerSize = new Vector2(cells.Length, 1);
		layer.cells = cells;
		// The tileset is found by name, so it must be built earlier in the same builder, as every
		// builder here does; otherwise Find gives null.
		layer.tileset = GameObject.Find(tileset).GetComponent<UniTileTileset>();
		Add<Tile>(floor);
		return floor;
	}

	static UniTileTileset Tileset(string name, params string[] tiles)
	{
		UniTileTileset set = Add<UniTileTileset>(Obj(name));
		// A tile's index is its place in the list, so cell 0 names the first tile.
		set.tiles = tiles.Select(t => new UniTileTile { name = t }).ToArray();
		return set;
	}

	static Diamond Diamond(string name, bool yellow, GameObject parent = null, float x = 0, float z = 0)
	{
		// Diamonds float 1 unit above their parent or the origin.
		GameObject go = Obj(name, parent, x, 1, z);
		Diamond diamond = Add<Diamond>(go);
		diamond.type = yellow;
		Add<MeshRenderer>(Obj("Render", go));
		diamond.particleSystem = Emitter("Particles", go);
		// A trigger box, so the host's touch sends OnTriggerEnter.
		Collide<BoxCollider>(go, true);
		return diamond;
	}

	static Accelerator Accelerator(string name, GameObject parent = null, float x = 0, float z = 0)
	{
		GameObject go = Obj(name, parent, x, 0, z);
		Accelerator accelerator = Add<Accelerator>(go);
		GameObject cylinder = Obj("cilindro", go);
		Add<MeshRenderer>(cylinder);
		Add<Rotate>(cylinder);
		Add<AudioSource>(go);
		// A solid box, so the host's touch sends collision messages.
		Collide<BoxCollider>(go);
		return accelerator;
	}

	static Teleporter Teleporter(string name, GameObject parent = null, float x = 0, float z = 0)
	{
		GameObject go = Obj(name, parent, x, 0, z);
		Teleporter teleporter = Add<Teleporter>(go);
		teleporter.particleSystem = Emitter("Particles", go);
		Add<AudioSource>(go);
		Collide<BoxCollider>(go);
		return teleporter;
	}

	static GameObject Animated(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		Add<Animation>(go);
		return go;
	}

	// One builder for every adventure level: a tiled floor of several floor types and every level script.
	static void Level(int world)
	{
		if (world == 3) Tileset("Tileset", "lunarNormal", "lunarSand", "lunarOil", "lunarWater", "lunarHole");
		else Tileset("Tileset", "asphaltNormal", "sand", "oil", "water", "asphaltHole");
		// Only world 2 gets this object.
		if (world == 2) Add<ChangeFloorNames>(Obj("ChangeFloorNames")).prefabName = "Tileset";
		// Cells 0 to 4 use each floor type once and the sixth cell holds no tile, so GetName(5, 0)
		// gives null.
		GameObject floor = Floor("Floor", "Tileset", new[] { 0, 1, 2, 3, 4, -1 });
		GameObject block = Obj("Block", Obj("Blocks", floor));
		Add<floorElevation>(block);
		Collide<BoxCollider>(block);

		Fill fill = Add<Fill>(Obj("Fill"));
		fill.sizeX = 6; fill.sizeY = 1; fill.sizeFill = 2;
		fill.PlaneLeft = FillPlane("PlaneLeft"); fill.PlaneRight = FillPlane("PlaneRight");
		fill.PlaneUp = FillPlane("PlaneUp"); fill.PlaneDown = FillPlane("PlaneDown");
		GameObject fillPlane = Obj("FillPlane", null, 20, 0, 20);
		Add<MeshRenderer>(fillPlane);
		Add<FillPlanes>(fillPlane);
		// The Ramp is found by name below, since Add returns the script, not its object.
		Add<FloorDetectorWithTest>(Obj("Ramp", null, 10, 0, 10)).floor = "rampFloor";
		Collide<BoxCollider>(GameObject.Find("Ramp"));

		Diamond("BlueDiamond1", false, null, 3, 3);
		Diamond("BlueDiamond2", false, null, 5, 3);
		// Three yellow diamonds at x 1, 2 and 3, z 5.
		for (int i = 1; i <= 3; i++) Diamond("YellowDiamond" + i, true, null, i, 5);
		Accelerator("Accelerator", null, 7, 3);

		GameObject box = Obj("MagicBox", null, 9, 0, 3);
		MagicBox magic = Add<MagicBox>(box);
		Add<Animation>(box);
		Add<AudioSource>(box);
		Collide<BoxCollider>(box);
		magic.sign = Obj("Sign", box);
		Add<MeshRenderer>(magic.sign);

		Teleporter a = Teleporter("TeleporterA", null, 12, 0), b = Teleporter("TeleporterB", null, 30, 0);
		// The two teleporters point at each other.
		a.destination = b.transform; b.destination = a.transform;

		GameObject vertical = Obj("VerticalPropulsor", null, 14, 0, 0);
		// Both propulsors carry the propulsor tag.
		vertical.tag = "propulsor";
		Add<VerticalPropulsor>(vertical).objectToAnimate = Animated("Spring", vertical);
		Collide<BoxCollider>(vertical);
		GameObject horizontal = Obj("HorizontalPropulsor", null, 16, 0, 0);
		horizontal.tag = "propulsor";
		Add<HorizontalPropulsor>(horizontal).objectToAnimate = Animated("Bumper", horizontal);
		Collide<BoxCollider>(horizontal);

		GameObject trigger = Obj("TrapTrigger", null, 18, 0, 0);
		Add<TrapTrigger>(trigger);
		Collide<BoxCollider>(trigger, true);
		GameObject stopper = Obj("TrapStopper", null, 19, 0, 0);
		// Stopper and barrel trap share one trigger object.
		Add<TrapStopper>(stopper).trigger = trigger;
		Collide<BoxCollider>(stopper);
		GameObject trap = Obj("BarrelTrap", null, 20, 0, 0);
		W1L4 barrels = Add<W1L4>(trap);
		barrels.trigger = trigger;
		barrels.direction = new Vector3(-1, 0, 0);
		barrels.force = 10;
		// Two barrels at x 21 and 22, half a unit up, each with a rigidbody and RestartTransform.
		barrels.barrels = new[] { Barrel("Barrel1", 21), Barrel("Barrel2", 22) };

		MovingElement mover = Add<MovingElement>(Obj("MovingElement"));
		// Moves from x 0 to 4 along z 8 with time 2 and delay 1.
		mover.startPosition = new Vector3(0, 0, 8); mover.endPosition = new Vector3(4, 0, 8); mover.time = 2; mover.delay = 1;
		MovingElementLocal localMover = Add<MovingElementLocal>(Obj("MovingElementLocal", Obj("Carrier", null, 0, 0, 10)));
		// Only the end is set, relative to the Carrier at z 10; the start keeps its default.
		localMover.endPosition = new Vector3(0, 2, 0); localMover.time = 2; localMover.delay = 1;
		Add<Animation>(Obj("Door", null, 24, 0, 0));
		Add<Door>(GameObject.Find("Door"));
		GameObject platform = Obj("Platform", null, 26, 0, 0);
		Add<Rigidbody>(platform);
		Add<Platform>(platform);
		Add<Rotate>(Obj("Rotator", null, 28, 0, 0));
		Add<Rigidbody>(Obj("Crate", null, 2, 1, 2));
		Add<RestartTransform>(GameObject.Find("Crate"));

		// The object left of the assignment is evaluated first, so Cactus exists when Find looks
		// for it on the right.
		Add<Cactus>(Obj("Cactus", null, 1, 0, 7)).cactusFlower = Obj("CactusFlower", GameObject.Find("Cactus"));
		Add<Mask>(Obj("Mask", null, 3, 0, 7));
		Add<Parabolic>(Obj("Parabolic", null, 5, 0, 7));
		GameObject tree = Obj("Tree", null, 3.5f, 6, 0.5f);
		Add<RaycastShadow>(tree).shadowPlane = Obj("TreeShadow");
		GameObject sky = Obj("Sky");
		Add<MeshFilter>(sky);
		Add<MeshRenderer>(sky);
		Add<SkyBackground>(sky);
		GameObject emitter = Obj("Emitter", null, 4, 0, 12);
		Add<MeshRenderer>(emitter);
		// The emitter it watches sits on the same object.
		Add<EmitOnVisible>(emitter).myParticleEmitter = Add<ParticleEmitter>(emitter);
	}

	static GameObject FillPlane(string name)
	{
		GameObject plane = Obj(name);
		Add<MeshRenderer>(plane);
		Add<FloorDetectorNoTest>(plane);
		Collide<BoxCollider>(plane);
		return plane;
	}

	static GameObject Barrel(string name, float x)
	{
		GameObject barrel = Obj(name, null, x, 0.5f, 0);
		Add<Rigidbody>(barrel);
		Add<RestartTransform>(barrel);
		return barrel;
	}

	// One builder for every racing circuit: a floor and four racing diamonds, taken in order.
	static void Circuit()
	{
		Tileset("Tileset", "asphaltNormal", "sand");
		// Two cells: asphaltNormal then sand.
		Floor("Floor", "Tileset", new[] { 0, 1 });
		for (int i = 0; i < 4; i++)
		{
			GameObject go = Obj("RacingDiamond" + i, null, 3 + 3 * i, 1, 3);
			RacingDiamond diamond = Add<RacingDiamond>(go);
			// number is the loop index, 0 to 3, the same as the name's suffix.
			diamond.number = i;
			diamond.destroyPrefabs = new GameObject[0];
			diamond.particleSystems = new[] { Emitter("Red", go), Emitter("Orange", go), Emitter("Green", go) };
			diamond.renderGameObject = Obj("Render", go);
			Add<MeshRenderer>(diamond.renderGameObject);
			// The render object's EmitOnVisible drives the first of the three emitters, Red.
			Add<EmitOnVisible>(diamond.renderGameObject).myParticleEmitter = diamond.particleSystems[0].particleEmitter;
			Collide<BoxCollider>(go, true);
		}
	}

	// The endless track: five floors with their modules, a detector and the side planes.
	static void Survival()
	{
		Tileset("Tileset", "jungleNormal", "jungleSand", "jungleHole");
		SurvivalManager manager = Add<SurvivalManager>(Obj("SurvivalManager"));
		GameObject detector = Obj("SurvivalDetector", null, 50, 0, 0);
		Add<SurvivalDetector>(detector);
		// A trigger box at x 50.
		Collide<BoxCollider>(detector, true);
		manager.survivalDetector = detector;
		manager.floors = new GameObject[5];
		manager.modules = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Floors and modules line up at z -20, -30, -40, -50 and -60.
			manager.floors[i] = Floor("SurvivalFloor" + i, "Tileset", new[] { 0, 1, 2 }, 0, -20 - 10 * i);
			GameObject module = Obj("Module" + i, null, 0, 0, -20 - 10 * i);
			ModuleManager modules = Add<ModuleManager>(module);
			modules.accelerator = Accelerator("Accelerator" + i, module).gameObject;
			// Each module's accelerator has energy 10.
			modules.accelerator.GetComponent<Accelerator>().energy = 10;
			modules.acceleratorPositions = new[] { new Vector3(10, 0, 0), new Vector3(20, 0, 0) };
			modules.diamond = Diamond("YellowDiamond" + i, true, module).gameObject;
			modules.diamondPositions = new[] { new Vector3(30, 1, 0), new Vector3(40, 1, 0) };
			// Only module 0 gets the TeleporterChange and its four teleporters.
			if (i == 0)
			{
				TeleporterChange change = Add<TeleporterChange>(module);
				change.teleporters = new[] { Teleporter("Teleporter0", module).transform, Teleporter("Teleporter1", module).transform };
				change.initialTeleporter = Teleporter("InitialTeleporter", module).transform;
				change.finalTeleporter = Teleporter("FinalTeleporter", module).transform;
			}
			manager.modules[i] = module;
		}
		// Three planes on each side, 60 apart on x and 1 unit down: planesDown at z -5 and
		// planesUp at z 5.
		manager.planesDown = Enumerable.Range(0, 3).Select(i => Obj("PlaneDown" + i, null, 60 * i, -1, -5)).ToArray();
		manager.planesUp = Enumerable.Range(0, 3).Select(i => Obj("PlaneUp" + i, null, 60 * i, -1, 5)).ToArray();
	}

	// The maths minigame: four operand boxes, three operator boxes and the yellow diamond.
	static void Maths()
	{
		Tileset("Tileset", "lunarNormal");
		Floor("Floor", "Tileset", new[] { 0 });
		// The diamond's Start runs before the manager's, which hides it.
		Diamond diamond = Diamond("YellowDiamond", true, null, 11, 15);
		GameObject managerObject = Obj("MathsManager");
		MathsManager manager = Add<MathsManager>(managerObject);
		manager.yellowDiamond = diamond.gameObject;
		// Operands take operation -1 and sit at x 5, 7, 9 and 11; operators take 0, 1 and 2 at x
		// 6, 8 and 10, so the boxes alternate along z 8.
		manager.operands = Enumerable.Range(0, 4).Select(i => Box("Operand" + i, managerObject, -1, 5 + 2 * i)).ToArray();
		manager.operators = Enumerable.Range(0, 3).Select(i => Box("Operator" + i, managerObject, i, 6 + 2 * i)).ToArray();
	}

	static GameObject Box(string name, GameObject mathsManager, int operation, float x)
	{
		GameObject go = Obj(name, null, x, 0, 8);
		OperandBox box = Add<OperandBox>(go);
		box.operation = operation;
		// Each box holds the manager's object, not its script.
		box.mathsManager = mathsManager;
		box.plane = Obj("Plane", go);
		Add<MeshRenderer>(box.plane);
		Add<MeshRenderer>(go);
		// A trigger, so the host's touch sends OnTriggerEnter.
		Collide<BoxCollider>(go, true);
		return go;
	}
}
