/*
 * Draws a pause overlay and its controls screens with Unity's immediate-mode GUI, steered by the
 * boolean flags isPaused, controls, keyboard and gamepad. Update flips isPaused when P is pressed
 * and sets Time.timeScale to match. OnGUI runs on every GUI event and draws each view whose flag
 * is set, and button clicks switch the flags. Save and Load are passed to a SaveGameData component
 * on the object tagged MainCamera, which Start looks up.
 */
using UnityEngine; 

namespace AssemblyCSharp
{
	public class PauseMenu : MonoBehaviour	
		{	
		public Texture2D pauseTexture;
		public Texture2D keyboardTexture;
		public Texture2D gamepadTexture;
		public Texture2D pauseBackground;

		public GUIStyle resumeButton;
		public GUIStyle exitButton;
		public GUIStyle saveButton;
		public GUIStyle loadButton;
		public GUIStyle backButton;
		public GUIStyle keyboardButton;
		public GUIStyle gamepadButton;

		public AudioClip pauseSound;
		
		/// <summary>
		/// Defaults to false, so the game starts unpaused and OnGUI draws nothing until P is
		/// pressed.
		/// </summary>
		private bool isPaused;
		private bool controls = false;
		private bool keyboard = false;
		private bool gamepad = false;
		
		/// <summary>
		/// Window and button sizes are in pixels and are halved with integer division for centring.
		/// On a 1920 by 1080 screen the pause group starts at (960 - 87, 540 - 125) = (873, 415).
		/// </summary>
		private int windowSizeX = 175;
		private int windowSizeY = 250;
		private int buttonSizeX = 120;
		private int buttonSizeY = 50;
		private int optionsSizeX = 800;
		private int optionsSizeY = 500;

		/// <summary>
		/// Only the Transform is kept, and SaveGameData is fetched from its object on each Save or
		/// Load click.
		/// </summary>
		private Transform cam;

		private GameObject audioManager;
			
		void Start()
		{
			cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
			audioManager = GameObject.FindGameObjectWithTag("AudioManager");
		}
		
		void Update()
		{
			// P toggles pause and always closes the controls views. Time.timeScale 0 freezes
			// time-scaled motion and physics while the game is paused.
			if (Input.GetKeyDown(KeyCode.P)) {
				audioManager.GetComponent<AudioManager>().PlayPauseSound();
				this.isPaused = !this.isPaused;
				this.controls = false;
				this.keyboard = false;
				this.gamepad = false;
					if (this.isPaused) {
						Time.timeScale = 0;
					} else {
						Time.timeScale = 1;
					}
			}
		}
		
