/*
 * Wraps the tk2dSprite on the same object, found lazily on first access, with properties for
 * colour, scale, sprite name and bounds size. tk2dButtonController builds on it, and
 * LoadingManager fades through its ColorA.
 */
using UnityEngine;

//--------------------------------------------------------------------
// tk2dSprite 操作クラス
//--------------------------------------------------------------------
public class tk2dSpriteController : MonoBehaviour
{
	private	tk2dSprite	mSprite;

	private tk2dSprite Sprite
	{
		get
		{
			if( mSprite == null )
			{
				// If no tk2dSprite is found, the search repeats on each access.
				mSprite = GetComponent<tk2dSprite>();
			}
			return mSprite;
		}
	}

	// 色
	public Color SpriteColor
	{
		get { return Sprite.color; }
		set { Sprite.color = value; }
	}
	/// <summary>
	/// Color is a struct, so each channel setter copies the colour, changes one field and assigns
	/// it back; assigning Sprite.color.r directly would not compile.
	/// </summary>
	public float ColorR { get { return Sprite.color.r; } set { Color c = Sprite.color; c.r = value; Sprite.color = c; } }
	public float ColorG { get { return Sprite.color.g; } set { Color c = Sprite.color; c.g = value; Sprite.color = c; } }
	public float ColorB { get { return Sprite.color.b; } set { Color c = Sprite.color; c.b = value; Sprite.color = c; } }
	public float ColorA { get { return Sprite.color.a; } set { Color c = Sprite.color; c.a = value; Sprite.color = c; } }

	// スケール
	public Vector2 Scale
	{
		get { return Sprite.scale; }
		// Keeps the sprite's current z scale; only x and y change.
		set { Sprite.scale = new Vector3( value.x, value.y, Sprite.scale.z ); }
	}
	public float ScaleX { get { return Sprite.scale.x; } set { Scale = new Vector2( value, Sprite.scale.y ); } }
	public float ScaleY { get { return Sprite.scale.y; } set { Scale = new Vector2( Sprite.scale.x, value ); } }

	// テクスチャ（スプライト名）
	public string TextureName
	{
		get { return Sprite.spriteName; }
		set { Sprite.SetSprite( value ); }
	}

	// スケール込みのサイズ
	public Vector2 Size
	{
		get { return GetSize(); }
	}

	public Vector2 GetSize()
	{
		return Sprite.GetBounds().size;
	}

	public void SetCollectionData( tk2dSpriteCollectionData _data )
	{
		Sprite.Collection = _data;
	}
}
