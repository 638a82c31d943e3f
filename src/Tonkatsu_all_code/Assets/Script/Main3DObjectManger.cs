/*
 * Builds the 3D field for a normal or endless stage and keeps the selected area and stage numbers
 * in PlayerPrefs. A create method picks the area and stage, applies that area's background,
 * materials and texture object, and clones the field-center prefab along z to lengthen the field.
 * It then moves the goal to the last clone, tilts the camera down and widens its field of view,
 * and scales and centres the area's particle effect. CalcManager.mCalcVector3 serves as a shared
 * scratch vector through these steps. CreateObject reads the area and stage numbers that
 * CreateStage stores in the fields.
 */
using UnityEngine;

public class Main3DObjectManger : MonoBehaviour
{
	//------------------------------------------------------
	//
	//  Field.
	//
	//------------------------------------------------------
	//ステージ情報
	public MainStageManager mStageManager;
	private int mSelectAreaNo;
	private int mSelectStageNo;

	//背景
	public MeshRenderer mBackGround;
	
	//フィールド
	public Material[] mFieldMaterial;
	public MeshRenderer[] mFieldObj;
	public Material[] mGoalFadeMaterial;
	public MeshRenderer mGoalFade;
	public FireworksEffect mFireworksEffectPref;
	public GameObject mFieldCenterPref;
	public Transform mFieldCenterAnchor;
	public GameObject mFieldGoal;
	/// <summary>
	/// Z distance between the prefab and its anchor, used as the step between cloned segments.
	/// </summary>
	private float mFieldCenterLength;
	/// <summary>
	/// Field length read before any segment is cloned; the divisor in every length ratio below.
	/// </summary>
	private float mFieldDefLength;
	private GameObject mFieldCenter;

	//カメラ
	public Camera m3DCamera;

	//エフェクト
	public ParticleSystem[] mFieldEffect;

	//モデル
	public GameObject[] mFieldBackGround;
	[SerializeField]
	private GameObject[] mEndlessFieldBackGround;

	//テクスチャ
	[SerializeField]
	public GameObject[] mFieldTexure;
	[SerializeField]
	public GameObject[] mEndlessFieldTexure;

	//カメラ画角拡大率
	private float[]					mCaneraFieldOfViewMag = {0.095f, 0.2f, 0.2075f};
	
	//------------------------------------------------------
	//
	//  Function.
	//
	//------------------------------------------------------
	//====== セーブデータキー名 ======
	private static readonly string PREF_SELECT_MAP_NO	= "PREF_SELECT_MAP_NO";
	/// <summary>
	/// PlayerPrefs keys for the two static setter and getter pairs below.
	/// </summary>
	private static readonly string PREF_SELECT_AREA_NO	= "PREF_SELECT_AREA_NO";

