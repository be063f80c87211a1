/*
 * Applies magnet forces to bodies that stay in this trigger. Iron and SouthPole objects are pulled
 * toward this pole while the pole gets the opposite push. Another NorthPole is pushed away and
 * this pole is pushed back. Each pair of forces is equal and opposite.
 */
using UnityEngine;

/// <summary>
/// This script is responsible for a north pole and a magnetic field.
/// </summary>
public class NorthPole : MonoBehaviour {

	public float magnetForce;
	
	private float distanceScale;
	private Vector3 positionPole;
	private Vector3 positionCollider;
	private Vector3 forceVector;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	void OnTriggerStay(Collider collider) {
		if (collider.tag == "Iron" || collider.tag == "SouthPole") {
			distanceScale = Vector3.Distance(collider.gameObject.transform.position, gameObject.transform.position);
			// Both positions get z 0.16, so the force acts only in the x-y plane.
			positionPole = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,0.16f);
			positionCollider = new Vector3(collider.transform.position.x, collider.transform.position.y, 0.16f);
			forceVector = positionPole - positionCollider;
			// The offset is divided by distance, so the force size stays near magnetForce: offset
			// (2,0) at distance 2 with magnetForce 3 gives (3,0).
			collider.rigidbody.AddForce(forceVector * magnetForce * (1 / distanceScale));
			gameObject.rigidbody.AddForce(forceVector * magnetForce * (1 / distanceScale) * -1);
		}

		if (collider.tag == "NorthPole") {
			distanceScale = Vector3.Distance(collider.gameObject.transform.position, gameObject.transform.position);
			positionPole = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,0.16f);
			positionCollider = new Vector3(collider.transform.position.x, collider.transform.position.y, 0.16f);
			forceVector = positionPole - positionCollider;
			collider.rigidbody.AddForce(forceVector * magnetForce * (1 / distanceScale) * -1);
			gameObject.rigidbody.AddForce(forceVector * magnetForce * (1 / distanceScale));
		}
	}
}
