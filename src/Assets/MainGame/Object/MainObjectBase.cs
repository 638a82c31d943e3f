/*
 * Base behaviour for stage objects: it stores the appear and delete effect prefabs, the area
 * material and a back-and-forth movement. Awake sets the default flags, and Update waits 2.5 s
 * before driving the rigidbody velocity when movement is on. ObjectDestroy plays the delete effect
 * and destroys the object after a fifth of that effect's duration; with no delete effect nothing
 * is destroyed. The setters are meant to be called by the creator before subclass Start code reads
 * the prefabs and material.
 */
using UnityEngine;
using System.Collections;



public class MainObjectBase : MonoBehaviour {
	/*=============================================================================
	|@  登場演出エフェクト
	*============================================================================*/
	protected ParticleSystem mApperEffectPref;//プレハブからもらってくるやつ
	protected ParticleSystem mApperEffect;//エフェクト本体
	/*===========================================================================*/



	/*=============================================================================
	|@  爆発エフェクト
	*============================================================================*/
	protected ObjDeleteEffect mDeleteEffectPref;//プレハブからもらってくるやつ
	protected ObjDeleteEffect mDeleteEffect;//エフェクト

	protected bool mDeleteEffectFlg;//エフェクト発生させるかさせないか
	/*=============================================================================*/

	
	
	
	protected Material mMaterial;

	protected bool mCreateEffectFlg;//生成エフェクトを発生させるかさせないか

	protected bool mMoveFlg;//動きフラグ
	protected float mMoveTime;
	protected Vector3 mMoveDir;//動く方向ベクトル
	protected Vector3 MOVE_MAG = new Vector3( 1.8f, 0.0f, 2.0f );//動きの倍率ベクトル
	protected float MOVE_SPEED = 1.0f;
	protected float MoveDelayTime = 2.5f;
	
	
	public void Awake()
	{
		mCreateEffectFlg = true;//生成エフェクトを発生させる
		mMoveFlg = false;//動かない
		mMoveTime = 0;//動き時間を初期化
		mDeleteEffectFlg = true;//発生させる
	}
	
	
	public void Update()
	{
		// The delay counts down even while movement is off, so enabling movement after 2.5 s
		// starts it at once.
		MoveDelayTime -= Time.deltaTime;
		if( mMoveFlg && MoveDelayTime < 0 ){
			mMoveTime += Time.deltaTime;
			// Velocity follows cos(time) times the direction, scaled per axis. With direction
			// (1,0,1): at time 0 it is (1.8,0,2.0), at time π (-1.8,0,-2.0), and y always stays 0.
			CalcManager.mCalcVector3 = Mathf.Cos(mMoveTime) * mMoveDir;//-1~1ｘ移動方向
			CalcManager.mCalcVector3.x *= MOVE_MAG.x;//軸ごとに倍率をかける
			CalcManager.mCalcVector3.y *= MOVE_MAG.y;
			CalcManager.mCalcVector3.z *= MOVE_MAG.z;
			gameObject.rigidbody.velocity = CalcManager.mCalcVector3;//物体の速度を設定する
		}
	}
	
	
	
	//壊す
	public void ObjectDestroy()
	{
		//== 破壊エフェクト ==
		//破壊用エフェクトが設定されているときのみ作動する
		if( mDeleteEffectFlg && mDeleteEffect != null ){
			mDeleteEffect.Play();
			// E.g. an effect lasting 5 s destroys the object after 1 s.
			StartCoroutine( ObjectDestroy(mDeleteEffect.GetEffect().duration * 0.2f) );
		}
		//End 破壊エフェクト ==
	}
	
	
	//指定時間後に削除する
	public IEnumerator ObjectDestroy( float _watiTime )
	{
		yield return new WaitForSeconds( _watiTime );
		Destroy( gameObject );
	}

	//マテリアルをセットする
	public void SetMaterial( Material _material )
	{
		mMaterial = _material;
	}
	
	//生成エフェクトを発生させるか指定する
	public void SetCreateEffectFlg( bool _flg )
	{
		mCreateEffectFlg = _flg;
	}


	//ゲッタセッタ==========================================
	
	//出現エフェクトを取得する
	public void SetApeerEffect( ParticleSystem _ApperEffect ){
		mApperEffectPref = _ApperEffect;
	}
	
	//破壊エフェクトを取得する
	public void SetDeleteEffect( ObjDeleteEffect _DeleteEffect ){
		mDeleteEffectPref = _DeleteEffect;
	}
	
	
	//動き移動フラグを設定
	public void SetMoveFlg( bool _flg )
	{
		mMoveFlg = _flg;
	}
	
	//動く方向を設定して移動開始
	public void SetMoveDir(Vector3 _moveDir)
	{
		// Unlike SetMoveFlg, this also turns movement on.
		mMoveFlg = true;
		mMoveDir = _moveDir;
	}
	
}
