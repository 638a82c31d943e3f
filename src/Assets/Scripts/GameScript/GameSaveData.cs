/*
 * Static wrappers over Unity's PlayerPrefs that keep stage ranks, the point balance, endless and
 * mission counters, unlocked pucks and one-off flags. Each value sits under a fixed key or under a
 * prefix joined with numbers. Every write goes through SetInt, and every read gives a default, so
 * a key never written reads as the fresh-install value. The trophy checks gather a count and pass
 * it to CheckTorophy, which unlocks achievements through GoogleManager.instance.
 */
using UnityEngine;

//--------------------------------------------------------------------
// セーブデータ（PlayerPrefs）
//--------------------------------------------------------------------
public class GameSaveData
{
	public	const	int		ENDLESS_DATA_LEADER_BOARD_NO	= 0;

	private	static	readonly	string	PREF_STAGE_DATA			= "PREF_STAGE_DATA_";
	private	static	readonly	string	PREF_PUCK_POINT			= "PREF_PUCK_POINT";
	private	static	readonly	string	PREF_SEND_REVIEW		= "PREF_SEND_REVIEW";
	private	static	readonly	string	PREF_ENDLESS_NOW		= "PREF_ENDLESS_NOW";
	private	static	readonly	string	PREF_ENDLESS_CLEAR		= "PREF_ENDLESS_CLEAR";
	private	static	readonly	string	PREF_ENDLESS_PLAY_NUM	= "PREF_ENDLESS_PLAY_NUM";
	private	static	readonly	string	PREF_ENDLESS_HELP		= "PREF_ENDLESS_HELP";
	private	static	readonly	string	PREF_MISSION_PLAY_NUM	= "PREF_MISSION_PLAY_NUM";
	private	static	readonly	string	PREF_PUCK_UNLOCK		= "PREF_PUCK_UNLOCK_";
	private	static	readonly	string	PREF_FIRST_STARTING		= "PREF_FIRST_STARTING";

	// トロフィー（実績）の条件
	private	static	readonly	int[]	TROPHY_TOTAL_STAR		= { 30, 90, 180, 270 };
	private	static	readonly	int[]	TROPHY_MISSION_PLAY_NUM	= { 10, 50, 100 };
	private	static	readonly	int[]	TROPHY_ENDLESS_CLEAR	= { 10, 30, 50 };
	private	static	readonly	int[]	TROPHY_ENDLESS_PLAY_NUM	= { 10, 50, 100 };

	/// <summary>
	/// Saving after each write puts the value on disk at once instead of waiting for Unity's save
	/// on a normal quit, so progress survives the app being killed.
	/// </summary>
	private static void SetInt( string _key, int _value )
	{
		PlayerPrefs.SetInt( _key, _value );
		PlayerPrefs.Save();
	}

	//----------------------------------------
	// ステージ（-1：未クリア　0～3：星の数）
	//----------------------------------------
	public static int LoadStageData( int _areaNo, int _stageNo )
	{
		// Key example: area 1, stage 4 reads PREF_STAGE_DATA_1_4; the -1 default marks a stage
		// never saved.
		return PlayerPrefs.GetInt( PREF_STAGE_DATA + _areaNo + "_" + _stageNo, -1 );
	}

	/// <summary>
	/// Overwrites whatever rank is stored, so keeping the best result is up to the caller.
	/// </summary>
	public static void SaveMapData( int _areaNo, int _stageNo, int _rank )
	{
		SetInt( PREF_STAGE_DATA + _areaNo + "_" + _stageNo, _rank );
	}

	//----------------------------------------
	// ポイント（SP）
	//----------------------------------------
	public static int GetPuckPoint()
	{
		return PlayerPrefs.GetInt( PREF_PUCK_POINT, 0 );
	}

	public static void AddPuckPoint( int _point )
	{
		SetInt( PREF_PUCK_POINT, GetPuckPoint() + _point );
	}

	public static void ReducePuckPoint( int _point )
	{
		// Subtracts with no floor, so the balance can go below zero if the caller has not checked
		// GetPuckPoint first.
		SetInt( PREF_PUCK_POINT, GetPuckPoint() - _point );
	}

	//----------------------------------------
	// レビュー
	//----------------------------------------
	public static void SendReview()
	{
		SetInt( PREF_SEND_REVIEW, 1 );
	}

	public static bool IsSendReview()
	{
		return PlayerPrefs.GetInt( PREF_SEND_REVIEW, 0 ) == 1;
	}

