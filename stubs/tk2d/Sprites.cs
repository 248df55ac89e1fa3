/*
 * Stand-in for 2D Toolkit's sprites and text meshes (tk2d), which this project does not rebuild.
 * Nothing is drawn: a sprite keeps the name of its current sprite, its colour and its scale, and a
 * text mesh its text and colour.
 */
using UnityEngine;

public class tk2dSpriteDefinition {
	public string name;
}

public class tk2dSprite : MonoBehaviour {
	public tk2dSpriteDefinition CurrentSprite = new tk2dSpriteDefinition();
	public Color color = Color.white;
	/// <summary>Scales the sprite's mesh, and so its renderer's bounds, not the transform.</summary>
	public Vector3 scale = Vector3.one;

	public void SetSprite(string name) {
		CurrentSprite = new tk2dSpriteDefinition { name = name };
	}
}

public class tk2dSlicedSprite : MonoBehaviour {
	public Color color = Color.white;
	public Vector2 dimensions;
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;

	/// <summary>Applies the text and colour to the mesh; there is no mesh here.</summary>
	public void Commit() {
	}
}
