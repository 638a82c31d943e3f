/*
 * Plays a looping finger demonstration over the puck arrow while ShowTutorial has enabled it. Each
 * frame moves to the arrow position, then, once the pause counter mIntervalTime has run out,
 * advances mMoveTime through fade-in, pull, return, second pull, swing, release and standby before
 * starting over. Every shown frame ends by handing the finger's local position and the arrow flag
 * to MainPuckManager.ShowPuckArrow.
 */
using UnityEngine;

public class MainTutorialDirection : SingletonCustom<MainTutorialDirection> 
{
	enum eMOVE_TYPE
	{
		FINGER_FADE,
		PULL,
		CANCEL,
		TUG,
		ROT,
		RELEASE,
		STANDBY
	};	
	

	bool			mTutorialShowFlg;
	[SerializeField]	tk2dSpriteController	mFingerObj;
	eMOVE_TYPE		mMoveType;
	
	[SerializeField]	float		FINGER_FADE_TIME;				//フェードイン時間
	[SerializeField]	float		PULL_TIME;						//引っ張り時間
	[SerializeField]	float		CANCEL_TIME;					//指戻り時間
	[SerializeField]	float		TUG_TIME;						//引っ張り時間
	[SerializeField]	float		ROT_TIME;						//回転時間
	[SerializeField]	float		RELEASE_TIME;					//離している時間
	[SerializeField]	float		STANDBY_TIME;					//待機時間
	[SerializeField]	float		INTERVAL_TIME;					//ループ間隔
	/// <summary>
	/// Pause before a phase runs; while positive, mMoveTime stops and the finger holds still. Start
	/// sets one second before the first fade.
	/// </summary>
	float	mIntervalTime;
	
	[SerializeField]	float		FINGER_SIZE;					//指サイズ
	[SerializeField]	float		FINGER_MOVE_SPEED;				//指移動速度
	
