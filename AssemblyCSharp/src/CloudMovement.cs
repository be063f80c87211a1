using UnityEngine;

/// <summary>
/// This script class is to move clouds opposite to the game direction of motion.
/// </summary>
public class CloudMovement : MonoBehaviour {

	public float maxCloudXPosition;
	public float minCloudXPosition;

	public float cloudSpeed = 1.0f;

	private float xPosition;

    void Update() {
		//set cloud speed
		if ((transform.position.x <= maxCloudXPosition) && (transform.position.x >= minCloudXPosition)) {
						transform.position = new Vector2 (transform.position.x - cloudSpeed * Time.deltaTime, transform.position.y);
				} else {//exceed given boundaries
						transform.position = new Vector2 (maxCloudXPosition, transform.position.y);
				}
    }
}
