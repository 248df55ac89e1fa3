/*
 * Sets the main camera's orthographic half-height from the screen height, so that 100 screen
 * pixels span one world unit.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		float height = (float)Screen.height;
		float pixelsPerMeter = 100;
		float orthographicHalfHeight = height /  pixelsPerMeter / 2;

		Camera.main.orthographicSize = orthographicHalfHeight;


	}

	// Update is called once per frame
	void Update () {
	}
}
