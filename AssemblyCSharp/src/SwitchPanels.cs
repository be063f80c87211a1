/*
 * Steps through scene objects named hint and panel1 to panel13. Each GoOn press moves the next
 * panel to the origin and destroys the previous one. After the last panel, the GameplayTrailer
 * scene loads asynchronously, and Skip starts that load at any time. While a load runs, OnGUI
 * covers the screen with a background, a progress bar and a loading label.
 */
using UnityEngine;

public class SwitchPanels : MonoBehaviour {

	private GameObject hint;
	private GameObject panel1;
	private GameObject panel2;
	private GameObject panel3;
	private GameObject panel4;
	private GameObject panel5;
	private GameObject panel6;
	private GameObject panel7;
	private GameObject panel8;
	private GameObject panel9;
	private GameObject panel10;
	private GameObject panel11;
	private GameObject panel12;
	private GameObject panel13;
	/// <summary>
	/// 0 shows the hint, 1 to 13 show the matching panel, 14 starts the load, and higher values do
	/// nothing.
	/// </summary>
	private int panelcounter;
	public  Texture2D backgroundTexture;
	private AsyncOperation ao;
	public GUIStyle style;

	// Use this for initialization
	void Start () {
		panelcounter = 0;
		// GameObject.Find only returns active objects, so the hint and every panel must be active
		// when the scene starts.
		hint = GameObject.Find("hint");
		panel1 = GameObject.Find ("panel1");
		panel2 = GameObject.Find ("panel2");
		panel3 = GameObject.Find ("panel3");
		panel4 = GameObject.Find ("panel4");
		panel5 = GameObject.Find ("panel5");
		panel6 = GameObject.Find ("panel6");
		panel7 = GameObject.Find ("panel7");
		panel8 = GameObject.Find ("panel8");
		panel9 = GameObject.Find ("panel9");
		panel10 = GameObject.Find ("panel10");
		panel11 = GameObject.Find ("panel11");
		panel12 = GameObject.Find ("panel12");
		panel13 = GameObject.Find ("panel13");
		// The hint is shown by moving it to the origin, where each panel is placed in turn.
		hint.transform.position = new Vector3 (0f, 0f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown ("Skip")) {
			ao = Application.LoadLevelAsync("GameplayTrailer");
		}
		if (Input.GetButtonDown ("GoOn")) {
			panelcounter ++; 
		}
		// The switch runs every frame, not only on presses, so a case repeats its move and Destroy
		// until the counter changes.
		switch (panelcounter) {
				case 1:panel1.transform.position = new Vector3 (0f, 0f, 0f);
					Destroy (hint);
						break;
				case 2:panel2.transform.position = new Vector3 (0f, 0f, 0f);
					Destroy (panel1); 
						break;
				case 3:panel3.transform.position = new Vector3 (0f, 0f, 0f);
					Destroy (panel2); 
					break;
				case 4:panel4.transform.position = new Vector3 (0f, 0f, 0f);
					Destroy (panel3); 
					break;
				case 5:panel5.transform.position = new Vector3 (0f, 0f, 0f);
					Destroy (panel4); 
					break;
				case 6:panel6.transform.position = new Vector3 (0f, 0f, 0f);
					Destroy (panel5); 
					break;
				case 7:panel7.transform.position = new Vector3 (0f, 0f, 0f);
					Destroy (panel6); 
					break;
				case 8:panel8.transform.position = new Vector3 (0f, 0f, 0f);
					Destroy (panel7); 
					break;
				case 9:panel9.transform.position = new Vector3 (0f, 0f, 0f);
					Destroy (panel8); 
					break;
				case 10:panel10.transform.position = new Vector3 (0f, 0f, 0f);
					Destroy (panel9); 
					break;
				case 11:panel11.transform.position = new Vector3 (0f, 0f, 0f);
					Destroy (panel10); 
					break;
				case 12:panel12.transform.position = new Vector3 (0f, 0f, 0f);
					Destroy (panel11); 
					break;
				case 13:panel13.transform.position = new Vector3 (0f, 0f, 0f);
					Destroy (panel12); 
					break;
				// Moving the counter past 14 makes this load start once.
				case 14:ao = Application.LoadLevelAsync("GameplayTrailer"); panelcounter++; break;
				default:
				break;
		}

	}

	void OnGUI() {
		if (ao != null) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTexture, ScaleMode.StretchToFill);
			// Bar width is progress times 750 pixels, so a load at progress 0.5 draws a 375-pixel
			// bar.
			GUI.Box (new Rect(Screen.width/3, Screen.height/4*3, ao.progress*750, 20),string.Empty);
			GUI.Label (new Rect(Screen.width/3, Screen.height/5*4, 100, 100), "Loading...", style);
		}
	}
}
