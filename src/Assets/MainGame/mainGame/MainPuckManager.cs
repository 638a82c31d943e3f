/*
 * Runs the player's puck in the main game: it builds the stock and the puck instance, turns a
 * touch drag into a launch, draws the aiming arrow and guide line, and decides clear or game over.
 * Start or ResetPuckManager sets the stock count and flags. The targets must then be supplied
 * through SetTargetPuckNum with SetTargetPuck, or through the array overload, and
 * SetGameStartFlg(true) must be called, because Update reads mTargetPuck on every frame once
 * started. Each frame, Update checks win and loss, then handles touch-down, drag and release. When
 * the puck dies and the targets settle, it respawns the puck from stock. Many steps reuse
 * CalcManager.mCalcVector3 as a shared scratch vector, so the order of writes to it matters.
 */
using UnityEngine;
using System.Collections;


public class MainPuckManager : SingletonCustom<MainPuckManager>
{
	//Pack Power
	private float PACK_SPEED = 0.0005f;

	//初期Stock数
	private int[] mUsePuckNum = {4,5,6}; //エリア毎の必要Puck数

	//エンドレスモード時の初期Stock数
	private int ENDLESS_PACK_NUM = 5;

	//使用するPackプレハブ
	public MainObjectMyPuck[] mMyPuckPref;
	
	//Pack生成位置
	public GameObject mMyPuckCreateAnchor;


	//使用するPack
	private MainObjectMyPuck mMyPuck;

	//タッチ状態かどうか
	private bool mTouchFlg;


	//メインカメラ
	public Camera m3DCamera;

	//StockPackModel配列
	public GameObject[] mStockPuck;

	//Stockに戻すPack数
	private int mStockPuckNum;

	//ターゲットのPackが止まっているか
	private bool mTargetPuckStopFlg;

	//待機中か
	private bool mStandbyFlg;

	//ターゲットPack配列
	private MainObjectTargetPuck[] mTargetPuck;
	
	//ゲームスタートフラグ
	private bool mGameStartFlg;

	//ゲームクリアかどうか
	private bool mGameClearFlg;
	
	//ゲーム終了かどうか
	private bool mGameOverFlg;
	
	//汎用ループ変数
	private int mLoopI; 
	
	//PackArrow画像
	public tk2dSpriteController mPuckArrow;

	//PackArrow画像初期Scale
	private Vector2 mPuckArrowDefScale;
	/// <summary>
	/// Arrow scale captured once in Start. PuckArrowSetting divides it by the camera zoom ratio to
	/// produce mPuckArrowDefScale.
	/// </summary>
	private Vector2 mPuckArrowDefScaleBuf;

	//PackArrowガイドライン当たったオブジェクト
	private RaycastHit mGuideLineHitObj;
	//ガイドライン
	public LineRenderer mGuideLine;
	/// <summary>
	/// Draws the bounce segment that starts where the main guide line's raycast hit.
	/// </summary>
	public LineRenderer mGuideLineRefraction;
	//ガイドライン長さ
	private float GUIDE_LINE_CHECK_LENGTH = 6f;
	/// <summary>
	/// Used only when the raycast hits nothing, and then halved, giving a 0.75 stub past the line's
	/// end.
	/// </summary>
	private float GUIDE_LINE_REFRACTION_LENGTH = 1.5f;
	//ガイドライン始点
	private Vector3 mGuideLineStartPos;
	//Normalベクトル
	private Vector3 mHitObjNormalVector;
	//ガイドラインの色
	private Color mGuideLineColor;
	//ガイドラインの色変更時間
	private float mGuideLineColorTime;
	

	//スクリーン座標Packの位置
	private Vector3 mPuckScreenPos;

	//スクリーン座標Packの移動先の位置
	private Vector3 mGuideHitScreenPos;


	//キャンセルする強さ
	private float CANCEL_POWER = 0.3f;

	//Pack取得範囲(メートル)
	private float TOUCH_CHECK_LENGTH = 100f;

	//Packが着弾したとき、近くのTargetPackを退ける範囲
	private float BLOW_TARGET_OFF_LENGTH = 1;

