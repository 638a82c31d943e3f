/*
 * Builds the objects on a playing field, either from normalized stage data or, in endless mode,
 * from random draws. Every placement maps a 0 to 1 fraction onto the box spanned by four anchor
 * transforms: x runs from the left anchor across the width, and z runs from the front anchor along
 * the length. Each placement writes into the shared CalcManager.mCalcVector3 before each
 * Instantiate. Fixed stages read their layout from MainStageData through CreateStage and
 * CreateFieldSideObj. CreateEndlessStage instead reserves slots in an eight-entry table, picks
 * object kinds by stage number, and records them in mCreateObject so AllDeleteObject can remove
 * them.
 */
using UnityEngine;

public class MainStageManager : MonoBehaviour {

	//[フィールド基準点番号]
	private int FRONT_ANCHOR = 0;		//フィールド前方
	/// <summary>
	/// These indices select entries in mFieldAndhor, which must hold at least four transforms. Rear
	/// minus front z gives the field length, and right minus left x gives the width.
	/// </summary>
	private int REAR_ANCHOR = 1;		//フィールド後方
	private int LEFT_ANCHOR = 2;		//左側
	private int RIGHT_ANCHOR = 3;		//右側

	//[基本オブジェ]
	public Transform[] mFieldAndhor;	//生成基準地点
	/// <summary>
	/// Each Create method computes width and length only while they are still zero and then keeps
	/// them. Later builds use the first measured size even if the anchors move, while anchor base
	/// positions are still read fresh each time.
	/// </summary>
	private float mFieldWidth;			//フィールド幅
	private float mFieldLength;			//フィールド奥行

	//[生成場所データ]
	public MainStageData mStageData;	//オブジェ生成場所のデータベース
	/// <summary>
	/// CreateStage and CreateFieldSideObj load this only while it is null, but GetFieldAddNum
	/// overwrites it on every call. A later stage's layout reaches CreateStage only if
	/// GetFieldAddNum has been called for that stage first.
	/// </summary>
	private MainStageData.STAGE_DATE mNowStageData;	//現在のステージの情報

	//[ターゲットパック]
	public MainObjectTargetPuck mTargetPuckPref;	//ターゲットパックプレハブ
	/// <summary>
	/// Rebuilt on each build and handed whole to MainPuckManager.
	/// </summary>
	private MainObjectTargetPuck[] mTargetPuck;		//ターゲットパック

	//[生成オブジェ]
	public MainObjectBase[] mCreateObjPref;	//生成するオブジェクトプレハブ

	//[ワープ]
	public MainObjectBase mWarpZonePref;	//ワープゾーンプレハブ

	/// <summary>
	/// Scratch reference reused by every spawn; CreateObject returns it, so each call replaces the
	/// previous value.
	/// </summary>
	private MainObjectBase mCreateObj;		//生成対象

	//[地域ごとのマテリアル]
	public Material[] mObjectMaterial;		//地域別オブジェ材質
	public Material[] mObject2Material;		//地域別オブジェ2（大）材質
	public Material[] mObject3Material;		//地域別オブジェ3（ワープ）材質
	/// <summary>
	/// These arrays are indexed directly by area number, so each needs an entry for every area
	/// number passed in, or indexing throws.
	/// </summary>
	public ParticleSystem[] mObjApperEffect;	//地域別オブジェ出現エフェクト

	//[エンドレス生成用データ]
	private int mEndlessStageCreatePosNo;	//エンドレス生成場所ナンバー
	/// <summary>
	/// Slot chosen for a gear; -1 after CheckRolePos means no slot fits the gear's spacing rule.
	/// </summary>
	private int mEndlessStageCreatePosNoRole;	//歯車用生成場所ナンバー
	/// <summary>
	/// These flags cap the gear, jump pad, tunnel and warp pair at one each per CreateEndlessStage
	/// call; that method clears them at its start.
	/// </summary>
	private bool mCreateRoleFLg;		//歯車生成済みフラグ
	private bool mCreateJumpFLg;		//ジャンプ台生成済みフラグ
	private bool mCreateTunnelFLg;		//トンネル生成済みフラグ
	private bool mCreateWarpFLg;		//ワープ生成済みフラグ
	/// <summary>
	/// Object count for the current endless stage, taken from CREATE_NUM_BORDER.
	/// </summary>
	private int mCreateNum;				//生成数

	//[生成数変数]
	private int MAX_CREATE_NUM = 5;
	/// <summary>
	/// Rows are scanned in order, and the first row whose stage bound is at least the stage number
	/// wins. For example, stage 20 passes 3 and 15, stops at {30,3} and yields three objects;
	/// stages above 100 fall back to MAX_CREATE_NUM.
	/// </summary>
	private int[,] CREATE_NUM_BORDER = new int[,] {	//0→ステージ番号　1→生成数
		{3,1},
		{15,2},
		{30,3},
		{50,4},
		{100,5}
	};

	//[生成オブジェ種類数変数]
	private int mCreateTypeBorder;		//生成オブジェ種類数
	/// <summary>
	/// Highest type number, used when the stage number exceeds every row of CREATE_TYPE_BORDER.
	/// </summary>
	private int MAX_CREATE_TYPE = 13;
	/// <summary>
	/// Uses the same first-match scan as CREATE_NUM_BORDER; the value is the highest case number
	/// drawn in CreateEndlessStage's type switch, inclusive. Stage 12 matches {13,7}, so types 0 to
	/// 7 are possible, and stages up to 6 allow only 0, a pole. Above stage 21, all cases 0 to 13
	/// can be drawn.
	/// </summary>
	private int[,] CREATE_TYPE_BORDER = new int[,] {	//0→ステージ番号　1→生成オブジェ種類
		{5,0},
		{6,0},
		{7,2},
		{8,3},
		{9,4},
		{10,5},
		{11,6},
		{13,7},
		{15,8},
		{17,9},
		{18,10},
		{19,11},
		{20,12},
		{21,13}
	};

