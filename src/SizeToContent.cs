/*
 * Sizes the object's sliced sprite to the bounds of its children.
 */
using UnityEngine;

public class SizeToContent : MonoBehaviour {

	public void reset() {
		Bounds bounds = new Bounds(transform.position, Vector3.zero);
		foreach (Transform child in transform) {
			bounds.Encapsulate(Util.getBounds(child.gameObject));
		}
		GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(bounds.size.x, bounds.size.y);
	}
}
