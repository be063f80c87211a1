/*
 * Builds a tile world from a picture. Each pixel's color is looked up in the colors table, and on
 * a match the prefab at the same index is placed on a grid centered on the origin. A new world
 * goes through GenerateNewWorld and then Tile, which makes the picture and saves its path. A saved
 * world goes straight to LoadWorld. Both then read the picture's size into xDim and yDim, build
 * the blocks with CreateWorld, place the player, ring the map with hellstone and clamp the camera,
 * all using the graphicManager and sizes set first. updateTiledGraphic writes later block edits
 * back into the picture.
 */
using UnityEngine;
using worldGraphicStuff;

namespace AssemblyCSharp
{
	public class GenerateWorld : MonoBehaviour {
		
		/// <summary>
		/// Indexed like the rows of colors; InstantiateHellstone reads index 8, so at least nine
		/// entries are needed by the time it runs.
		/// </summary>
		public Transform[] blockPrefabs = new Transform[8];

		public Transform[] smallTrees = new Transform[1];
		public Transform[] largeTrees = new Transform[1];
		public int xBlocks;

		/// <summary>
		/// The row number is the block index. A pixel takes the first row with equal RGB, so
		/// dirt-colored pixels always resolve to row 1, and row 2 is reached only by the air-above
		/// rule.
		/// </summary>
		public int[,] colors = new int[,] { {156,156,156} , // 0 - Stone - 
		                                    {153,109,39} , // 1 - Dirt - 
		                                    {153,109,39} , // 2 - Dirt top - 
		                                    {255,245,0} , // 3 - Glowstone - 
		                                    {000,000,000} , // 4 - No block - 
		                                    {030,184,000} , // 5 - Door - 
		                                    {255,39,000} , // 6 - TNT - 
		                                    {000,000,255} , // 7 - Water - 
		                                    {255,255,255}  // 8 - Hellstone - 
		};

		/// <summary>
		/// AIR and HELLSTONE share index 8, so white pixels place nothing through InstantiateBlock,
		/// and hellstone comes only from the border.
		/// </summary>
		private static int AIR = 8;
		private static int DIRT = 1;
		private static int DIRT_GRASS = 2;
		private static int WATER = 7;
		private static int HELLSTONE = 8;

		private Transform player;
		private int slotNumber;

		private CreateTiledGraphic createTG;
		private TiledGraphicManager graphicManager;
		private string tiledGraphicPath;

		private GameObject liquids;

		private int xDim;
		private int yDim;

		/// <summary>
		/// Water blocks are parented to this tagged object, so it must exist before blocks are
		/// built.
		/// </summary>
		void Start()
		{
			liquids = GameObject.FindGameObjectWithTag("Liquids");
		}

		public void LoadWorld(string path)
		{
			tiledGraphicPath = path;
			graphicManager = new TiledGraphicManager(tiledGraphicPath);
			xDim = graphicManager.GetXSizeOfGraphic();
			yDim = graphicManager.GetYSizeOfGraphic();

			if(CreateWorld())
			{
				surroundWithHellstone();

				setupCamera();

				// A stored X of exactly 100, or none at all, counts as no saved player position,
				// so the player is placed fresh; otherwise loading is handed to SaveGameData on
				// the main camera.
				if(PlayerPrefs.GetFloat("PlayerX", 100f) == 100f)
				{
					player = GameObject.FindGameObjectWithTag("Player").transform;
					PlacePlayer();
				}
				else
					GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SaveGameData>().Load();
			}
		}
		
		/// <summary>
		/// Freezes the player by turning off health, control and gravity; PlacePlayer turns them
		/// back on. This must run before Tile, which needs the tiler and slot set here.
		/// </summary>
		public void GenerateNewWorld(int slotNumber)
		{
			this.slotNumber = slotNumber;
			createTG = new CreateTiledGraphic();
			player = GameObject.FindGameObjectWithTag("Player").transform;
			player.GetComponent<PlayerHealth>().enabled = false;
			player.GetComponent<PlayerControl>().enabled = false;
			player.GetComponent<Rigidbody>().useGravity = false;
		}