	//[生成オブジェナンバー]
	private int mCreateType;				//生成オブジェ種類ナンバー
	/// <summary>
	/// Holds every object from the last CreateEndlessStage call, sized to mCreateNum; a warp pair
	/// fills two consecutive entries.
	/// </summary>
	private MainObjectBase[] mCreateObject;	//生成オブジェ確保用

	//[オブジェ移動系変数]
	private int OBJ_MOVE_BORDER = 46;	//オブジェが移動し始めるステージ数
	/// <summary>
	/// One step along x and one along z; callers negate them for the opposite direction, giving
	/// four choices.
	/// </summary>
	private Vector3[] ENDLESS_STAGE_MOVE_DIR = new Vector3[] {	//オブジェ移動方向
		new Vector3(0.25f , 0 , 0) ,
		new Vector3(0 , 0 , 0.25f)
	};
	/// <summary>
	/// Compared with Random.Range(0,100) using &lt;=, so 41 of the 100 possible values pass, a 41%
	/// chance.
	/// </summary>
	private int MOVE_OBJ_PERENT = 40;	//オブジェ移動確率％

	//[エンドレス生成用場所データ]
	private Vector3[] mEndlessStageCreatePos = new Vector3[] {	//生成場所データ
		new Vector3(0.25f , 0 , 0.25f) ,
		new Vector3(0.5f , 0 , 0.356f) ,
		new Vector3(0.75f , 0 , 0.25f) ,
		new Vector3(0.25f , 0 , 0.475f) ,
		new Vector3(0.5f , 0 , 0.581f) ,
		new Vector3(0.75f , 0 , 0.475f) ,
		new Vector3(0.25f , 0 , 0.7f) ,
		new Vector3(0.75f , 0 , 0.7f)
	};
	/// <summary>
	/// Parallel to the position table above; true means the slot is taken in this endless stage.
	/// The eight slots form rows at z 0.25/0.356, 0.475/0.581 and 0.7, and only indices 1 and 4 sit
	/// on the centre column x 0.5. Neighbour checks use array order, so slots 2 and 3 count as
	/// adjacent.
	/// </summary>
	private bool[] mEndlessStageCreateFlg = new bool[8];	//生成済み場所

	//[エンドレス生成時リミッター]
	private int mDebug = 20000;	//Debug付き無限ループのリミット

	//[オブジェ生成場所ランダム変量]
	private Vector3 mRandPos = new Vector3(0.25f , 0f , 0.25f);

	//[メモリ確保]
	private MainObjectBase mCreateObj2;

	//[オブジェ削除エフェクト]
	public ObjDeleteEffect[] mObjDeleteEffect;	//オブジェ削除エフェクト

