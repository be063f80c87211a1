/*
 * Drives the start menu, its three world slots, the file browser, the comic and the credits
 * through a Play session. Each check reads either the controls drawn in the last frame
 * (Engine.Drawn) or the "Loaded scene" lines in the log. A slot's saved picture lives in the
 * PlayerPrefs keys tiledPath1 to tiledPath3. Saved writes those keys, then reloads the start menu
 * so that it reads them afresh. Loads counts scene loads so that a scene loading twice is caught.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The start menu, its slots and file browser, the comic, the credits scene and the loading screen.
public class MenuTests {
	/// <summary>
	/// A control matches if its text or its image equals the string exactly.
	/// </summary>
	static bool Drawn(string s) { return Engine.Drawn.Any(c => c.text == s || c.image == s); }
	/// <summary>
	/// These are the first three buttons in draw order, which on the slot screen are the slot
	/// buttons.
	/// </summary>
	static string[] Slots() { return Engine.Drawn.Where(c => c.kind == "Button").Take(3).Select(c => c.text).ToArray(); }
	/// <summary>
	/// Only exact lines count, so each load of the scene counts once.
	/// </summary>
	static int Loads(Play play, string scene) { return play.Log.Split('\n').Count(l => l.Trim() == "Loaded scene " + scene); }
	/// <summary>
	/// The chosen picture's path is handed on through the StringPasser component of the object
	/// tagged StringPasser.
	/// </summary>
	static string Selected() { return GameObject.FindGameObjectWithTag("StringPasser").GetComponent<StringPasser>().selectedPath; }
	/// <summary>
	/// Single throws unless exactly one Group is drawn.
	/// </summary>
	static string Credits() { return Engine.Drawn.Single(c => c.kind == "Group").text; }

	// Saves the slots' tiled paths (null: empty), restarts the start menu so it reads them, opens the slots.
	static void Saved(Play play, params string[] paths) {
		for (int i = 0; i < paths.Length; i++) {
			// Entry i belongs to slot i + 1. A null entry leaves that slot's key untouched.
			if (paths[i] != null) PlayerPrefs.SetString("tiledPath" + (i + 1), paths[i]);
		}
		// One frame lets the reloaded menu draw before Generate is clicked.
		play.Run("load startmenu", "frames 1", "click Generate");
	}

	static string World(Play play, string name) { return play.Picture(name, 40, 24, Play.Ground); }

	[Fact]
	public void MainMenuOpensCreditsSlotsAndComic() {
		using (Play play = new Play()) {
			play.Run("click Credits");
			Assert.StartsWith("Developer:", Credits());
			Assert.False(Drawn("New Game"));
			// From the credits panel, Startmenu returns to the main menu without loading a scene.
			// The credits scene, by contrast, does load one.
			Assert.DoesNotContain("Loaded scene", play.Run("click Startmenu"));
			Assert.True(Drawn("New Game") && !Drawn("Startmenu"));
			play.Run("click Generate");
			Assert.Equal(new[] { "Slot 1", "Slot 2", "Slot 3" }, Slots());
			Assert.False(Drawn("New Game"));
			play.Run("click Back");
			Assert.Contains("Loaded scene Comic", play.Run("click New Game"));
		}
	}

	[Fact]
	public void SlotsNameSavedPicturesAndDeleteClearsOne() {
		using (Play play = new Play()) {
			string tiled = World(play, "my_world_tiled.png");
			Saved(play, tiled, Path.Combine(play.Folder, "hill_tiled.png"));
			// A slot is named after its file, without "_tiled.png". Slot 2 shows "hill" although
			// its file was never written.
			Assert.Equal(new[] { "my_world", "hill", "Slot 3" }, Slots());
			// The delete control hit here is slot 1's. It removes the file and clears its key, and
			// leaves slot 2 alone.
			play.Run("click delete");
			Assert.False(File.Exists(tiled));
			Assert.Equal("", PlayerPrefs.GetString("tiledPath1"));
			Assert.NotEqual("", PlayerPrefs.GetString("tiledPath2"));
			Assert.Equal(new[] { "Slot 1", "hill", "Slot 3" }, Slots());
		}
	}

	[Fact]
	public void SavedSlotLoadsItsSceneWithALoadingBar() {
		using (Play play = new Play()) {
			Saved(play, null, World(play, "hill_tiled.png"));
			play.Run("click hill");
			// Clicking a filled slot first draws "Loading..." with a Box as its bar. The scene
			// appears after further frames.
			Assert.True(Drawn("Loading...") && Engine.Drawn.Any(c => c.kind == "Box"));
			play.Run("frames 5");
			Assert.Equal(1, Loads(play, "emptyGeneratorPrefab_slot2"));
			Assert.NotNull(Play.Player);
		}
	}

	[Fact]
	public void SavedSlotWithoutItsFileAsksForAPicture() {
		using (Play play = new Play()) {
			Saved(play, Path.Combine(play.Folder, "gone_tiled.png"));
			play.Run("click gone", "frames 5");
			// A slot whose file is gone has its key cleared. The file browser opens on the working
			// folder instead of loading the scene.
			Assert.Equal("", PlayerPrefs.GetString("tiledPath1", ""));
			Assert.True(Drawn(play.Folder) && Drawn("Select"));
			Assert.Equal(0, Loads(play, "emptyGeneratorPrefab_slot1"));
		}
	}

	[Fact]
	public void FileBrowserEntersAFolderAndPicksAPng() {
		using (Play play = new Play()) {
			Directory.CreateDirectory(Path.Combine(play.Folder, "maps"));
			string png = World(play, Path.Combine("maps", "hill.png"));
			File.WriteAllText(Path.Combine(play.Folder, "maps", "notes.txt"), "");
			play.Run("click Generate", "click Slot 3");
			Assert.True(Drawn(play.Folder));
			play.Run("doubleclick maps");
			// Inside a folder, only the .png file is listed; notes.txt is hidden.
			Assert.True(Drawn("hill.png") && !Drawn("notes.txt"));
			play.Run("click Up");
			Assert.True(Drawn(play.Folder) && !Drawn("hill.png"));
			play.Run("doubleclick maps", "click hill.png", "click Select");
			// The selected path is the PNG's full path, and slot 3's scene loads once.
			Assert.Equal(png, Selected());
			play.Run("frames 5");
			Assert.Equal(1, Loads(play, "emptyGeneratorPrefab_slot3"));
		}
	}

	[Fact]
	public void CancelReturnsToTheSlotsAndADoubleClickStillChooses() {
		using (Play play = new Play()) {
			string png = World(play, "world.png");
			play.Run("click Generate", "click Slot 1", "click Cancel");
			Assert.Equal(new[] { "Slot 1", "Slot 2", "Slot 3" }, Slots());
			Assert.False(Drawn("Cancel"));
			// Cancel leaves the selected path empty.
			Assert.Equal("", Selected());
			// A double click on a file chooses it and loads, without Select.
			play.Run("click Slot 1", "doubleclick world.png", "frames 5");
			Assert.Equal(png, Selected());
			Assert.Equal(1, Loads(play, "emptyGeneratorPrefab_slot1"));
		}
	}

	[Fact]
	public void ComicStepsThroughThePanelsThenLoadsTheTrailerOnce() {
		using (Play play = new Play()) {
			play.Run("load Comic");
			for (int i = 1; i <= 13; i++) {
				play.Run("press GoOn", "release GoOn");
				// Each press brings panel i to the origin and removes the one before it; the first
				// press removes the hint.
				Assert.Equal(Vector3.zero, GameObject.Find("panel" + i).transform.position);
				Assert.Null(GameObject.Find(i == 1 ? "hint" : "panel" + (i - 1)));
			}
			Assert.False(Drawn("Loading..."));
			// The 14th press, after the last panel, starts the loading screen. The trailer then
			// loads once.
			play.Run("press GoOn", "release GoOn");
			Assert.True(Drawn("Loading..."));
			play.Run("frames 10");
			Assert.Equal(1, Loads(play, "GameplayTrailer"));
		}
	}

	[Fact]
	public void CreditsSceneDrawsTheTextAndReturns() {
		using (Play play = new Play()) {
			play.Run("load credits", "frames 1");
			Assert.StartsWith("Developer:", Credits());
			// Here Startmenu loads the startmenu scene.
			Assert.Contains("Loaded scene startmenu", play.Run("click Startmenu"));
		}
	}

	[Fact]
	public void LoadingScreenCoversTheComicsSkipLoadOnly() {
		using (Play play = new Play()) {
			play.Run("load Comic", "frames 1");
			Assert.False(Drawn("loadingScreen"));
			// Skip draws the loading screen image with its text. After the load the image is gone,
			// and the comic itself never draws it.
			play.Run("press Skip", "frames 1");
			Assert.True(Drawn("loadingScreen") && Drawn("Loading..."));
			play.Run("frames 5");
			Assert.Equal(1, Loads(play, "GameplayTrailer"));
			Assert.False(Drawn("loadingScreen"));
		}
	}
}