		private void setupCamera()
		{
			int xSize = 17;
			int ySize = 8;
			// These cells sit 17 columns and 8 rows in from the edges. Row numbers grow downward,
			// so the cell near the bottom-right gives the max x and min y, and the cell near the
			// top-left gives the min x and max y.
			Vector3 topRight = CalculatePositionInWorld(xDim - xSize, yDim - ySize, 0);
			Vector3 botLeft = CalculatePositionInWorld(xSize, ySize, 0);

			GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
			mainCamera.GetComponent<CameraFollow>().setMaxXandY(new Vector2(topRight.x, botLeft.y));
			mainCamera.GetComponent<CameraFollow>().setMinXandY(new Vector2(botLeft.x, topRight.y));
		}

		/// <summary>
		/// Places two hellstone rows below the picture and two columns on each side, with the
		/// columns starting 15 rows above the top row; nothing closes the top.
		/// </summary>
		private void surroundWithHellstone()
		{
			for (int i = 0; i < xDim; i++)
			{
				InstantiateHellstone(i, yDim);
				InstantiateHellstone(i, yDim + 1);
			}
			for (int i = -15; i < yDim; i++)
			{
				InstantiateHellstone(-1, i);
				InstantiateHellstone(-2, i);
			}
			for (int i = -15; i < yDim; i++)
			{
				InstantiateHellstone(xDim, i);
				InstantiateHellstone(xDim + 1, i);
			}
		}

		public void Tile(string path)
		{
			try
			{
				tiledGraphicPath = createTG.TileGraphic(path, colors, xBlocks);
			} catch (System.ArgumentOutOfRangeException e)
			{ 
				Debug.Log(e);
			}
			// If tiling threw, the path keeps its earlier value; no path or an empty one skips
			// world creation.
			if(!string.IsNullOrEmpty(tiledGraphicPath))
			{
				// Saved per slot under the key that GeneratorManager reads to reload this world.
				PlayerPrefs.SetString("tiledPath"+slotNumber, tiledGraphicPath);
				graphicManager = new TiledGraphicManager(tiledGraphicPath);
				xDim = graphicManager.GetXSizeOfGraphic();
				yDim = graphicManager.GetYSizeOfGraphic();
				// Hellstone and camera limits are set only once the player has a spot, whereas
				// LoadWorld sets them before placing the player.
				if(CreateWorld())
					if(PlacePlayer())
					{
						surroundWithHellstone();
						setupCamera();
					}
			}
		}

		protected bool CreateWorld()
		{
			try
			{
				for (int x = 0; x < xDim; x++)
				{
					// Walks columns left to right, each one bottom-up. A UnityException stops the
					// pass and returns false, and blocks already placed stay in the scene.
					for (int y = yDim - 1; y >= 0; y--)
					{
						DetectTypeOfBlockToSet(x, y, graphicManager.getColorAtPosition(x, y));
					}
				}
				return true;
			}catch(UnityException e)
			{
				Debug.Log(e);
				return false;
			}
		}

		/// <summary>
		/// yPos is the air cell just above the dirt. A small tree needs air in columns xPos-2 to
		/// xPos+2 and rows yPos-7 to yPos-1; a large tree needs 11 columns by 13 rows. The inner
		/// break ends only one column, and the flag in the outer condition ends the scan.
		/// </summary>
		private void TryToPlantATree(int xPos, int yPos)
		{
			bool roomForSmallTree = true;
			bool roomForLargeTree = true;
			for (int x = xPos - 2; x <= xPos + 2 && roomForSmallTree; x++)
			{
				for (int y = yPos - 7; y < yPos; y++)
				{
					if ( !ColorsAreSame(graphicManager.getColorAtPosition(x, y), GetOneColor(AIR)) )
					{
						roomForSmallTree = false;
						roomForLargeTree = false;
						break;
					}
				}
			}
			if(roomForSmallTree)
				for (int x = xPos - 5; x <= xPos + 5 && roomForLargeTree; x++)
				{
					for (int y = yPos - 13; y < yPos; y++)
					{
						if ( !ColorsAreSame(graphicManager.getColorAtPosition(x, y), GetOneColor(AIR)) )
						{
							roomForLargeTree = false;
							break;
						}
					}
				}
			if(roomForSmallTree)
			{
				// With room for both, a large tree has a 1 in 2 chance.
				if(roomForLargeTree && UnityEngine.Random.Range(0, 2) != 0)
					InstantiateTree(xPos, yPos, largeTrees[UnityEngine.Random.Range(0, largeTrees.Length)]);
				else
					InstantiateTree(xPos, yPos, smallTrees[UnityEngine.Random.Range(0, smallTrees.Length)]);
			}
		}

