/*
 * Relays clicks on a tk2d button to a target set from outside, playing the OK sound and sending
 * the button's number plus one, and tints the button reddish while selected.
 */
using UnityEngine;

public class PuckFrameButton : MonoBehaviour {

	tk2dButtonController mButton;
	GameObject mSendTarget;

	//ボタンの番号.
	int mButtonNo;


	// Use this for initialization
	void Awake () 
	{
		mButton = this.GetComponent<tk2dButtonController>();
		// Clicks are routed back to this object's ClickPuckFrame.
		mButton.SetTartget( this.gameObject );
		mButton.SetMessageName( "ClickPuckFrame" );
		mButtonNo = 0;   
	}
	

	//ボタンの番号を決める（外部）.
	public void SetButtonNo( int _no )
	{
		mButtonNo = _no;
	}

	//切り替える（外部）
	public void ChangeSelectColor( bool _select )
	{
		//選択された色.
		if( _select )
		{
			mButton.ColorR = 0.95f;
			mButton.ColorG = 0.58f;
			mButton.ColorB = 0.58f;
		}
		//通常の色.
		else
		{
			mButton.SpriteColor = Color.white;
		}
	}

	//送り先（外部）.
	public void SetSendTarget( GameObject _target )
	{
		mSendTarget = _target;
	}
	
	// Update is called once per frame
	void Update () 
	{
		 
	}

	//クリックした時に呼び出すメソッド.
	public void ClickPuckFrame()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f );
		//送り先に送る.
		mSendTarget.SendMessage( "ClickPuckFrame", mButtonNo + 1 );
	}


}
