using UnityEngine;
using System.IO;

/// <summary>
/// A GUILayout file chooser drawn inside screenRect. It lists the sub-folders and the files
/// matching SelectionPattern of the current folder and reports the chosen path, or "canceled",
/// through the callback.
/// </summary>
public class FileBrowser {

	public delegate void FinishedCallback(string path);

	public Texture2D DirectoryImage;
	public Texture2D FileImage;
	public FileBrowserType BrowserType = FileBrowserType.File;

	private Rect screenRect;
	private string title;
	private FinishedCallback callback;

	private string selectionPattern = "*";
	private string currentDirectory;
	// null in a root folder
	private string parentDirectory;
	private string[] directoryNames;
	private string[] fileNames;

	// -1 = nothing selected
	private int selectedDirectory = -1;
	private int selectedFile = -1;

	public FileBrowser(Rect screenRect, string title, FinishedCallback callback) {
		this.screenRect = screenRect;
		this.title = title;
		this.callback = callback;
		setCurrentDirectory(Directory.GetCurrentDirectory());
	}

	/// <summary>
	/// Search pattern for the files shown, e.g. "*.png"; setting it lists the folder again.
	/// </summary>
	public string SelectionPattern {
		get { return selectionPattern; }
		set {
			selectionPattern = value;
			setCurrentDirectory(currentDirectory);
		}
	}

	/// <summary>
	/// Reads the folder's contents once; the lists stay the same until the folder changes.
	/// </summary>
	private void setCurrentDirectory(string directory) {
		currentDirectory = directory;
		DirectoryInfo parent = Directory.GetParent(directory);
		parentDirectory = (parent != null) ? parent.FullName : null;

		directoryNames = getNames(Directory.GetDirectories(directory));
		fileNames = getNames(Directory.GetFiles(directory, selectionPattern));

		selectedDirectory = -1;
		selectedFile = -1;
	}

	private string[] getNames(string[] paths) {
		string[] names = new string[paths.Length];
		for (int i = 0; i < paths.Length; i++) {
			names[i] = Path.GetFileName(paths[i]);
		}
		System.Array.Sort(names);
		return names;
	}

	private GUIContent[] getContents(string[] names, Texture2D image) {
		GUIContent[] contents = new GUIContent[names.Length];
		for (int i = 0; i < names.Length; i++) {
			contents[i] = new GUIContent(names[i], image);
		}
		return contents;
	}

	public void OnGUI() {
		// Everything drawn in this call is taken from the folder as it is now, so a folder change
		// made by a click shows from the next call on and the control count stays the same
		// within one call.
		string parent = parentDirectory;
		string[] files = fileNames;
		GUIContent[] directoryContents = getContents(directoryNames, DirectoryImage);
		GUIContent[] fileContents = getContents(files, FileImage);

		GUILayout.BeginArea(screenRect);
		GUILayout.Label(title);
		GUILayout.Label(currentDirectory);

		if (parent != null && GUILayout.Button("Up")) {
			setCurrentDirectory(parent);
		}

		// selecting a folder clears the file selection and vice versa
		int previous = selectedDirectory;
		int selected = GUILayoutx.SelectionList(previous, directoryContents, DirectoryDoubleClickCallback);
		if (selected != previous) {
			selectedDirectory = selected;
			selectedFile = -1;
		}

		previous = selectedFile;
		selected = GUILayoutx.SelectionList(previous, fileContents, FileDoubleClickCallback);
		if (selected != previous) {
			selectedFile = selected;
			selectedDirectory = -1;
		}

		if (GUILayout.Button("Select")) {
			if (BrowserType == FileBrowserType.Directory) {
				callback(currentDirectory);
			} else if (selectedFile > -1) {
				callback(Path.Combine(currentDirectory, files[selectedFile]));
			}
		}
		if (GUILayout.Button("Cancel")) {
			callback("canceled");
		}
		GUILayout.EndArea();
	}

	// a double-click on a folder enters it
	private void DirectoryDoubleClickCallback(int index) {
		setCurrentDirectory(Path.Combine(currentDirectory, directoryNames[index]));
	}

	// a double-click on a file chooses it
	private void FileDoubleClickCallback(int index) {
		callback(Path.Combine(currentDirectory, fileNames[index]));
	}
}