		void OnGUI()
		{
			if (this.isPaused) 
			{
				// The group is centred on the screen. Button rects inside it are relative to the
				// group's top-left corner.
				GUI.BeginGroup (new Rect (Screen.width / 2 - this.windowSizeX / 2, Screen.height / 2 - this.windowSizeY / 2, this.windowSizeX, this.windowSizeY));
				GUI.DrawTexture (new Rect (0, 0, this.windowSizeX, this.windowSizeY), this.pauseTexture, ScaleMode.StretchToFill, true, 0);
				// Integer math puts Resume at 250*2/3 - 25 = 141 and Controls at 250*1/3 - 25 = 58
				// pixels from the top of the group.
				if (GUI.Button (new Rect ( this.windowSizeX / 2 - this.buttonSizeX / 2, this.windowSizeY * 2/3 - this.buttonSizeY / 2,this.buttonSizeX, this.buttonSizeY), "Resume",this.resumeButton)) {
					// Resume restores timeScale before it clears isPaused, like the P key, but it
					// plays no pause sound.
					Time.timeScale = 1;
					this.isPaused = !this.isPaused;
				}
				// Save sits 4 pixels above the bottom of the group (250 - 50 - 4 = 196), and Load
				// sits 4 pixels below the top.
				if (GUI.Button (new Rect (this.windowSizeX / 2 - this.buttonSizeX / 2, this.windowSizeY - this.buttonSizeY - 4, this.buttonSizeX, this.buttonSizeY), "Save", this.saveButton)) {
					// This runs while timeScale is still 0, so the game state is saved while
					// frozen.
					cam.GetComponent<SaveGameData> ().Save ();
				}
				if (GUI.Button (new Rect (this.windowSizeX / 2 - this.buttonSizeX / 2, 4, this.buttonSizeX, this.buttonSizeY), "Load", this.loadButton)) {
					cam.GetComponent<SaveGameData> ().Load ();
				}
				if (GUI.Button (new Rect (this.windowSizeX / 2 - this.buttonSizeX / 2, this.windowSizeY * 1/3 - this.buttonSizeY / 2, this.buttonSizeX, this.buttonSizeY), "Controlls", this.exitButton)) {
					// Leaving for the keyboard view clears isPaused but leaves timeScale at 0, so
					// the game stays frozen until Back and Resume are pressed or P is pressed.
					this.isPaused = false;
					this.keyboard = true;
				}
				GUI.EndGroup ();
			}

			if (this.controls) 
			{		
				GUI.BeginGroup (new Rect (Screen.width / 2 - this.optionsSizeX / 2, Screen.height / 2 - this.optionsSizeY / 2, this.optionsSizeX, this.optionsSizeY));
				GUI.DrawTexture (new Rect (0, 0, this.optionsSizeX, this.optionsSizeY), this.keyboardTexture, ScaleMode.StretchToFill, true, 0);
				//Right-Button
				if (GUI.Button (new Rect ( this.optionsSizeX - this.buttonSizeX *4/3, this.optionsSizeY - this.buttonSizeY *3/2,this.buttonSizeX, this.buttonSizeY), "Back",this.backButton)) {
					// Back sits at (800 - 120*4/3, 500 - 50*3/2) = (640, 425) in the 800 by 500
					// group, which leaves a margin of 40 pixels on the right and 25 at the bottom.
					this.controls = false;
					this.isPaused = true;
				}
				GUI.EndGroup ();
			}
				
			if (this.keyboard) 
			{
				GUI.BeginGroup (new Rect (Screen.width / 2 - this.optionsSizeX / 2, Screen.height / 2 - this.optionsSizeY / 2, this.optionsSizeX, this.optionsSizeY));
				// The Keyboard button below has no action in this view, and only Gamepad and Back
				// change flags.
				GUI.DrawTexture (new Rect (0, 0, this.optionsSizeX, this.optionsSizeY), this.keyboardTexture, ScaleMode.StretchToFill, true, 0);
				//Left-Button
				if (GUI.Button (new Rect (10, 10 ,this.buttonSizeX, this.buttonSizeY), "Keyboard",this.keyboardButton)) {
				}
				//Middle-Button
				if (GUI.Button (new Rect (150, 10 ,this.buttonSizeX, this.buttonSizeY), "Gamepad",this.gamepadButton)) {

					// The keyboard and gamepad views swap flags so that only one is drawn at a
					// time.
					this.keyboard = false;
					this.gamepad = true;
				}
				//Right-Button
				if (GUI.Button (new Rect ( this.optionsSizeX - this.buttonSizeX *4/3, this.optionsSizeY - this.buttonSizeY *3/2,this.buttonSizeX, this.buttonSizeY), "Back",this.backButton)) {
					this.keyboard = false;
					// Setting isPaused redraws the pause overlay from the next GUI event.
					// timeScale is still 0, so the game stays frozen.
					this.isPaused = true;
				}
				GUI.EndGroup ();
			}
			
			if (this.gamepad) 
			{
				GUI.BeginGroup (new Rect (Screen.width / 2 - this.optionsSizeX / 2, Screen.height / 2 - this.optionsSizeY / 2, this.optionsSizeX, this.optionsSizeY));
				// This view has the same layout as the keyboard view, with the gamepad texture
				// behind it.
				GUI.DrawTexture (new Rect (0, 0, this.optionsSizeX, this.optionsSizeY), this.gamepadTexture, ScaleMode.StretchToFill, true, 0);
				//Left-Button
				if (GUI.Button (new Rect (10, 10 ,this.buttonSizeX, this.buttonSizeY), "Keyboard",this.keyboardButton)) {
					// The flags are swapped back, so the keyboard view takes over on the next GUI
					// event.
					this.gamepad = false;
					this.keyboard = true;
				}
				//Middle-Button
				if (GUI.Button (new Rect (150, 10 ,this.buttonSizeX, this.buttonSizeY), "Gamepad",this.gamepadButton)) {
				}
				//Right-Button
				if (GUI.Button (new Rect ( this.optionsSizeX - this.buttonSizeX *4/3, this.optionsSizeY - this.buttonSizeY *3/2,this.buttonSizeX, this.buttonSizeY), "Back",this.backButton)) {
					// This matches the keyboard view's Back and returns to the pause overlay with
					// the game still frozen.
					this.gamepad = false;
					this.isPaused = true;
				}
				GUI.EndGroup ();
			}
		}
		
	} 
}
