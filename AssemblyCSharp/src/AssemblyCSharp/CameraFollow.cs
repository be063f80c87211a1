using UnityEngine;

namespace AssemblyCSharp {
/// <summary>
/// Keeps the camera on the player's x and y, clamped to the limits set by GenerateWorld; the
/// camera's own z is kept.
/// </summary>
public class CameraFollow : MonoBehaviour {

	private Vector2 maxXAndY;
	private Vector2 minXAndY;
	private Transform player;

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	void LateUpdate () {
		float x = Mathf.Clamp(player.position.x, minXAndY.x, maxXAndY.x);
		float y = Mathf.Clamp(player.position.y, minXAndY.y, maxXAndY.y);
		transform.position = new Vector3(x, y, transform.position.z);
	}

	public void setMaxXandY(Vector2 maxXAndY) {
		this.maxXAndY = maxXAndY;
	}

	public void setMinXandY(Vector2 minXAndY) {
		this.minXAndY = minXAndY;
	}
}
}
