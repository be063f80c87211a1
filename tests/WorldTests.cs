/*
 * Builds slot scenes from pictures and checks what the player can do in them, through Play
 * commands and by reading scene objects. In the default picture, cell (column, row) appears at
 * world x = (column − 20) × 0.32 and y = (14 − row) × 0.32 − 0.64. So pixel (21, 14) is the grass
 * at (0.32, −0.64), and pixel (22, 13) is (0.64, −0.32). Hold, Build and Run pack mouse and button
 * input into ';'-joined command strings. Changes to blocks are checked both in the scene and in
 * world_tiled.png.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using AssemblyCSharp;
using Xunit;

// A slot scene: the world from a picture, and what the player does in it. In the
// default world the player stands at (0, -0.18) on grass whose top row is at y -0.64.
public class WorldTests {
	/// <summary>
	/// Returns the first object with that name within 0.02 of the point, or null if there is none.
	/// </summary>
	static GameObject At(string name, float x, float y) {
		return Engine.Objects.FirstOrDefault(go => go.name == name && Math.Abs(go.transform.position.x - x) < 0.02f && Math.Abs(go.transform.position.y - y) < 0.02f);
	}

	static string Hold(float x, float y) {
		// The button is held across 61 frames before it is released.
		return Play.Mouse(x, y) + ";press PickUp;frames 61;release PickUp";
	}

	static string Build(float x, float y) {
		return Play.Mouse(x, y) + ";press Build;release Build";
	}

	static void Run(Play play, string commands) {
		// Splits on ';' so that several Hold and Build strings can run in one call.
		play.Run(commands.Split(';'));
	}

	[Fact]
	public void NewWorldFromAPicture() {
		using (Play play = new Play()) {
			play.NewWorld();
			play.Run("frames 30");
			string tiled = Path.Combine(play.Folder, "world_tiled.png");
			Assert.Equal(tiled, PlayerPrefs.GetString("tiledPath1"));
			Assert.Equal(Play.Water.ToArgb(), Play.Pixel(tiled, 31, 14).ToArgb());
			// Counts follow from the 40 × 24 picture. Rows 17 to 23 are 7 × 40 = 280 stone, and
			// rows 15 and 16 are 80 dirt. Row 14 gives 36 grass, because 4 of its cells are water.
			// The hellstone lies outside the picture, as the block at (−7.04, 4.8) shows.
			Assert.Equal(new[] { 280, 80, 36, 236 }, new[] { "stone(Clone)", "dirt(Clone)", "grass(Clone)", "hellstone(Clone)" }.Select(n => Engine.Objects.Count(go => go.name == n)));
			Assert.NotNull(At("grass(Clone)", -6.4f, -0.64f));
			Assert.NotNull(At("dirt(Clone)", -6.4f, -0.96f));
			Assert.NotNull(At("hellstone(Clone)", -7.04f, 4.8f));
			// Water blocks are placed under the Liquids object.
			Assert.Equal("Liquids", At("water(Clone)", 3.52f, -0.64f).transform.parent.name);
			GameObject player = Play.Player;
			Assert.True(player.GetComponent<PlayerHealth>().enabled && player.GetComponent<PlayerControl>().enabled && player.rigidbody.useGravity);
			Assert.Equal(-0.18f, player.transform.position.y, 2);
		}
	}

	[Fact]
	public void LoadASavedWorld() {
		using (Play play = new Play()) {
			// A picture written straight into slot 2's key is listed as "saved" once the start
			// menu reloads.
			PlayerPrefs.SetString("tiledPath2", play.Picture("saved_tiled.png", 40, 24, Play.Ground));
			play.Run("load startmenu", "frames 1", "click Generate", "click saved", "frames 40");
			Assert.Equal(80, Engine.Objects.Count(go => go.name == "dirt(Clone)"));
			Assert.Equal(-0.18f, Play.Player.transform.position.y, 2);
			// Reloading the slot scene puts the player at the saved PlayerX and PlayerY. After one
			// frame, y is still near 2.
			PlayerPrefs.SetFloat("PlayerX", 0.64f);
			PlayerPrefs.SetFloat("PlayerY", 2);
			play.Run("load emptyGeneratorPrefab_slot2", "frames 1");
			Assert.Equal(0.64f, Play.Player.transform.position.x);
			Assert.True(Play.Player.transform.position.y > 1.9f);
		}
	}

	[Fact]
	public void PauseMenuSavesAndLoadsThePosition() {
		using (Play play = new Play()) {
			play.NewWorld();
			play.Run("frames 30", "key P", "click Save");
			// The prefs file holds tab-separated lines. The saved y begins "-0.1", as −0.18 does.
			Assert.Contains("PlayerY\t-0.1", File.ReadAllText(Path.Combine(play.Folder, "prefs.txt")));
			Play.Player.transform.position = new Vector3(1, 1, 0);
			// Load puts the player back at the saved (0, −0.18).
			play.Run("click Load");
			Assert.Equal(-0.18f, Play.Player.transform.position.y, 2);
			Assert.Equal(0, Play.Player.transform.position.x);
		}
	}

	[Fact]
	public void PauseAndControls() {
		using (Play play = new Play()) {
			play.NewWorld();
			Assert.Contains("Sound: pauseSound", play.Run("key P"));
			// Pausing sets timeScale to 0, and Resume sets it back to 1.
			Assert.Equal(0, Time.timeScale);
			Assert.Contains(Engine.Drawn, c => c.image == "pauseTexture");
			play.Run("click Controlls");
			Assert.Contains(Engine.Drawn, c => c.image == "keyboardTexture");
			play.Run("click Gamepad");
			Assert.Contains(Engine.Drawn, c => c.image == "gamepadTexture");
			play.Run("click Back");
			Assert.DoesNotContain(Engine.Drawn, c => c.image == "gamepadTexture" || c.image == "keyboardTexture");
			play.Run("click Resume");
			Assert.Equal(1, Time.timeScale);
			Assert.DoesNotContain(Engine.Drawn, c => c.image == "pauseTexture");
		}
	}

	[Fact]
	public void PickUpABlockATreeAndACactus() {
		using (Play play = new Play()) {
			play.NewWorld();
			play.Run("frames 30");
			// Holding PickUp on the grass at (0.32, −0.64) removes it. It writes air into tiled
			// pixel (21, 14) and puts 1 dirt into the first quick bar slot.
			Run(play, Hold(0.32f, -0.64f));
			Assert.Contains("Sound: pickupSound", play.Log);
			Assert.Null(At("grass(Clone)", 0.32f, -0.64f));
			Assert.Equal(Play.Air.ToArgb(), Play.Pixel(Path.Combine(play.Folder, "world_tiled.png"), 21, 14).ToArgb());
			Assert.Equal("1 dirt", Play.Slots(44.8f)[0]);
			// A block tagged "Cactus" is still removed, but without a sound.
			At("grass(Clone)", -0.32f, -0.64f).tag = "Cactus";
			Assert.DoesNotContain("Sound", play.Run(Hold(-0.32f, -0.64f).Split(';')));
			Assert.Null(At("grass(Clone)", -0.32f, -0.64f));
			Play.Player.transform.position = new Vector3(2.88f, 0, 0);
			play.Run("frames 30");
			// The object at (2.88, −0.32) yields 2 normal_wood, which go into the second bar slot.
			Run(play, Hold(2.88f, -0.32f));
			Assert.Equal(new[] { "1 dirt", "2 normal_wood" }, Play.Slots(44.8f).Take(2));
		}
	}

	[Fact]
	public void BuildPlacesBlocksAndItems() {
		using (Play play = new Play()) {
			play.NewWorld();
			play.Run("frames 30");
			Play.Give("dirt", 3);
			Play.Give("torch1", 2);
			Play.Give("waterdrop", 1);
			play.Run("key Alpha1");
			// A build at y −0.3 lands in the cell at −0.32, cell (22, 13). It uses one of the 3
			// dirts and paints that pixel dirt.
			Run(play, Build(0.64f, -0.3f));
			Assert.NotNull(At("dirt(Clone)", 0.64f, -0.32f));
			Assert.Contains("Sound: buildSound", play.Log);
			Assert.Equal("2 [gridWhite] dirt", Play.Slots(44.8f)[0]);
			Assert.Equal(Play.Dirt.ToArgb(), Play.Pixel(Path.Combine(play.Folder, "world_tiled.png"), 22, 13).ToArgb());
			// Refused too far away in free air and over another block; with no block near, the mouse's place.
			Run(play, Build(2, 1.6f) + ";" + Build(0.32f, -0.64f));
			Assert.Equal("2 [gridWhite] dirt", Play.Slots(44.8f)[0]);
			// This point is placed exactly, not snapped to a cell.
			Run(play, Build(0.64f, 1.2f));
			Assert.NotNull(At("dirt(Clone)", 0.64f, 1.2f));
			Run(play, "key Alpha2;" + Build(-0.64f, 0.3f));
			Assert.Equal("1 [gridWhite] torch1", Play.Slots(44.8f)[1]);
			// Alpha3 is the waterdrop. The earlier torch made a fire object at its x, −0.64.
			Run(play, "key Alpha3;" + Build(-0.96f, 0.3f));
			Assert.Equal(-0.64f, GameObject.Find("fire(Clone)").transform.position.x, 2);
			Assert.Equal("Liquids", GameObject.Find("waterdrop(Clone)").transform.parent.name);
		}
	}

	[Fact]
	public void WindmillNeedsItsWholeArea() {
		using (Play play = new Play()) {
			play.NewWorld();
			play.Run("frames 30");
			Play.Give("windmill", 1);
			play.Run("key Alpha1");
			// The windmill is refused at −0.23 and placed at 0.5.
			Run(play, Build(0.96f, -0.23f));
			Assert.Null(GameObject.Find("Windmill(Clone)"));
			Run(play, Build(0.96f, 0.5f));
			Assert.NotNull(GameObject.Find("Windmill(Clone)"));
		}
	}

	[Fact]
	public void GravimeterWrapsBothWays() {
		using (Play play = new Play()) {
			play.NewWorld();
			GUITexture gravimeter = GameObject.Find("Gravimeter").guiTexture;
			Assert.Equal("gravimeterState3", gravimeter.texture.name);
			// The gravimeter starts at state 3, and Plus steps 4, 5, 6, then wraps to 0, where
			// gravity's y is 0.
			foreach (int state in new[] { 4, 5, 6, 0 }) {
				play.Run("press Gravimeter_Plus", "release Gravimeter_Plus");
				Assert.Equal("gravimeterState" + state, gravimeter.texture.name);
			}
			Assert.Equal(0, Physics.gravity.y);
			// Minus from 0 wraps to 6, as the private field read here shows, with a gravity y of
			// −274.
			play.Run("press Gravimeter_Minus", "release Gravimeter_Minus");
			Assert.Equal(-274, Physics.gravity.y);
			Assert.Equal(6, typeof(PlayerHealth).GetField("gravimeterState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Play.Player.GetComponent<PlayerHealth>()));
		}
	}

	[Fact]
	public void BalloonsRiseSinkAndPop() {
		using (Play play = new Play()) {
			play.NewWorld();
			play.Run("frames 30");
			Play.Give("ballon_he", 1);
			Play.Give("ballon_co2", 1);
			Play.Give("torch1", 1);
			Play.Give("ballon_o2", 1);
			// The items fill bar slots in the order given: 1 helium, 2 CO2, 3 torch and 4 O2.
			// After 20 frames the helium balloon has risen above 0.8 and the CO2 one has sunk
			// below 0.
			Run(play, "key Alpha1;" + Build(0.64f, 0.5f) + ";key Alpha2;" + Build(-0.64f, 0.5f) + ";frames 20");
			Assert.True(GameObject.Find("ballon_he(Clone)").transform.position.y > 0.8f);
			Assert.True(GameObject.Find("ballon_co2(Clone)").transform.position.y < 0);
			play.Run("frames 70");
			GameObject he = GameObject.Find("ballon_he(Clone)");
			// The rising balloon's upward speed is at least 4.5 and no more than its maxVelocity
			// plus 0.1.
			Assert.InRange(he.rigidbody.velocity.y, 4.5f, he.GetComponent<BallonPop>().maxVelocity + 0.1f);
			play.Run("frames 80");
			Assert.Null(GameObject.Find("ballon_he(Clone)"));
			// The O2 balloon is placed above a torch at the same x. Within 60 frames it is gone
			// and a pop sound is logged.
			Run(play, "key Alpha3;" + Build(-1.6f, -0.3f) + ";frames 30;key Alpha4;" + Build(-1.6f, 0.6f) + ";frames 60");
			Assert.Contains("Sound: ballonPopSound", play.Log);
			Assert.Null(GameObject.Find("ballon_o2(Clone)"));
		}
	}

	[Fact]
	public void MagnetsPullIronAndPushLikePoles() {
		using (Play play = new Play()) {
			play.NewWorld();
			play.Run("frames 30");
			Play.Give("magnetbar", 3);
			Play.Give("metalrod", 2);
			// The rod is placed left of the magnet. After 30 more frames it has moved more than
			// 0.1 to the right, toward the magnet.
			Run(play, "key Alpha1;" + Build(-1, -0.2f) + ";key Alpha2;" + Build(-2.3f, -0.2f) + ";frames 10");
			float rod = GameObject.Find("MetalRod(Clone)").transform.position.x;
			play.Run("frames 30");
			Assert.True(GameObject.Find("MetalRod(Clone)").transform.position.x > rod + 0.1f);
			Run(play, "key Alpha1;" + Build(-1, 0.4f) + ";frames 5");
			// This is the distance between the first and the last NorthPole objects. It grows by
			// more than 0.05 once the second magnet sits above the first.
			Func<float> poles = () => Vector3.Distance(Engine.Objects.Where(go => go.name == "NorthPole").First().transform.position, Engine.Objects.Where(go => go.name == "NorthPole").Last().transform.position);
			float before = poles();
			play.Run("frames 20");
			Assert.True(poles() > before + 0.05f);
			// A south end pulls iron too.
			Run(play, "key Alpha1;" + Build(1.2f, -0.2f) + ";key Alpha2;" + Build(2.45f, 0.2f) + ";frames 10");
			Transform second = Engine.Objects.Last(go => go.name == "MetalRod(Clone)").transform;
			rod = second.position.x;
			play.Run("frames 30");
			Assert.True(second.position.x < rod - 0.1f);
		}
	}

	[Fact]
	public void CameraFollowsInsideItsLimits() {
		using (Play play = new Play()) {
			play.NewWorld();
			play.Run("frames 30");
			Assert.Equal(-0.18f, GameObject.Find("Main Camera").transform.position.y, 2);
			Play.Player.transform.position = new Vector3(5, -3, 0);
			play.Run("frames 1");
			Vector3 camera = GameObject.Find("Main Camera").transform.position;
			// A player at (5, −3) leaves the camera held at (0.96, −1.28).
			Assert.Equal(0.96f, camera.x, 3);
			Assert.Equal(-1.28f, camera.y, 3);
		}
	}

	[Fact]
	public void DoorOpensUnderThePlayer() {
		using (Play play = new Play()) {
			// A door colour at pixel (20, 14) puts a door in the grass cell under the player at x
			// 0.
			play.NewWorld((x, y) => x == 20 && y == 14 ? Play.Door : Play.Ground(x, y));
			play.Run("frames 60");
			Assert.False(GameObject.Find("door(Clone)").GetComponent<BoxCollider>().enabled);
			// The door's collider is switched off, and the player drops below −0.4.
			Assert.True(Play.Player.transform.position.y < -0.4f);
		}
	}

	[Fact]
	public void CloudsDriftLeftAndWrap() {
		using (Play play = new Play()) {
			play.NewWorld();
			Transform cloud = GameObject.Find("Cloud").transform;
			cloud.position = new Vector3(-19.99f, 2, 0);
			play.Run("frames 1");
			Assert.True(cloud.position.x < -19.99f);
			play.Run("frames 2");
			// The cloud is expected at 20 − 1/60, to three decimals: it reappears at the right
			// edge.
			Assert.Equal(20 - 1 / 60f, cloud.position.x, 3);
		}
	}

	[Fact]
	public void QualityAndToolbar() {
		using (Play play = new Play()) {
			play.NewWorld();
			Assert.Equal(2, QualitySettings.antiAliasing);
			// Four buttons drawn with the Frame image appear in the world scene.
			Assert.Equal(4, Engine.Drawn.Count(c => c.kind == "Button" && c.image == "Frame"));
		}
	}
}
