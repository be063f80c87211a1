/*
 * Survives scene changes and draws a stretched full-screen texture while Update last saw a level
 * load in progress.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	
	public Texture2D loadingScreen = null; 
	
	private bool loading = true;

	void Awake() {
		DontDestroyOnLoad(gameObject); 
	}

	void Update () {
		if (Application.isLoadingLevel) {
			loading = true;
		} else {
			loading = false;
		}
	}

	void OnGUI (){
		
		if (loading) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingScreen, ScaleMode.StretchToFill);
		}
	}
}
