/*
 * Static distance helpers, plus public static scratch vectors that any caller may overwrite at any
 * time.
 */
using UnityEngine;

//--------------------------------------------------------------------
// 計算用の共通ワークと関数
//--------------------------------------------------------------------
public class CalcManager
{
	public	static	Vector3		mCalcVector3;
	public	static	Vector2		mCalcVector2;
	public	static	readonly	Vector3		mVector3Zero	= Vector3.zero;

	// 2点間の距離
	public static float Length( Vector3 _a, Vector3 _b )
	{
		return Vector3.Distance( _a, _b );
	}

	// 2点間の距離（x/yのみ）
	public static float Vec2Length( Vector2 _a, Vector2 _b )
	{
		// Vector3 arguments convert implicitly and lose z, so only x and y count.
		return ( _a - _b ).magnitude;
	}
}
