/*
 * Copies the player's position every frame. Save writes that position to PlayerPrefs, and Load
 * moves the player back to the stored values.
 */
using UnityEngine;

public class SaveGameData : MonoBehaviour {

	private Transform alien;
	private float playerPositionX;
	private float playerPositionY;
	private float playerPositionZ;

	
	// Use this for initialization
	void Start () {
		alien = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
		playerPositionX = alien.transform.position.x;
		playerPositionY = alien.transform.position.y;
		playerPositionZ = alien.transform.position.z;
	}

	public void Save(){
		PlayerPrefs.SetFloat("PlayerX", playerPositionX);
		PlayerPrefs.SetFloat("PlayerY", playerPositionY);
		PlayerPrefs.SetFloat("PlayerZ", playerPositionZ);
		PlayerPrefs.Save();
	}

	public void Load(){
		// Keys that were never saved read as 0, which places the player at the origin on that
		// axis.
		alien.transform.position = new Vector3(PlayerPrefs.GetFloat("PlayerX"), PlayerPrefs.GetFloat("PlayerY"), PlayerPrefs.GetFloat("PlayerZ"));
	}
}
