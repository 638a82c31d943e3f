/*
 * Lays out a string as a row of tk2d sprites, one child sprite per character, using the character
 * as its texture name and the font collection picked by mFontType. SetNumber builds or reuses the
 * sprite array in mSprite, stores the string in mNumber and places each glyph by anchor type.
 * SetWidthScale, SetAlpha and the getters work on what SetNumber left behind, so it must run
 * first; Awake calls it when CREATE_FLG is set.
 */
using UnityEngine;

public class NumberSpriteManager : MonoBehaviour {

	// 表示するフォントの種類
	public enum FONT_TYPE{
		TYPE_BLUE	= 0,
		TYPE_RED	= 1,
		TYPE_YELLOW	= 2,
		NORMAL		= 3,
		/// <summary>
		/// MAX is the default of SetNumber's font argument and means keep the current mFontType.
		/// </summary>
		MAX		= 4,
	}
	public FONT_TYPE	mFontType;

	public tk2dSpriteCollectionData[]	mFont;
	public tk2dSpriteController mSpritePref;

	//アンカータイプ
	public enum ANCHOR_TYPE{
		LEFT	= 0,
		RIGHT	= 1,
		CENTER	= 2,
	}
	private tk2dSpriteController mSpritePrev;
	/// <summary>
	/// Can be longer than the shown string; surplus sprites are hidden, not destroyed.
	/// </summary>
	private tk2dSpriteController[] mSprite;
	private string mNumber;
	private Vector3 mCalcVector3;

	public ANCHOR_TYPE	mAnchorType;
	public float	SIZE;
	public string	NUM;
	public bool		CREATE_FLG;

	void Awake(){
		if( CREATE_FLG == true ){
			SetNumber();
		}
	}

	//数字のセット
	public void SetNumber( string _num = "null" , float _scale = -1 , FONT_TYPE _fontType = FONT_TYPE.MAX ){
		// Each default ("null", a negative scale, MAX) falls back to NUM, SIZE or the current font
		// type.
		if( _fontType != FONT_TYPE.MAX ){
			mFontType = _fontType;
		}
		if( _scale < 0 ){
			_scale = SIZE;
		}
		if( _num == "null" ){
			_num = NUM;
		}
		mNumber = _num;

		mCalcVector3 = transform.position;
		// A longer string destroys every sprite and reallocates; an equal or shorter one reuses
		// them, hiding all and resetting Scale to the prefab's so the later multiply by _scale
		// doesn't compound.
		if( mSprite == null ){
			//自分でセットする場合は、mSpriteをnullのまま大きさをセットしてください
			mSprite = new tk2dSpriteController[_num.Length];
		}else if( mSprite.Length < _num.Length ){
			//前のデータより文字が増えた時
			for( int i = 0 ; i < mSprite.Length; i++ ){
				if( mSprite[i] != null ){
					Destroy( mSprite[i].gameObject );
				}
			}
			mSprite = new tk2dSpriteController[_num.Length];
		}else{
			//文字数がSpriteのLength以下の場合
			for( int i = 0 ; i < mSprite.Length; i++ ){
				if( mSprite[i] != null ){
					mSprite[i].gameObject.SetActive( false );
					mSprite[i].Scale = mSpritePref.Scale;
				}
			}
		}

		//アンカータイプ別に表示位置を変更
		//左寄せ
		if( mAnchorType == ANCHOR_TYPE.LEFT ){
			// mCalcVector3 becomes the center of the first glyph; with width w =
			// GetSize().x*_scale, LEFT starts half a width right of this object.
			mCalcVector3.x += mSpritePref.GetSize().x*_scale*0.5f;
		}
		//右寄せ
		else if( mAnchorType == ANCHOR_TYPE.RIGHT ){
			// For 3 glyphs with w = 1, x shifts by -2.5, giving -2.5, -1.5, -0.5, so the right
			// edge sits on this object.
			mCalcVector3.x -= mSpritePref.GetSize().x*_scale*(_num.Length)-mSpritePref.GetSize().x*_scale*0.5f;
		}
		//中央寄せ
		else if( mAnchorType == ANCHOR_TYPE.CENTER ){
			//偶数の場合
			if( _num.Length%2 == 0 ){
				// For 4 glyphs with w = 1, x shifts by -1.5, giving -1.5 to 1.5; for 3 glyphs it
				// shifts by -1, giving -1, 0, 1.
				mCalcVector3.x -= mSpritePref.GetSize().x*_scale*(_num.Length/2)-mSpritePref.GetSize().x*_scale*0.5f;
			}else{
				mCalcVector3.x -= mSpritePref.GetSize().x*_scale*(_num.Length/2);
			}
		}

		for( int i = 0 ; i < _num.Length ; i++ ){
			if( mSprite[i] != null ){
				mSprite[i].transform.position = mCalcVector3;
				mSprite[i].gameObject.SetActive( true );
				mSprite[i].SetCollectionData( mFont[(int)mFontType] );
			}else{
				// The prefab's collection is set before cloning so the new sprite starts with the
				// chosen font.
				mSpritePref.SetCollectionData( mFont[(int)mFontType] );
				mSprite[i] = ( Instantiate( mSpritePref , mCalcVector3 , Quaternion.identity ) as tk2dSpriteController );
			}

			//Instantiateした時にpositionがScaleによって影響を受けない
			mSprite[i].transform.parent = transform;
			mSprite[i].TextureName = _num[i].ToString();
			mSprite[i].Scale *= _scale;

			// Steps by the scaled sprite width, which the anchor math assumes equals w.
			mCalcVector3.x += mSprite[i].Size.x;
		}
	}

