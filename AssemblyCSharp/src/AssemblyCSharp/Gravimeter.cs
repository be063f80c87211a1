using UnityEngine;


namespace AssemblyCSharp {
/// <summary>
/// This class implements a gravimeter which changes its picture based on gravity changes.
/// </summary>
public class Gravimeter : MonoBehaviour {
	/// <summary>
	/// These are indices into gravimeterStates and gravities, so both arrays need at least 7
	/// entries, from 0 to 6.
	/// </summary>
	private static int EARTH = 3;
	private static int SUN = 6;
	private static int ZERO_GRAVITY = 0;
	
	public Texture2D[] gravimeterStates;
	public float[] gravities;
	GameObject alien;
	
	GUITexture gravimeter;
	int index;
	
	// Use this for initialization
	void Start () {
		gravimeter = GetComponent<GUITexture>();
		gravimeter.texture = gravimeterStates[EARTH];
		index = EARTH;
		Physics.gravity = new Vector3 (0, gravities[index], 0);
		
		alien = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		// The plus button steps 0 up to 6 and wraps from 6 back to 0; minus wraps from 0 to 6. The
		// player is told the new state only when it changes.
		if (Input.GetButtonDown ("Gravimeter_Plus")) {
			if(index<SUN)
			{
				index++;
			}
			else
			{
				index = ZERO_GRAVITY;
			}
			alien.GetComponent<PlayerHealth> ().setGravimeterState(index);
		}

		if (Input.GetButtonDown ("Gravimeter_Minus")) {
			if(index>ZERO_GRAVITY)
			{
				index--;
			}
			else
			{
				index=SUN;
			}
			alien.GetComponent<PlayerHealth> ().setGravimeterState(index);
		}

		gravimeter.texture = gravimeterStates[index];
		// Global gravity is written every frame, so any other script that sets Physics.gravity is
		// overridden here.
		Physics.gravity = new Vector3 (0, gravities[index], 0);
	
	}
}
}
