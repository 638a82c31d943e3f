/*
 * Answers press, hold and release queries for mouse button 0 and turns the pointer into world
 * space through the main camera of GlobalCameraManager. LateUpdate runs after every Update and
 * records the current point, so during other scripts' Update mMovePnt still holds last frame's
 * point. DownPnt and NowPnt work out fresh values on frames where LateUpdate has not stored them
 * yet, and the movement helpers build on those two.
 */
using UnityEngine;

//--------------------------------------------------------------------
// タッチ管理
//---
// 座標はメインの tk2d カメラの2D座標。_no は指番号（マウスは0番）
//--------------------------------------------------------------------
public class TouchManager : SingletonCustom<TouchManager>
{
	public enum TOUCH_TYPE
	{
		DOWN,		// 押した瞬間
		MOVE,		// 押している間
		UP,			// 離した瞬間
	}

	public	Vector3		mCalcVector3;
	public	Vector2		mCalcVector2;

	private	Vector3		mDownPnt;		// 押した位置
	private	Vector3		mMovePnt;		// 前フレームまでの位置

	// LateUpdateで今フレームの位置を保存する
	public void LateUpdate()
	{
		if( Input.GetMouseButtonDown( 0 ) )
		{
			mDownPnt = NowPnt();
		}
		mMovePnt = NowPnt();
	}

	private Vector3 NowPnt()
	{
		// With no button held and none released this frame, the last stored point is returned, so
		// the position freezes where the last touch ended.
		if( Input.GetMouseButton( 0 ) || Input.GetMouseButtonUp( 0 ) )
		{
			Vector3 pnt = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint( Input.mousePosition );
			pnt.z = 0;
			return pnt;
		}
		return mMovePnt;
	}

	private Vector3 DownPnt()
	{
		// On the press frame LateUpdate has not stored mDownPnt yet, so it is computed now.
		return Input.GetMouseButtonDown( 0 ) ? NowPnt() : mDownPnt;
	}

	//----------------------------------------
	// タッチ判定
	//----------------------------------------
	public bool CheckTouchFlg()
	{
		return CheckTouchFlg( TOUCH_TYPE.MOVE );
	}

	public bool CheckTouchFlg( TOUCH_TYPE _type, int _no = 0 )
	{
		switch( _type )
		{
			case TOUCH_TYPE.DOWN:	return Input.GetMouseButtonDown( 0 );
			case TOUCH_TYPE.UP:		return Input.GetMouseButtonUp( 0 );
			default:				return Input.GetMouseButton( 0 );
		}
	}

	public bool CheckTouchUp( int _no )
	{
		return CheckTouchFlg( TOUCH_TYPE.UP, _no );
	}

	//----------------------------------------
	// タッチ座標（DOWN：押した位置　MOVE：今の位置）
	//----------------------------------------
	public Vector3 GetTouchPnt( TOUCH_TYPE _type, int _no = 0 )
	{
		return _type == TOUCH_TYPE.DOWN ? DownPnt() : NowPnt();
	}

	// 押した位置から今の位置までの距離
	public float MoveLength( int _no = 0 )
	{
		return Length( DownPnt(), NowPnt() );
	}

	// 押した位置から今の位置への方向
	public Vector3 MoveDir( int _no = 0 )
	{
		return DirVec3( DownPnt(), NowPnt() );
	}

	// 押した位置から今の位置までの x/y の移動量
	public Vector2 MoveVec2Length( int _no )
	{
		// Absolute movement per axis: down at (10, 20) and now at (4, 50) gives (6, 30).
		return new Vector2( Mathf.Abs( NowPnt().x - DownPnt().x ), Mathf.Abs( NowPnt().y - DownPnt().y ) );
	}

	// 前フレームからの移動量
	public Vector3 GetMouseDeltaPnt()
	{
		// Zero on the press frame, so a new touch does not jump by the distance from where the
		// last one ended.
		return Input.GetMouseButtonDown( 0 ) ? Vector3.zero : NowPnt() - mMovePnt;
	}

	// タッチ位置にオブジェクトがあるか（レイが最初に当たるのがそのオブジェクト）
	public bool CheckHitObject( GameObject _obj, int _no = 0 )
	{
		RaycastHit hit;
		Ray ray = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenPointToRay( Input.mousePosition );
		// Uses a 3D physics ray, so the object needs a 3D collider, and anything nearer along the
		// ray makes this false.
		return Physics.Raycast( ray, out hit ) && hit.collider.gameObject == _obj;
	}

	//----------------------------------------
	// 計算
	//----------------------------------------
	public float Length( Vector3 _a, Vector3 _b )
	{
		return Vector3.Distance( _a, _b );
	}

	public float Length( Vector3 _vec )
	{
		return _vec.magnitude;
	}

	public Vector2 DirVec2( Vector3 _from, Vector3 _to )
	{
		return ( (Vector2)_to - (Vector2)_from ).normalized;
	}

	public Vector3 DirVec3( Vector3 _from, Vector3 _to )
	{
		return Vector3.Normalize( _to - _from );
	}
}
