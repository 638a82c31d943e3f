/*
 * Game-wide settings read as static members: number formats, stage counts, camera sizes, physics
 * layers, tags, audio volume, ad save keys, and a check of the device language.
 */
using UnityEngine;

public class Define : MonoBehaviour {

	public static readonly string FORMAT_ZERO_1			= "{0:0}";
	/// <summary>
	/// Each format pads an integer with zeros to its width, so 5 with FORMAT_ZERO_3 gives "005".
	/// </summary>
	public static readonly string FORMAT_ZERO_2			= "{0:00}";
	public static readonly string FORMAT_ZERO_3			= "{0:000}";
	public static readonly string FORMAT_ZERO_4			= "{0:0000}";

	public static readonly int		AREA_NUM			= 3;
	public static readonly int		STAGE_NUM			= 30;

	public static readonly int		NEXT_OPEN_NEED_STAR	= 60;

	// カメラ
	public static readonly float	CAMERA_DEF_SIZE		= 60f;	// パック数に応じて可変
	public static readonly float	CAMERA_MAX_SIZE		= 5f;
	public static readonly float	CAMERA_MIN_SIZE		= 2.5f;

	// レイヤー
	public static readonly int	LAYER_OBJECT			= 11;
	/// <summary>
	/// Layer values are Unity layer indices and must stay within 0 to 31.
	/// </summary>
	public static readonly int	LAYER_MY_PACK			= 12;
	public static readonly int	LAYER_TARGET_PACK		= 13;
	public static readonly int	LAYER_NONINTERVENTION	= 14;
	public static readonly int	LAYER_BUMPER			= 15;
	public static readonly int	LAYER_STOCK_PACK		= 16;
	public static readonly int	LAYER_FIELD_MILLER		= 17;
	public static readonly int	LAYER_FIELD				= 18;

	// タグ
	public const string TAG_GOAL_CHECK		= "GoalCheck";
	/// <summary>
	/// Being const, these tag strings are copied into each caller at compile time, unlike the
	/// static readonly fields above.
	/// </summary>
	public const string TAG_STOCK_PACK		= "StockPack";
	public const string TAG_FIELD			= "Field";
	public const string TAG_SLOWDOWN_CHECK	= "SlowdownCheck";
	public const string TAG_TARGET_PACK		= "TargetPack";
	public const string TAG_FIELD_WALL		= "FieldWall";
	public const string TAG_BUMPER			= "Bumper";
	public const string TAG_MY_PACK			= "MyPack";
	public const string TAG_WARP_ZONE		= "WarpZone";
	public const string TAG_TUNNEL_CHECK	= "TunnelCheck";
	public const string TAG_JUMP			= "Jump";


	// オーディオ
	public const float	BGM_VOLUME			= 0.5f;


	public static int		REWARD_VIDEO_AD		= 100;
	public static string	TEXTURE_ENGLISH_NAME= "_english";
	public static bool IsEnglishLanguage()
	{
		// Only a system language of exactly Japanese gives false; every other value, including
		// Unknown, counts as English.
		string				pLanguage		= Application.systemLanguage.ToString();
		if( pLanguage != "Japanese")	return true;
		return false;
	}
	// 広告関連
	public const string MOVIE_AD_FLG			= "MOVIE_AD_FLG";
	public const string MOVIE_AD_SAVE_TIME		= "MOVIE_AD_SAVE_TIME";
	public const double MOVIE_TIME_SPAN			= 60.0f;

}
