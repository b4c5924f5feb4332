/*
 * Adds immediate-mode list helpers to Unity's GUILayout. SelectionList draws each item in its own
 * layout rect and returns the selected index, which callers must store and pass back each frame.
 * The shorter overloads use the "Label" style and no callback.
 */
using UnityEngine;
using System;
using System.Collections;

public class GUILayoutx
{
    /// <summary>
    /// Receives the index of the clicked item.
    /// </summary>
    public delegate void ListClickCallback(int index);
	// SelectionList
	public static int SelectionList(int selected, GUIContent[] list) {
		return SelectionList(selected, list, "Label", null);
	}
	public static int SelectionList(int selected, GUIContent[] list, GUIStyle elementStyle) {
		return SelectionList(selected, list, elementStyle, null);
	}
	public static int SelectionList(int selected, GUIContent[] list, GUILayoutx.ListClickCallback callback) {
		return SelectionList(selected, list, "Label", callback);
	}
	public static int SelectionList (int selected, GUIContent[] list, GUIStyle elementStyle, GUILayoutx.ListClickCallback callback) {
		// Per item: mouse-down inside selects it, a double-click release inside calls the
		// callback, and a repaint draws it with hover and selected states; handled clicks are
		// consumed.
		for (int i = 0;i < list.Length;i++) {
			Rect r = GUILayoutUtility.GetRect(list[i], elementStyle);
			bool used = r.Contains(Event.current.mousePosition);
			if (used && Event.current.type == EventType.MouseDown) {
				selected = i;
				Event.current.Use();
			}
			else if (used && callback != null && Event.current.type == EventType.MouseUp && Event.current.clickCount == 2) {
				callback(i);
				Event.current.Use();
			}
			else if (Event.current.type == EventType.Repaint) {
				elementStyle.Draw(r, list[i],used,false,i == selected,false);
			}
		}
		return selected;
	}
	public static int SelectionList(int selected, string[] list) {
		return SelectionList(selected, list, "Label", null);
	}
	public static int SelectionList(int selected, string[] list, GUIStyle elementStyle) {
		return SelectionList(selected, list, elementStyle, null);
	}
	public static int SelectionList(int selected, string[] list, GUILayoutx.ListClickCallback callback) {
		return SelectionList(selected, list, "Label", callback);
	}
	public static int SelectionList (int selected, string[] list, GUIStyle elementStyle, GUILayoutx.ListClickCallback callback) {
		for (int i = 0;i < list.Length;i++) {
			Rect r = GUILayoutUtility.GetRect(new GUIContent(list[i]), elementStyle);
			bool used = r.Contains(Event.current.mousePosition);
			if (used && Event.current.type == EventType.MouseDown) {
				selected = i;
				Event.current.Use();
			}
			else if (used && callback != null && Event.current.type == EventType.MouseUp && Event.current.clickCount == 2) {
				callback(i);
				Event.current.Use();
			}
			else if (Event.current.type == EventType.Repaint) {
				elementStyle.Draw(r, list[i], used, false, i == selected, false);
			}
		}
		return selected;
	}

	/// <summary>
	/// Draws one button per element in enumeration order and passes the clicked element's index to
	/// itemHandler.
	/// </summary>
	public static void SelectList(System.Collections.ICollection list, GUIStyle defaultStyle, GUILayoutx.ListClickCallback itemHandler) {
		int i = 0;
		foreach(System.Object o in list) {
			if (GUILayout.Button(o.ToString(), defaultStyle)) {
				itemHandler(i);
			}
			++i;
		}
	}
}
