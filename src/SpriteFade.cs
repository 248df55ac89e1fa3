/*
 * Receives iTween's "updateAlpha" messages for a sprite that fades in or out, such as the titles of
 * the end movie, and sets the sprite's colour.
 */
using UnityEngine;

public class SpriteFade : MonoBehaviour {

	void updateAlpha(Color color) {
		GetComponent<tk2dSprite>().color = color;
	}
}