	float	mMoveTime;
	
	
	/// <summary>
	/// Passed to ShowPuckArrow each frame; set at the fade-in and cleared early in the release.
	/// </summary>
	bool	mShowArrowFlg;
	/// <summary>
	/// Finger local position at the end of the second pull; its y sets the swing radius.
	/// </summary>
	Vector3	mArrowPosBackUp;
	
	
	
// Use this for initialization
/*===========================================================================*/
	void Start () 
	{
		mMoveType	=	eMOVE_TYPE.FINGER_FADE;
		mIntervalTime=	1.0f;
	}
	
// Update is called once per frame
/*===========================================================================*/
	void Update ()
	{
		// Returning here also skips ShowPuckArrow, so a hidden tutorial no longer updates the
		// arrow.
		if( !mTutorialShowFlg )	return;
		
		transform.position	=	SingletonCustom<MainPuckManager>.Instance.GetPuckArrowPos();

		mIntervalTime	-=	Time.deltaTime;
		if( mIntervalTime <= 0.0f )
		{
		mMoveTime	+=	Time.deltaTime;

		switch( mMoveType )
		{
			case eMOVE_TYPE.FINGER_FADE:			//フェードイン
				
				mShowArrowFlg			=	true;
				// Alpha rises from 0 to 1 while scale shrinks from FINGER_SIZE to 1: with
				// FINGER_SIZE 2 and FINGER_FADE_TIME 0.5, at 0.25 s alpha is 0.5 and scale 1.5.
				mFingerObj.ColorA		=	mMoveTime/FINGER_FADE_TIME;	
				mFingerObj.ScaleX		=	mFingerObj.ScaleY	=	1.0f + (FINGER_SIZE - 1.0f)*( 1.0f - mMoveTime/FINGER_FADE_TIME );
				
				if( mMoveTime >= FINGER_FADE_TIME )
				{
					// Snaps to the end values because the last frame's mMoveTime can overshoot.
					mFingerObj.ScaleX		=	mFingerObj.ScaleY	=	1.0f;
					mFingerObj.ColorA		=	1.0f;
					mMoveTime				=	0.0f;
					mIntervalTime			=	(INTERVAL_TIME)*2.0f;
					mMoveType				=	eMOVE_TYPE.PULL;	//引っ張り
				}
			
			break;
/*===========================================================================*/
			case eMOVE_TYPE.PULL:			//引っ張り
			
				mFingerObj.transform.Translate( 0.0f, -FINGER_MOVE_SPEED*Time.deltaTime, 0.0f );
				
				if( mMoveTime >= PULL_TIME )
				{
					mMoveTime				=	0.0f;
					mMoveType				=	eMOVE_TYPE.CANCEL;//指戻し
				}
			break;
/*===========================================================================*/				
			case eMOVE_TYPE.CANCEL:			//指戻し
				
				// Moves up at the pull speed, so matching CANCEL_TIME to PULL_TIME returns the
				// finger near where the pull began.
				mFingerObj.transform.Translate( 0.0f, FINGER_MOVE_SPEED*Time.deltaTime, 0.0f );
				
				if( mMoveTime >= CANCEL_TIME )
				{
					mMoveTime				=	0.0f;
					mMoveType				=		eMOVE_TYPE.TUG;//引っ張り

				}
			break;
/*===========================================================================*/
			case eMOVE_TYPE.TUG:			//引っ張り
				mFingerObj.transform.Translate( 0.0f, -FINGER_MOVE_SPEED*Time.deltaTime, 0.0f );
				
				if( mMoveTime >= TUG_TIME )
				{
					mMoveTime				=	0.0f;
					mMoveType				=	eMOVE_TYPE.ROT;//回転
					mArrowPosBackUp			=	mFingerObj.transform.localPosition;
				}
			break;
/*===========================================================================*/
			case eMOVE_TYPE.ROT:			//回転
				CalcManager.mCalcVector3	=	mArrowPosBackUp;//反射を考慮して少し振り回す
				// One full turn over ROT_TIME with radius r = |backup y|; the absolute cosine
				// keeps y at or below zero, tracing (0,-r), (r,0), (0,-r), (-r,0), (0,-r) at each
				// quarter.
				CalcManager.mCalcVector3.x	=	Mathf.Sin( 360.0f*Mathf.Deg2Rad*( mMoveTime/ROT_TIME ) ) * Mathf.Abs( mArrowPosBackUp.y );
				CalcManager.mCalcVector3.y	=	-Mathf.Abs( Mathf.Cos( 360.0f*Mathf.Deg2Rad*( mMoveTime/ROT_TIME ) ) ) * Mathf.Abs( mArrowPosBackUp.y );
				mFingerObj.transform.localPosition = CalcManager.mCalcVector3;
				
				if( mMoveTime >= ROT_TIME )
				{
					mMoveTime				=	0.0f;
					mIntervalTime			=	(INTERVAL_TIME)*2.0f;
					mMoveType				=	eMOVE_TYPE.RELEASE;//離す
				}
			break;				
/*===========================================================================*/
			case eMOVE_TYPE.RELEASE:			//離す

				//射程が最大になってからフェードアウトしようとしたのだが、
				//最後のほうで射程がカクつくのでほんの少し早めにフェードアウト
				if( mMoveTime >= (RELEASE_TIME)*0.3f )	mShowArrowFlg	=	false;

				// Alpha reaches zero after FINGER_FADE_TIME while scale grows back to FINGER_SIZE
				// at RELEASE_TIME.
				mFingerObj.ColorA		=	1.0f - mMoveTime/FINGER_FADE_TIME;
				mFingerObj.ScaleX		=	mFingerObj.ScaleY	=	1.0f + ( FINGER_SIZE - 1.0f )*mMoveTime/RELEASE_TIME;
				
				
				if( mMoveTime >= RELEASE_TIME )
				{
					mFingerObj.ColorA		=	0.0f;
					mMoveTime				=	0.0f;
					mIntervalTime			=	INTERVAL_TIME;
					mMoveType				=	eMOVE_TYPE.STANDBY;		
				}
			break;
/*===========================================================================*/	
			case eMOVE_TYPE.STANDBY:			//待機時間
			
				if( mMoveTime >= STANDBY_TIME ) 
				{
					// Returns the finger to the local x,y origin, keeping z, so the next loop
					// starts from the same spot.
					CalcManager.mCalcVector3	=	CalcManager.mVector3Zero;
					CalcManager.mCalcVector3.z	=	mFingerObj.transform.localPosition.z;
					mFingerObj.transform.localPosition	=	CalcManager.mCalcVector3;
					mMoveTime				=	0.0f;
					mIntervalTime			=	INTERVAL_TIME;		
					mMoveType				=	eMOVE_TYPE.FINGER_FADE;	//フェードイン
				}
			break;
/*===========================================================================*/				
		}
		}
		
		SingletonCustom<MainPuckManager>.Instance.ShowPuckArrow( mFingerObj.transform.localPosition, mShowArrowFlg );
	}

	/// <summary>
	/// Only toggles visibility; the phase and timers are kept, so showing again resumes where it
	/// stopped.
	/// </summary>
	public void	ShowTutorial( bool _flg )
	{
		mTutorialShowFlg	=	_flg;
		mFingerObj.gameObject.SetActive( mTutorialShowFlg );
	}
}
