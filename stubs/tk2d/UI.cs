/*
 * Stand-in for 2D Toolkit's UI items and the part of its UI manager that turns touches into their
 * events (tk2d), which this project does not rebuild. The engine stand-in calls the manager in the
 * Update phase of each frame, before OnGUI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour {
	public event Action OnClick, OnDown, OnRelease;
	public event Action<tk2dUIItem> OnClickUIItem, OnDownUIItem, OnReleaseUIItem;

	internal void down() {
		if (OnDown != null) OnDown();
		if (OnDownUIItem != null) OnDownUIItem(this);
	}

	internal void release() {
		if (OnRelease != null) OnRelease();
		if (OnReleaseUIItem != null) OnReleaseUIItem(this);
	}

	internal void click() {
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
	}

	/// <summary>Its BoxCollider's bounds, else its Renderer's, hold the world point.</summary>
	internal bool hit(Vector2 p) {
		BoxCollider box = GetComponent<BoxCollider>();
		Renderer r = GetComponent<Renderer>();
		if (box == null && r == null) return false;
		Bounds b = box != null ? box.bounds : r.bounds;
		return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
	}
}

public class tk2dUIScrollbar : MonoBehaviour {
}

public class tk2dUIToggleButton : MonoBehaviour {
}

public static class tk2dUIManager {
	static Dictionary<int, tk2dUIItem> pressed = new Dictionary<int, tk2dUIItem>();

	/// <summary>A touch that begins over an item presses it; its end releases it, and clicks it if still over it.</summary>
	internal static void update() {
		foreach (Touch t in Input.touches) {
			Rect view = Camera.main.pixelRect;
			Vector2 world = new Vector2(t.position.x - view.x, t.position.y - view.y);
			if (t.phase == TouchPhase.Began) {
				tk2dUIItem item = UnityEngine.Object.FindObjectsOfType(typeof(tk2dUIItem)).Cast<tk2dUIItem>()
					.Where(i => i.enabled && i.hit(world)).OrderBy(i => i.transform.position.z).FirstOrDefault();
				if (item != null) {
					pressed[t.fingerId] = item;
					item.down();
				}
			} else if (t.phase == TouchPhase.Ended && pressed.ContainsKey(t.fingerId)) {
				tk2dUIItem item = pressed[t.fingerId];
				pressed.Remove(t.fingerId);
				if (item == null) continue;
				item.release();
				if (item.enabled && item.gameObject.activeInHierarchy && item.hit(world)) item.click();
			}
		}
	}
}