	//ステージ生成
	public void CreateStage(int _areaNo = -1,int _stageNo = -1)
	{
		// An argument of -1 means the saved selection from PlayerPrefs is used instead.
		if(_areaNo == -1){
			mSelectAreaNo = GetSelectAreaNo();
		}else{
			mSelectAreaNo = _areaNo;
		}
		if(_stageNo == -1){
			mSelectStageNo = GetSelectMapNo();
		}else{
			mSelectStageNo = _stageNo;
		}

		// The area number indexes every per-area array here, so it must be in range for each of
		// them.
		mFieldBackGround[mSelectAreaNo].SetActive(true);

		//フィールド情報を取得
		for(int i = 0; i < mFieldObj.Length; i ++ )
		{
			mFieldObj[i].material = mFieldMaterial[mSelectAreaNo];
		}

		//ステージ情報を取得
		mGoalFade.material				= mGoalFadeMaterial[mSelectAreaNo];

		mFieldDefLength = mStageManager.GetFieldLength();
		mFieldCenterLength = mFieldCenterPref.transform.position.z - mFieldCenterAnchor.transform.position.z;
		// Clones are placed starting from the prefab's position and stepping forward.
		CalcManager.mCalcVector3 = mFieldCenterPref.transform.position;

		//フィールド生成
		for(int i = mStageManager.GetFieldAddNum( mSelectAreaNo, mSelectStageNo ); i > 0; i--)
		{
			// The position moves forward before each clone is made, so n clones sit at prefab z +
			// k·step for k = 1..n. With prefab z 10, anchor z 0 and 3 additions, clones land at
			// 20, 30 and 40. Each clone also pitches the camera up by 3.25 degrees.
			CalcManager.mCalcVector3.z += mFieldCenterLength;
			mFieldCenter = (GameObject)Instantiate(mFieldCenterPref, CalcManager.mCalcVector3, mFieldCenterPref.transform.rotation);
			mFieldCenter.transform.parent = mFieldGoal.transform.parent;
			//カメラを回転
			m3DCamera.transform.rotation = Quaternion.Euler( m3DCamera.transform.rotation.eulerAngles.x - 3.25f, m3DCamera.transform.rotation.eulerAngles.y, m3DCamera.transform.rotation.eulerAngles.z );
		}
		// The goal goes to the last clone's position, or to the prefab's position when no segment
		// is added.
		mFieldGoal.transform.position = CalcManager.mCalcVector3;

		//カメラの画角を変更
		m3DCamera.fieldOfView += m3DCamera.fieldOfView * ((mStageManager.GetFieldLength() / mFieldDefLength) - 1.0f) * mCaneraFieldOfViewMag[mSelectAreaNo];

		//障害物を生成
		mStageManager.CreateFieldSideObj( mSelectAreaNo, mSelectStageNo );

		//エフェクトを設定
		mFieldEffect[mSelectAreaNo].Play();
		CalcManager.mCalcVector3	= mFieldEffect[mSelectAreaNo].transform.localScale;
		CalcManager.mCalcVector3.x	*= mStageManager.GetFieldLength() / mFieldDefLength;
		CalcManager.mCalcVector3.z	*= mStageManager.GetFieldLength() / mFieldDefLength;
		// The emission rate scales with the ratio so that particle density keeps pace with the
		// longer field.
		mFieldEffect[mSelectAreaNo].emissionRate *= mStageManager.GetFieldLength() / mFieldDefLength;
		CalcManager.mCalcVector3 = mFieldEffect[mSelectAreaNo].transform.localScale;
		CalcManager.mCalcVector3.z *= mStageManager.GetFieldLength() / mFieldDefLength;
		mFieldEffect[mSelectAreaNo].transform.localScale = CalcManager.mCalcVector3;
		// Centres the effect halfway along the field, at the front anchor plus half the length.
		CalcManager.mCalcVector3 = mStageManager.GetFieldFrontAnchor();
		CalcManager.mCalcVector3.z += mStageManager.GetFieldLength() * 0.5f;
		mFieldEffect[mSelectAreaNo].transform.position = CalcManager.mCalcVector3;

		mFieldTexure[mSelectAreaNo].SetActive(true);
	}