	//Packが着弾したとき、近くのTargetPackを退ける力
	private float BLOW_TARGET_OFF_POWER = 1.5f;

	//1回に使えるPackのスピードMAX
	private float mPuckSpeed;

	//増えた時のエフェクト
	public GameObject mStockAddEffect;

	/*****************************************************************************
		プレイヤー縦長3Dエフェクトモデル用宣言
	*****************************************************************************/
	[SerializeField] private TrailScript   mPuckTornadoEffecRighttPref;          //回転エフェクトプレハブ
	[SerializeField] private TrailScript   mPuckTornadoEffectLeftPref;           //回転エフェクトプレハブ
	/// <summary>
	/// Holds the spin effect made on touch-down. A launch destroys it, and a cancel tells it to end
	/// through tornadoDestroy.
	/// </summary>
	private TrailScript   mPuckTornadoEffect;                                    //回転エフェクト格納
	[SerializeField] private GameObject     mPuckTornadoReleaseRightEffect;     //回転エフェクト後のエフェクト格納
	[SerializeField] private GameObject     mPuckTornadoReleaseLeftEffect;      //回転エフェクト後のエフェクト格納
	public GameObject mPackShotRightEffect;//パックを打ったときのエフェクト
	public GameObject mPackShotLeftEffect ;//パックを打ったときのエフェクト
	/*****************************************************************************
	*****************************************************************************/

	void Start()
	{
		// Stock is a base count plus the equipped puck's bonus: area 1 gives 5, and a bonus of 2
		// makes 7.
		if(Scene_Main.mEndlessFlg){
			mStockPuckNum = ENDLESS_PACK_NUM;
		}else{
			mStockPuckNum = mUsePuckNum[Main3DObjectManger.GetSelectAreaNo()];			
		}
		mStockPuckNum = mStockPuckNum + PuckStatusManager.GetPuckStatus().mStock;

		// Only the first mStockPuckNum stock models are switched on here, and the others keep
		// their scene state. A count above mStockPuck.Length shows no extra icons.
		for( int loop=0; loop<mStockPuck.Length; loop++ ){
			if( loop < mStockPuckNum ){
				mStockPuck[loop].SetActive(true);
			}
		}

		mTouchFlg = false;
		mStandbyFlg = true;
		mTargetPuckStopFlg = true;
		mGameOverFlg = false;
		mGameClearFlg = false;	
		mGameStartFlg = false;
		
		//ガイドラインの色
		mGuideLineColor.r = 1.0f;
		mGuideLineColor.g = 1.0f;
		mGuideLineColor.b = 1.0f;
		mGuideLineColor.a = 1.0f;
		mGuideLineColorTime = 0;
		
		// Must be captured before any call to PuckArrowSetting, which scales from this value.
		mPuckArrowDefScaleBuf = mPuckArrow.Scale;
		
		// Creates the selected puck prefab at the anchor and parents it to this manager, so it
		// lives under the manager in the hierarchy.
		mMyPuck = (MainObjectMyPuck)Instantiate(mMyPuckPref[PuckStatusManager.GetUsePuckNo()], mMyPuckCreateAnchor.transform.position, mMyPuckPref[PuckStatusManager.GetUsePuckNo()].transform.rotation );//Packモデル生成
		mMyPuck.transform.parent = transform;
		
		// Stock icons take the live puck's material so they look like the puck in use.
		for( int loop=0; loop<mStockPuck.Length; loop++ )//Stock時のPackモデルにマテリアルを適応させる
		{
			mStockPuck[loop].renderer.material = mMyPuck.renderer.material;
		}
		
		// mSpeed caps the drag length used for both speed and arrow size, and mPower becomes the
		// rigidbody mass.
		mPuckSpeed = PuckStatusManager.GetPuckStatus().mSpeed;
		mMyPuck.rigidbody.mass = PuckStatusManager.GetPuckStatus().mPower;
	}
	
	
	/// <summary>
	/// Recomputes the stock as Start does, but first switches every stock model off, so a smaller
	/// count hides leftover icons. It does not recreate the puck, reset its mass or change the
	/// guide line length.
	/// </summary>
	public void ResetPuckManager()
	{
		if(Scene_Main.mEndlessFlg){
			mStockPuckNum = ENDLESS_PACK_NUM;
			
		}else{
			mStockPuckNum = mUsePuckNum[Main3DObjectManger.GetSelectAreaNo()];			
		}
		
		mStockPuckNum = mStockPuckNum + PuckStatusManager.GetPuckStatus().mStock;

		for( int loop=0; loop<mStockPuck.Length; loop++ ){
			mStockPuck[loop].SetActive(false);
			if( loop < mStockPuckNum ){
				mStockPuck[loop].SetActive(true);
			}
		}
		
		mTouchFlg = false;
		mStandbyFlg = true;
		mTargetPuckStopFlg = true;
		mGameOverFlg = false;
		mGameClearFlg = false;	
		mGameStartFlg = false;
	}
	
