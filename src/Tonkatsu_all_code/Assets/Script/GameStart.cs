/*
 * Runs the start sequence. STATE_START makes every start text opaque, then the states scale the
 * texts up one after another. Next they fade the texts out while triggering the area's delete
 * effect, and finally collapse them to zero scale.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class GameStart : StateBaseClass
{
	//------------------------------------------------------
	//
	//  Field.
	//
	//------------------------------------------------------
	public tk2dSpriteController[]	mStartText;
	
	//各演出の時間
	public float					FADE_TIME				= 1.0f;
	public float					FADE_DELAY				= 0.2f;
	public float					DELETE_DELAY			= 0.5f;
	public float					DELETE_TIME				= 0.5f;

	//------------------------------------------------------
	//
	//  Unity Function.
	//
	//------------------------------------------------------
	public override void Init()
	{
	}

	// スタート演出を実行
	public void STATE_START()
	{
		SetState( StateFadeStartText );
		for(int i=0; i<mStartText.Length; i++){
			mStartText[i].ColorA = 1.0f;
		}
	}

	//スタート演出　移動
	private void StateFadeStartText()
	{
		for(int i=0; i<mStartText.Length; i++){
			// Each text scales to 1 after a delay of FADE_DELAY times its index, so with the
			// defaults the delays are 0, 0.2 and 0.4 s.
			iTween.ScaleTo( mStartText[i].gameObject, iTween.Hash
				(
					iTween.PARAM_LIST.X, 1,
					iTween.PARAM_LIST.Y, 1,
					iTween.PARAM_LIST.TIME, FADE_TIME,
					iTween.PARAM_LIST.DELAY, FADE_DELAY * i
				)
			);
		}
		// With the defaults and five texts this is 0.5 + 1.0 + 0.2 × 4 = 2.3.
		mIntervalTime = DELETE_DELAY + FADE_TIME + FADE_DELAY * (mStartText.Length-1);
		
		SetState( StateFadeOutInit, StateFadeOut );
	}
	//スタート演出　終了処理
	private void StateFadeOutInit()
	{
		// Endless play uses the endless area number, and other play uses the selected area.
		if( Scene_Main.mEndlessFlg )
		{
			SingletonCustom<DirectionDeleteEffect>.Instance.StartDeleteEffect( Scene_Main.GetEndlessAreaNum() );
		}
		else
		{
			SingletonCustom<DirectionDeleteEffect>.Instance.StartDeleteEffect( Main3DObjectManger.GetSelectAreaNo() );
		}
	}
	private void StateFadeOut()
	{
		for(int i=0; i<mStartText.Length; i++){
			mStartText[i].ColorA = 1.0f - mStateTime / FADE_TIME;
		}
		if(mStateTime >= FADE_TIME){
			for(int i=0; i<mStartText.Length; i++){
				mStartText[i].ColorA = 0.0f;
			}
			mIntervalTime = 3.0f;
			SetState( StateDestroyInit, StateDestroy );
		}
	}
	private void StateDestroyInit()
	{
		for(int i=0; i<mStartText.Length; i++){
			// A time of 0 collapses each text to zero scale at once.
			iTween.ScaleTo( mStartText[i].gameObject, iTween.Hash
				(
					iTween.PARAM_LIST.X, 0,
					iTween.PARAM_LIST.Y, 0,
					iTween.PARAM_LIST.TIME, 0
				)
			);
		}
	}
	private void StateDestroy(){}
	
	//演出にかかる時間を返す
	public float GetDirectionTime()
	{
		// Uses a fixed count of 5 rather than mStartText.Length; with the defaults this gives 1.0
		// + 1.0 + 0.5 + 0.5 = 3.0.
		return ( FADE_TIME + FADE_DELAY * 5 + DELETE_DELAY + DELETE_TIME );
	}
}
