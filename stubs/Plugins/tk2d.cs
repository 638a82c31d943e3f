// Stand-in for 2D Toolkit (tk2d): sprites, sprite collections, text meshes and the tk2d camera.
// Nothing is drawn; a sprite keeps its colour, scale, collection and sprite name; every sprite is blank art of 100 x 100.
using UnityEngine;

public class tk2dSpriteCollectionData : Object
{
	public tk2dSpriteCollectionData(string name) { this.name = name; }
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public tk2dSpriteCollectionData Collection;
	public string spriteName = "";

	public void SetSprite(string name) { spriteName = name; }

	public Bounds GetBounds()
	{
		// Centred on the world position and always 100 by 100 per unit of scale; tk2d measures the
		// sprite's own geometry.
		return new Bounds(transform.position, new Vector3(100 * Mathf.Abs(scale.x), 100 * Mathf.Abs(scale.y), 0));
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dCamera : MonoBehaviour { }