	//横の長さを指定
	public void SetWidthScale( float _scale ){
		// Each slot closes a gap d = Size.x*(1-_scale) toward the anchor; for 4 centered glyphs,
		// Size 1 and _scale 0.5, index 0 moves right by 1.5*0.5 = 0.75. An odd count leaves the
		// middle glyph in place.
		for( int i = 0 ; i < mNumber.Length ; i++ ){
			mCalcVector3 = mSprite[i].transform.position;
			if( mAnchorType == ANCHOR_TYPE.LEFT ){
				mCalcVector3.x -= i * ( mSprite[i].Size.x - ( mSprite[i].Size.x *_scale ) );
			}else if( mAnchorType == ANCHOR_TYPE.CENTER ){
				//偶数の場合
				if( mNumber.Length%2 == 0 ){
					//左半分の場合
					if( i <= ( mNumber.Length/2 - 1 ) ){
						mCalcVector3.x += ( mNumber.Length/2 - 1 - i + 0.5f) * ( mSprite[i].Size.x - ( mSprite[i].Size.x *_scale ) );
					}
					//右半分の場合
					else{
						mCalcVector3.x -= ( i - mNumber.Length/2 + 0.5f) * ( mSprite[i].Size.x - ( mSprite[i].Size.x *_scale ) );
					}
				}else{
					//左半分の場合
					if( i < (mNumber.Length/2) ){
						mCalcVector3.x += ( mNumber.Length/2 - i ) * ( mSprite[i].Size.x - ( mSprite[i].Size.x *_scale ) );
					}
					//右半分の場合
					else if( i > (mNumber.Length/2) ){
						mCalcVector3.x -= ( i - mNumber.Length/2 ) * ( mSprite[i].Size.x - ( mSprite[i].Size.x *_scale ) );
					}
				}
			}else if( mAnchorType == ANCHOR_TYPE.RIGHT ){
				mCalcVector3.x += ( mNumber.Length - 1 - i ) * ( mSprite[i].Size.x - ( mSprite[i].Size.x *_scale ) );
			}

			mSprite[i].transform.position = mCalcVector3;
			// Multiplies, so repeated calls compound.
			mSprite[i].ScaleX *= _scale;
		}
	}

	//フォントのセット
	public void SetFont( FONT_TYPE _font ){
		if( mSprite != null ){
			for( int i = 0 ; i < mSprite.Length ; i++ ){
				if( mSprite[i] != null ){
					mSprite[i].SetCollectionData( mFont[(int)_font] );
				}
			}
		}
		mFontType = _font;
	}

	//透明度の変更
	public void SetAlpha( float _alpha ){
		// Touches every array slot, including hidden sprites.
		for( int i = 0 ; i < mSprite.Length ; i++ ){
			mSprite[i].ColorA = _alpha;
		}
	}

	//Transformの取得
	public Transform GetTransform( int _no = -1 ){
		// An unset or out-of-range index, or an empty or hidden slot, falls back to this object's
		// transform.
		if( mSprite != null && _no != -1 && _no < mSprite.Length ){
			if( mSprite[_no] != null && mSprite[_no].gameObject.activeSelf == true ){
				return mSprite[_no].transform;
			}
		}

		return transform;
	}

	//数字の取得
	public int GetNumber( int _no = -1 ){
		if( mSprite != null && _no != -1 && _no < mSprite.Length ){
			if( mSprite[_no] != null && mSprite[_no].gameObject.activeSelf == true ){
				// Reads the digit back from the texture name set in SetNumber.
				return int.Parse( mSprite[_no].TextureName );
			}
		}

		return 0;
	}

	//中心の座標を取得
	//nullの場合はこのオブジェクトの座標から取得
	public Vector3 GetCenterPos( int _no = -1 ){
		if( mSprite != null ){
			if( _no != -1 && _no < mSprite.Length ){
				//番号が指定されているとき
				if( mSprite[_no] != null && mSprite[_no].gameObject.activeSelf == true ){
					//アクティブの時
					return mSprite[_no].transform.position;
				}
			}else{
				//番号が指定されていないとき
				for( int i = 0 ; i < mSprite.Length ; i++ ){
					//途中から消えていたら
					if( mSprite[i] == null || mSprite[i].gameObject.activeSelf == false ){
						if( i == 0 ){
							//1番から消えていたらこのオブジェクトの座標を返します
							return transform.position;
						}else{
							// a - (a - b)/2 is the midpoint; with sprites at -1 and 0 and the
							// third hidden, this returns -0.5.
							return mSprite[0].transform.position - (mSprite[0].transform.position - mSprite[i - 1].transform.position )/2f;
						}
					}
					if( i == ( mSprite.Length - 1 ) ){
						return mSprite[0].transform.position - (mSprite[0].transform.position - mSprite[mSprite.Length - 1].transform.position )/2f;
					}
				}
			}
		}

		// Also reached when a given index is hidden or out of range.
		return transform.position;
	}
}
