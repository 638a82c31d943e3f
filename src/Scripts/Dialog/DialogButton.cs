/*
 * Thin wrapper letting dialog code set a button's label text or texture name and read its size.
 */
using UnityEngine;

public class DialogButton : tk2dButtonController{

	//テキスト
	public void SetText( string _text ){
		mText.text = _text;
	}

	//テクスチャ
	public void SetTexture( string _textrue ){
		TextureName = _textrue;
	}

	//サイズの取得
	public Vector2 GetSize(){
		return base.GetSize();
	}
}
