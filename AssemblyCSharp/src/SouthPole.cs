/*
 * Pulls Iron and NorthPole bodies inside this trigger toward the south pole and applies the
 * matching reverse force to the pole. Another SouthPole is pushed away while this pole is pushed
 * back, so each pair of forces cancels out.
 */
using UnityEngine;

/// <summary>
/// This script is responsible for a south pole and a magnetic field.
/// </summary>
public class SouthPole : MonoBehaviour {
	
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
		if(collider.tag == "Iron" || collider.tag == "NorthPole")
		{
			distanceScale = Vector3.Distance(collider.gameObject.transform.position, gameObject.transform.position);
			// Both positions share z 0.16, which keeps the force vector flat in the x-y plane.
			positionPole = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,0.16f);
			positionCollider = new Vector3(collider.transform.position.x, collider.transform.position.y, 0.16f);
			forceVector = positionPole - positionCollider;
			// The offset divided by distance leaves a size close to magnetForce: offset (0,4) at
			// distance 4 with magnetForce 2 gives (0,2).
			collider.rigidbody.AddForce(forceVector * magnetForce * (1 / distanceScale));
			gameObject.rigidbody.AddForce(forceVector * magnetForce * (1 / distanceScale) *-1 );

		}
		
		if (collider.tag == "SouthPole") {
			distanceScale = Vector3.Distance(collider.gameObject.transform.position, gameObject.transform.position);
			positionPole = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,0.16f);
			positionCollider = new Vector3(collider.transform.position.x, collider.transform.position.y, 0.16f);
			forceVector = positionPole - positionCollider;
			collider.rigidbody.AddForce(forceVector * magnetForce * (1 / distanceScale) *-1 );
			gameObject.rigidbody.AddForce(forceVector * magnetForce * (1 / distanceScale));
		}
	}
}