		/// <summary>
		/// Uses prefab 0's block size for the position, and parents the tree under this object.
		/// </summary>
		private void InstantiateTree(int xRoot, int yRoot, Transform tree)
		{
			Transform newTree = Instantiate(tree, CalculatePositionInWorld(xRoot, yRoot, 0), Quaternion.identity) as Transform;
			newTree.transform.parent = this.gameObject.transform;
		}

		private void DetectTypeOfBlockToSet(int xPos, int yPos, int[] color)
		{
			// A pixel that matches no row places nothing.
			for(int i = 0; i < colors.GetLength(0); i++)
			{
				if(ColorsAreSame(color, GetOneColor(i)))
				{
					if (i == DIRT)
					{
						int[] blockAboveColor;
						if(yPos > 0)
							blockAboveColor = graphicManager.getColorAtPosition(xPos, yPos - 1);
						else
							blockAboveColor = GetOneColor(AIR);
						// Dirt with air above becomes grass-topped dirt and may get a tree. That
						// takes a 1 in 5 roll, at least 5 columns from each edge, and a spot
						// outside the middle band; for xDim 100 the band is columns 45 to 55,
						// where PlacePlayer starts its search. The top row counts as having air
						// above.
						if (ColorsAreSame(blockAboveColor, GetOneColor(AIR)))
						{
							//1 in 5 chance for trying to spawn a tree
							if(UnityEngine.Random.Range(0, 5) == 0 &&
							   xPos - 5 >= 0 && xPos + 5 < xDim)
							{
//							not in starting room for player
								if(xPos < xDim / 2 - 5 || xPos > xDim / 2 + 5)
									TryToPlantATree(xPos, yPos - 1);
							}
							InstantiateBlock(xPos, yPos, DIRT_GRASS);

						}
						else
							InstantiateBlock(xPos, yPos, i);

					}
					else
						InstantiateBlock(xPos, yPos, i);

					break;
				}
			}
		}

		private void InstantiateBlock(int x, int y, int index)
		{
			// Index 8 places nothing here.
			if(index != AIR)
			{
				Transform newBlock = Instantiate(blockPrefabs[index], CalculatePositionInWorld(x, y, index), Quaternion.identity) as Transform;
				// Water goes under the Liquids object, and every other block goes under this one.
				if(index == WATER)
					newBlock.transform.parent = liquids.transform;
				else
					newBlock.transform.parent = this.gameObject.transform;
			}
		}

		private void InstantiateHellstone(int x, int y)
		{
			Transform newBlock = Instantiate(blockPrefabs[HELLSTONE], CalculatePositionInWorld(x, y, HELLSTONE), Quaternion.identity) as Transform;
			newBlock.transform.parent = this.gameObject.transform;
		}
		
		/// <summary>
		/// Maps a picture cell to a world point: x grows rightward, row numbers grow downward, and
		/// the integer half sizes center the grid. With 1-unit blocks and a 100 by 60 picture, cell
		/// (0,0) lands at (-50, 30) and cell (50,30) at (0,0). Water takes the size of prefab 6 and
		/// uses z 0.16 instead of 0.
		/// </summary>
		private Vector3 CalculatePositionInWorld(int x, int y, int index)
		{
			Bounds bounds;
			float xValue;
			float yValue;
			float zValue;
			if(index == WATER)
			{
				bounds = blockPrefabs[index - 1].renderer.bounds;
				zValue = 0.16f;
			}
			else
			{
				bounds = blockPrefabs[index].renderer.bounds;
				zValue = 0;
			}
			float xHalf = (xDim / 2) * bounds.size.x;
			float yHalf = (yDim / 2) * bounds.size.y * -1;
			
			xValue = x * bounds.size.x - xHalf;
			yValue = (-y * bounds.size.y) - yHalf;
			
			Vector3 position = new Vector3(xValue, yValue, zValue);
			
			return position;
		}
		
