using UnityEngine;

namespace AssemblyCSharp {
/// <summary>
/// The recipe book. A recipe is a fixed pattern over the 4x3 crafting grid in row order:
///  0  1  2
///  3  4  5
///  6  7  8
///  9 10 11
/// "NULL" marks a slot that must be empty.
/// </summary>
public class Crafting {

	private static string[] results = {
		"TORCH1",
		"TORCH2",
		"METALROD",
		"MAGNETBAR",
		"SEESAW",
		"WINDMILL",
		"BALLON_O2",
		"BALLON_HE",
		"BALLON_CO2"
	};

	// one pattern per entry of results, in the same order
	private static string[][] recipes = {
		// TORCH1
		new string[] {
			"NULL",        "NORMAL_WOOD", "NULL",
			"NULL",        "NORMAL_WOOD", "NULL",
			"NULL",        "NULL",        "NULL",
			"NULL",        "NULL",        "NULL"
		},
		// TORCH2
		new string[] {
			"NULL",        "STONE",       "NULL",
			"NULL",        "NORMAL_WOOD", "NULL",
			"NULL",        "NULL",        "NULL",
			"NULL",        "NULL",        "NULL"
		},
		// METALROD
		new string[] {
			"NULL",        "STONE",       "NULL",
			"NULL",        "STONE",       "NULL",
			"NULL",        "STONE",       "NULL",
			"NULL",        "NULL",        "NULL"
		},
		// MAGNETBAR
		new string[] {
			"NULL",        "NULL",        "NULL",
			"METALROD",    "METALROD",    "METALROD",
			"NULL",        "NULL",        "NULL",
			"NULL",        "NULL",        "NULL"
		},
		// SEESAW
		new string[] {
			"NULL",        "NULL",        "NULL",
			"NORMAL_WOOD", "NORMAL_WOOD", "NORMAL_WOOD",
			"NULL",        "STONE",       "NULL",
			"NULL",        "NULL",        "NULL"
		},
		// WINDMILL
		new string[] {
			"NORMAL_WOOD", "NULL",        "NORMAL_WOOD",
			"NULL",        "NORMAL_WOOD", "NULL",
			"NULL",        "NORMAL_WOOD", "NULL",
			"NULL",        "NULL",        "NULL"
		},
		// BALLON_O2
		new string[] {
			"NULL",        "NULL",        "NULL",
			"NULL",        "WATERDROP",   "NULL",
			"NULL",        "NULL",        "NULL",
			"NULL",        "NULL",        "NULL"
		},
		// BALLON_HE
		new string[] {
			"NULL",        "WATERDROP",   "NULL",
			"NULL",        "WATERDROP",   "NULL",
			"NULL",        "NULL",        "NULL",
			"NULL",        "NULL",        "NULL"
		},
		// BALLON_CO2
		new string[] {
			"NULL",        "TORCH1",      "NULL",
			"NULL",        "WATERDROP",   "NULL",
			"NULL",        "NULL",        "NULL",
			"NULL",        "NULL",        "NULL"
		}
	};

	/// <summary>
	/// Returns the item type made by the recipe whose pattern matches the 12 slots exactly, or
	/// string.Empty when none fits.
	/// </summary>
	public string TestRecept(string[] slots) {
		for (int r = 0; r < recipes.Length; r++) {
			bool fits = true;
			for (int i = 0; i < recipes[r].Length; i++) {
				if (slots[i] != recipes[r][i]) {
					fits = false;
					break;
				}
			}
			if (fits) {
				return results[r];
			}
		}
		return string.Empty;
	}
}
}
