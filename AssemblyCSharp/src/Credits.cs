/*
 * Draws a full-screen background, a button that loads the startmenu scene, and a group box with
 * the credits text, each placed and sized as fractions of the screen.
 */
using UnityEngine;

/// <summary>
/// This script's class loads credits information to GUI.
/// </summary>
public class Credits : MonoBehaviour {

	public Texture backgroundTexture;
	
	public GUIStyle BackButtonWindow;
	public GUIStyle creditsFrame;
	
	public float PositionX = 0.15f;
	public float PositionY = 3.50f;
	
	public float PositionXCredits = 0.15f;
	public float PositionYCredits = 0.30f;
	
	public float LengthX = 0.25f;
	public float HeightY = 0.25f;
	public float ScreenWidthFactor = 0.4f;
	public float ScreenHeightFactor = 0.1f;

	void OnGUI() {
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),backgroundTexture);
		
		// On a 1000×800 screen with default values, x = 1000×0.25×0.15 = 37.5 and y = 800×0.25×3.5
		// = 700, and the button is 400×80.
		if(GUI.Button(new Rect(Screen.width*LengthX*PositionX, Screen.height*HeightY * PositionY,Screen.width* ScreenWidthFactor, Screen.height*ScreenHeightFactor), "Startmenu", BackButtonWindow))
				Application.LoadLevel("startmenu");
	
		//CREDITS
		
		GUI.BeginGroup(new Rect(Screen.width*LengthX*PositionXCredits, Screen.height*HeightY*PositionYCredits, Screen.width*ScreenWidthFactor, Screen.height*ScreenHeightFactor), "Developer:\n\nAlex Sample, Jamie Example, Robin Demo, Casey Placeholder,\nMorgan Tester, Taylor Sample\n\nThis is a two semester project of our University Of Applied Science\n | http://www.university.example | \n\nFeel free to get in contact with us on\n\n Facebook: https://facebook.example/examplegame\nTwitter: https://twitter.example/examplegame\nWordpress: http://examplegame.blog.example\n\nCopyright: PhysicsCraft 2013 - 2014\n", creditsFrame);
		
		// Closes the group opened by BeginGroup above; the two calls must stay paired.
		GUI.EndGroup();
	}
}
