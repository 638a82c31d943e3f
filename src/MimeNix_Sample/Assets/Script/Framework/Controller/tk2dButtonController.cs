/*
 * A press that starts on this object and ends still on it, both checked with TouchManager's ray,
 * sends mMessageName to mTarget; releasing off the object cancels it.
 */
using UnityEngine;

//--------------------------------------------------------------------
// tk2d ボタン
//---
// ボタンの上で押して離したら、ターゲットにメッセージを送る
//--------------------------------------------------------------------
public class tk2dButtonController : tk2dSpriteController
{
	public	GameObject	mTarget;		// 送り先
	public	string		mMessageName;	// メッセージ
	public	TextMesh	mText;			// ボタンの文字

	private	bool		mPressFlg;

	public void SetTartget( GameObject _target )
	{
		mTarget = _target;
	}

	public void SetMessageName( string _name )
	{
		mMessageName = _name;
	}

	public void SetScale( float _x, float _y )
	{
		Scale = new Vector2( _x, _y );
	}

	public void Update()
	{
		if( SingletonCustom<TouchManager>.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.DOWN ) )
		{
			// Set on every press anywhere, so pressing elsewhere clears a stale press.
			mPressFlg = SingletonCustom<TouchManager>.Instance.CheckHitObject( gameObject );
		}
		if( mPressFlg && SingletonCustom<TouchManager>.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.UP ) )
		{
			mPressFlg = false;
			if( mTarget != null && SingletonCustom<TouchManager>.Instance.CheckHitObject( gameObject ) )
			{
				// SendMessage uses the default option that requires a receiver, so Unity logs an
				// error if mTarget has no method of that name.
				mTarget.SendMessage( mMessageName );
			}
		}
	}
}
