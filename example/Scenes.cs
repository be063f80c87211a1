// The host's part, standing in for the engine's scenes: it builds each scene and prefab from the
// game's own classes, with the tags and inspector values the scene files would hold, and blank
// placeholder art named after its field.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using AssemblyCSharp;

public static class Scenes {
	/// <summary>
	/// Edge of one block in world units, also used as the depth of every box and renderer.
	/// </summary>
	const float Block = 0.32f;

	public static void Register(bool touch) {
		// Icons are stored under the lowercased ItemType name, such as normal_wood, the form
		// AddPickUp later loads. This must run before any slot scene builds its pickups.
		foreach (string type in Enum.GetNames(typeof(Item.ItemType))) {
			Resources.Register("Textures/ControlsAndIcons/InventoryIcons/" + type.ToLower(), Blank(type.ToLower()));
		}
		Resources.Register("Textures/Inventory/gridWhite", Blank("gridWhite"));
		Resources.Register("Textures/Inventory/CraftingHammer", Blank("CraftingHammer"));

		Engine.RegisterScene("startmenu", () => {
			Make("Main Camera", "MainCamera", typeof(Camera), typeof(StartMenu));
			Make("StringPasser", "StringPasser", typeof(StringPasser));
			Make("LoadingScreen", null, typeof(LoadingScreen));
		});
		Engine.RegisterScene("Comic", () => {
			Make("Main Camera", "MainCamera", typeof(Camera), typeof(SwitchPanels));
			// Fourteen objects: hint, then panel1 to panel13.
			foreach (string panel in new[] { "hint" }.Concat(Enumerable.Range(1, 13).Select(i => "panel" + i))) {
				Make(panel, null).transform.position = new Vector3(30, 0, 0);
			}
		});
		Engine.RegisterScene("GameplayTrailer", () => Make("Main Camera", "MainCamera", typeof(Camera)));
		Engine.RegisterScene("credits", () => Make("Main Camera", "MainCamera", typeof(Camera), typeof(Credits)));
		for (int slot = 1; slot <= 3; slot++) {
			// A fresh copy on each pass, so each scene's lambda keeps its own slot; capturing the
			// shared loop variable would give every scene 4.
			int slotNumber = slot;
			Engine.RegisterScene("emptyGeneratorPrefab_slot" + slot, () => Slot(slotNumber, touch));
		}
	}