	//----------------------------------------
	// エンドレス
	//----------------------------------------
	public static int LoadEndlessNowData()
	{
		return PlayerPrefs.GetInt( PREF_ENDLESS_NOW, 0 );
	}

	public static void SaveEndlessNowData( int _stageNum )
	{
		SetInt( PREF_ENDLESS_NOW, _stageNum );
	}

	public static int LoadEndlessClearData()
	{
		return PlayerPrefs.GetInt( PREF_ENDLESS_CLEAR, 0 );
	}

	public static void SaveEndlessClearData( int _stageNum )
	{
		SetInt( PREF_ENDLESS_CLEAR, _stageNum );
	}

	public static void AddEndlessPlayNum()
	{
		SetInt( PREF_ENDLESS_PLAY_NUM, GetEndlessPlayNum() + 1 );
	}

	public static int GetEndlessPlayNum()
	{
		return PlayerPrefs.GetInt( PREF_ENDLESS_PLAY_NUM, 0 );
	}

	public static bool IsAlreadyShowEndlessHelp()
	{
		return PlayerPrefs.GetInt( PREF_ENDLESS_HELP, 0 ) == 1;
	}

	public static void ShowEndlessHelp()
	{
		SetInt( PREF_ENDLESS_HELP, 1 );
	}

	//----------------------------------------
	// ミッション（ステージモード）
	//----------------------------------------
	public static void AddMissionPlayNum()
	{
		SetInt( PREF_MISSION_PLAY_NUM, GetMissionPlayNum() + 1 );
	}

	public static int GetMissionPlayNum()
	{
		return PlayerPrefs.GetInt( PREF_MISSION_PLAY_NUM, 0 );
	}

	//----------------------------------------
	// パック（0番は最初から持っている）
	//----------------------------------------
	public static bool IsPuckUnlock( int _no )
	{
		// Puck 0 counts as unlocked without any stored key; any other number needs
		// PREF_PUCK_UNLOCK_ plus that number set to 1.
		return _no == 0 || PlayerPrefs.GetInt( PREF_PUCK_UNLOCK + _no, 0 ) == 1;
	}

	public static void OpenPuck( int _no )
	{
		SetInt( PREF_PUCK_UNLOCK + _no, 1 );
	}

	//----------------------------------------
	// 初回起動
	//----------------------------------------
	public static bool IsFirstStarting()
	{
		// Defaults to 1, so a fresh install reads as a first start until FirstStarting stores 0.
		return PlayerPrefs.GetInt( PREF_FIRST_STARTING, 1 ) == 1;
	}

	public static void FirstStarting()
	{
		SetInt( PREF_FIRST_STARTING, 0 );
	}

	//----------------------------------------
	// トロフィー
	//----------------------------------------
	public static void CheckTorophyTotalStar()
	{
		int total = 0;
		// Walks every area and stage with one flat index: if STAGE_NUM were 5, i = 7 would read
		// area 1, stage 2.
		for( int i = 0; i < Define.AREA_NUM * Define.STAGE_NUM; i++ )
		{
			// Max with 0 turns the -1 of an uncleared stage into 0 so it does not lower the total.
			total += System.Math.Max( 0, LoadStageData( i / Define.STAGE_NUM, i % Define.STAGE_NUM ) );
		}
		CheckTorophy( "TOTAL_STAR_", TROPHY_TOTAL_STAR, total );
	}

	public static void CheckTorophyMissionPlayNum( int _num )
	{
		CheckTorophy( "MISSION_PLAY_", TROPHY_MISSION_PLAY_NUM, _num );
	}

	public static void CheckTorophyEndlessClearNum( int _num )
	{
		CheckTorophy( "ENDLESS_CLEAR_", TROPHY_ENDLESS_CLEAR, _num );
	}

	public static void CheckTorophyEndlessPlayNum( int _num )
	{
		CheckTorophy( "ENDLESS_PLAY_", TROPHY_ENDLESS_PLAY_NUM, _num );
	}

	private static void CheckTorophy( string _name, int[] _border, int _num )
	{
		for( int i = 0; i < _border.Length; i++ )
		{
			// Every threshold already met unlocks again on each call, not only the newest one: a
			// total of 95 stars sends TOTAL_STAR_30 and TOTAL_STAR_90.
			if( _num >= _border[i] )
			{
				GoogleManager.instance.UnlockAchivement( _name + _border[i] );
			}
		}
	}
}
