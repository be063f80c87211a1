using UnityEngine;

public class PostProcessing : MonoBehaviour {

	// control this value in editor
	// set to high value if smooth edges needed - only for better graphics cards!
	public int level = 2;
	
	void Start() {
		// Copies the editor value into the quality settings at startup; vSyncCount 1 keeps one
		// frame per screen refresh.
		QualitySettings.antiAliasing = level;
		QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
		QualitySettings.vSyncCount = 1;
	}

}