		private int[] CalculatePositionInPicture(Vector3 worldPosition, int index)
		{
			Bounds bounds = blockPrefabs[index].renderer.bounds;
			int[] pos = new int[2];
			// Half a block before truncating rounds to the nearest cell; the integer halves match
			// CalculatePositionInWorld, so every cell maps back to itself.
			pos[0] = (int) ((worldPosition.x + bounds.size.x / 2 + (xDim / 2) * bounds.size.x) / bounds.size.x);
			pos[1] = (int) -((worldPosition.y - bounds.size.x / 2 + (yDim / 2) * bounds.size.y * -1) / bounds.size.y);
			return pos;
		}

		/// <summary>
		/// Copies one row of colors into a new three-entry array.
		/// </summary>
		private int[] GetOneColor(int index)
		{
			int[] color = new int[3];
			color [0] = colors [index, 0];
			color [1] = colors [index, 1];
			color [2] = colors [index, 2];
			
			return color;
		}

		/// <summary>
		/// Compares only the first three entries.
		/// </summary>
		private bool ColorsAreSame(int[] colorA, int[] colorB)
		{
			if(colorA[0] == colorB[0] && colorA[1] == colorB[1] && colorA[2] == colorB[2])
				return true;
			return false;
		}

		/// <summary>
		/// Returns the first index whose prefab name appears inside blockName, so an instance name
		/// with a suffix such as Unity's "(Clone)" still matches. An unknown name gives 0.
		/// </summary>
		public int getTypeOfBlock(string blockName)
		{
			int blockIndex = 0;
			for(int i = 0; i < blockPrefabs.Length; i++)
			{
				if(blockName.Contains(blockPrefabs[i].name))
				{
					blockIndex = i;
					break;
				}
			}
			return blockIndex;
		}

		/// <summary>
		/// Maps the world position back to a cell and writes that block's color there, or the air
		/// color when the block was removed; the manager's result is only logged.
		/// </summary>
		public void updateTiledGraphic(Vector3 blockPosition, string blockName, bool blockWasCreated)
		{
			int index = getTypeOfBlock(blockName);
			int[] blockPosInPic = CalculatePositionInPicture(blockPosition, index);
			int[] color;
			if(blockWasCreated)
				color = GetOneColor(index);
			else
			{
				color = GetOneColor(AIR);
			}

			Debug.Log(graphicManager.changeBlockInTiledGraphic(blockPosInPic, color));

		}

		/// <summary>
		/// Scans columns from the middle rightward, each top-down, for the first solid cell with
		/// two air cells above it, and puts the player in the upper one. For example, ground at row
		/// 30 with air at rows 29 and 28 places the player at row 28. -10 marks not found, and on
		/// failure the player's components are left as they were.
		/// </summary>
		private bool PlacePlayer()
		{
			int[] found = new int[] {-10, -10};
			// Once a spot is found, the next column's check breaks out of the loop.
			for (int x = xDim / 2; x < xDim ; x++)
			{
				if(found[0] == -10 && found[1] == -10)
				{
					for (int y = 0; y < yDim; y++)
					{
						if (!ColorsAreSame(graphicManager.getColorAtPosition(x, y), GetOneColor(AIR)) &&
						    ColorsAreSame(graphicManager.getColorAtPosition(x, y - 1), GetOneColor(AIR)) &&
						    ColorsAreSame(graphicManager.getColorAtPosition(x, y - 2), GetOneColor(AIR)))
						{
							found[0] = x;
							found[1] = y - 2;
							break;
						}
					}
				}
				else
					break;
			}
			if(found[0] != -10 && found[1] != -10)
			{
				player.transform.position = CalculatePositionInWorld(found[0], found[1], 0);
				player.GetComponent<PlayerHealth>().enabled = true;
				player.GetComponent<PlayerControl>().enabled = true;
				player.GetComponent<Rigidbody>().useGravity = true;
				return true;
			}
			Debug.Log("No place for player found...");
			return false;
		}
	}
}
