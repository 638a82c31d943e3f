/*
 * Base for components that run one state method per frame from Update, with an optional one-shot
 * init and a wait timer in front of it. All instances share one static pause level, and a state
 * set with _pauseStopFlg stops entirely while that level is GAME.
 */
using UnityEngine;

//--------------------------------------------------------------------
// ステート管理基底クラス
//---
// Init：最初にアクティブになった時に一度だけ
// Resume：アクティブになるたびに
// mIntervalTime：0より大きい間はステートを止めて待つ（待ちが終わってから初期化メソッドを一度呼ぶ）
// mStateTime：待ち以外の経過時間（SetStateで0から）
//--------------------------------------------------------------------
public class StateBaseClass : MonoBehaviour
{
	public enum PAUSE_LEVEL
	{
		NONE,
		GAME,
	}
	private	static	PAUSE_LEVEL	mPauseLevel	= PAUSE_LEVEL.NONE;

	public delegate void StateMethod();

	private	StateMethod	mStateInit;			// 待ち明けに一度呼ぶ初期化
	private	StateMethod	mState;				// 毎フレーム呼ぶステート
	private	bool		mPauseStopFlg;		// ポーズ中はステートを止めるか
	private	bool		mInitFlg;

	public	float		mStateTime;			// 現在のステートの経過時間
	public	float		mIntervalTime;		// 待ち時間
	protected	float	DELTA_TIME;			// フレーム時間

	public virtual void Init()
	{
	}

	public virtual void Resume()
	{
	}

	public void OnEnable()
	{
		if( !mInitFlg )
		{
			mInitFlg = true;
			Init();
		}
		Resume();
	}

	//----------------------------------------
	// ステート設定
	//---
	// _pauseStopFlg：ポーズ中（GAME）はステートを止める
	//----------------------------------------
	public void SetState( StateMethod _state, bool _pauseStopFlg = true )
	{
		SetState( null, _state, _pauseStopFlg );
	}

	/// <summary>
	/// Resets mStateTime but not mIntervalTime, so a wait that is already running still delays the
	/// new state.
	/// </summary>
	public void SetState( StateMethod _init, StateMethod _state, bool _pauseStopFlg = true )
	{
		mStateInit		= _init;
		mState			= _state;
		mPauseStopFlg	= _pauseStopFlg;
		mStateTime		= 0;
	}

	public StateMethod GetState()
	{
		return mState;
	}

	public void Update()
	{
		DELTA_TIME = Time.deltaTime;

		// Paused frames skip the wait countdown as well as the state.
		if( mPauseStopFlg && CheckPauseFlg( PAUSE_LEVEL.GAME ) )
		{
			return;
		}

		if( mIntervalTime > 0 )
		{
			mIntervalTime -= DELTA_TIME;
			return;
		}

		if( mStateInit != null )
		{
			StateMethod init = mStateInit;
			mStateInit = null;
			init();
			// If the init set a wait or another init, the state method waits for a later frame.
			if( mIntervalTime > 0 || mStateInit != null )
			{
				return;
			}
		}

		mStateTime += DELTA_TIME;
		if( mState != null )
		{
			mState();
		}
	}

	public static void SetPauseFlg( PAUSE_LEVEL _level )
	{
		mPauseLevel = _level;
	}

	public static bool CheckPauseFlg( PAUSE_LEVEL _level )
	{
		// Levels compare by order: while GAME is set, checks for both NONE and GAME are true.
		return mPauseLevel >= _level;
	}
}
