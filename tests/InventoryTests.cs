/*
 * Exercises the inventory window, the crafting grid and the quick bar through a Play session, by
 * typing input commands and reading back what the last frame drew. Every test first builds a world
 * with NewWorld, then fills the inventory with Play.Give. The window slots are indexed as
 * Play.Slot numbers them: 0 to 35 for the grid, 36 to 47 for crafting and 48 for the result. Grid
 * is empty while the window is closed and has 49 entries while it is open, so its length shows
 * whether the window is open.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using AssemblyCSharp;
using Xunit;

public class InventoryTests {
	/// <summary>
	/// Builds "drag x y x y" or "rightdrag x y x y" from the centres of two window slots. A drag
	/// moves the whole stack, and a rightdrag moves one item.
	/// </summary>
	static string Drag(string how, int from, int to) { return how + " " + Play.Slot(from) + " " + Play.Slot(to); }
	/// <summary>
	/// The text is escaped so that it matches literally. Matches do not overlap, so each logged
	/// line counts once.
	/// </summary>
	static int Count(string log, string text) { return Regex.Matches(log, Regex.Escape(text)).Count; }
	/// <summary>
	/// Only boxes about 64 wide are read, which keeps out the smaller quick bar slots.
	/// </summary>
	static string[] Grid { get { return Play.Slots(64); } }
	/// <summary>
	/// A press and release of the Inventory key toggles the window; the log of that toggle is
	/// returned.
	/// </summary>
	static string Open(Play play) { return play.Run("press Inventory", "release Inventory"); }

	[Fact]
	public void InventoryButtonTogglesWindowAndItsButtonsWork() {
		using (Play play = new Play()) {
			play.NewWorld();
			Assert.Empty(Grid);
			Assert.Contains("Sound: inventorySound", Open(play));
			Assert.Equal(49, Grid.Length);
			// The info icon only logs an OpenURL and leaves the window open with all 49 slots.
			Assert.Contains("OpenURL: http://www.game-site.example/#Game", play.Run("click infoIcon"));
			Assert.Equal(49, Grid.Length);
			Assert.Contains("Sound: inventorySound", Open(play));
			Assert.Empty(Grid);
			// The window is reopened so that the close icon has a window to shut.
			Open(play);
			play.Run("click closeIcon");
			Assert.Empty(Grid);
		}
	}

	[Fact]
	public void StacksAreDraggedSplitStackedAndDeleted() {
		using (Play play = new Play()) {
			play.NewWorld();
			Play.Give("stone", 5);
			Play.Give("normal_wood", 2);
			Open(play);
			// A drag to an empty slot moves the whole stack, and the wood in slot 1 stays where it
			// is.
			play.Run(Drag("drag", 0, 5));
			Assert.Equal(new[] { "", "2 normal_wood", "", "", "", "5 stone" }, Grid.Take(6));
			// A rightdrag splits off a single item: 5 stones become 4 in slot 5 and 1 in slot 6.
			play.Run(Drag("rightdrag", 5, 6));
			Assert.Equal("4 stone", Grid[5]);
			Assert.Equal("1 stone", Grid[6]);
			// Dropping the same item on a stack merges the two, so slot 5 is back to 5 and slot 6
			// is empty.
			play.Run(Drag("drag", 6, 5));
			Assert.Equal("5 stone", Grid[5]);
			Assert.Equal("", Grid[6]);
			// Two rightdrags put 2 stones into crafting slot 36 and leave 3 in slot 5. The wood
			// moves whole into crafting slot 40.
			play.Run(Drag("rightdrag", 5, 36), Drag("rightdrag", 5, 36), Drag("drag", 1, 40));
			Assert.Equal("3 stone", Grid[5]);
			Assert.Equal("2 stone", Grid[36]);
			Assert.Equal("2 normal_wood", Grid[40]);
			Assert.Equal("", Grid[1]);
			// Dropping at screen point 10 10, outside the window, deletes the stack, from the grid
			// and from the crafting area alike.
			play.Run("drag " + Play.Slot(5) + " 10 10", "drag " + Play.Slot(40) + " 10 10");
			Assert.Equal("", Grid[5]);
			Assert.Equal("", Grid[40]);
			Assert.Equal("2 stone", Grid[36]);
			Assert.Equal(1, Grid.Count(s => s != ""));
			// After a swap in the grid, a swap in the crafting grid leaves the grid alone.
			Play.Give("dirt", 1);
			Play.Give("sand", 1);
			play.Run(Drag("drag", 1, 37));
			Play.Give("coal", 1);
			play.Run(Drag("drag", 0, 1), Drag("drag", 36, 37));
			Assert.Equal(new[] { "1 coal", "1 dirt" }, Grid.Take(2));
			Assert.Equal(new[] { "1 sand", "2 stone" }, Grid.Skip(36).Take(2));
		}
	}

	[Fact]
	public void TouchButtonOpensWindowWhenTouchIsChosen() {
		// The true argument starts the game in touch mode.
		using (Play play = new Play(true)) {
			play.NewWorld();
			DrawnControl button = Engine.Drawn.Single(c => c.kind == "GUITexture" && c.image == "InventoryButton");
			string touch = "touch " + button.rect.center.x + " " + button.rect.center.y;
			// In touch mode the Inventory key does not open the window.
			play.Run("press Inventory", "release Inventory");
			Assert.Empty(Grid);
			// Grid reads the last drawn frame, so a frame must pass after the touch before the
			// change shows.
			play.Run(touch, "frames 1");
			Assert.Equal(49, Grid.Length);
			play.Run(touch, "frames 1");
			Assert.Empty(Grid);
		}
	}

	[Fact]
	public void HammerCraftsTorchFromWoodAndResultGoesToGrid() {
		using (Play play = new Play()) {
			play.NewWorld();
			Play.Give("normal_wood", 5);
			Open(play);
			// Two rightdrags put 2 wood in crafting slot 37, and the drag puts the remaining 3 in
			// slot 40.
			play.Run(Drag("rightdrag", 0, 37), Drag("rightdrag", 0, 37), Drag("drag", 0, 40));
			// One hammer click crafts once: it takes one wood from each filled crafting slot and
			// adds one torch1 to slot 48. Slot 37 goes from 2 to 1 and slot 40 from 3 to 2.
			string log = play.Run("click CraftingHammer");
			Assert.Equal(1, Count(log, "Sound: craftSound"));
			Assert.Equal("1 torch1", Grid[48]);
			Assert.Equal("1 normal_wood", Grid[37]);
			Assert.Equal("2 normal_wood", Grid[40]);
			// A second craft empties slot 37 (1 to 0), leaves 1 in slot 40, and stacks the result
			// to 2 torches.
			play.Run("click CraftingHammer");
			Assert.Equal("2 torch1", Grid[48]);
			Assert.Equal("", Grid[37]);
			Assert.Equal("1 normal_wood", Grid[40]);
			// The result slot can be dragged into the grid like any other slot.
			play.Run(Drag("drag", 48, 3));
			Assert.Equal("2 torch1", Grid[3]);
			Assert.Equal("", Grid[48]);
		}
	}

	[Fact]
	public void WrongPatternMakesNothing() {
		using (Play play = new Play()) {
			play.NewWorld();
			Play.Give("normal_wood", 2);
			Play.Give("stone", 1);
			Open(play);
			// One wood goes to slot 36 and one to slot 39. This is the same vertical pair as slots
			// 37 and 40, but one column over, and the hammer refuses it.
			play.Run(Drag("rightdrag", 0, 36), Drag("drag", 0, 39));
			string log = play.Run("click CraftingHammer");
			Assert.Contains("Recept does not exist", log);
			Assert.DoesNotContain("craftSound", log);
			Assert.Equal("", Grid[48]);
			// Moving the wood to slots 37 and 40 matches the torch layout, but the extra stone in
			// slot 43 still spoils the pattern, and all three items stay in place.
			play.Run(Drag("drag", 36, 37), Drag("drag", 39, 40), Drag("drag", 1, 43));
			log = play.Run("click CraftingHammer");
			Assert.Contains("Recept does not exist", log);
			Assert.Equal("", Grid[48]);
			Assert.Equal(new[] { "1 normal_wood", "1 normal_wood", "1 stone" }, new[] { Grid[37], Grid[40], Grid[43] });
			// With the stone back in grid slot 1, only the torch pattern is left, and crafting
			// succeeds.
			play.Run(Drag("drag", 43, 1), "click CraftingHammer");
			Assert.Equal("1 torch1", Grid[48]);
		}
	}

	[Fact]
	public void NumberKeysSelectQuickBarSlots() {
		using (Play play = new Play()) {
			play.NewWorld();
			string[] items = { "stone", "normal_wood", "dirt", "waterdrop", "torch1", "torch2", "metalrod", "sand", "coal", "iron" };
			for (int i = 0; i < items.Length; i++) {
				// Item i gets i + 1 copies, so each count tells the items apart. All ten items go
				// to the grid, but only the first nine show on the bar.
				Play.Give(items[i], i + 1);
			}
			Quick_Selection_Bar bar = Play.Player.GetComponent<Quick_Selection_Bar>();
			play.Run("key Alpha2");
			// Quick bar slots are the boxes about 44.8 wide. Only the selected slot's string
			// carries "[gridWhite]" between the count and the name.
			string[] slots = Play.Slots(44.8f);
			Assert.Equal(9, slots.Length);
			Assert.Equal("2 [gridWhite] normal_wood", slots[1]);
			Assert.Equal("NORMAL_WOOD", bar.getSelectedItem().getItemType());
			// Alpha9 selects index 8, which holds 9 coal. The tenth item, iron, has no bar slot.
			play.Run("key Alpha9");
			slots = Play.Slots(44.8f);
			Assert.Equal(Enumerable.Range(0, 9).Select(i => (i + 1) + (i == 8 ? " [gridWhite] " : " ") + items[i]), slots);
			Assert.Equal("COAL", bar.getSelectedItem().getItemType());
			Assert.Equal(8, bar.getSelectedItemIndex());
		}
	}

	[Fact]
	public void IncreaseRessourcesStacksFillsFirstFreeSlotAndRefuses() {
		using (Play play = new Play()) {
			play.NewWorld();
			InventoryManager inventory = Play.Player.GetComponent<InventoryManager>();
			Texture2D icon = (Texture2D)Resources.Load("Textures/ControlsAndIcons/InventoryIcons/dirt");
			Play.Give("stone", 1);
			Play.Give("normal_wood", 1);
			Open(play);
			// The stone in slot 0 is deleted, which frees slot 0 again.
			play.Run("drag " + Play.Slot(0) + " 10 10");
			// Both dirts land in the first free slot, 0, and stack to 2. The gold call returns
			// false and adds nothing, so slot 2 stays empty.
			Assert.True(inventory.IncreaseRessources("dirt", icon));
			Assert.True(inventory.IncreaseRessources("dirt", icon));
			Assert.False(inventory.IncreaseRessources("gold", icon));
			// A frame must be drawn before Grid shows the new counts.
			play.Run("frames 1");
			Assert.Equal(new[] { "2 dirt", "1 normal_wood", "" }, Grid.Take(3));
			// The 34 waterdrops land in slot 2. Each rightdrag then moves one of them into slots 3
			// to 35, 33 slots in all, which leaves 1 waterdrop in slot 2 and all 36 grid slots
			// filled.
			Play.Give("waterdrop", 34);
			for (int i = 3; i < 36; i++) {
				play.Run(Drag("rightdrag", 2, i));
			}
			Assert.Equal(36, Grid.Take(36).Count(s => s != ""));
			// When the grid is full, a new kind of item is refused, while an existing stack can
			// still grow: the dirt goes from 2 to 3 in slot 0.
			Assert.False(inventory.IncreaseRessources("stone", icon));
			Assert.DoesNotContain(Grid, s => s.EndsWith("stone"));
			Assert.True(inventory.IncreaseRessources("dirt", icon));
			play.Run("frames 1");
			Assert.Equal("3 dirt", Grid[0]);
			Assert.Equal("1 waterdrop", Grid[2]);
			Assert.Equal(36, Grid.Take(36).Count(s => s != ""));
		}
	}
}
