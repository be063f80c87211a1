/*
 * Runs the start menu as an immediate-mode GUI whose screens (main menu, generator slots, file
 * browser, credits) are switched by bool flags that the buttons flip. Three save slots are kept in
 * PlayerPrefs under the keys "tiledPath1" to "tiledPath3", each holding a file path. Picking a
 * slot either loads the slot's scene asynchronously, when its stored file exists, or opens a file
 * browser for a PNG. The chosen path is handed to the object tagged "StringPasser" before that
 * load starts, and a progress bar is drawn while the load runs.
 */
using UnityEngine;
using System.IO;
using worldGraphicStuff;
using AssemblyCSharp;

public class StartMenu : MonoBehaviour {
	public	float 			ContinueButtonY = 2f;
	public 	float 			GenerateButtonY = 1.4f;
	public 	float 			CreditsButtonY = 1.8f;
	public 	Texture 		backgroundTexture;
	public	Texture			loadingScreen;
	private	bool			mainMenu = true;
	public 	GUIStyle 		playbutton;
	public 	GUIStyle 		generatebutton;
	public 	GUIStyle 		creditsbutton;
	public 	GUIStyle 		continuebutton;
	public 	GUIStyle 		deleteButton;
	public 	float 			PositionX = 0.15f;
	public 	float 			PositionY = 3.5f;
	public 	float 			PositionXCredits = 0.15f;
	public 	float 			PositionYCredits = 0.3f;
	public 	float 			LengthX = 0.25f;
	public 	float 			HeightY = 0.25f;
	public	float			ScreenWidthFactor = 0.4f;
	public	float			ScreenHeightFactor = 0.1f;
	private string 			clickedSlot;
	protected string 		m_graphicPath;
	protected string 		m_graphicTiledPath;
	protected FileBrowser 	m_fileBrowser;
	[SerializeField]
	protected Texture2D 	m_directoryImage;
	[SerializeField]
	protected Texture2D 	m_fileImage;
	private AsyncOperation 	ao;
	public GUIStyle style;
	/// <summary>
	/// Labels for the three slot buttons, filled by createSlotNames; the array length sets how many
	/// PlayerPrefs keys that method reads.
	/// </summary>
	private string[] slotNames = {string.Empty,string.Empty,string.Empty};
	/// <summary>
	/// Static, so the value is shared by all instances and kept across scene loads; "New Game" sets
	/// it to true.
	/// </summary>
	public static bool fromStartMenu = true;
	/// <summary>
	/// OnGUI draws one block for each flag that is true, and the buttons switch them in pairs, one
	/// off and one on.
	/// </summary>
	private bool generatorLevels = false, credits = false, fileBrowser = false;
	public Texture backgroundTextureCredits;
	public GUIStyle BackButtonWindow;
	public GUIStyle creditsFrame;

	void Start(){
		createSlotNames ();
	}

	/// <summary>
	/// Creates the names of the savingslots which display the name of the sourcefileimage
	/// </summary>
	private void createSlotNames(){
		for (int i = 0; i < this.slotNames.Length; i++) {
			// Keys are 1-based while the array is 0-based, so index 0 reads "tiledPath1".
			string slotKey = "tiledPath" + (i + 1);
			// A missing or empty key gives a default label, for example "Slot 2" for index 1.
			if(PlayerPrefs.GetString (slotKey, string.Empty).Equals (string.Empty)){
				this.slotNames [i] = "Slot " + (i+1);
			}else{
				string path = PlayerPrefs.GetString(slotKey);
				// The label is the file name after the last directory separator, cut at the last
				// underscore. For example, "/home/maps/my_world_tiled.png" gives "my_world".
				int nameStart = path.LastIndexOf (Path.DirectorySeparatorChar) + 1;
				string filename = path.Substring (nameStart);
				filename = filename.Substring (0, filename.LastIndexOf ("_"));
				this.slotNames [i] = filename;
			}
		}
	}

