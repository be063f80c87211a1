/*
 * Keeps a chosen path across scene loads; empty means load a saved world.
 */
using UnityEngine;

public class StringPasser : MonoBehaviour
{
	public string selectedPath = string.Empty;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
