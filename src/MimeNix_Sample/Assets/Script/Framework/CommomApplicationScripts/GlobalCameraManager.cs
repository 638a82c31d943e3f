/*
 * Computes a centred camera viewport that keeps the 640×1136 reference aspect and leaves bars on
 * the extra side, and reports the world-space window size spanned by two anchor transforms.
 * SetInit stores the screen size and derives mGlobalRect through ViewSetting. SetCameraGlobalRect
 * copies that rect onto a Camera, so call it after SetInit or SetGlobalRect.
 */
using UnityEngine;

public class GlobalCameraManager : SingletonCustom<GlobalCameraManager>
{
	//表示領域（スケールは1は端から端まで）
	Rect	mGlobalRect;

	// 基準解像度
	readonly Vector2 STANDARD_RESOLUTION	= new Vector2( 640.0f, 1136.0f );

	//　スクリーンの幅
	int		mScreenWidth;
	//　スクリーンの高さ
	int		mScreenHeight;
	//　初期化されたかどうか
	bool	mSreenInitFlg;

	// 左下アンカー
	public Transform		mLeftBottomAnchor;
	// 右上アンカー
	public Transform		mRightTopAnchor;

	// ウィンドゥサイズ表示
	public bool				SHOW_WINDOW_SIZE;
	public tk2dTextMesh		mWindowWidthText;
	public tk2dTextMesh		mWindowHeightText;

	// メインカメラ
	public tk2dCamera		mMainCamera;

	/// <summary>
	/// The labels show world-space distances between the anchors at Awake time, not pixels.
	/// </summary>
	public void Awake()
	{
		if(SHOW_WINDOW_SIZE)
		{
			mWindowWidthText.gameObject.SetActive( true );
			mWindowHeightText.gameObject.SetActive( true );

			mWindowWidthText.text	= "Width   : " + GetWindowWidth();
			mWindowHeightText.text	= "Height : " + GetWindowHeight();
		}
	}
	//　画面サイズが変わるたびにセットする
	public void SetInit(int _width,int _heiht)
	{
		//　１回セットされたらとくに変わることはないので一回
		//　セットされたら処理しないようにする
		if( mSreenInitFlg )
		{
			// Only the first call takes effect, so a later resize does not change the rect.
			return;
		}
		mScreenWidth     = _width;
		mScreenHeight    = _heiht;
		mSreenInitFlg = true;
		ViewSetting();
	}

	// こんかいは正方形ベースに縦横いずれかを等倍にする
	void ViewSetting()
	{
		mGlobalRect	= new Rect(0.0f, 0.0f, 1.0f, 1.0f);

		float	m_kasanari = 1;
		float ratio_w = mScreenWidth / STANDARD_RESOLUTION.x;
		float ratio_h = mScreenHeight / STANDARD_RESOLUTION.y;
		// The smaller ratio fits the reference inside the screen. For example, 1280×1136 gives
		// ratio 1, adjust 640×1136, rectSize 0.5×1, and the rect (0.25, 0, 0.5, 1), a centred
		// pillarbox. m_kasanari is 1, so the size is unchanged.
		float ratio   = ratio_w <= ratio_h ? ratio_w : ratio_h;
		float adjust_w = STANDARD_RESOLUTION.x * ratio;
		float adjust_h = STANDARD_RESOLUTION.y * ratio;
		float rectSizeX = adjust_w / mScreenWidth;
		float rectSizeY = adjust_h / mScreenHeight;
		mGlobalRect = new Rect(
		(1 - rectSizeX) / 2,
		(1 - rectSizeY) / 2,
		(1 * rectSizeX) / m_kasanari,
		(1 * rectSizeY) / m_kasanari
		);
	}
    
	// カメラの Rect を調整する
	public void SetCameraGlobalRect( Camera _camera )
	{
		// カメラの調整
		_camera.rect = mGlobalRect;
	}

	/// <summary>
	/// This replaces the computed rect, but SetInit still overwrites it if SetInit has not run yet.
	/// </summary>
	public void SetGlobalRect( Rect _rect )
	{
		mGlobalRect = _rect;
	}

	public Rect GetGlobalRect()
	{
		return	mGlobalRect;
	}

	// ウィンドゥサイズの取得
	public Vector3 GetWindowSize()
	{
		return	mRightTopAnchor.position - mLeftBottomAnchor.position;
	}
	public float GetWindowWidth()
	{
		return	mRightTopAnchor.position.x - mLeftBottomAnchor.position.x;
	}
	public float GetWindowHeight()
	{
		return	mRightTopAnchor.position.y - mLeftBottomAnchor.position.y;
	}
	public tk2dCamera GetMainCamera()
	{
		return	mMainCamera;
	}
}
