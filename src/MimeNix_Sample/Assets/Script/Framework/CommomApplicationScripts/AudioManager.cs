/*
 * Plays sound effects and music from clip arrays set in the inspector, one AudioSource per clip,
 * chosen by enum value. Awake builds the sources, so SePlay and BgmPlay work only after it has
 * run. The on/off flags are read from PlayerPrefs on every play call, so a toggle affects the next
 * call and leaves sounds already playing alone.
 */
using UnityEngine;

//--------------------------------------------------------------------
// サウンド管理
//---
// SE・BGMのフラグは PlayerPrefs に保存する
//--------------------------------------------------------------------
public class AudioManager : SingletonCustom<AudioManager>
{
	/// <summary>
	/// Each value is cast to an index into mSeSource, so mSeClip must hold at least as many entries
	/// as the value being played.
	/// </summary>
	public enum SE_INDEX
	{
		JAMMER_APPER,
		CRYSTAL_BREAK,
		SHAKE,
		NUMBER_EFECT,
		BUTTON_OK,
		CLEAR_STAR,
		STAR_GET_01,
		STAR_GET_02,
		STAR_GET_03,
		OBJ_DELETE_01,
		OBJ_DELETE_02,
		OBJ_DELETE_03,
		AREA01_DELETE,
		AREA02_DELETE,
		AREA03_DELETE,
		WARP,
		PACK_DEATH,
		PUCK_SHOT,
		PUCK_SHOT2,
		PACK_GO,
		PACK_APPER,
		PACK_CRASH,
		TITLE_LOGO,
		GAME_CLEAR,
		GAME_OVER,
		NEXT_TEXT,
		PACK_GOAL_TARGET,
		PACK_GOAL_ME,
	}

	public enum BGM_INDEX
	{
		TITLE,
		STASELE,
		MAIN_00,
		MAIN_01,
		MAIN_02,
		ENDLESS,
		MAX_NUM,
	}

	public	AudioClip[]		mSeClip;		// SE_INDEX 順
	public	AudioClip[]		mBgmClip;		// BGM_INDEX 順

	private	AudioSource[]	mSeSource;
	private	AudioSource[]	mBgmSource;

	private	static	readonly	string	PREF_SE_FLG		= "PREF_SE_FLG";
	private	static	readonly	string	PREF_BGM_FLG	= "PREF_BGM_FLG";

	public void Awake()
	{
		mSeSource	= new AudioSource[mSeClip.Length];
		for( int i = 0; i < mSeSource.Length; i++ )
		{
			// Separate sources let different effects overlap, while playing the same index again
			// restarts that one source.
			mSeSource[i]		= gameObject.AddComponent<AudioSource>();
			mSeSource[i].clip	= mSeClip[i];
		}
		mBgmSource	= new AudioSource[mBgmClip.Length];
		for( int i = 0; i < mBgmSource.Length; i++ )
		{
			mBgmSource[i]		= gameObject.AddComponent<AudioSource>();
			mBgmSource[i].clip	= mBgmClip[i];
		}
	}

	public void SePlay( SE_INDEX _index, bool _loop = false, float _delay = 0, float _volume = 1 )
	{
		if( !GetSeFlg() )
		{
			return;
		}
		mSeSource[(int)_index].loop		= _loop;
		mSeSource[(int)_index].volume	= _volume;
		mSeSource[(int)_index].PlayDelayed( _delay );
	}

	/// <summary>
	/// Leaves any other track playing; call BgmStop first to switch music.
	/// </summary>
	public void BgmPlay( BGM_INDEX _index, bool _loop, float _delay, float _volume )
	{
		if( !GetBgmFlg() )
		{
			return;
		}
		mBgmSource[(int)_index].loop	= _loop;
		mBgmSource[(int)_index].volume	= _volume;
		mBgmSource[(int)_index].PlayDelayed( _delay );
	}

	// MAX_NUM は全部止める
	public void BgmStop( BGM_INDEX _index )
	{
		for( int i = 0; i < mBgmSource.Length; i++ )
		{
			if( _index == BGM_INDEX.MAX_NUM || i == (int)_index )
			{
				mBgmSource[i].Stop();
			}
		}
	}

	public bool GetSeFlg()
	{
		return PlayerPrefs.GetInt( PREF_SE_FLG, 1 ) == 1;
	}

	public bool GetBgmFlg()
	{
		return PlayerPrefs.GetInt( PREF_BGM_FLG, 1 ) == 1;
	}

	public void ReverseSeFlg()
	{
		PlayerPrefs.SetInt( PREF_SE_FLG, GetSeFlg() ? 0 : 1 );
		PlayerPrefs.Save();
	}

	public void ReverseBgmFlg()
	{
		PlayerPrefs.SetInt( PREF_BGM_FLG, GetBgmFlg() ? 0 : 1 );
		PlayerPrefs.Save();
	}
}
