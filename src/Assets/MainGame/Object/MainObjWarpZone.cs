/*
 * A paired warp zone that sends anything entering it to its partner zone. Start applies the area
 * material, spawns an appear effect parented to this zone, shows the zone renderer once that
 * effect is nearly over, and, if a delete effect prefab is set, spawns one under the puck manager.
 * Each frame runs the base movement and spins the zone. The partner must be registered with
 * SetCorrespondZone before anything enters the trigger.
 */
using UnityEngine;
using System.Collections;

public class MainObjWarpZone : MainObjectBase {

	private MainObjWarpZone mCorrespondZone;//自分のペアのワープゾーンを登録
	public Renderer mWarpZone;//エリアごとのマテリアルを適応するために必要
	public ParticleSystem[] mWarpEffect;//エリアごとのエフェクト
	
	void Start(){
		//エリアごとのマテリアルをここで適応している
		mWarpZone.material = mMaterial;

		//出現エフェクト出現させて大きさなどを調整
		mApperEffect = (ParticleSystem)Instantiate( mApperEffectPref, transform.position, mApperEffectPref.transform.rotation );
		mApperEffect.startSize *= 1.5f;
		mApperEffect.Play();
		mApperEffect.transform.parent = transform;
		// The renderer is enabled after 1.2 times the effect duration, e.g. a 2 s effect shows the
		// zone at 2.4 s.
		StartCoroutine( _ApperMesh(mApperEffect.duration * 1.2f) );
		
		if( mDeleteEffectPref != null ){
			mDeleteEffect = (ObjDeleteEffect)Instantiate( mDeleteEffectPref, transform.position, mDeleteEffectPref.transform.rotation );
			mDeleteEffect.transform.parent = SingletonCustom<MainPuckManager>.Instance.transform;
			mDeleteEffect.SetEffectMag(1.5f);
		}
		//ここまで
		
	}
	
	//回転エフェクト
	void Update(){
		// Needed to keep the base move delay and oscillation running, since this Update hides the
		// base one.
		base.Update();
		transform.Rotate(0, Time.deltaTime*50,0);//回転
	}
	
	//指定時間後にワープゾーンを見えるように設定
	private IEnumerator _ApperMesh(float _waitTime){
		yield return new WaitForSeconds( _waitTime );
		mWarpZone.enabled = true;
	}
	
	
	//ワープを判定し、パックを出口のワープに出す
	public void OnTriggerEnter( Collider _col ){
		
		//ワープ無効の特殊能力を持っていたら自分のパックに対してはワープを無効にする
		if( (_col.tag == "MyPack") && PuckStatusManager.CheckSpecialAbility(PuckStatusManager.SPECIAL_ABILITY.INVALIDITY_WARP) ){
			// Only colliders tagged MyPack skip the warp; every other collider still warps.
			return;
		}
		
		//入口の場所を出口の場所に変える
		_col.transform.position = mCorrespondZone.transform.position;
		
		//入口と出口を出す向きは同じにする
		_col.transform.rotation = Quaternion.identity;
		//ワープさせるパックの速さを繰り上げして見やすく
		if( CalcManager.Length(CalcManager.mVector3Zero, _col.rigidbody.velocity) <= 1 ){
			// Slow pucks are raised to speed 1, e.g. (0.3,0,0.4) with length 0.5 becomes
			// (0.6,0,0.8).
			_col.rigidbody.velocity = Vector3.Normalize(_col.rigidbody.velocity);
		}
		
		PlayWarpEffect();//自身のエフェクト再生
		mCorrespondZone.PlayWarpEffect();//もう片方のエフェクト再生
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.WARP, false, 0, 1 );		
	}
	
	//ペアの登録
	public void SetCorrespondZone( MainObjWarpZone _zone ){
		mCorrespondZone = _zone;
	}
	
	//エフェクト再生
	public void PlayWarpEffect()
	{
		// The index is the current area number, so mWarpEffect needs an entry for every area.
		if( Scene_Main.mEndlessFlg ){
			mWarpEffect[Scene_Main.GetEndlessAreaNum()].Play();
		}else{
			mWarpEffect[Main3DObjectManger.GetSelectAreaNo()].Play();			
		}
	}
}
