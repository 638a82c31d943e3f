/*
 * Drives an on-screen stick: once a touch starts on the knob, the knob follows the finger within a
 * radius around its rest point and snaps back on release. Other code reads the tilt through
 * MoveLength and MoveDir, which measure the knob's offset from that rest point.
 */
using UnityEngine;

public class JoyStickManager : MonoBehaviour {

	public GameObject	mStickObj;

	tk2dSpriteController	mStickBack;

	public Vector3		mDefaultPnt;

	public float		mStickSize;

	public	bool		mStickTouchFlg;

	void Awake()
	{
		mDefaultPnt	= mStickObj.transform.position;

		mStickBack	= GetComponent<tk2dSpriteController>(); 
		// The radius is 80% of half the sprite's x size, so an x of 100 gives 40.
		mStickSize	= mStickBack.GetSize().x * 0.8f * 0.5f;

		mStickTouchFlg	=false;
	}


	void Update()
	{

		if( StateBaseClass.CheckPauseFlg( StateBaseClass.PAUSE_LEVEL.GAME ) )
		{
			return;
		}

		if(mStickTouchFlg)
		{
			// Inside the radius the knob is offset by the drag from the touch-down point, not from
			// the knob centre, using TouchManager's shared mCalcVector3 as scratch.
			if(SingletonCustom<TouchManager>.Instance.Length(SingletonCustom<TouchManager>.Instance.GetTouchPnt(TouchManager.TOUCH_TYPE.MOVE,0),SingletonCustom<TouchManager>.Instance.GetTouchPnt(TouchManager.TOUCH_TYPE.DOWN,0))<=mStickSize)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3	= SingletonCustom<TouchManager>.Instance.GetTouchPnt(TouchManager.TOUCH_TYPE.MOVE,0) - SingletonCustom<TouchManager>.Instance.GetTouchPnt(TouchManager.TOUCH_TYPE.DOWN,0);
				SingletonCustom<TouchManager>.Instance.mCalcVector3.z	= 0;

				mStickObj.transform.position	= mDefaultPnt + SingletonCustom<TouchManager>.Instance.mCalcVector3;

			}
			else
			{
				// Past the radius the knob is placed along the drag direction from DirVec2, scaled
				// by mStickSize.
				SingletonCustom<TouchManager>.Instance.mCalcVector2		= SingletonCustom<TouchManager>.Instance.DirVec2(SingletonCustom<TouchManager>.Instance.GetTouchPnt(TouchManager.TOUCH_TYPE.DOWN,0),SingletonCustom<TouchManager>.Instance.GetTouchPnt(TouchManager.TOUCH_TYPE.MOVE,0))*mStickSize;
		
				SingletonCustom<TouchManager>.Instance.mCalcVector3.x	= SingletonCustom<TouchManager>.Instance.mCalcVector2.x;
				SingletonCustom<TouchManager>.Instance.mCalcVector3.y	= SingletonCustom<TouchManager>.Instance.mCalcVector2.y;
				SingletonCustom<TouchManager>.Instance.mCalcVector3.z	= 0;

				mStickObj.transform.position	= mDefaultPnt + SingletonCustom<TouchManager>.Instance.mCalcVector3;
			}

		}

		// Grabbing is checked after moving, so the knob first moves on the frame after the press.
		if(SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.DOWN,0)&&SingletonCustom<TouchManager>.Instance.CheckHitObject(mStickObj,0))
		{
			mStickTouchFlg	= true;
		}
		
		if(SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.UP,0))
		{
			mStickTouchFlg	= false;
			mStickObj.transform.position	= mDefaultPnt;
		}
	}

	//----------------------------------------
	// 姿勢制御パッドのリターン
	//---
	// 姿勢制御パッドの入力移動量
	//----------------------------------------
	public float MoveLength()
	{
		// The distance is divided by the radius, so a knob 20 from rest with a radius of 40 gives
		// 0.5.
		return SingletonCustom<TouchManager>.Instance.Length(mDefaultPnt,mStickObj.transform.position)/mStickSize;
	}
	
	//----------------------------------------
	// 姿勢制御パッドの移動方向
	//---
	// リターン移動方向（２次元ベクトル）
	//----------------------------------------
	public Vector2 MoveDir()
	{
		return SingletonCustom<TouchManager>.Instance.DirVec2(mDefaultPnt,mStickObj.transform.position);
	}
}
