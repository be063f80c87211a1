/*
 * Turns off this object's BoxCollider after a collision with an object carrying the configured
 * tag.
 */
using UnityEngine;

public class DeactivateCollider : MonoBehaviour {

	public string collidingTagToDetect;
	
	void OnCollisionEnter(Collision col) {
		if (col.gameObject.tag == collidingTagToDetect) {
			GetComponent<BoxCollider>().enabled=false;
		}
	}
}
