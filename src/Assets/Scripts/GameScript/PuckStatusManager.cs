/*
 * Holds a fixed table of twelve puck stats, indexed by puck number, and remembers in PlayerPrefs
 * which puck is in use. GetPuckStatus() and CheckSpecialAbility look up the stored number in that
 * table, so every reader sees the puck last chosen through SetUsePuckNo.
 */
using UnityEngine;

//--------------------------------------------------------------------
// パックのステータス（12種類）
//---
// mSpeed：有効な引っ張りの長さ（640x1136 の画面単位）　mPower：質量　mStock：残機の追加
//--------------------------------------------------------------------
public class PuckStatusManager
{
	public enum SPECIAL_ABILITY
	{
		NONE,
		SPIN_SHOT_R,
		SPIN_SHOT_L,
		MINIMUM,
		MAXIMUM,
		INVALIDITY_WARP,
		BREAK_CLYSTAL,
		HEAL_STOCK,
		HEAL_STOCK_AND_SPIN_SHOT,
	}

	public class PUCK_STATUS
	{
		public	float			mSpeed;
		public	float			mPower;
		public	int				mStock;
		public	int				mPrice;
		public	SPECIAL_ABILITY	mAbility;

		public PUCK_STATUS( float _speed, float _power, int _stock, int _price, SPECIAL_ABILITY _ability )
		{
			mSpeed		= _speed;
			mPower		= _power;
			mStock		= _stock;
			mPrice		= _price;
			mAbility	= _ability;
		}
	}

	/// <summary>
	/// Every entry in the table lies inside these bounds: speeds 200 to 280, powers 0.9 to 1.8.
	/// </summary>
	public	const	float	PUCK_SPEED_MIN	= 180.0f;
	public	const	float	PUCK_SPEED_MAX	= 300.0f;
	public	const	float	PUCK_POWER_MIN	= 0.8f;
	public	const	float	PUCK_POWER_MAX	= 2.0f;

	// AbilityExplanationManager の説明文の順
	private	static	readonly	PUCK_STATUS[]	PUCK_STATUS_LIST	=
	{
		new PUCK_STATUS( 200.0f, 1.0f, 0,    0, SPECIAL_ABILITY.NONE ),
		new PUCK_STATUS( 240.0f, 1.3f, 1,  300, SPECIAL_ABILITY.NONE ),
		new PUCK_STATUS( 220.0f, 1.0f, 0,  500, SPECIAL_ABILITY.SPIN_SHOT_R ),
		new PUCK_STATUS( 220.0f, 1.0f, 0,  500, SPECIAL_ABILITY.SPIN_SHOT_L ),
		new PUCK_STATUS( 230.0f, 0.9f, 1,  700, SPECIAL_ABILITY.MINIMUM ),
		new PUCK_STATUS( 200.0f, 1.6f, 0,  700, SPECIAL_ABILITY.MAXIMUM ),
		new PUCK_STATUS( 240.0f, 1.2f, 1, 1000, SPECIAL_ABILITY.INVALIDITY_WARP ),
		new PUCK_STATUS( 260.0f, 1.1f, 1, 1200, SPECIAL_ABILITY.MINIMUM ),
		new PUCK_STATUS( 250.0f, 1.4f, 1, 1500, SPECIAL_ABILITY.BREAK_CLYSTAL ),
		new PUCK_STATUS( 250.0f, 1.3f, 1, 1500, SPECIAL_ABILITY.HEAL_STOCK ),
		new PUCK_STATUS( 280.0f, 1.8f, 2, 2000, SPECIAL_ABILITY.BREAK_CLYSTAL ),
		new PUCK_STATUS( 280.0f, 1.6f, 2, 2000, SPECIAL_ABILITY.HEAL_STOCK ),
	};

	private	static	readonly	string	PREF_USE_PUCK_NO	= "PREF_USE_PUCK_NO";

	public static PUCK_STATUS GetPuckStatus()
	{
		return GetPuckStatus( GetUsePuckNo() );
	}

	public static PUCK_STATUS GetPuckStatus( int _no )
	{
		// The number is used as an array index, so anything outside 0 to 11 throws
		// IndexOutOfRangeException.
		return PUCK_STATUS_LIST[_no];
	}

	public static int GetUsePuckNo()
	{
		return PlayerPrefs.GetInt( PREF_USE_PUCK_NO, 0 );
	}

	public static void SetUsePuckNo( int _no )
	{
		// Stores any number without checking its range or whether it is unlocked; GetPuckStatus()
		// then relies on it.
		PlayerPrefs.SetInt( PREF_USE_PUCK_NO, _no );
		PlayerPrefs.Save();
	}

	// 使用中のパックがその特殊能力を持っているか
	public static bool CheckSpecialAbility( SPECIAL_ABILITY _ability )
	{
		// Exact match only: MINIMUM is true for pucks 4 and 7, while SPIN_SHOT_R does not match
		// SPIN_SHOT_L or HEAL_STOCK_AND_SPIN_SHOT.
		return GetPuckStatus().mAbility == _ability;
	}
}