	static void Slot(int slotNumber, bool touch) {
		Make("AudioManager", "AudioManager", typeof(AudioSource), typeof(AudioManager));
		GameObject player = Make("Player", "Player", typeof(BoxCollider), typeof(Rigidbody), typeof(PlayerHealth), typeof(PlayerControl), typeof(Quick_Selection_Bar), typeof(InventoryManager));
		player.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.6f, Block);
		player.GetComponent<PlayerControl>().useTouch = touch;
		GameObject button = Make("InventoryButton", null, typeof(GUITexture), typeof(TouchControl));
		// Uses the screen width at the time the scene is built: 80 pixels wide, with its right
		// edge 20 pixels from the screen edge.
		button.guiTexture.pixelInset = new Rect(Screen.width - 100, 20, 80, 80);
		button.guiTexture.texture = Blank("InventoryButton");
		GameObject mouse = Make("Mouse", null);
		Make("Liquids", "Liquids");
		GameObject gravimeter = Make("Gravimeter", null, typeof(GUITexture), typeof(Gravimeter));
		gravimeter.guiTexture.pixelInset = new Rect(20, 20, 64, 64);
		// Seven textures, gravimeterState0 to gravimeterState6, as many as there are gravities
		// below.
		gravimeter.GetComponent<Gravimeter>().gravimeterStates = Enumerable.Range(0, 7).Select(i => Blank("gravimeterState" + i)).ToArray();
		gravimeter.GetComponent<Gravimeter>().gravities = new float[] { 0, -1.62f, -3.71f, -9.81f, -11.15f, -24.79f, -274 };
		CloudMovement cloud = Make("Cloud", null, typeof(CloudMovement)).GetComponent<CloudMovement>();
		cloud.minCloudXPosition = -20;
		cloud.maxCloudXPosition = 20;
		GameObject camera = Make("Main Camera", "MainCamera", typeof(Camera), typeof(CameraFollow), typeof(SaveGameData), typeof(Build), typeof(Inventory_GUI), typeof(PauseMenu), typeof(PostProcessing), typeof(Toolbar_GUI));
		camera.camera.orthographicSize = 3.6f;
		camera.transform.position = new Vector3(0, 0, -10);
		camera.GetComponent<Build>().maxDistance = 2.5f;
		camera.GetComponent<Build>().current_GameObject = mouse;
		camera.GetComponent<Inventory_GUI>().inventory_btn = button.GetComponent<TouchControl>();
		GameObject world = Make("World", "WorldContainer", typeof(GenerateWorld), typeof(GeneratorManager));
		GenerateWorld generateWorld = world.GetComponent<GenerateWorld>();
		generateWorld.xBlocks = 40;
		// Each name becomes a prefab of that name, and the loop below looks stone and dirt up by
		// it.
		generateWorld.blockPrefabs = new[] { "stone", "dirt", "grass", "glowstone", "noblock", "door", "tnt", "water", "hellstone" }.Select(b => BlockPrefab(b).transform).ToArray();
		generateWorld.smallTrees = new[] { Tree("smalltree", 2).transform };
		generateWorld.largeTrees = new[] { Tree("largetree", 4).transform };
		world.GetComponent<GeneratorManager>().slotNumber = slotNumber;
		foreach (string item in new[] { "stone", "dirt", "normal_wood" }) {
			// Stone and dirt reuse the world's block prefabs. Normal_wood has no world block, so
			// it gets its own.
			Resources.Register("Prefabs/Blocks_Kinematic/" + item, item == "normal_wood" ? BlockPrefab(item) : generateWorld.blockPrefabs.First(b => b.name == item).gameObject);
		}
		foreach (string gas in new[] { "he", "co2", "o2" }) {
			GameObject balloon = Prefab("ballon_" + gas, null, new Vector2(Block, 0.48f), false, typeof(BallonPop), typeof(Animator));
			BallonPop pop = balloon.GetComponent<BallonPop>();
			// Exactly one of the three flags is true for each balloon.
			pop.isHe = gas == "he";
			pop.isCO2 = gas == "co2";
			pop.isO2 = gas == "o2";
			balloon.GetComponent<Animator>().AddTransition("Explode", "Base.balloon_" + gas + "_dead");
			Resources.Register("Prefabs/Blocks_Non_Kinematic/ballon_" + gas, balloon);
		}
		Resources.Register("Prefabs/Items/fire", Prefab("fire", "Fire", new Vector2(Block, Block), false));
		Resources.Register("Prefabs/Items/metalrod", Prefab("MetalRod", "Iron", new Vector2(1, 0.2f), false));
		Resources.Register("Prefabs/Items/seesaw", Prefab("seesaw", null, new Vector2(1, 0.2f), false));
		Resources.Register("Prefabs/Items/windmill", Prefab("Windmill", null, new Vector2(0.4f, 0.8f), false));
		GameObject magnet = Prefab("magnetbar", null, new Vector2(1, 0.2f), false);
		foreach (Type pole in new[] { typeof(NorthPole), typeof(SouthPole) }) {
			GameObject end = Make(pole.Name, pole.Name, typeof(BoxCollider), typeof(Rigidbody));
			Component field = Add(end, pole);
			// Parenting to the prefab makes the pole a prefab too. The magnet sits at the origin,
			// so x -0.5 and 0.5 put the poles at the two ends of the one-unit bar.
			end.transform.parent = magnet.transform;
			end.transform.position = new Vector3(pole == typeof(NorthPole) ? -0.5f : 0.5f, 0, 0);
			end.collider.isTrigger = true;
			end.collider.size = new Vector3(0.9f, 0.9f, Block);
			end.rigidbody.useGravity = false;
			end.rigidbody.mass = 5;
			// Set by reflection because the pole is only known as a Type. Both classes need a
			// public instance float field named magnetForce.
			pole.GetField("magnetForce").SetValue(field, 5f);
		}
		Resources.Register("Prefabs/Items/magnetbar", magnet);
		Resources.Register("Prefabs/WaterSimulation/waterdrop", Prefab("waterdrop", null, new Vector2(0.1f, 0.1f), false));
	}

	static GameObject BlockPrefab(string name) {
		// Only a renderer, with no collider or rigidbody, so it never blocks anything or moves.
		if (name == "noblock") {
			GameObject noblock = Make(name, null);
			Engine.MakePrefab(noblock);
			noblock.AddComponent<Renderer>().size = new Vector3(Block, Block, Block);
			return noblock;
		}
		GameObject block = Prefab(name, null, new Vector2(Block, Block), true);
		// Water is a trigger, so bodies pass through it.
		block.collider.isTrigger = name == "water";
		if (name == "door") {
			block.AddComponent<DeactivateCollider>().collidingTagToDetect = "Player";
		}
		// What a block drops: stone and normal_wood drop themselves, dirt and grass drop dirt,
		// water drops waterdrop. The rest get no PickUp.
		string item = name == "stone" || name == "normal_wood" ? name : name == "dirt" || name == "grass" ? "dirt" : name == "water" ? "waterdrop" : null;
		if (item != null) {
			AddPickUp(block, item);
		}
		return block;
	}

	static GameObject Tree(string name, int woods) {
		// Collider height grows with the wood count: 0.64 for the small tree, 1.28 for the large
		// one.
		GameObject tree = Prefab(name, "Tree", new Vector2(Block, Block * woods), true);
		tree.collider.isTrigger = true;
		for (int i = 0; i < woods; i++) {
			GameObject wood = Make("treewood", null);
			// Woods stack upward one block apart from the tree's origin: y 0, 0.32, 0.64 and 0.96
			// for the large tree.
			wood.transform.position = new Vector3(0, Block * i, 0);
			wood.transform.parent = tree.transform;
			wood.AddComponent<Animator>();
		}
		AddPickUp(tree, "normal_wood");
		return tree;
	}

	static void AddPickUp(GameObject go, string item) {
		PickUp pickUp = go.AddComponent<PickUp>();
		pickUp.itemName = item;
		pickUp.isKinematic = true;
		// Relies on Register having stored an icon under this lowercase name.
		pickUp.inventoryItemIcon = (Texture2D)Resources.Load("Textures/ControlsAndIcons/InventoryIcons/" + item);
		go.AddComponent<Animator>();
	}

	// A prefab with a renderer, colliders and a rigidbody of the given size, out of the scene.
	static GameObject Prefab(string name, string tag, Vector2 size, bool kinematic, params Type[] components) {
		GameObject go = Make(name, tag);
		// Marked as a prefab before any component is added, so AddComponent sends those components
		// no Awake.
		Engine.MakePrefab(go);
		go.AddComponent<Renderer>().size = new Vector3(size.x, size.y, Block);
		go.AddComponent<BoxCollider>().size = new Vector3(size.x, size.y, Block);
		go.AddComponent<BoxCollider2D>().size = size;
		go.AddComponent<Rigidbody>().isKinematic = kinematic;
		foreach (Type type in components) {
			Add(go, type);
		}
		return go;
	}

	static GameObject Make(string name, string tag, params Type[] components) {
		GameObject go = new GameObject(name);
		if (tag != null) {
			go.tag = tag;
		}
		foreach (Type type in components) {
			Add(go, type);
		}
		return go;
	}

	// Adds the component and fills its empty texture and sound fields with blanks named after them.
	static Component Add(GameObject go, Type type) {
		// AddComponent is generic, so a runtime Type needs reflection. Looking it up by name
		// assumes GameObject has only one method of that name.
		Component c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
		foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			// Only null fields that Unity would serialize get blanks, so values that are already
			// set stay. On objects that are not prefabs, Awake has already run and saw these
			// fields null.
			if (f.GetValue(c) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) {
				if (f.FieldType == typeof(AudioClip)) {
					f.SetValue(c, new AudioClip { name = f.Name });
				} else if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D)) {
					f.SetValue(c, Blank(f.Name));
				}
			}
		}
		return c;
	}

	static Texture2D Blank(string name) {
		// This name is what drawn controls report, so tests find controls by field name, such as
		// InventoryButton or CraftingHammer.
		return new Texture2D(1, 1) { name = name };
	}
}