	//盤面情報
	public void CreateStage(int _areaNo , int _stageNo){

		//現在のステージ情報を読み込み
		if(mNowStageData == null){
			// Builds a fixed stage: target pucks, obstacles and warp pairs, all placed by the
			// fraction formula. For example, with the left anchor at x = -2 and width 4, a stored
			// x of 0.25 lands at -2 + 4*0.25 = -1. Prefabs are picked by casting the object type
			// to an index into mCreateObjPref, so that array's order must follow
			// MainStageData.OBJECT_TYPE.
			mNowStageData = mStageData.GetStageData(_areaNo , _stageNo);
		}

		//フィールドサイズ
		if(mFieldWidth == 0 ){
			mFieldWidth = mFieldAndhor[RIGHT_ANCHOR].position.x - mFieldAndhor[LEFT_ANCHOR].position.x;
		}
		if(mFieldLength == 0){
			mFieldLength = mFieldAndhor[REAR_ANCHOR].position.z - mFieldAndhor[FRONT_ANCHOR].position.z;
		}

		//Yは共通
		CalcManager.mCalcVector3.y = transform.position.y;

		//■ターゲットパック生成
		if(mNowStageData.mTargetPos.Length > 0){
			// The whole target block is skipped when the stage lists no targets, so SetTargetPuck
			// is not called for such a stage.
			mTargetPuck = new MainObjectTargetPuck[mNowStageData.mTargetPos.Length];
			for(int i = 0 ; i < mTargetPuck.Length ; i++){
				CalcManager.mCalcVector3.x = mFieldAndhor[LEFT_ANCHOR].position.x + mFieldWidth * mNowStageData.mTargetPos[i].x;
				CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * mNowStageData.mTargetPos[i].z;
				mTargetPuck[i] = (MainObjectTargetPuck)Instantiate(mTargetPuckPref , CalcManager.mCalcVector3 , mTargetPuckPref.transform.rotation);
				mTargetPuck[i].transform.parent = this.transform;
			}
			SingletonCustom<MainPuckManager>.Instance.SetTargetPuck(mTargetPuck);
		}

		//■オブジェ生成
		for(int i = 0 ; i < mNowStageData.mCreateObjData.Length ; i++){

			//生成位置
			CalcManager.mCalcVector3.x = mFieldAndhor[LEFT_ANCHOR].position.x + mFieldWidth * mNowStageData.mCreateObjData[i].mCreatePos.x;
			CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * mNowStageData.mCreateObjData[i].mCreatePos.z;

			mCreateObj = (MainObjectBase)Instantiate(mCreateObjPref[(int)mNowStageData.mCreateObjData[i].mType] , CalcManager.mCalcVector3 , mCreateObjPref[(int)mNowStageData.mCreateObjData[i].mType].transform.rotation);
			mCreateObj.transform.parent = this.transform;

			//オブジェ出現エフェクト
			mCreateObj.SetApeerEffect(mObjApperEffect[_areaNo]);

			//オブジェサイズ別でマテリアルを分ける
			if(mNowStageData.mCreateObjData[i].mType == MainStageData.OBJECT_TYPE.BREAK_BIG){
				//オブジェ材質（大）
				mCreateObj.SetMaterial(mObject2Material[_areaNo]);
			}else{
				//オブジェ材質
				mCreateObj.SetMaterial(mObjectMaterial[_areaNo]);
			}

			//オブジェ移動方向
			if(CalcManager.Length(CalcManager.mVector3Zero , mNowStageData.mCreateObjData[i].mMoveDir) > 0){
				// The vector's distance from the origin is tested, so a zero move vector leaves
				// the object without any SetMoveDir call.
				mCreateObj.SetMoveDir(mNowStageData.mCreateObjData[i].mMoveDir);
			}
		}

		//■ワープゾーン生成
		for(int i = 0 ; i < mNowStageData.mWarpZone.Length ; i++){
			//生成位置設定
			CalcManager.mCalcVector3.x = mFieldAndhor[LEFT_ANCHOR].position.x + mFieldWidth * mNowStageData.mWarpZone[i].mCreatePosStart.x;
			CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * mNowStageData.mWarpZone[i].mCreatePosStart.z;
			//オブジェ生成
			mCreateObj = (MainObjectBase)Instantiate(mWarpZonePref , CalcManager.mCalcVector3 , mWarpZonePref.transform.rotation);
			mCreateObj.transform.parent = this.transform;
			//オブジェ材質
			mCreateObj.SetMaterial(mObject3Material[_areaNo]);
			//スタート部分出現エフェクト設定
			mCreateObj.SetApeerEffect(mObjApperEffect[_areaNo]);

			//生成位置設定
			CalcManager.mCalcVector3.x = mFieldAndhor[LEFT_ANCHOR].position.x + mFieldWidth * mNowStageData.mWarpZone[i].mCreatePosEnd.x;
			// The start zone has already been instantiated, so overwriting the shared vector here
			// only affects the end zone.
			CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * mNowStageData.mWarpZone[i].mCreatePosEnd.z;
			//オブジェ生成
			mCreateObj2 = (MainObjectBase)Instantiate(mWarpZonePref , CalcManager.mCalcVector3 , mWarpZonePref.transform.rotation);
			mCreateObj2.transform.parent = this.transform;
			//オブジェ材質
			mCreateObj2.SetMaterial(mObject3Material[_areaNo]);
			//エンド部分出現エフェクト設定
			mCreateObj2.SetApeerEffect(mObjApperEffect[_areaNo]);

			//オブジェ移動方向
			mCreateObj.SetMoveDir(mNowStageData.mWarpZone[i].mMoveDirStart);
			mCreateObj2.SetMoveDir(mNowStageData.mWarpZone[i].mMoveDirEnd);

			//ゾーン同士を関連づける
			mCreateObj.GetComponent<MainObjWarpZone>().SetCorrespondZone(mCreateObj2.GetComponent<MainObjWarpZone>());			
			// Links are set in both directions, so each zone references its partner.
			mCreateObj2.GetComponent<MainObjWarpZone>().SetCorrespondZone(mCreateObj.GetComponent<MainObjWarpZone>());
		}

		//オブジェ生成音（ジャムラー）
		if(mNowStageData.mCreateObjData.Length > 0 || mNowStageData.mWarpZone.Length > 0){
			// The appear sound plays once per build, and only when at least one obstacle or warp
			// pair was spawned; targets alone stay silent.
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.JAMMER_APPER);
		}
	}

	//盤面情報（フィールド側面のオブジェ）
	public void CreateFieldSideObj(int _areaNo , int _stageNo){

		//現在のステージ情報を読み込み
		if(mNowStageData == null){
			// Places decoration objects on the left and right edges. x is fixed to the side
			// anchor, and only z comes from the stage data as a fraction of the length. These
			// objects get a material but no appear effect, have their create effect turned off,
			// and are made kinematic so physics does not push them.
			mNowStageData = mStageData.GetStageData(_areaNo , _stageNo);
		}

		//フィールドサイズ
		if(mFieldWidth == 0){
			mFieldWidth = mFieldAndhor[RIGHT_ANCHOR].position.x - mFieldAndhor[LEFT_ANCHOR].position.x;
		}
		if(mFieldLength == 0){
			mFieldLength = mFieldAndhor[REAR_ANCHOR].position.z - mFieldAndhor[FRONT_ANCHOR].position.z;
		}

		//■オブジェ生成
		//左側
		if(mNowStageData.mFieldLeftSidePos.Length > 0){
			for(int i = 0 ; i < mNowStageData.mFieldLeftSidePos.Length ; i++){
				//場所
				CalcManager.mCalcVector3.x = mFieldAndhor[LEFT_ANCHOR].position.x;
				CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * mNowStageData.mFieldLeftSidePos[i];
				//オブジェ生成
				mCreateObj = (MainObjectBase)Instantiate(mCreateObjPref[(int)MainStageData.OBJECT_TYPE.SIDE_LEFT] , CalcManager.mCalcVector3 , mCreateObjPref[(int)MainStageData.OBJECT_TYPE.SIDE_LEFT].transform.rotation);
				mCreateObj.transform.parent = this.transform;
				//オブジェ材質
				mCreateObj.SetMaterial(mObjectMaterial[_areaNo]);
				//フィールド外生成
				mCreateObj.SetCreateEffectFlg(false);
				//リジットボディ動かない状態
				mCreateObj.rigidbody.isKinematic = true;
			}
		}
		//右側
		if(mNowStageData.mFieldRightSidePos.Length > 0){
			for(int i = 0 ; i < mNowStageData.mFieldRightSidePos.Length ; i++){
				//場所
				CalcManager.mCalcVector3.x = mFieldAndhor[RIGHT_ANCHOR].position.x;
				CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * mNowStageData.mFieldRightSidePos[i];
				//オブジェ生成
				mCreateObj = (MainObjectBase)Instantiate(mCreateObjPref[(int)MainStageData.OBJECT_TYPE.SIDE_RIGHT] , CalcManager.mCalcVector3 , mCreateObjPref[(int)MainStageData.OBJECT_TYPE.SIDE_RIGHT].transform.rotation);
				mCreateObj.transform.parent = this.transform;
				//オブジェ材質
				mCreateObj.SetMaterial(mObjectMaterial[_areaNo]);
				//フィールド外生成
				mCreateObj.SetCreateEffectFlg(false);
				//リジットボディ動かない状態
				mCreateObj.rigidbody.isKinematic = true;
			}
		}
	}

	//オブジェクト生成
	public MainObjectBase CreateObject(MainStageData.OBJECT_TYPE _type , Vector3 _createPos , int _areaNo){

		// Instantiates at the shared CalcManager.mCalcVector3, so callers set that vector before
		// calling. BREAK_BIG gets the large material, and every other type gets the normal one;
		// the appear effect is always set.
		mCreateObj = (MainObjectBase)Instantiate(mCreateObjPref[(int)_type] , CalcManager.mCalcVector3 , mCreateObjPref[(int)_type].transform.rotation);
		mCreateObj.transform.parent = this.transform;

		//オブジェ出現エフェクト
		mCreateObj.SetApeerEffect(mObjApperEffect[_areaNo]);

		//オブジェサイズ別でマテリアルを分ける
		if(_type == MainStageData.OBJECT_TYPE.BREAK_BIG){
			//オブジェ材質（大）
			mCreateObj.SetMaterial(mObject2Material[_areaNo]);
		}else{
			//オブジェ材質
			mCreateObj.SetMaterial(mObjectMaterial[_areaNo]);
		}

		return mCreateObj;
	}

	//追加するフィールド数の取得
	public int GetFieldAddNum(int _areaNo , int _stageNo){
		// Replaces the cached stage data with the requested stage; CreateStage and
		// CreateFieldSideObj then reuse it instead of loading their own.
		mNowStageData = mStageData.GetStageData(_areaNo , _stageNo);
		return mNowStageData.mFieldAddNum;
	}

	//フィールド長さを取得
	public float GetFieldLength(){
		// Computed from the anchors on each call rather than from the cached mFieldLength.
		return mFieldAndhor[REAR_ANCHOR].position.z - mFieldAndhor[FRONT_ANCHOR].position.z;
	}

	//フィールド前側の座標を取得
	public Vector3 GetFieldFrontAnchor(){
		return mFieldAndhor[FRONT_ANCHOR].position;
	}

	//エンドレスフィールド生成
	public void CreateEndlessStage(int _areaNo , int _stageNo){

		//盤面サイズを調べる
		if(mFieldWidth == 0 ){
			// Builds a random endless stage in this order. It resets the flags and retry budget,
			// then sets the object count and type range from the stage number. It places one
			// target in a rear slot, then a bumper in another free slot. Finally it fills the
			// remaining mCreateNum - 1 entries with randomly typed objects, each given a delete
			// effect.
			mFieldWidth = mFieldAndhor[RIGHT_ANCHOR].position.x - mFieldAndhor[LEFT_ANCHOR].position.x;
		}
		if(mFieldLength == 0){
			mFieldLength = mFieldAndhor[REAR_ANCHOR].position.z - mFieldAndhor[FRONT_ANCHOR].position.z;
		}

		//初期化
		mCreateRoleFLg = false;
		mCreateJumpFLg = false;
		mCreateTunnelFLg = false;
		mCreateWarpFLg = false;
		// This is the shared retry budget for every rejection in this call. When it reaches zero,
		// the method returns early, leaving later entries of mCreateObject unset.
		mDebug = 20000;

		// The flags are a field, so they are cleared here to drop the previous stage's
		// reservations.
		for(int i = 0 ; i < mEndlessStageCreateFlg.Length ; i++){
			mEndlessStageCreateFlg[i] = false;
		}

		//生成できるオブジェ数を決める
		mCreateNum = MAX_CREATE_NUM;
		for(int i = 0 ; i < CREATE_NUM_BORDER.GetLength(0) ; i++){
			if(_stageNo <= CREATE_NUM_BORDER[i , 0]){
				mCreateNum = CREATE_NUM_BORDER[i , 1];
				break;
			}
		}

		//生成できるオブジェの種類を絞る
		mCreateTypeBorder = MAX_CREATE_TYPE;
		for(int i = 0 ; i < CREATE_TYPE_BORDER.GetLength(0) ; i++){
			if(_stageNo <= CREATE_TYPE_BORDER[i , 0]){
				mCreateTypeBorder = CREATE_TYPE_BORDER[i , 1];
				break;
			}
		}

		//Yは共通
		CalcManager.mCalcVector3.y = transform.position.y;

		//■ターゲットパック生成
		mTargetPuck = new MainObjectTargetPuck[1];

		//生成場所ランダム
		mEndlessStageCreatePosNo = Random.Range(3 , mEndlessStageCreatePos.Length);
		// Integer Random.Range excludes its upper bound, so the target takes one of slots 3 to 7,
		// never the front row 0 to 2. That slot is reserved before anything else.
		mEndlessStageCreateFlg[mEndlessStageCreatePosNo] = true;

		//場所
		CalcManager.mCalcVector3.x = mFieldAndhor[LEFT_ANCHOR].position.x + mFieldWidth * mEndlessStageCreatePos[mEndlessStageCreatePosNo].x;
		CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * mEndlessStageCreatePos[mEndlessStageCreatePosNo].z;

		//ランダムで場所をずらす
		CalcManager.mCalcVector3.x += Random.Range(-mRandPos.x , mRandPos.x);
		CalcManager.mCalcVector3.z += Random.Range(-mRandPos.z , mRandPos.z);

		//ターゲットパック生成
		mTargetPuck[0] = (MainObjectTargetPuck)Instantiate(mTargetPuckPref , CalcManager.mCalcVector3 , mTargetPuckPref.transform.rotation);
		mTargetPuck[0].transform.parent = this.transform;

		//ターゲットパックセット
		SingletonCustom<MainPuckManager>.Instance.SetTargetPuck(mTargetPuck);

		//■オブジェ生成
		mCreateObject = new MainObjectBase[mCreateNum];

		//生成場所ランダム
		//重複するときはやり直し
		do{
			// The do-while always draws at least once. With one of eight slots taken, each draw
			// succeeds with chance 7/8.
			mEndlessStageCreatePosNo = Random.Range(0 , mEndlessStageCreatePos.Length);
		}while(mEndlessStageCreateFlg[mEndlessStageCreatePosNo]);
		mEndlessStageCreateFlg[mEndlessStageCreatePosNo] = true;

		//場所
		CalcManager.mCalcVector3.x = mFieldAndhor[LEFT_ANCHOR].position.x + mFieldWidth * mEndlessStageCreatePos[mEndlessStageCreatePosNo].x;
		CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * mEndlessStageCreatePos[mEndlessStageCreatePosNo].z;
		CalcManager.mCalcVector3.y = transform.position.y;

		//ランダムで場所をずらす
		CalcManager.mCalcVector3.x += Random.Range(-mRandPos.x , mRandPos.x);
		CalcManager.mCalcVector3.z += Random.Range(-mRandPos.z , mRandPos.z);

		//オブジェクト生成
		mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.BUMPER , CalcManager.mCalcVector3 , _areaNo);
		// The first object is always a bumper, and mCreateType is set to the bumper case number so
		// the move check below treats it like a drawn bumper.
		mCreateType = 4;	//バンパー1

		//オブジェ移動
		if(_stageNo >= OBJ_MOVE_BORDER){
			// && binds tighter than ||, so this reads (chance and type not 7 and not 3) or type 8.
			// Past the border, type 8 always moves, types 7 and 3 never do, and others move 41% of
			// the time. With mCreateType fixed at 4 here, only the chance decides.
			if(Random.Range(0 , 100) <= MOVE_OBJ_PERENT && mCreateType != 7 && mCreateType != 3 || mCreateType == 8){
				// The integer range 0 to 3 picks +x, +z, -x or -z with equal odds.
				switch(Random.Range(0 , 4)){
				case 0:
					mCreateObj.SetMoveDir(ENDLESS_STAGE_MOVE_DIR[0]);
					break;
				case 1:
					mCreateObj.SetMoveDir(ENDLESS_STAGE_MOVE_DIR[1]);
					break;
				case 2:
					mCreateObj.SetMoveDir(-(ENDLESS_STAGE_MOVE_DIR[0]));
					break;
				case 3:
					mCreateObj.SetMoveDir(-(ENDLESS_STAGE_MOVE_DIR[1]));
					break;
				}
			}
		}

		//オブジェ作成メモリ確保
		mCreateObject[0] = mCreateObj;
		// Entry 0 is filled here, so the loop below starts at 1.
		mCreateObject[0].SetDeleteEffect(mObjDeleteEffect[_areaNo]);


		//オブジェ生成場所被りを防止ためクリア済みの場所を除外する
		for(int i = 1 ; i < mCreateNum ; i++){
			
			//生成場所ランダム
			//重複するときはやり直し
			mEndlessStageCreatePosNo = Random.Range(0 , mEndlessStageCreatePos.Length);
			// Each retry of a taken slot spends from mDebug; running out ends the whole build
			// early.
			while(mEndlessStageCreateFlg[mEndlessStageCreatePosNo]){
				//デバッグ付き無限ループ
				mDebug--;
				if(mDebug <= 0){
					Debug.Log("Endless Loop");
					return;
				}	
				//生成場所ランダム
				//重複するときはやり直し
				mEndlessStageCreatePosNo = Random.Range(0 , mEndlessStageCreatePos.Length);				
			}

			mEndlessStageCreateFlg[mEndlessStageCreatePosNo] = true;

			//場所
			CalcManager.mCalcVector3.x = mFieldAndhor[LEFT_ANCHOR].position.x + mFieldWidth * mEndlessStageCreatePos[mEndlessStageCreatePosNo].x;
			CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * mEndlessStageCreatePos[mEndlessStageCreatePosNo].z;
			CalcManager.mCalcVector3.y = transform.position.y;

			//オブジェ生成
			while(true){
				//生成オブジェ種類を決める
				mCreateType = Random.Range(0 , mCreateTypeBorder + 1);

				switch(mCreateType){
				// Paired cases (0/1, 2/3, 4/5, 9/10, 11/12) give those kinds twice the odds of a
				// single case. Poles, crystals, bumpers, boxes and warps add a random offset to
				// the slot position; jump pads, big crystals, gears and tunnels are placed without
				// it.
				case 0:	//ポール1
					Debug.Log("ポール");
					//ランダムで場所をずらす
					CalcManager.mCalcVector3.x += Random.Range(-mRandPos.x , mRandPos.x);
					CalcManager.mCalcVector3.z += Random.Range(-mRandPos.z , mRandPos.z);

					//オブジェクト生成
					mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.POLE , CalcManager.mCalcVector3 , _areaNo);
					break;
				case 1:	//ポール2
					Debug.Log("ポール");
					//ランダムで場所をずらす
					CalcManager.mCalcVector3.x += Random.Range(-mRandPos.x , mRandPos.x);
					CalcManager.mCalcVector3.z += Random.Range(-mRandPos.z , mRandPos.z);

					//オブジェクト生成
					mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.POLE , CalcManager.mCalcVector3 , _areaNo);
					break;
				case 2:	//クリスタル1
					Debug.Log("クリスタル");
					//ランダムで場所をずらす
					CalcManager.mCalcVector3.x += Random.Range(-mRandPos.x , mRandPos.x);
					CalcManager.mCalcVector3.z += Random.Range(-mRandPos.z , mRandPos.z);

					//オブジェクト生成
					mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.BREAK , CalcManager.mCalcVector3 , _areaNo);
					break;
				case 3:	//クリスタル2
					Debug.Log("クリスタル");
					//ランダムで場所をずらす
					CalcManager.mCalcVector3.x += Random.Range(-mRandPos.x , mRandPos.x);
					CalcManager.mCalcVector3.z += Random.Range(-mRandPos.z , mRandPos.z);

					//オブジェクト生成
					mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.BREAK , CalcManager.mCalcVector3 , _areaNo);
					break;
				case 4:	//バンパー1
					Debug.Log("バンパー");

					//ランダムで場所をずらす
					CalcManager.mCalcVector3.x += Random.Range(-mRandPos.x , mRandPos.x);
					CalcManager.mCalcVector3.z += Random.Range(-mRandPos.z , mRandPos.z);

					//オブジェクト生成
					mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.BUMPER , CalcManager.mCalcVector3 , _areaNo);
					break;
				case 5:	//バンパー2
					Debug.Log("バンパー");

					//ランダムで場所をずらす
					CalcManager.mCalcVector3.x += Random.Range(-mRandPos.x , mRandPos.x);
					CalcManager.mCalcVector3.z += Random.Range(-mRandPos.z , mRandPos.z);

					//オブジェクト生成
					mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.BUMPER , CalcManager.mCalcVector3 , _areaNo);
					break;
				case 6:	//歯車
					//歯車は1つまでしか生成しない
					if(mCreateRoleFLg){
						//デバッグ付き無限ループ
						mDebug--;
						if(mDebug <= 0){
							Debug.Log("Endless Loop");
							return;
						}	

						continue;
					}
					mCreateRoleFLg = true;		//同時に複数生成しないためにフラグを立てる

					Debug.Log("歯車");

					//生成枠をランダムに抽選
					//生成枠はサイズ別のフィールドに依存している部分
					//生成枠は隣がすでに生成済みの場所は抽選しない
					mEndlessStageCreatePosNoRole = mEndlessStageCreatePosNo;
					
					//両端は隣で判定
					if(mEndlessStageCreatePosNo == 0){
						if(mEndlessStageCreateFlg[mEndlessStageCreatePosNo + 1]){
							CheckRolePos();
						}
					}else if(mEndlessStageCreatePosNo == mEndlessStageCreateFlg.Length - 1){
						if(mEndlessStageCreateFlg[mEndlessStageCreatePosNo - 1]){
							CheckRolePos();
						}					
					}else{
						if(mEndlessStageCreateFlg[mEndlessStageCreatePosNo - 1] || mEndlessStageCreateFlg[mEndlessStageCreatePosNo + 1]){
							CheckRolePos();		//状況を確認し、生成できる場所がもうないか調べる
						}			
					}


					// No slot with free neighbours exists, so the type is redrawn. mCreateRoleFLg
					// stays set, so later draws of 6 are also rejected.
					if(mEndlessStageCreatePosNoRole == -1){	//生成できる場所がない場合		
						//デバッグ付き無限ループ
						mDebug--;
						if(mDebug <= 0){
							Debug.Log("Endless Loop");
							return;
						}	
						continue;
					}else{
						//生成きる場所があるので抽選開始
						mEndlessStageCreateFlg[mEndlessStageCreatePosNo] = false;
						mEndlessStageCreateFlg[mEndlessStageCreatePosNoRole] = true;

						//両端は隣で決める
						if(mEndlessStageCreatePosNoRole == 0){
							mEndlessStageCreateFlg[(mEndlessStageCreatePosNoRole + 1)] = true;
						}else if(mEndlessStageCreatePosNoRole == mEndlessStageCreateFlg.Length - 1){
							mEndlessStageCreateFlg[(mEndlessStageCreatePosNoRole - 1)] = true;
						}else{
							mEndlessStageCreateFlg[(mEndlessStageCreatePosNoRole - 1)] = true;
							mEndlessStageCreateFlg[(mEndlessStageCreatePosNoRole + 1)] = true;
						}

						CalcManager.mCalcVector3.x = mFieldAndhor[LEFT_ANCHOR].position.x + mFieldWidth * mEndlessStageCreatePos[mEndlessStageCreatePosNoRole].x;
						CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * mEndlessStageCreatePos[mEndlessStageCreatePosNoRole].z;
					}

					// The integer range 0 to 2 picks ROLE_TWO, ROLE_THREE or ROLE_FOUR with equal
					// odds, all at the reserved gear slot.
					switch(Random.Range(0 , 3)){
					case 0:	//歯車2枠
						mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.ROLE_TWO , CalcManager.mCalcVector3 , _areaNo);
						break;
					case 1:	//歯車3枠
						mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.ROLE_THREE , CalcManager.mCalcVector3 , _areaNo);
						break;
					case 2:	//歯車4枠
						mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.ROLE_FOUR , CalcManager.mCalcVector3 , _areaNo);
						break;
					}
					break;
				case 7:	//ジャンプ台
					// Only one jump pad per stage; repeat draws are rejected.
					if(mCreateJumpFLg){
						//デバッグ付き無限ループ
						mDebug--;
						if(mDebug <= 0){
							Debug.Log("Endless Loop");
							return;
						}
						continue;
					}
					mCreateJumpFLg = true;

					Debug.Log("ジャンプ台");

					mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.JUMP , CalcManager.mCalcVector3 , _areaNo);
					break;
				case 8:	//クリスタル大
					Debug.Log("クリスタル大");

					mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.BREAK_BIG , CalcManager.mCalcVector3 , _areaNo);
					break;
				case 9:	//箱1
					Debug.Log("ボックス");
					//ランダムで場所をずらす
					CalcManager.mCalcVector3.x += Random.Range(-mRandPos.x , mRandPos.x);
					CalcManager.mCalcVector3.z += Random.Range(-mRandPos.z , mRandPos.z);

					//オブジェクト生成
					mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.BOX , CalcManager.mCalcVector3 , _areaNo);
					break;
				case 10:	//箱2
					Debug.Log("ボックス");
					//ランダムで場所をずらす
					CalcManager.mCalcVector3.x += Random.Range(-mRandPos.x , mRandPos.x);
					CalcManager.mCalcVector3.z += Random.Range(-mRandPos.z , mRandPos.z);

					//オブジェクト生成
					mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.BOX , CalcManager.mCalcVector3 , _areaNo);
					break;
				case 11:	//ワープ
				case 12:
					//ワープオブジェは専用の生成方法を採用
					if(mCreateWarpFLg || i >= mCreateNum - 1){
						//デバッグ付き無限ループ
						mDebug--;
						if(mDebug <= 0){
							Debug.Log("Endless Loop");
							return;
						}
						continue;
					}
					// i is advanced so the pair fills two entries. For example, entering at i = 2,
					// the end zone goes to index 2 below and the start zone to index 3 after the
					// switch. The outer loop then resumes at 4.
					i++;
					mCreateWarpFLg = true;

					Debug.Log("ワープ");

					//ランダムで場所をずらす
					CalcManager.mCalcVector3.x += Random.Range(-mRandPos.x , mRandPos.x);
					CalcManager.mCalcVector3.z += Random.Range(-mRandPos.z , mRandPos.z);

					//オブジェ生成
					mCreateObj = (MainObjectBase)Instantiate(mWarpZonePref , CalcManager.mCalcVector3 , mWarpZonePref.transform.rotation);
					mCreateObj.transform.parent = this.transform;
					//オブジェ材質
					mCreateObj.SetMaterial(mObject3Material[_areaNo]);
					//スタート部分出現エフェクト設定
					mCreateObj.SetApeerEffect(mObjApperEffect[_areaNo]);

					//空いている場所が見つかるまで抽選
					while(true){
						// The end zone draws its own free slot, separate from the start zone's
						// slot chosen before the switch.
						mEndlessStageCreatePosNo = Random.Range(0 , mEndlessStageCreatePos.Length);
						if(!mEndlessStageCreateFlg[mEndlessStageCreatePosNo]){
							break;
						}
					}

					mEndlessStageCreateFlg[mEndlessStageCreatePosNo] = true;

					//場所
					CalcManager.mCalcVector3.x = mFieldAndhor[LEFT_ANCHOR].position.x + mFieldWidth * mEndlessStageCreatePos[mEndlessStageCreatePosNo].x;
					CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * mEndlessStageCreatePos[mEndlessStageCreatePosNo].z;

					//ランダムで場所をずらす
					CalcManager.mCalcVector3.x += Random.Range(-mRandPos.x , mRandPos.x);
					CalcManager.mCalcVector3.z += Random.Range(-mRandPos.z , mRandPos.z);

					//オブジェ生成
					mCreateObj2 = (MainObjectBase)Instantiate(mWarpZonePref , CalcManager.mCalcVector3 , mWarpZonePref.transform.rotation);
					mCreateObj2.transform.parent = this.transform;
					//オブジェ材質
					mCreateObj2.SetMaterial(mObject3Material[_areaNo]);
					//エンド部分出現エフェクト設定
					mCreateObj2.SetApeerEffect(mObjApperEffect[_areaNo]);

					//ゾーン同士を関連づける
					mCreateObj.GetComponent<MainObjWarpZone>().SetCorrespondZone(mCreateObj2.GetComponent<MainObjWarpZone>());			
					mCreateObj2.GetComponent<MainObjWarpZone>().SetCorrespondZone(mCreateObj.GetComponent<MainObjWarpZone>());
	
					//オブジェ移動
					if(_stageNo >= OBJ_MOVE_BORDER){
						// Only the end zone can get a move here, with no type exclusion; the start
						// zone goes through the check after the switch.
						if(Random.Range(0 , 100) <= MOVE_OBJ_PERENT){
							switch(Random.Range(0 , 4)){
							case 0:
								mCreateObj2.SetMoveDir(ENDLESS_STAGE_MOVE_DIR[0]);
								break;
							case 1:
								mCreateObj2.SetMoveDir(ENDLESS_STAGE_MOVE_DIR[1]);
								break;
							case 2:
								mCreateObj2.SetMoveDir(-(ENDLESS_STAGE_MOVE_DIR[0]));
								break;
							case 3:
								mCreateObj2.SetMoveDir(-(ENDLESS_STAGE_MOVE_DIR[1]));
								break;
							}
						}
					}
					
					//オブジェ作成メモリ確保
					mCreateObject[i - 1] = mCreateObj2;
					mCreateObject[i - 1].SetDeleteEffect(mObjDeleteEffect[_areaNo]);
					break;
				case 13:	//トンネル
					// Tunnels only go on slots 1 or 4, the centre-column slots. && binds tighter
					// than ||, so the draw is rejected when a tunnel exists or when both 1 and 4
					// are taken.
					if(mCreateTunnelFLg || mEndlessStageCreateFlg[1] && mEndlessStageCreateFlg[4]){
						//デバッグ付き無限ループ
						mDebug--;
						if(mDebug <= 0){
							Debug.Log("Endless Loop");
							return;
						}
						continue;
					}else{
						//生成できる場所から生成出来る場所を絞る
						mCreateTunnelFLg = true;

						Debug.Log("トンネル");

						// The drawn slot is released, and the tunnel takes whichever of 1 and 4 is
						// free, or either with even odds when both are free. A drawn slot of 1 or
						// 4 is freed first and may be picked again.
						mEndlessStageCreateFlg[mEndlessStageCreatePosNo] = false;

						if(mEndlessStageCreateFlg[1]){
							mEndlessStageCreatePosNo = 4;
						}else if(mEndlessStageCreateFlg[4]){
							mEndlessStageCreatePosNo = 1;
						}else{
							if(Random.Range(0 , 2) == 0){
								mEndlessStageCreatePosNo = 1;
							}else{
								mEndlessStageCreatePosNo = 4;
							}
						}
						
						mEndlessStageCreateFlg[mEndlessStageCreatePosNo] = true;

						CalcManager.mCalcVector3.x = mFieldAndhor[LEFT_ANCHOR].position.x + mFieldWidth * mEndlessStageCreatePos[mEndlessStageCreatePosNo].x;
						CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * mEndlessStageCreatePos[mEndlessStageCreatePosNo].z;
					}

					//オブジェクト生成
					mCreateObj = CreateObject(MainStageData.OBJECT_TYPE.TUNNEL , CalcManager.mCalcVector3 , _areaNo);
					break;
				}
				// Leaves while(true) after any accepted type; rejected types return to the top
				// with continue before reaching it.
				break;
			}

			//オブジェ移動
			if(_stageNo >= OBJ_MOVE_BORDER){
				// For a warp, mCreateObj is the start zone, so this check can move it too. The
				// same precedence as the bumper check applies: type 8 always moves past the
				// border, while types 3 and 7 never do.
				if(Random.Range(0 , 100) <= MOVE_OBJ_PERENT && mCreateType != 7 && mCreateType != 3 || mCreateType == 8){
					switch(Random.Range(0 , 4)){
					case 0:
						mCreateObj.SetMoveDir(ENDLESS_STAGE_MOVE_DIR[0]);
						break;
					case 1:
						mCreateObj.SetMoveDir(ENDLESS_STAGE_MOVE_DIR[1]);
						break;
					case 2:
						mCreateObj.SetMoveDir(-(ENDLESS_STAGE_MOVE_DIR[0]));
						break;
					case 3:
						mCreateObj.SetMoveDir(-(ENDLESS_STAGE_MOVE_DIR[1]));
						break;
					}
				}
			}

			// For a warp, i already points one past the end zone's entry, so the start zone lands
			// here.
			mCreateObject[i] = mCreateObj;
			mCreateObject[i].SetDeleteEffect(mObjDeleteEffect[_areaNo]);

		}

		//オブジェ生成音（ジャムラー）
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.JAMMER_APPER);
	}

	//エンドレスフィールド横のオブジェ生成
	public void CreateEndlessSideObj(int _areaNo){

		//盤面サイズを調べる
		if(mFieldWidth == 0 ){
			// Places two side objects per edge at random depths using the fraction 0.35 + 0.45*i
			// plus up to ±0.05. The first lands between 0.30 and 0.40 of the length, and the
			// second between 0.75 and 0.85. Like the fixed-stage side objects, they skip the
			// create effect and are kinematic.
			mFieldWidth = mFieldAndhor[RIGHT_ANCHOR].position.x - mFieldAndhor[LEFT_ANCHOR].position.x;
		}
		if(mFieldLength == 0){
			mFieldLength = mFieldAndhor[REAR_ANCHOR].position.z - mFieldAndhor[FRONT_ANCHOR].position.z;
		}

		//左側
		for(int i = 0 ; i < 2 ; i++){	//左側は2個オブジェを生成する
			//場所
			CalcManager.mCalcVector3.x = mFieldAndhor[LEFT_ANCHOR].position.x;
			CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * (0.35f + (0.45f * i) + Random.Range(-0.05f , 0.05f));

			//オブジェ生成
			mCreateObj = (MainObjectBase)Instantiate(mCreateObjPref[(int)MainStageData.OBJECT_TYPE.SIDE_LEFT] , CalcManager.mCalcVector3 , mCreateObjPref[(int)MainStageData.OBJECT_TYPE.SIDE_LEFT].transform.rotation);
			mCreateObj.transform.parent = this.transform;
			//オブジェ材質
			mCreateObj.SetMaterial(mObjectMaterial[_areaNo]);
			//フィールド外生成
			mCreateObj.SetCreateEffectFlg(false);
			//リジットボディ動かない状態
			mCreateObj.rigidbody.isKinematic = true;
		}
		//右側
		for(int i = 0 ; i < 2 ; i++){	//右側は2個オブジェを生成する
			//場所
			CalcManager.mCalcVector3.x = mFieldAndhor[RIGHT_ANCHOR].position.x;
			CalcManager.mCalcVector3.z = mFieldAndhor[FRONT_ANCHOR].position.z + mFieldLength * (0.35f + (0.45f * i) + Random.Range(-0.05f , 0.05f));

			//オブジェ生成
			mCreateObj = (MainObjectBase)Instantiate(mCreateObjPref[(int)MainStageData.OBJECT_TYPE.SIDE_RIGHT] , CalcManager.mCalcVector3 , mCreateObjPref[(int)MainStageData.OBJECT_TYPE.SIDE_RIGHT].transform.rotation);
			mCreateObj.transform.parent = this.transform;
			//オブジェ材質
			mCreateObj.SetMaterial(mObjectMaterial[_areaNo]);
			//フィールド外生成
			mCreateObj.SetCreateEffectFlg(false);
			//リジットボディ動かない状態
			mCreateObj.rigidbody.isKinematic = true;			
		}

	}

	//歯車はルールに則る
	private void CheckRolePos(){
		// Scans all eight slots and keeps the last index whose own flag and array neighbours are
		// all free; end slots check their single neighbour. For example, with slots 0 and 3 taken,
		// slots 5, 6 and 7 qualify and 7 is kept. The result stays -1 when no slot qualifies.
		mEndlessStageCreatePosNoRole = -1;	//生成できる歯車の場所情報をリセット
		for(int i = 0 ; i < mEndlessStageCreateFlg.Length ; i++){
			if(i == 0){
				if(!mEndlessStageCreateFlg[i + 1] && !mEndlessStageCreateFlg[i]){
					mEndlessStageCreatePosNoRole = i;
				}						
			}else if(i == mEndlessStageCreateFlg.Length - 1){
				if(!mEndlessStageCreateFlg[i - 1] && !mEndlessStageCreateFlg[i]){
					mEndlessStageCreatePosNoRole = i;
				}						
			}else{
				if(!mEndlessStageCreateFlg[i - 1] && !mEndlessStageCreateFlg[i] && !mEndlessStageCreateFlg[i + 1]){
					mEndlessStageCreatePosNoRole = i;
				}		
			}						
		}
	}

	//エンドレスステージのオブジェクトをすべて削除
	public void AllDeleteObject(){
		// Calls ObjectDestroy on each entry recorded by the last CreateEndlessStage call, which
		// must therefore have run at least once.
		for(int i = 0 ; i < mCreateObject.Length ; i++){
			mCreateObject[i].ObjectDestroy();
		}
	}
}
