/*
 * Holds inspector-edited stage layouts for three areas and returns one by area and stage index.
 */
using UnityEngine;

public class MainStageData : MonoBehaviour 
{

	public	enum	OBJECT_TYPE
	{
		POLE,
		BREAK,
		BREAK_BIG,
		BUMPER,
		BOX,
		JUMP,
		SIDE_LEFT,
		SIDE_RIGHT,
		ROLE_TWO,
		ROLE_THREE,
		ROLE_FOUR,
		TUNNEL
	};

	/// <summary>
	/// Serializable lets the inspector show and save these nested classes inside the stage arrays.
	/// </summary>
	[System.Serializable]
	public class	CREATE_OBJ_DATE
	{
		public	OBJECT_TYPE	mType;
		public	Vector3		mCreatePos;
		public	Vector3		mMoveDir;
	}

	[System.Serializable]
	public class	CREATE_WARP_DATE
	{
		public	Vector3		mCreatePosStart;
		public	Vector3		mCreatePosEnd;
		public	Vector3		mMoveDirStart;
		public	Vector3		mMoveDirEnd;
	}

	[System.Serializable]
	public	class	STAGE_DATE
	{
		public	int				mFieldAddNum;
		public	Vector3[]		mTargetPos;
		public	CREATE_OBJ_DATE[]	mCreateObjData;
		public	CREATE_WARP_DATE[]	mWarpZone;
		public	float[]			mFieldLeftSidePos;
		public	float[]			mFieldRightSidePos;
		
	}
	
	STAGE_DATE[]	mStateData;
	/// <summary>
	/// The initializer only gives the default length Define.STAGE_NUM; values saved in the
	/// inspector replace it.
	/// </summary>
	public	STAGE_DATE[]	mStateData01	=	new STAGE_DATE[Define.STAGE_NUM];
	public	STAGE_DATE[]	mStateData02	=	new STAGE_DATE[Define.STAGE_NUM];
	public	STAGE_DATE[]	mStateData03	=	new STAGE_DATE[Define.STAGE_NUM];
	
	
	/// <summary>
	/// Areas 0 to 2 pick their own array and any other area falls back to area 0 stage 0; _stageNo
	/// must be within the chosen array.
	/// </summary>
	public STAGE_DATE	GetStageData( int _areaNo, int _stageNo )
	{
		switch( _areaNo )
		{
			case 0:
			
				return	mStateData01[_stageNo];
			
		
			case 1:
			
				return	mStateData02[_stageNo];
			
		
			case 2:
			
				return	mStateData03[_stageNo];
			
		
		
			default:

				return	mStateData01[0];
			

		}
	}
}
