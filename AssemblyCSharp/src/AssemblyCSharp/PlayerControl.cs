using UnityEngine;

namespace AssemblyCSharp {
/// <summary>
/// Player input settings.
/// </summary>
public class PlayerControl : MonoBehaviour {

	// true: the inventory opens with the touch button, false: with the "Inventory" button
	public bool useTouch;
}
}
