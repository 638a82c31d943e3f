/*
 * Moves two text sprites and two number displays in from start positions and fades them in and
 * out, using StateBaseClass's SetState. START_DIRECTION places the items, colours the numbers by
 * area and starts the sequence: a fade-in while sliding to this object's x, a fade-out, then the
 * idle StatePause. Alpha in both fades is derived from mStateTime against the configured time.
 * Positions are built in the shared static CalcManager.mCalcVector3, so the order of assignments
 * in START_DIRECTION decides each result.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class EndlessNextStage : StateBaseClass
{
	//------------------------------------------------------
	//
	//  Field.
	//
	//------------------------------------------------------
	public tk2dSpriteController[]	mNextText;
	public NumberSpriteManager[]	mStageNum;
	public Transform				mMoveAnhor;

	//各演出の時間
	public float					FADE_IN_TIME	= 1.0f;
	public float					DIRECTION_DELAY = 0.5f;
	public float					FADE_OUT_TIME	= 1.0f;
	public float					DEF_ALPHA		= 0.5f;
	
	//------------------------------------------------------
	//
	//  Unity Function.
	//
	//------------------------------------------------------
	public override void Init()
	{
		//デフォルトステート
		SetState( StatePause );
	}

	//リザルト移行時等の一時停止メソッド
	public override void Resume(){}

	public void START_DIRECTION( int _areaNum, int _stageNum )
	{
		// The first text and the first number each take mMoveAnhor's x with their own y and z.
		CalcManager.mCalcVector3 = mMoveAnhor.position;
		CalcManager.mCalcVector3.y = mNextText[0].transform.position.y;
		CalcManager.mCalcVector3.z = mNextText[0].transform.position.z;
		mNextText[0].transform.position = CalcManager.mCalcVector3;
		CalcManager.mCalcVector3.y = mStageNum[0].transform.position.y;
		CalcManager.mCalcVector3.z = mStageNum[0].transform.position.z;
		mStageNum[0].transform.position = CalcManager.mCalcVector3;
		// Mirrors the anchor x about this object's x: with this object at 0 and the anchor at -5,
		// the result is 5. mStageNum[1] keeps mStageNum[0]'s y and z, while mNextText[1] then
		// takes its own.
		CalcManager.mCalcVector3.x = transform.position.x + ( transform.position.x - CalcManager.mCalcVector3.x );
		mStageNum[1].transform.position = CalcManager.mCalcVector3;
		CalcManager.mCalcVector3.y = mNextText[1].transform.position.y;
		CalcManager.mCalcVector3.z = mNextText[1].transform.position.z;
		mNextText[1].transform.position = CalcManager.mCalcVector3;

		//画像をアクティブ
		for(int i=0; i<mNextText.Length; i++){
			mNextText[i].gameObject.SetActive(true);
			mNextText[i].ColorA = DEF_ALPHA;
		}
		for(int i=0; i<mStageNum.Length; i++){
			mStageNum[i].gameObject.SetActive(true);
			// Areas 0, 1 and 2 choose blue, red and yellow digits; any other area leaves the font
			// as it was.
			switch( _areaNum ) {
			case 0:
				mStageNum[ i ].SetFont( NumberSpriteManager.FONT_TYPE.TYPE_BLUE );
				break;
			case 1:
				mStageNum[ i ].SetFont( NumberSpriteManager.FONT_TYPE.TYPE_RED );
				break;
			case 2:
				mStageNum[ i ].SetFont( NumberSpriteManager.FONT_TYPE.TYPE_YELLOW );
				break;
			}
			mStageNum[ i ].SetNumber( _stageNum.ToString() , 1.0f, NumberSpriteManager.FONT_TYPE.MAX );
			mStageNum[ i ].SetAlpha( DEF_ALPHA );
		}

		SetState( StateFadeInInit, StateFadeIn );
	}
	//フェードイン
	private void		StateFadeInInit()
	{
		for(int i=0; i<mNextText.Length; i++){
			// Every item slides to this object's x over FADE_IN_TIME, so the mirrored pairs end at
			// the same x.
			iTween.MoveTo( mNextText[i].gameObject, iTween.Hash
				(
					iTween.PARAM_LIST.X, transform.position.x,
					iTween.PARAM_LIST.TIME, FADE_IN_TIME,
					iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic
				)
			);
		}
		for(int i=0; i<mStageNum.Length; i++){
			iTween.MoveTo( mStageNum[i].gameObject, iTween.Hash
				(
					iTween.PARAM_LIST.X, transform.position.x,
					iTween.PARAM_LIST.TIME, FADE_IN_TIME,
					iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic
				)
			);
		}
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.NEXT_TEXT );
	}
	private void		StateFadeIn()
	{
		for(int i=0; i<mNextText.Length; i++){
			// Alpha is mStateTime divided by FADE_IN_TIME, so it is 0.25 a quarter of the way
			// through 1.0 s. At the end it is pinned to exactly 1, because the ratio can pass 1.
			mNextText[i].ColorA = mStateTime / FADE_IN_TIME;
		}
		for(int i=0; i<mStageNum.Length; i++){
			mStageNum[ i ].SetAlpha( mStateTime / FADE_IN_TIME );
		}
		//フェードイン終了
		if(mStateTime >= FADE_IN_TIME){
			for(int i=0; i<mNextText.Length; i++){
				mNextText[i].ColorA = 1.0f;
			}
			for(int i=0; i<mStageNum.Length; i++){
				mStageNum[ i ].SetAlpha( 1.0f );
			}
			SetState( StateFadeOutInit, StateFadeOut );
			mIntervalTime = DIRECTION_DELAY;
		}
	}
	//表示
	private void		StateFadeOutInit()
	{
		//何もしない
	}
	//フェードアウト
	private void		StateFadeOut()
	{
		for(int i=0; i<mNextText.Length; i++){
			// Alpha falls as 1 minus mStateTime over FADE_OUT_TIME and is pinned to 0 at the end,
			// and then the object goes back to StatePause.
			mNextText[i].ColorA = 1.0f - mStateTime / FADE_OUT_TIME;
		}
		for(int i=0; i<mStageNum.Length; i++){
			mStageNum[ i ].SetAlpha( 1.0f - mStateTime / FADE_OUT_TIME );
		}
		if(mStateTime >= FADE_OUT_TIME){
			for(int i=0; i<mNextText.Length; i++){
				mNextText[i].ColorA = 0.0f;
			}
			for(int i=0; i<mStageNum.Length; i++){
				mStageNum[ i ].SetAlpha( 0.0f );
			}
			SetState( StatePause );
		}
	}

	public void StatePause()
	{
		//何もしない
	}
}
