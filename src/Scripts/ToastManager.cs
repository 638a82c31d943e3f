/*
 * Queues toast messages and shows them one at a time. Each message fades in over FADE_TIME, stays
 * for FADE_INTERVAL, then fades out and is removed, and the next one starts. ShowToast appends to
 * the queue, and Update animates the head of the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToastManager : SingletonCustom<ToastManager> {

	enum FADE_STATE{
		IN,
		OUT,
	}

	private FADE_STATE	mFadeState;
	public float FADE_TIME;		//フェード開始/終了までの時間
	public float FADE_ALPHA;	//最大透明度の値を指定０～１
	public float FADE_INTERVAL;	//フェードイン->フェードアウトまでの間隔(何秒ずっと表示しているか)

	public SpriteRenderer	mBackFade;
	public TextMesh			mToastText;

	private	Color			mColor;
	private List<string>	mTextList;
	private float			mFadeTime;
	private float			mIntervalTime;

	// Use this for initialization
	void Awake(){
		mTextList = new List<string>();
		mColor = mBackFade.color;
		mIntervalTime = 0;
	}

	// Update is called once per frame
	void Update () {
		mIntervalTime -= Time.deltaTime;

		//データがない or Intarvalタイムが経過していない
		if( mTextList.Count <= 0 || mIntervalTime > 0 )	return;

		mFadeTime += Time.deltaTime;
		switch( mFadeState ){
		case FADE_STATE.IN:
			// For example, at half of FADE_TIME with FADE_ALPHA 0.6, the alpha is 0.3.
			mColor.a = ( mFadeTime/FADE_TIME ) * FADE_ALPHA;
			if( mFadeTime >= FADE_TIME ){
				mFadeTime = 0;
				mColor.a = FADE_ALPHA;
				mFadeState = FADE_STATE.OUT;

				//フェードアウトまでのインターバル
				mIntervalTime = FADE_INTERVAL;
			}
			break;
		
		case FADE_STATE.OUT:
			mColor.a = ( 1 - mFadeTime/FADE_TIME ) * FADE_ALPHA;
			if( mFadeTime >= FADE_TIME ){
				mFadeTime = 0;
				mColor.a = 0;
				mTextList.RemoveAt(0);
				if( mTextList.Count > 0 ){
					mFadeState = FADE_STATE.IN;
					mToastText.text = mTextList[0];
				}
			}
			break;
		}
		mBackFade.color = mColor;
		// The background peaks at FADE_ALPHA while the text reaches full opacity. Alpha is
		// recomputed every frame, so this division doesn't accumulate.
		mColor.a /= FADE_ALPHA;
		mToastText.color = mColor;
	}

	//テキストのセット
	public void ShowToast( string _text ){
		// Only a message that arrives while the queue is empty starts showing at once; later ones
		// wait for their turn.
		if( mTextList.Count <= 0 ){
			mToastText.text = _text;
			mFadeState = FADE_STATE.IN;
		}
		mTextList.Add(_text);
	}
}
