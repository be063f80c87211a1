using UnityEngine;

public class Toolbar_GUI : MonoBehaviour
{
	public  GUISkin myskin; 
	public  Texture Frame;
	public  Vector2 Position = Vector2.zero;
	public  Vector2 Size = new Vector2 (32,32);
	public int Scale = 32;

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Draws four buttons in a row. Each one is offset by Scale rather than Size.x, so a Scale
	/// smaller than Size.x makes the buttons overlap.
	/// </summary>
	void OnGUI() {
		GUI.skin = myskin;

		for (int i=0; i<4; i++)
		{
			GUI.Button(new Rect(i*Scale+Position.x,Position.y,Size.x,Size.y),Frame);

		}
	
	}
}
