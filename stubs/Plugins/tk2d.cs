// Stand-in for 2D Toolkit (tk2d): sprites, sprite collections, text meshes and the tk2d camera.
// Nothing is drawn; a sprite keeps its colour, scale, collection and sprite name, and its size comes from the collection.
using UnityEngine;

public class tk2dSpriteCollectionData : Object
{
	// Blank placeholder art: every sprite of the collection has this size.
	public Vector2 spriteSize = new Vector2(100, 100);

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
		Vector2 size = Collection != null ? Collection.spriteSize : new Vector2(100, 100);
		return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(scale.x), size.y * Mathf.Abs(scale.y), 0));
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dCamera : MonoBehaviour { }
