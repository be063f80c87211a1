/*
 * Tests the picture library directly, reading and writing PNG files in a temporary folder. xUnit
 * builds a new instance for each test, so every test gets a fresh folder from the constructor, and
 * Dispose deletes it. TileGraphic turns a picture into one pixel per cell, using the nearest
 * palette colour. TiledGraphicManager reads sizes and colours from a picture and writes its
 * changes back to the file.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using worldGraphicStuff;
using Xunit;

// The picture library called the way the game calls it, with GenerateWorld's palette.
public class LibraryTests : IDisposable {
	/// <summary>
	/// Each row is an RGB triple. The second and third rows are the same colour.
	/// </summary>
	static readonly int[,] Palette = { { 156, 156, 156 }, { 153, 109, 39 }, { 153, 109, 39 }, { 255, 245, 0 }, { 0, 0, 0 }, { 30, 184, 0 }, { 255, 39, 0 }, { 0, 0, 255 }, { 255, 255, 255 } };
	readonly string dir = Path.Combine(Path.GetTempPath(), "lib" + Guid.NewGuid().ToString("N"));

	public LibraryTests() { Directory.CreateDirectory(dir); }
	public void Dispose() { Directory.Delete(dir, true); }

	static Color C(int r, int g, int b) { return Color.FromArgb(r, g, b); }
	/// <summary>
	/// Colours are compared as "R,G,B" strings, which ignores alpha and makes failures readable.
	/// </summary>
	static string S(Color c) { return c.R + "," + c.G + "," + c.B; }
	static string Tile(string path, int xBlocks) { return new CreateTiledGraphic().TileGraphic(path, Palette, xBlocks); }

	/// <summary>
	/// The file name is always map.png, so a second call in the same test overwrites the first
	/// picture.
	/// </summary>
	string Picture(int w, int h, Func<int, int, Color> colour) {
		string path = Path.Combine(dir, "map.png");
		using (Bitmap b = new Bitmap(w, h)) {
			for (int x = 0; x < w; x++) for (int y = 0; y < h; y++) b.SetPixel(x, y, colour(x, y));
			b.Save(path, ImageFormat.Png);
		}
		return path;
	}

	/// <summary>
	/// Expected colours are listed row by row: entry i is pixel (i % width, i / width). The count
	/// must also equal the picture's area.
	/// </summary>
	static void Pixels(string path, params Color[] want) {
		using (Bitmap b = new Bitmap(path)) {
			Assert.Equal(want.Length, b.Width * b.Height);
			for (int i = 0; i < want.Length; i++) Assert.Equal(S(want[i]), S(b.GetPixel(i % b.Width, i / b.Width)));
		}
	}

	[Fact]
	public void TileGraphic_WritesOnePixelPerCellInTheMajorityNearestColour() {
		// 7x8 with 2 columns: 3x3 cells, 2x2 of them; the last column and two rows are dropped.
		// Each cell: 5 pixels near its colour, the 4 scanned first stone.
		Color[] near = { C(10, 10, 240), C(150, 100, 45), C(40, 170, 10), C(240, 50, 10) };
		// The test x % 3 * 3 + y % 3 < 4 marks cell-local pixels (0,0), (0,1), (0,2) and (1,0) as
		// stone. The cell at column 1, row 0 takes near[1], the brown.
		string path = Picture(7, 8, (x, y) => x > 5 || y > 5 ? Color.White : x % 3 * 3 + y % 3 < 4 ? Play.Stone : near[x / 3 + y / 3 * 2]);
		string tiled = Tile(path, 2);
		// The output sits beside the input, with "_tiled" added before the extension.
		Assert.Equal(Path.Combine(dir, "map_tiled.png"), tiled);
		// Each 5-to-4 majority wins over stone. The near blue becomes water, the near brown dirt,
		// the near green door, and the near red the palette's red.
		Pixels(tiled, Play.Water, Play.Dirt, Play.Door, C(255, 39, 0));
	}

	[Fact]
	public void TileGraphic_MatchesByLabAgainstTheReferenceWhite() {
		// Green, grey, brown and dark grey, then the palette itself, a cell each.
		Color[] colours = { C(0, 255, 0), C(128, 128, 128), C(120, 80, 30), C(20, 20, 20) };
		Color[] want = new Color[13];
		want[0] = Play.Door; want[1] = Play.Stone; want[2] = Play.Dirt; want[3] = C(0, 0, 0);
		for (int i = 0; i < 9; i++) want[4 + i] = C(Palette[i, 0], Palette[i, 1], Palette[i, 2]);
		// A 13 by 1 picture cut into 13 columns gives one pixel per cell. Palette colours map onto
		// themselves.
		string path = Picture(13, 1, (x, y) => x < 4 ? colours[x] : want[x]);
		Pixels(Tile(path, 13), want);
	}

	[Fact]
	public void Manager_ReadsSizeAndColourAndRewritesTheFileOnChange() {
		string path = Picture(3, 2, (x, y) => C(x * 50, y * 100 + 20, 7));
		using (TiledGraphicManager m = new TiledGraphicManager(path)) {
			Assert.Equal(3, m.GetXSizeOfGraphic());
			Assert.Equal(2, m.GetYSizeOfGraphic());
			// Pixel (2,1) is (2 × 50, 1 × 100 + 20, 7), which is (100, 120, 7).
			Assert.Equal(new[] { 100, 120, 7 }, m.getColorAtPosition(2, 1));
			Assert.Equal("success!", m.changeBlockInTiledGraphic(new[] { 1, 0 }, new[] { 0, 0, 255 }));
			Assert.Equal(new[] { 0, 0, 255 }, m.getColorAtPosition(1, 0));
		}
		// The file is rewritten once the manager is disposed: in row-major order only pixel (1,0)
		// changed, to blue.
		Pixels(path, C(0, 20, 7), Play.Water, C(100, 20, 7), C(0, 120, 7), C(50, 120, 7), C(100, 120, 7));
	}

	[Fact]
	public void Manager_ChangeOutsideReturnsPathAndErrorWithoutThrowing() {
		string path = Picture(2, 1, (x, y) => Play.Air);
		using (TiledGraphicManager m = new TiledGraphicManager(path)) {
			// The picture is 2 wide, so x = 2 is out of range. The error comes back as the path
			// followed by the exception text, and the file stays unchanged.
			string r = m.changeBlockInTiledGraphic(new[] { 2, 0 }, new[] { 0, 0, 255 });
			Assert.StartsWith(path + "System.", r);
			Assert.Contains("Exception", r);
		}
		Pixels(path, Play.Air, Play.Air);
	}
}
