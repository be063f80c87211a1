using UnityEngine;

namespace AssemblyCSharp {
/// <summary>
/// Plays the game's sound effects once each through the AudioSource on this object.
/// </summary>
public class AudioManager : MonoBehaviour {

	public AudioClip ballonPopSound;
	public AudioClip buildSound;
	public AudioClip pauseSound;
	public AudioClip pickupSound;
	public AudioClip inventorySound;
	public AudioClip craftSound;

	/// <summary>
	/// Each method looks up the AudioSource anew, so this object must carry one. PlayOneShot lets a
	/// new sound overlap one that is still playing.
	/// </summary>
	public void PlayBallonPopSound() {
		GetComponent<AudioSource>().PlayOneShot(ballonPopSound);
	}

	public void PlayBuildSound() {
		GetComponent<AudioSource>().PlayOneShot(buildSound);
	}

	public void PlayPauseSound() {
		GetComponent<AudioSource>().PlayOneShot(pauseSound);
	}

	public void PlayPickupSound() {
		GetComponent<AudioSource>().PlayOneShot(pickupSound);
	}

	public void PlayInventorySound() {
		GetComponent<AudioSource>().PlayOneShot(inventorySound);
	}

	public void PlayCraftSound() {
		GetComponent<AudioSource>().PlayOneShot(craftSound);
	}
}
}
