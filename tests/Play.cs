using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using UnityEngine;
using AssemblyCSharp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example in a temporary folder (the working folder, with its PlayerPrefs file) and
/// drives it with typed commands, as a player does.
/// </summary>
public class Play : IDisposable {
	public static readonly System.Drawing.Color Air = System.Drawing.Color.FromArgb(255, 255, 255), Dirt = System.Drawing.Color.FromArgb(153, 109, 39), Stone = System.Drawing.Color.FromArgb(156, 156, 156), Water = System.Drawing.Color.FromArgb(0, 0, 255), Door = System.Drawing.Color.FromArgb(30, 184, 0);
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "play" + Guid.NewGuid().ToString("N"));
	readonly string home = Directory.GetCurrentDirectory();
	readonly StringWriter output = new StringWriter();

	// touch: started as `Example.exe touch`.
	public Play(bool touch = false) {
		Directory.CreateDirectory(Folder);
		Directory.SetCurrentDirectory(Folder);
		Engine.Output = output;
		Program.Start(Path.Combine(Folder, "prefs.txt"), touch);
	}

	public void Dispose() {
		Directory.SetCurrentDirectory(home);
		Directory.Delete(Folder, true);
	}

	// Runs the commands and returns what they printed.
	public string Run(params string[] commands) {
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands) {
			Program.Run(command);
		}
		return output.ToString().Substring(start);
	}

	public string Log { get { return output.ToString(); } }

	// A picture in the working folder, a pixel a cell for 40 columns.
	public string Picture(string name, int width, int height, Func<int, int, System.Drawing.Color> colour) {
		string path = Path.Combine(Folder, name);
		using (Bitmap b = new Bitmap(width, height)) {
			for (int x = 0; x < width; x++) {
				for (int y = 0; y < height; y++) {
					b.SetPixel(x, y, colour(x, y));
				}
			}
			b.Save(path, ImageFormat.Png);
		}
		return path;
	}

	// Air above row 14, three rows of dirt, then stone; water in columns 30 to 33 of row 14.
	public static System.Drawing.Color Ground(int x, int y) {
		return y < 14 ? Air : y == 14 && x >= 30 && x < 34 ? Water : y < 17 ? Dirt : Stone;
	}

	public static System.Drawing.Color Pixel(string path, int x, int y) {
		using (Bitmap b = new Bitmap(path)) {
			return b.GetPixel(x, y);
		}
	}

	// Chooses the picture for slot 1 through the start menu and the file browser, and waits for
	// the world.
	public void NewWorld(Func<int, int, System.Drawing.Color> colour = null) {
		Picture("world.png", 40, 24, colour ?? Ground);
		Run("click Generate", "click Slot 1", "click world.png", "click Select", "frames 10");
	}

	public static GameObject Player { get { return GameObject.Find("Player"); } }

	// The mouse command for the screen point of a world point.
	public static string Mouse(float x, float y) {
		Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
		return "mouse " + p.x + " " + (Screen.height - p.y);
	}

	// Gives the player items through the inventory, as a pick up does.
	public static void Give(string item, int count) {
		for (int i = 0; i < count; i++) {
			Player.GetComponent<InventoryManager>().IncreaseRessources(item, (Texture2D)Resources.Load("Textures/ControlsAndIcons/InventoryIcons/" + item));
		}
		Player.GetComponent<InventoryManager>().provideGridRessources();
	}

	// What the last frame drew in the slots of the given size: "count icon", or "" when empty.
	public static string[] Slots(float size) {
		return Engine.Drawn.Where(c => c.kind == "Box" && Math.Abs(c.rect.width - size) < 0.5f).Select(box => Engine.Drawn.Where(c => c.kind == "Style" && c.rect.x == box.rect.x && c.rect.y == box.rect.y).Select(c => (c.text + " " + c.image).Trim()).FirstOrDefault() ?? "").ToArray();
	}

	// The centre of the inventory window's slot: 0 to 35 the grid, 36 to 47 crafting, 48 the result.
	public static string Slot(int index) {
		DrawnControl box = Engine.Drawn.Where(c => c.kind == "Box" && c.rect.width == 64).ElementAt(index);
		return box.rect.center.x + " " + box.rect.center.y;
	}
}
