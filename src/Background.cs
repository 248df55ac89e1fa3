/*
 * Dresses the scene background for a level. reset loads a texture named from the level number out
 * of Resources, puts it on the BGPLANE child with the bg-material material, then orients and sizes
 * that plane from the camera's pixel dimensions.
 */
using UnityEngine;
using System.Collections.Generic;

public class Background : MonoBehaviour {


	private RandomSeed rnd;
	private List<GameObject> clouds = new List<GameObject>();
	private List<GameObject> stars = new List<GameObject>();
	private List<GameObject> animatedStars = new List<GameObject>();

	// Use this for initialization
	void Start () {


	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Loads the texture "level" plus the level number, e.g. level3 for level 3. A child named
	/// BGPLANE must exist, or Find returns null and reading gameObject throws.
	/// </summary>
	public void reset(Startup level) {

		string levelname = "level" + level.level.levelNumber;
		Texture2D map = (Texture2D)Resources.Load(levelname, typeof(Texture2D));

		GameObject bgplane = base.gameObject.transform.Find("BGPLANE").gameObject;
		bgplane.renderer.material = (Material)Resources.Load("bg-material", typeof(Material));
		bgplane.renderer.material.mainTexture = map;
		bgplane.transform.localEulerAngles = new Vector3(90, 180, 0);
		// The x and z scale are a tenth of the camera's clipped pixel width and height, e.g.
		// 1920x1080 gives 192 by 108.
		bgplane.transform.localScale = new Vector3(Camera.main.pixelWidth/10f, 1, Camera.main.pixelHeight/10f);

	}
}
