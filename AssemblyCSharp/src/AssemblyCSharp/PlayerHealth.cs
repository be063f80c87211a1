using UnityEngine;

namespace AssemblyCSharp {
/// <summary>
/// Keeps the gravimeter state the player is in; the Gravimeter reports every change.
/// </summary>
public class PlayerHealth : MonoBehaviour {

	private int gravimeterState;

	public void setGravimeterState(int state) {
		gravimeterState = state;
	}
}
}