	//エンドレスステージ生成
	public void CreateEndlessStage()
	{
		// The area comes from the endless mode state and not from PlayerPrefs.
		mSelectAreaNo = Scene_Main.GetEndlessAreaNum();

		mEndlessFieldBackGround[mSelectAreaNo].SetActive(true);

		//フィールド情報を取得
		for(int i = 0; i < mFieldObj.Length; i ++ )
		{
			mFieldObj[i].material = mFieldMaterial[mSelectAreaNo];
		}
		//ステージ情報を取得
		mGoalFade.material				= mGoalFadeMaterial[mSelectAreaNo];

		mFieldDefLength = mStageManager.GetFieldLength();
		mFieldCenterLength = mFieldCenterPref.transform.position.z - mFieldCenterAnchor.transform.position.z;
		CalcManager.mCalcVector3 = mFieldCenterPref.transform.position;

		//フィールド生成
		for(int i = 1; i > 0; i--)
		{
			CalcManager.mCalcVector3.z += mFieldCenterLength;
			mFieldCenter = (GameObject)Instantiate(mFieldCenterPref, CalcManager.mCalcVector3, mFieldCenterPref.transform.rotation);
			mFieldCenter.transform.parent = mFieldGoal.transform.parent;
			//カメラを回転
			m3DCamera.transform.rotation = Quaternion.Euler( m3DCamera.transform.rotation.eulerAngles.x - 3.25f, m3DCamera.transform.rotation.eulerAngles.y, m3DCamera.transform.rotation.eulerAngles.z );
		}
		mFieldGoal.transform.position = CalcManager.mCalcVector3;

		//カメラの画角を変更
		m3DCamera.fieldOfView += m3DCamera.fieldOfView * ((mStageManager.GetFieldLength() / mFieldDefLength) - 1.0f) * mCaneraFieldOfViewMag[1];

		//障害物を生成
		mStageManager.CreateEndlessSideObj(mSelectAreaNo);

		//エフェクトを設定
		mFieldEffect[mSelectAreaNo].Play();
		CalcManager.mCalcVector3	= mFieldEffect[mSelectAreaNo].transform.localScale;
		CalcManager.mCalcVector3.x	*= mStageManager.GetFieldLength() / mFieldDefLength;
		CalcManager.mCalcVector3.z	*= mStageManager.GetFieldLength() / mFieldDefLength;
		mFieldEffect[mSelectAreaNo].emissionRate *= mStageManager.GetFieldLength() / mFieldDefLength;
		CalcManager.mCalcVector3 = mFieldEffect[mSelectAreaNo].transform.localScale;
		CalcManager.mCalcVector3.z *= mStageManager.GetFieldLength() / mFieldDefLength;
		mFieldEffect[mSelectAreaNo].transform.localScale = CalcManager.mCalcVector3;
		CalcManager.mCalcVector3 = mStageManager.GetFieldFrontAnchor();
		CalcManager.mCalcVector3.z += mStageManager.GetFieldLength() * 0.5f;
		mFieldEffect[mSelectAreaNo].transform.position = CalcManager.mCalcVector3;

		mEndlessFieldTexure[mSelectAreaNo].SetActive(true);
	}
	
	//倉庫生成
	public void CreateObject()
	{
		mStageManager.CreateStage( mSelectAreaNo, mSelectStageNo );
	}

	//エンドレスステージ倉庫生成
	public void CreateObjectEndlessStage()
	{
		// Every five steps of the saved endless value move to the next area, wrapping at
		// Define.AREA_NUM. A value of 12 gives area 2 whenever there are more than two areas.
		mStageManager.CreateEndlessStage( (GameSaveData.LoadEndlessNowData() / 5) % Define.AREA_NUM, GameSaveData.LoadEndlessNowData() );
	}

	//基準となるフィールドのZ軸を返す
	public float GetDefLength()
	{
		return mFieldDefLength;
	}

	//フィールドの拡大率を返す
	public float GetFieldLengthMg()
	{
		// mFieldDefLength stays 0 until a create method runs, and float division by 0 gives
		// infinity or NaN rather than an exception.
		return mStageManager.GetFieldLength() / mFieldDefLength;
	}

	//選択中ステージの設定
	public static void SetSelectMapNo( int _no )
	{
		PlayerPrefs.SetInt( PREF_SELECT_MAP_NO, _no );
		// Save writes the preference out at once instead of waiting for the application to quit.
		PlayerPrefs.Save();
	}

	//選択中ステージの取得
	public static int GetSelectMapNo()
	{
		// Returns 0 when no selection has been saved yet.
		return PlayerPrefs.GetInt( PREF_SELECT_MAP_NO , 0);
	}

	//選択中ステージの設定
	public static void SetSelectAreaNo( int _no )
	{
		PlayerPrefs.SetInt( PREF_SELECT_AREA_NO, _no );
		PlayerPrefs.Save();
	}
	
	//選択中ステージの取得
	public static int GetSelectAreaNo()
	{
		return PlayerPrefs.GetInt( PREF_SELECT_AREA_NO , 0);
	}

	public void AllDeleteObject()
	{
		mStageManager.AllDeleteObject();
	}
}