	/// <summary>
	/// Clears the slot.
	/// </summary>
	/// <param name="slotNumber">Number of the slot to clear</param>
	private void clearSlot(int slotNumber){
		// Does nothing for an empty slot; otherwise it deletes the stored file on disk as well as
		// the key, then rebuilds the labels so the button shows "Slot n" again.
		if (!PlayerPrefs.GetString ("tiledPath" + slotNumber, string.Empty).Equals (string.Empty)) {
			File.Delete (PlayerPrefs.GetString ("tiledPath" + slotNumber));
			PlayerPrefs.DeleteKey ("tiledPath" + slotNumber);
			this.createSlotNames ();
		} 
	}

	/// <summary>
	/// Each block is checked on its own and drawn in order, so a later full-screen texture covers
	/// anything drawn before it.
	/// </summary>
	void OnGUI() {

		//Menu... play,generate...
		if(mainMenu){
			GUI.DrawTexture(new Rect(0 , 0, Screen.width, Screen.height), backgroundTexture);
			if(GUI.Button(new Rect(Screen.width *(0.48f), Screen.height *(0.6f), Screen.width *(0.4f), Screen.height *(0.1f)),"New Game", playbutton)){
				fromStartMenu = true;
				Application.LoadLevel ("Comic");
			}
			// The y position is scaled by GenerateButtonY: with the default 1.4 the button sits at
			// 0.5 * 1.4 = 0.7 of the screen height. The Credits button uses 1.8, which gives 0.9.
			if(GUI.Button(new Rect(Screen.width *(0.48f), Screen.height *(0.5f) * GenerateButtonY, Screen.width *(0.4f), Screen.height *(0.1f)),"Generate", generatebutton)){
				this.mainMenu = false;
				this.generatorLevels = true;
			}
			if(GUI.Button(new Rect(Screen.width *(0.48f), Screen.height *(0.5f) * CreditsButtonY, Screen.width *(0.4f), Screen.height *(0.1f)),"Credits", creditsbutton)){
				this.mainMenu = false;
				this.credits = true;
			}
		}

		if (generatorLevels) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), backgroundTexture);
			if(GUI.Button(new Rect(Screen.width *(0.48f), Screen.height *(0.4f), Screen.width *(0.4f), Screen.height *(0.1f)), slotNames[0], playbutton)){
				// clickedSlot names the scene to load; it is set before checkSlot because both
				// checkSlot and FileSelectedCallback load it later.
				clickedSlot = "emptyGeneratorPrefab_slot1";
				checkSlot (1);
			}
				
			if(GUI.Button(new Rect(Screen.width *(0.48f), Screen.height *(0.4f) *ContinueButtonY, Screen.width *(0.4f), Screen.height *(0.1f)), slotNames[1], continuebutton)){
				clickedSlot = "emptyGeneratorPrefab_slot2";
				checkSlot (2);
			}
				
			if(GUI.Button(new Rect(Screen.width *(0.48f), Screen.height *(0.4f) *CreditsButtonY, Screen.width *(0.4f), Screen.height *(0.1f)), slotNames[2], creditsbutton)){
				clickedSlot = "emptyGeneratorPrefab_slot3";
				checkSlot (3);
			}
				
			if(GUI.Button(new Rect(Screen.width *(0.3f), Screen.height *(0.4f) *CreditsButtonY, Screen.width *(0.1f), Screen.height *(0.1f)),"Back", creditsbutton)){
				this.generatorLevels = false;
				this.mainMenu = true;
			}
			
			// The delete buttons share the y formulas of the three slot buttons, so each one lines
			// up with its slot.
			if(GUI.Button(new Rect(Screen.width *(0.89f), Screen.height *(0.4f), Screen.width *(0.05f), Screen.height *(0.1f)),"delete", deleteButton)){
				clearSlot (1);
			}
			
			if(GUI.Button(new Rect(Screen.width *(0.89f), Screen.height *(0.4f) *ContinueButtonY, Screen.width *(0.05f), Screen.height *(0.1f)),"delete", deleteButton)){
				clearSlot (2);
			}
			
			if(GUI.Button(new Rect(Screen.width *(0.89f), Screen.height *(0.4f) *CreditsButtonY, Screen.width *(0.05f), Screen.height *(0.1f)),"delete", deleteButton)){
				clearSlot (3);
			}
		}

		if (fileBrowser) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), backgroundTexture);
			m_fileBrowser.OnGUI ();
		}
		if (credits) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), backgroundTextureCredits);
			//Back-Button
			if(GUI.Button(new Rect(Screen.width * LengthX *PositionX, Screen.height * HeightY *PositionY, Screen.width * ScreenWidthFactor, Screen.height *ScreenHeightFactor),"Startmenu",BackButtonWindow)){
				this.credits = false;
				this.mainMenu = true;
			}
			
			//CreditText
			GUI.BeginGroup(new Rect(Screen.width * LengthX *PositionXCredits, Screen.height * HeightY *PositionYCredits, Screen.width * ScreenWidthFactor, Screen.height *ScreenHeightFactor),"Developer:\n\nAlex Sample, Robin Example, Kim Placeholder, Sam Demo,\nJo Tester, Lee Dummy\n\nThis is a two semester project of our University Of Applied Science\n | http://www.university.example | \n\nFeel free to get in contact with us on\n\n Facebook: https://www.facebook.com/examplegame\nTwitter: https://twitter.com/examplegame\nWordpress: http://project-blog.example\n\nCopyright: PhysicsCraft 2013 - 2014\n",creditsFrame);
			GUI.EndGroup();
		}
			
		// ao is set only when a scene load starts; the bar width is progress * 750 pixels, so a
		// progress of 0.5 gives 375.
		if(ao!=null){
			GUI.DrawTexture(new Rect(0 , 0, Screen.width, Screen.height), backgroundTexture);
			GUI.Box(new Rect(Screen.width / 3, Screen.height / 4 *3, ao.progress * 750, 20f), string.Empty);
			GUI.Label(new Rect(Screen.width / 3, Screen.height / 5 *4, 100f, 100f), "Loading...", style);
		}	
	}

	/// <summary>
	/// Checks the slot. If there's an image opens a new scene
	/// </summary>
	/// <param name="slotNumber">Slot number.</param>
	private void checkSlot(int slotNumber){
		// There are three cases: no stored path opens the browser; a stored path whose file is
		// missing drops the key, then opens the browser; otherwise the slot scene loads.
		if (!PlayerPrefs.GetString ("tiledPath" + slotNumber, string.Empty).Equals (string.Empty)) {
			string path = PlayerPrefs.GetString ("tiledPath" + slotNumber);
			if(FileManager.checkIfTiledGraphicExists(path)){
				this.ao = Application.LoadLevelAsync(clickedSlot);
			}else{
				PlayerPrefs.DeleteKey ("tiledPath" + slotNumber);
				this.openFileBrowser ();
			}
		}else{
			this.openFileBrowser ();
		}	
	}

	/// <summary>
	/// Opens fileBrowser and disables generatorLevels
	/// </summary>
	private void openFileBrowser(){
		// Integer division truncates before the multiply: a width of 1000 gives 50 * 7 = 350 for x
		// and 200 * 3 = 600 for the width.
		int browserX = Screen.width/20*7;
		int browserY = Screen.height/20*7;
		int browserWidth = Screen.width/5*3;
		int browserHeight = Screen.height/5*3;
		// FileSelectedCallback receives the chosen path, or the string "canceled".
		this.m_fileBrowser = new FileBrowser(new Rect(browserX, browserY, browserWidth, browserHeight), "Choose a PNG File which represents the world you want to create", FileSelectedCallback);
		this.m_fileBrowser.SelectionPattern = "*.png";
		this.m_fileBrowser.DirectoryImage = m_directoryImage;
		this.m_fileBrowser.FileImage = m_fileImage;
		// Switching off generatorLevels hides the slot buttons while the browser is drawn.
		this.generatorLevels = false;
		this.fileBrowser = true;
	}

	/// <summary>
	/// Files the selected callback.
	/// </summary>
	/// <param name="path">Path.</param>
	private void FileSelectedCallback(string path) {
		// The "canceled" value returns to the slot screen without loading anything.
		if(path.Equals("canceled")){
			this.fileBrowser = false;
			this.generatorLevels = true;
		}else{
			// The path is stored before the load starts; fileBrowser stays true, so the loading
			// overlay is drawn over the browser.
			GameObject.FindGameObjectWithTag ("StringPasser").GetComponent<StringPasser> ().selectedPath = path;
			this.ao = Application.LoadLevelAsync (clickedSlot);
		}
	}
}
