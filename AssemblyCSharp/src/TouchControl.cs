/*
 * Sets isPressed each frame while any current touch hits this object's GUITexture, and clears it
 * otherwise.
 */
using UnityEngine;

public class TouchControl : MonoBehaviour {
 
	public  bool isPressed;
	
	// Update is called once per frame
	void Update () {
 
        isPressed = false;
		
		for (int j = 0; j < Input.touchCount; j++) {	
			Touch t = Input.GetTouch(j);
			if (guiTexture.HitTest(t.position)) {
				isPressed = true;
			}
		}
		
	}
}
