/*
 * Chooses at scene start between building a new world and loading a saved one. A non-empty path
 * from StringPasser starts generation from that picture, and an empty one reloads the picture
 * saved under this slot's key.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class GeneratorManager : MonoBehaviour {
		public int slotNumber;

		private string tiledGraphicPath;
		private string stringPasserPath;
		
		void Start()
		{
			stringPasserPath = GameObject.FindGameObjectWithTag("StringPasser").GetComponent<StringPasser>().selectedPath;


			if(!stringPasserPath.Equals(string.Empty)) //new world created
			{
				// GenerateNewWorld sets the slot and tiler that Tile uses.
				gameObject.GetComponent<GenerateWorld>().GenerateNewWorld(slotNumber);
				gameObject.GetComponent<GenerateWorld>().Tile(stringPasserPath);
			}
			else //load existing world
			{
				tiledGraphicPath = PlayerPrefs.GetString("tiledPath"+slotNumber);
				gameObject.GetComponent<GenerateWorld>().LoadWorld(tiledGraphicPath);
			}
		}
	}
}