	void Update()
	{
		// Nothing runs before SetGameStartFlg(true) or during a game-level pause.
		if( !mGameStartFlg || StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME) ){//ゲームが始まってなかったり、ポーズ中だったら処理を行わない
			return;
		}
		
		//ゲームクリア、オーバー判定
		mGameClearFlg = true;
		for( mLoopI=0; mLoopI<mTargetPuck.Length; mLoopI++ )
		{
			if( !mTargetPuck[mLoopI].IsStrike() ){//ターゲットに全部あたってなかったらクリアしていないとしてフラグを落とす
				mGameClearFlg = false;
			}
			
			if( mTargetPuck[mLoopI].IsDeath() ){//１つでもターゲットのPackの体力が０以下だったらゲームオーバーとしてフラグを立てる
				mGameOverFlg = true;
			}
		}
		// Once the game is cleared or over, no further input or respawn is handled.
		if( mGameClearFlg || mGameOverFlg ){
			return;
		}
		
		
		//Pack操作
		//タッチされた瞬間、近くにPackがあるならタッチ開始状態にする
		if( mStandbyFlg && SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.DOWN) && CalcManager.Vec2Length( SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint( m3DCamera.WorldToScreenPoint( mMyPuck.transform.position )), SingletonCustom<TouchManager>.Instance.GetTouchPnt(TouchManager.TOUCH_TYPE.DOWN)) <= TOUCH_CHECK_LENGTH )
		{
			mTouchFlg = true;
			SingletonCustom<MainTutorialDirection>.Instance.ShowTutorial( false );

			//「曲射」特技の場合に、パクを回転させるエフェクトを出す
			
			if( PuckStatusManager.CheckSpecialAbility(PuckStatusManager.SPECIAL_ABILITY.SPIN_SHOT_R) ){
				// The effect spawns 0.1 above the puck and is parented to this manager.
				CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
				CalcManager.mCalcVector3.y = 0.1f;
				mPuckTornadoEffect = (TrailScript)Instantiate( mPuckTornadoEffecRighttPref, mMyPuck.transform.position + CalcManager.mCalcVector3, mPuckTornadoEffecRighttPref.transform.rotation );	
				mPuckTornadoEffect.transform.parent = transform;
			}
			
			if( PuckStatusManager.CheckSpecialAbility(PuckStatusManager.SPECIAL_ABILITY.SPIN_SHOT_L) ){
				CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
				CalcManager.mCalcVector3.y = 0.1f;
				mPuckTornadoEffect = (TrailScript)Instantiate(mPuckTornadoEffectLeftPref, mMyPuck.transform.position + CalcManager.mCalcVector3, mPuckTornadoEffectLeftPref.transform.rotation);	
				mPuckTornadoEffect.transform.parent = transform;	
			}
		}

		//タッチ開始状態だったら
		if( mTouchFlg )
		{
			//指を離したとき、Packを飛ばす
			if( SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.UP) ){
				mTouchFlg = false;	
				// A release counts as a shot only if the drag exceeds 30% of the speed cap; with a
				// cap of 100 that means longer than 30. A shorter drag falls through to the cancel
				// branch.
				if( SingletonCustom<TouchManager>.Instance.MoveLength() > mPuckSpeed * CANCEL_POWER )
				{
					mStandbyFlg = false;
					CalcManager.mCalcVector3 = SingletonCustom<TouchManager>.Instance.MoveDir();
					// The drag length is clamped to mPuckSpeed and squared, then negated and
					// scaled by PACK_SPEED. Screen y is moved into world z and y is zeroed, so the
					// puck slides on the table plane.
					CalcManager.mCalcVector3 *= Mathf.Pow( (SingletonCustom<TouchManager>.Instance.MoveLength() > mPuckSpeed) ? mPuckSpeed : SingletonCustom<TouchManager>.Instance.MoveLength() ,2);
					CalcManager.mCalcVector3 *= -PACK_SPEED;
					CalcManager.mCalcVector3.z = CalcManager.mCalcVector3.y;
					CalcManager.mCalcVector3.y = 0;
					
					// The rigidbody must stop being kinematic before the assigned velocity has any
					// effect.
					mMyPuck.rigidbody.isKinematic = false;
					mMyPuck.rigidbody.velocity = CalcManager.mCalcVector3;	
					
					//特殊能力【SPIN_SHOT_R】が付いていたら回転させる
					if( PuckStatusManager.CheckSpecialAbility(PuckStatusManager.SPECIAL_ABILITY.SPIN_SHOT_R) ){
						// Spin about the y axis equals ten times the magnitude of the current
						// scratch vector: positive for the right spin, negative for the left spin
						// below.
						CalcManager.mCalcVector3.y = CalcManager.Length(CalcManager.mVector3Zero, CalcManager.mCalcVector3);
						CalcManager.mCalcVector3.x = 0;
						CalcManager.mCalcVector3.z = 0;
						
						mMyPuck.rigidbody.angularVelocity = CalcManager.mCalcVector3 * 10;
						//エフェクトを消す
						if( mPuckTornadoEffect != null ){
							Destroy( mPuckTornadoEffect.gameObject );
						}
						
						//エフェクトを発生させる
						CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
						CalcManager.mCalcVector3.y = 0.1f;
						GameObject PackShotEffect= (GameObject)Instantiate(mPackShotRightEffect, mMyPuck.transform.position + CalcManager.mCalcVector3, mPackShotRightEffect.transform.rotation);//プレハブを生成して
						PackShotEffect.transform.parent = transform;//ヒエラルキー上に配置
						
						
						//SEを再生
						SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.PUCK_SHOT, false, 0, 0.6f );
						SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.PUCK_SHOT2, false, 0, 0.6f );
					}

					//特殊能力【SPIN_SHOT_L】が付いていたら回転させる
					if( PuckStatusManager.CheckSpecialAbility(PuckStatusManager.SPECIAL_ABILITY.SPIN_SHOT_L) ){
						CalcManager.mCalcVector3.y = -CalcManager.Length(CalcManager.mVector3Zero, CalcManager.mCalcVector3);
						CalcManager.mCalcVector3.x = 0;
						CalcManager.mCalcVector3.z = 0;
						
						mMyPuck.rigidbody.angularVelocity = CalcManager.mCalcVector3 * 10;
						//エフェクトを消す
						if( mPuckTornadoEffect != null ){
							Destroy( mPuckTornadoEffect.gameObject );
						}
						
						//エフェクトを発生させる
						CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
						CalcManager.mCalcVector3.y = 0.1f;
						GameObject PackShotEffect= (GameObject)Instantiate(mPackShotLeftEffect, mMyPuck.transform.position + CalcManager.mCalcVector3, mPackShotLeftEffect.transform.rotation);//プレハブを生成して
						PackShotEffect.transform.parent = transform;//ヒエラルキー上に配置
						
						
						//SEを再生
						SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.PUCK_SHOT, false, 0, 0.6f );
						SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.PUCK_SHOT2, false, 0, 0.6f );
					}


					//PuckStockをドレインする能力【HEAL_STOCK_AND_SPIN_SHOT】が付いていたら回転させる
					if( PuckStatusManager.CheckSpecialAbility(PuckStatusManager.SPECIAL_ABILITY.HEAL_STOCK_AND_SPIN_SHOT) ){
						// Spins at half the rate of the spin shots and spawns no effect or sound;
						// it reads whatever the scratch vector holds at this point.
						CalcManager.mCalcVector3.y = CalcManager.Length(CalcManager.mVector3Zero, CalcManager.mCalcVector3);
						CalcManager.mCalcVector3.x = 0;
						CalcManager.mCalcVector3.z = 0;
						
						mMyPuck.rigidbody.angularVelocity = CalcManager.mCalcVector3 * 5;
					}

					// The puck starts watching for its own stop. Targets become non-kinematic only
					// now, so they stay still until the first shot.
					mMyPuck.STATE_STOP_CHECK();
					//ターゲットPackを動かす
					for( mLoopI=0; mLoopI<mTargetPuck.Length; mLoopI++ )
					{
						mTargetPuck[mLoopI].rigidbody.isKinematic = false;
					}
					SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.PACK_GO, false, 0, 1 );
				}
				else{//タッチ開始状態でキャンセルしたときに回転エフェクトを止める
					if( mPuckTornadoEffect != null ){
						mPuckTornadoEffect.tornadoDestroy();
						
						
						CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
						CalcManager.mCalcVector3.y = 0.1f;
						if( PuckStatusManager.CheckSpecialAbility(PuckStatusManager.SPECIAL_ABILITY.SPIN_SHOT_R) ){
							GameObject tornado= (GameObject)Instantiate(mPuckTornadoReleaseRightEffect, mMyPuck.transform.position + CalcManager.mCalcVector3, mPuckTornadoReleaseRightEffect.transform.rotation);
							tornado.transform.parent = transform;
						}
						if( PuckStatusManager.CheckSpecialAbility(PuckStatusManager.SPECIAL_ABILITY.SPIN_SHOT_L) ){
							GameObject tornado= (GameObject)Instantiate(mPuckTornadoReleaseLeftEffect, mMyPuck.transform.position + CalcManager.mCalcVector3, mPuckTornadoReleaseLeftEffect.transform.rotation);
							tornado.transform.parent = transform;
						}
						SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.PACK_DEATH, false, 0, 1 );
					}
				}
			}
			
			//Packを飛ばす方向の矢印をScaleをいじって応用したらできた。
			mPuckArrow.ScaleY = mPuckArrowDefScale.y + ((SingletonCustom<TouchManager>.Instance.MoveLength() > mPuckSpeed) ? mPuckSpeed : SingletonCustom<TouchManager>.Instance.MoveLength())/mPuckSpeed *1.5f;
			mPuckArrow.ScaleX = mPuckArrowDefScale.x;
			
			ShowGuideLine();
		}
		else
		{
			//ガイドラインを保持しているオブジェクトを非表示にする
			mGuideLineRefraction.gameObject.SetActive(false);
		}
		//Packを飛ばす方向の矢印若しくはガイドラインが出ていたら
		mPuckArrow.gameObject.SetActive( mTouchFlg && (SingletonCustom<TouchManager>.Instance.MoveLength() > mPuckSpeed * CANCEL_POWER) );
		mGuideLine.gameObject.SetActive( mPuckArrow.gameObject.activeSelf );




		

		//MyPackが停止した事を検知
		if( mMyPuck.IsStandby() )
		{
			mStandbyFlg = true;
		}
		
		//ターゲットPackが１つでも爆発したならゲームオーバーにする
		for( mLoopI=0; mLoopI<mTargetPuck.Length; mLoopI++ )
		{
			if( mTargetPuck[mLoopI].IsDeath() )
			{
				mGameOverFlg = true;
				return;
			}
		}
		//MyPackが爆発した場合次Initのタイミング
		if( mMyPuck.IsDeath() )
		{
			//ターゲットPackすべてが停止したかチェック
			mTargetPuckStopFlg = true;
			for( mLoopI=0; mLoopI<mTargetPuck.Length; mLoopI++ )
			{
				if( !mTargetPuck[mLoopI].IsStop() && !mTargetPuck[mLoopI].IsStrike() )
				{
					mTargetPuckStopFlg = false;
				}
			}
			
			//ターゲットPackすべてが停止している場合MyPackをStockに戻す。
			if( mTargetPuckStopFlg )
			{
				//ストックが空だったら終了
				if( mStockPuckNum <= 0 ){
					mGameOverFlg = true;
				}else{
					
					mMyPuck.STATE_APPER(0.0f);
					
					mStockPuckNum--;
					mStockPuck[mStockPuckNum].SetActive(false);
					StartCoroutine( _BlowTargetOff(0.3f) );
				}

			}
		}
	}


	//近くのターゲットパックを吹き飛ばす
	public IEnumerator _BlowTargetOff(float _waitTime = 0){
		yield return new WaitForSeconds( _waitTime );
		
		for( mLoopI=0; mLoopI<mTargetPuck.Length; mLoopI++ )
		{
			if( Vector3.Distance(mMyPuck.transform.position, mTargetPuck[mLoopI].transform.position) <= BLOW_TARGET_OFF_LENGTH ){	
				mTargetPuck[mLoopI].rigidbody.velocity = Vector3.Normalize( mMyPuck.transform.position - mTargetPuck[mLoopI].transform.position ) * (-BLOW_TARGET_OFF_POWER);
			}
		}	
	}


	//Puckが出現する状態にする
	public void STATE_PACK_APPER()
	{
		mMyPuck.STATE_APPER(0.0f);
		mStockPuckNum--;
		mStockPuck[mStockPuckNum].SetActive(false);
		
		PuckArrowSetting();
	}
	
	//Puck出現したらスケールの設定をし直す
	public void PuckArrowSetting(){
		CalcManager.mCalcVector3 = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint( m3DCamera.WorldToScreenPoint(mMyPuck.transform.position) );
		CalcManager.mCalcVector3.z = mPuckArrow.transform.position.z;
		mPuckArrow.transform.position = CalcManager.mCalcVector3;

		mPuckArrowDefScale = mPuckArrowDefScaleBuf / (m3DCamera.fieldOfView / Define.CAMERA_DEF_SIZE);
	}

	
	//ターゲットPackの数設定
	public void SetTargetPuckNum(int _num)
	{
		// Allocates empty slots. Each slot must be filled through SetTargetPuck before Update
		// iterates them.
		mTargetPuck = new MainObjectTargetPuck[_num];
	}
	
	//ターゲットPack紐付け
	public void SetTargetPuck( int _no, MainObjectTargetPuck _targetPuck )
	{
		mTargetPuck[_no] = _targetPuck;
	}
	
	//ターゲットPack全削除
	public void DestroyAllTargetPuck()
	{
		// Destroys the target objects but keeps the array, so its entries stay as destroyed
		// references until they are replaced.
		for( int loop=0; loop<mTargetPuck.Length; loop++ )
		{
			Destroy( mTargetPuck[loop].gameObject );
		}
	}
	
	//ターゲットPack差し替え
	public void SetTargetPuck( MainObjectTargetPuck[] _targetPuck )
	{
		// Stores the caller's array reference, so later changes to that array are seen here.
		mTargetPuck = _targetPuck;
	}
	
	//ゲームオーバーだったらtrueを返す
	public bool  GetGameOverFlg()
	{
		return mGameOverFlg;
	}
	
	//ゲームクリアだったらtrueを返す
	public bool  GetGameClearFlg()
	{
		return mGameClearFlg;
	}
	
	//Stockに戻すPack数を返す
	public int   GetStockPuckNum()
	{
		return mStockPuckNum;
	}
	
	//ゲームスタートフラグ設定
	public void SetGameStartFlg(bool _flg)
	{
		mGameStartFlg = _flg;
	}

	//ガイドラインを見せる
	public void ShowGuideLine(){
	

		mGuideLineColorTime += Time.deltaTime;
		// Alpha pulses between 0.2 and 0.8, since |cos(2t)| repeats about every 1.57 seconds.
		mGuideLineColor.a = 0.2f + Mathf.Abs( Mathf.Cos(mGuideLineColorTime * 2) ) * 0.6f;
		//色を設定する
		mGuideLine.SetColors( mGuideLineColor, mGuideLineColor);
		// Multiplying the end colour by zero makes the bounce segment fade to fully transparent.
		mGuideLineRefraction.SetColors( mGuideLineColor, mGuideLineColor*0);
		
		//ガイドラインの始点を設定する
		mGuideLineStartPos = mMyPuck.transform.position;
		// Lifted 0.05 above the puck so the line sits over the table surface.
		mGuideLineStartPos.y += 0.05f;
		mGuideLine.SetPosition( 0 , mGuideLineStartPos);


		//タッチ開始地点から現在タッチしている場所へのベクトルを計算して、矢印の返還に使う。
		CalcManager.mCalcVector3.y = Mathf.Atan2(SingletonCustom<TouchManager>.Instance.GetTouchPnt(TouchManager.TOUCH_TYPE.MOVE).y - SingletonCustom<TouchManager>.Instance.GetTouchPnt(TouchManager.TOUCH_TYPE.DOWN).y, SingletonCustom<TouchManager>.Instance.GetTouchPnt(TouchManager.TOUCH_TYPE.MOVE).x - SingletonCustom<TouchManager>.Instance.GetTouchPnt(TouchManager.TOUCH_TYPE.DOWN).x);
		mPuckArrow.transform.rotation =  Quaternion.Euler(0.0f , 0.0f , Mathf.Rad2Deg * CalcManager.mCalcVector3.y + 90 );
		
		// The screen angle becomes a world direction (cos, 0, sin), negated so the aim runs
		// opposite to the drag, matching the launch.
		CalcManager.mCalcVector3.x = Mathf.Cos(CalcManager.mCalcVector3.y);
		CalcManager.mCalcVector3.z = Mathf.Sin(CalcManager.mCalcVector3.y);
		CalcManager.mCalcVector3.y = 0;
		CalcManager.mCalcVector3 *= -1;


		//rayを飛ばして判定！
		if (Physics.Raycast( mGuideLineStartPos, CalcManager.mCalcVector3, out mGuideLineHitObj, GUIDE_LINE_CHECK_LENGTH ) ) {

			mGuideLine.SetPosition( 1 , mGuideLineHitObj.point);

			mGuideLineRefraction.SetPosition( 0 , mGuideLineHitObj.point);

			mGuideLineRefraction.gameObject.SetActive( mGuideLine.gameObject.activeSelf );

			switch(mGuideLineHitObj.transform.gameObject.tag){
				case "OscillatePack":
				case "EvilPack":
				case "WormPack":
				case "FixedOscillatePack":
				case "Wall":
				// Mirror reflection r = d − 2(d·n)n, flattened to the table and scaled by the
				// remaining length. A hit at distance 2 with length 6 gives a bounce segment of
				// about 4.
				default:
					//ヒットしたオブジェクトの面の法線方向とタッチしている方向のベクトルの計算
					CalcManager.mCalcVector3 -= 2.0f * Vector3.Dot(CalcManager.mCalcVector3, mGuideLineHitObj.normal) * mGuideLineHitObj.normal;
					
					//y軸方向に動いてもどうしようも無いよね
					CalcManager.mCalcVector3.y = 0.0f;
					
					CalcManager.mCalcVector3 *= (GUIDE_LINE_CHECK_LENGTH - mGuideLineHitObj.distance);
					mGuideLineRefraction.SetPosition( 1 , ( mGuideLineHitObj.point + CalcManager.mCalcVector3));
				break;
				
				// These tags end the preview at the hit point with no bounce segment.
				case "TargetPack":
				case "Jump":
				case "WarpZone":
					mGuideLineRefraction.gameObject.SetActive( false );
				break;
				
				
				// Bumpers push outward from their centre: the direction runs from the bumper's
				// position to the hit point, is flattened and normalised, and is scaled by the
				// remaining length.
				case "Bumper":
				//バンパーさんは中心から突き出るようにしておこう。
									
					CalcManager.mCalcVector3 = mGuideLineHitObj.point - mGuideLineHitObj.transform.position;
					
					//y軸方向に動いてもどうしようも無いよね
					CalcManager.mCalcVector3.y = 0.0f;
					
					CalcManager.mCalcVector3 = Vector3.Normalize(CalcManager.mCalcVector3) * (GUIDE_LINE_CHECK_LENGTH - mGuideLineHitObj.distance);
					
					mGuideLineRefraction.SetPosition( 1 , mGuideLineHitObj.point + CalcManager.mCalcVector3);
				break;
				
				
			}
		}else{
			// On a miss the main line runs its full length. The bounce line then continues
			// straight on for a further 0.75.
			mGuideLine.SetPosition( 1 , mGuideLineStartPos + CalcManager.mCalcVector3 * GUIDE_LINE_CHECK_LENGTH);
			
			mGuideLineRefraction.gameObject.SetActive( mGuideLine.gameObject.activeSelf );

			mGuideLineRefraction.SetPosition( 0 , mGuideLineStartPos + CalcManager.mCalcVector3 * GUIDE_LINE_CHECK_LENGTH);
			mGuideLineRefraction.SetPosition( 1 , mGuideLineStartPos + CalcManager.mCalcVector3 * GUIDE_LINE_CHECK_LENGTH + CalcManager.mCalcVector3 * (GUIDE_LINE_REFRACTION_LENGTH * 0.5f) );
			
			
		}
		
	}

	
	//指定した方向に矢印を表示(レッスンシーン用)
	public void ShowPuckArrow( Vector3 _dir, bool _showArrow )
	{		
		// Uses the same threshold and scaling as the touch path, but with the given vector. The
		// arrow angle is taken straight from the vector's own x and y.
		mPuckArrow.gameObject.SetActive( _showArrow && (CalcManager.Length(CalcManager.mVector3Zero, _dir) > mPuckSpeed * CANCEL_POWER) );
		
		if( mPuckArrow.gameObject.activeSelf )
		{
			mPuckArrow.ScaleY = mPuckArrowDefScale.y + ((CalcManager.Length(CalcManager.mVector3Zero, _dir) > mPuckSpeed) ? mPuckSpeed : CalcManager.Length(CalcManager.mVector3Zero, _dir))/mPuckSpeed *1.5f;
			mPuckArrow.ScaleX = mPuckArrowDefScale.x;
			CalcManager.mCalcVector3.y = Mathf.Atan2(_dir.y, _dir.x);
			mPuckArrow.transform.rotation =  Quaternion.Euler(0.0f , 0.0f , Mathf.Rad2Deg * CalcManager.mCalcVector3.y + 90 );
		}
	}
	
	//PackArrow画像の位置を返す(レッスンシーン用)
	public Vector3 GetPuckArrowPos()
	{
		return mPuckArrow.transform.position;
	}
	
	//Stock追加
	public void AddStockNum(){
		
		// The effect spawns at the first empty stock slot, moved 100 along z. The icon and the
		// count are only updated after one second, so the count must stay below mStockPuck.Length.
		CalcManager.mCalcVector3 = mStockPuck[mStockPuckNum].transform.position;
		CalcManager.mCalcVector3.z -= 100;
		GameObject effect = (GameObject)Instantiate(mStockAddEffect, CalcManager.mCalcVector3, mStockAddEffect.transform.rotation);
		effect.transform.parent = transform;
		
		StartCoroutine( _AddStockNum() );
	}
	
	
	private IEnumerator _AddStockNum(){
		yield return new WaitForSeconds(1);
		mStockPuck[mStockPuckNum].SetActive(true);
		mStockPuckNum++;
	}
	
	public void GuideLineLengthen(float _mag) {
		// The change is multiplicative and lasts, so a factor of 1.5 turns 6 into 9.
		// ResetPuckManager does not restore it.
		GUIDE_LINE_CHECK_LENGTH *= _mag;
	}
	
	//マイPackを死亡状態にして他のPackを破壊する
	public void MyPuckDeath()
	{
		// Kills the puck only once, so repeated calls do nothing while it is already dead.
		if( !mMyPuck.IsDeath() )
		{
			mMyPuck.Death();
		}
	}

	//Pack構成物を取得
	public MainObjectTargetPuck[] GetTargetPuck()
	{
		return mTargetPuck;
	}
}
