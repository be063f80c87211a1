/*
 * Draws a vertical list where a press anywhere in an item's rectangle selects it, and a double
 * press calls an optional callback with the item's index. The caller stores the returned index and
 * passes it back on the next GUI event. The string overloads repeat the same steps after wrapping
 * each label in GUIContent.
 */
using System;
using System.Linq;
using UnityEngine;
 
 /*Modified GUI.List to enable click on the whole button, and not just on the label rendered*/

public class GUILayoutx
{
	/// <summary>
	/// Shorter forms fill in the "List Item" style and no callback.
	/// </summary>
	public static int SelectionList(int selected, GUIContent[] list){ return SelectionList( selected, list, (GUIStyle)"List Item", (DoubleClickCallback)null); }
	public static int SelectionList(int selected, GUIContent[] list, GUIStyle elementStyle){ return SelectionList( selected, list, elementStyle, (DoubleClickCallback)null); }
	public static int SelectionList(int selected, GUIContent[] list, DoubleClickCallback callback){ return SelectionList( selected, list, (GUIStyle)"List Item", callback); }
	
	public delegate void DoubleClickCallback(int index);
	
	public static int SelectionList(int selected, GUIContent[] list, GUIStyle elementStyle, DoubleClickCallback callback)
	{
		int length = list.Length;
		for(int a = 0; a < length; a++)
		{
			// The rectangle is reserved on every event, so the layout and input passes see the
			// same positions; skipping items on some events would shift them.
			Rect r = GUILayoutUtility.GetRect(list[a], elementStyle);
			bool isInThisRect = r.Contains(Event.current.mousePosition);
			
			// Use() consumes the press so controls handled later don't react to it; a double press
			// with no callback does nothing.
			if(isInThisRect && Event.current.type == EventType.MouseDown && Event.current.clickCount == 1)
			{
				selected = a;
				Event.current.Use();
			}
			else if(isInThisRect && callback != null && Event.current.type == EventType.MouseDown && Event.current.clickCount == 2)
			{
				Debug.Log("Works !");
				callback(a);
				Event.current.Use();
			}
			else if(Event.current.type == EventType.Repaint)
			{
				// Hover follows the mouse, and "on" marks the selected item; an index outside the
				// list highlights nothing.
				elementStyle.Draw(r, list[a], isInThisRect, false, a == selected, false);
			}
		}
		return selected;
	}
	
	public static int SelectionList(int selected, string[] list){ return SelectionList( selected, list, (GUIStyle)"List Item", (DoubleClickCallback)null); }
	public static int SelectionList(int selected, string[] list, GUIStyle elementStyle){ return SelectionList( selected, list, elementStyle, (DoubleClickCallback)null); }
	public static int SelectionList(int selected, string[] list, DoubleClickCallback callback){ return SelectionList( selected, list, (GUIStyle)"List Item", callback); }
	
	public static int SelectionList(int selected, string[] list, GUIStyle elementStyle, DoubleClickCallback callback)
	{
		int length = list.Length;
		for(int a = 0; a < length; a++)
		{
			Rect r = GUILayoutUtility.GetRect(new GUIContent(list[a]), elementStyle);
			bool isInThisRect = r.Contains(Event.current.mousePosition);
			
			if(isInThisRect && Event.current.type == EventType.MouseDown && Event.current.clickCount == 1)
			{
				selected = a;
				Event.current.Use();
			}
			else if(isInThisRect && callback != null && Event.current.type == EventType.MouseDown && Event.current.clickCount == 2)
			{
				Debug.Log("Works !");
				callback(a);
				Event.current.Use();
			}
			else if(Event.current.type == EventType.Repaint)
			{
				elementStyle.Draw(r, list[a], isInThisRect, false, a == selected, false);
			}
		}
		return selected;
	}
}
