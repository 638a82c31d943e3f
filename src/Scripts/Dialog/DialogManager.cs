/*
 * Builds a dialog's row of buttons and its message text, and closes the dialog. SetButton spawns
 * one button per target, spaces them evenly around an anchor and routes each click to its target's
 * message, or to ClickClose when the target is null. Both close methods reset the scene manager's
 * dialog flag and destroy the dialog, taking the parented buttons with it.
 */
using UnityEngine;

public class DialogManager : StateBaseClass{

	public bool			BUTTON_TEX_FLG;		//ボタンがテキストかテクスチャかのフラグ
	public GameObject	mButtonPref;
	private tk2dSprite	mDialogSprite;
	private	DialogButton[]	mButton;

	[SerializeField]
	private	GameObject	mButtonCanceller;	//ボタン連打防止コルーチン用
	public	TextMesh	mDialogText;
	public	Transform	mButtonAnchor;
	public	float		BUTTON_SPACE = 0.5f;


	// Use this for initialization
	public override void Init(){
		mDialogSprite = transform.GetComponent<tk2dSprite>();

		// 通常状態
		STATE_PAUSE();
	}

	//ボタンUIのセット
	// [0] = 左
	// [1] = 右
	public void SetButton( GameObject[] _target , string[] _message , string[] _buttonText ){
		// _message and _buttonText are indexed with the same i, so each must be at least as long
		// as _target.
		mButton = new DialogButton[_target.Length];

		for( int i =0;i < mButton.Length ; i++ ){
			Vector3 pos = mButtonAnchor.position;
			mButton[i] = (Instantiate( mButtonPref , pos , Quaternion.identity ) as GameObject).GetComponent<DialogButton>();

			//ボタンの数が多くなってきたら自動で縮小
			if( _target.Length >= 3 ){
				// Three buttons scale to 2/3 and four to 1/2; one or two keep their size.
				mButton[i].SetScale( 2f/_target.Length , 2f/_target.Length );
			}

			//ターゲットの数に応じて等間隔に配置
			pos.x = mButtonAnchor.position.x - (( mButton[i].GetSize().x*(mButton.Length-1) ) + (mButton[i].GetSize().x*BUTTON_SPACE*(mButton.Length-1))) *0.5f + ( mButton[i].GetSize().x*i + mButton[i].GetSize().x*BUTTON_SPACE*i );
			mButton[i].transform.position = pos;

			//Instantiateした時にpositionがScaleによって影響を受けない
			mButton[i].transform.parent = transform;

			//ボタンタイプ別テキストの表示
			if( BUTTON_TEX_FLG == true ){
				mButton[i].SetTexture( _buttonText[i] );
			}else{
				mButton[i].SetText( _buttonText[i] );
			}

			//ターゲットがnullの時は閉じるボタン扱いにする
			if( _target[i] == null ){
				mButton[i].SetTartget( gameObject );
				mButton[i].SetMessageName( "ClickClose" );
			}else{
				mButton[i].SetTartget( _target[i] );
				mButton[i].SetMessageName( _message[i] );
			}
			
		}

	}

	//ダイアログのテキストのセット
	public void SetDialogText( string _dialogText , float _textSize = -1 ){
		// -1 means keep the current character size.
		if( _textSize != -1f ){
			mDialogText.characterSize = _textSize;
		}
		mDialogText.text = _dialogText;
	}


	#region 通常状態
	public void STATE_PAUSE(){
		SetState (StatePauseInit, StatePause, false);
	}

	public void StatePauseInit(){
	}

	public void StatePause(){
	}
	#endregion

	//ダイアログの削除
	public void ClickClose(){
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK );

		SingletonCustom<SceneManager>.Instance.mDialogCreateFlg = false;
		Destroy( gameObject );
	}

	public void CloseDialog(){
		SingletonCustom<SceneManager>.Instance.mDialogCreateFlg = false;
		Destroy( gameObject );
	}

	//ボタン連打ガード
	public void CloseButtonGuard(){
		mButtonCanceller.SetActive( false );
	}
}
