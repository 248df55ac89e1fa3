/*
 * In Start, letterboxes or pillarboxes the attached camera's viewport to 16:9. It then sets the
 * main camera's orthographic half-height to half its clipped pixel height, so one world unit
 * equals one pixel. The size is read from Camera.main after the rect changes, so the clipped size
 * is only picked up when this camera is the main camera.
 */
using UnityEngine;

public class OrthoCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log ("ORIGINAL SCREEN SIZE: " + Camera.main.pixelWidth + "x" + Camera.main.pixelHeight);

		float targetaspect = 16.0f / 9.0f;
		
		// determine the game window's current aspect ratio
		float windowaspect = (float)Screen.width / (float)Screen.height;
		
		// current viewport height should be scaled by this amount
		float scaleheight = windowaspect / targetaspect;
		
		// obtain camera component so we can modify its viewport
		Camera camera = GetComponent<Camera>();

		// A window narrower than 16:9 keeps full width and gets a shorter height. For example, 4:3
		// gives 1.333/1.778 = 0.75, so the height is 75% with a 0.125 bottom offset to centre it.
		if (scaleheight < 1.0f)
		{  
			Rect rect = camera.rect;
			
			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;
			
			camera.rect = rect;
		}
		else // add pillarbox
		{
			// A wider window keeps full height and gets a narrower width. For example, 21:9 gives
			// scaleheight 1.3125 and a width of about 0.762, offset by about 0.119 to centre it.
			float scalewidth = 1.0f / scaleheight;
			
			Rect rect = camera.rect;
			
			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;
			
			camera.rect = rect;
		}


		Debug.Log ("CLIPPED TO SIZE: " + Camera.main.pixelWidth + "x" + Camera.main.pixelHeight);

		float orthographicHalfHeight = Camera.main.pixelHeight / 2f;
		Camera.main.orthographicSize = orthographicHalfHeight;

	}

	// Update is called once per frame
	void Update () {
		
	}
}
