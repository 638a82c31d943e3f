/*
 * Shows the goal cut-in text for the current area and fades it out. STATE_STRIKE_CUT_IN only sets
 * INIT; the next Update resets the text and fade timers, the Update after that spawns the area's
 * appear effect, expands the text, starts DirectionDeleteEffect's deletion coroutine and plays the
 * area sound. The fade armed there waits TEXT_EXPAND_TIME plus FADE_DELAY, then lowers alpha to
 * zero over FADE_TIME. In endless mode the area comes from Scene_Main.GetEndlessAreaNum, otherwise
 * from Main3DObjectManger.GetSelectAreaNo.
 */
using UnityEngine;

public class StrikeCutIn : SingletonCustom<StrikeCutIn> 
{
	public tk2dSpriteController	mCutInText;
	Vector3	mCutInTextDefPos;
	

	public float	TEXT_EXPAND_TIME	=	0.8f;	//文字フェードイン時間
	public float	FADE_DELAY			=	0.5f;	//文字展開終了時、次の文字フェード開始タイミング
	public float	FADE_TIME			=	0.5f;	//文字フェード時間
	
	Color	mFadeColor;
	bool	mChangeColorFlg;
	float	mChangeColorDelay;
	float	mChangeColorTime;
	
	[SerializeField] GameObject[]	mApperEffectPref;
	GameObject			mApperEffect;
	
	enum eDIRECTION_TYPE
	{
		NONE,
		
		INIT,
		DIRECTION,
	
	};
	eDIRECTION_TYPE	mDirectionState;
/*===========================================================================*/
	public void Awake ()
	{
		mFadeColor			=	Color.white;
		mFadeColor.a		=	1.0f;
		mChangeColorFlg		=	false;
		mDirectionState		=	eDIRECTION_TYPE.NONE;
	}
	public void Update ()
	{

		if( mChangeColorFlg )
		{
			// The delay is spent first; only then does mChangeColorTime count down.
			mChangeColorDelay	-=	Time.deltaTime;
			if( mChangeColorDelay <= 0.0f )
			{
				mChangeColorTime	-=	Time.deltaTime;
				
				if( mChangeColorTime <= 0.0f )
				{
					
					mCutInText.ColorA	=	0.0f;

					mChangeColorFlg		=	false;
				}
				else
				{
					// Alpha is the remaining share of FADE_TIME: 0.2 s left of 0.5 gives 0.4.
					mCutInText.ColorA	=	mChangeColorTime/FADE_TIME;
				}
			}
		}

		switch( mDirectionState )
		{
			case eDIRECTION_TYPE.NONE:
			
			break;
	
			case eDIRECTION_TYPE.INIT:
			
				StartStrikeCutInInit();
				mDirectionState	=	eDIRECTION_TYPE.DIRECTION;
			break;
			
			case eDIRECTION_TYPE.DIRECTION:
			
				StartStrikeCutIn();
				mDirectionState	=	eDIRECTION_TYPE.NONE;
			break;			
		}			
	}
	/// <summary>
	/// Calling this again mid-sequence restarts it from INIT on the next Update.
	/// </summary>
	public void STATE_STRIKE_CUT_IN ()
	{
		mDirectionState	=	eDIRECTION_TYPE.INIT;
	}

	public void StartStrikeCutInInit()
	{
		if( Scene_Main.mEndlessFlg )
		{
			// The area index is appended to the texture name, so area 1 selects pack_goal_text1.
			mCutInText.TextureName	=	"pack_goal_text"+Scene_Main.GetEndlessAreaNum();
		}
		else
		{
			mCutInText.TextureName	=	"pack_goal_text"+Main3DObjectManger.GetSelectAreaNo();
		}
		mCutInText.ColorA		=	1.0f;

		
		// The fade is armed here but mChangeColorFlg is set only in StartStrikeCutIn; with the
		// default 0.8 and 0.5 it starts 1.3 s after that.
		mChangeColorTime		=	FADE_TIME;
		mChangeColorDelay		=	TEXT_EXPAND_TIME + FADE_DELAY;
		
		
		mCutInText.transform.localScale	=	CalcManager.mVector3Zero;
		
		iTween.ScaleTo( mCutInText.gameObject, iTween.Hash( iTween.PARAM_LIST.X	,0
														,iTween.PARAM_LIST.Y		, 0
														,iTween.PARAM_LIST.TIME	, 0) );

	}

	public void StartStrikeCutIn()
	{
		// Removes the previous appear effect so repeated cut-ins keep only one.
		if( mApperEffect != null )
		{
			Destroy( mApperEffect );
		}

		
		if( Scene_Main.mEndlessFlg )
		{
			// The prefab's local position is added unrotated to this object's world position; the
			// area index must be within mApperEffectPref.
			mApperEffect			=	Instantiate( mApperEffectPref[Scene_Main.GetEndlessAreaNum()]
																,transform.position + mApperEffectPref[Scene_Main.GetEndlessAreaNum()].transform.localPosition
																,mApperEffectPref[Scene_Main.GetEndlessAreaNum()].transform.rotation ) as GameObject;

		}
		else
		{
			mApperEffect			=	Instantiate( mApperEffectPref[Main3DObjectManger.GetSelectAreaNo()]
																,transform.position + mApperEffectPref[Main3DObjectManger.GetSelectAreaNo()].transform.localPosition
																 ,mApperEffectPref[Main3DObjectManger.GetSelectAreaNo()].transform.rotation ) as GameObject;
		}
		
		mApperEffect.transform.parent	=	this.transform;


		
		mChangeColorFlg		=	true;


		iTween.ScaleTo( mCutInText.gameObject, iTween.Hash( iTween.PARAM_LIST.X	,1
														,iTween.PARAM_LIST.Y		, 1
														,iTween.PARAM_LIST.TIME	, TEXT_EXPAND_TIME ) );
		if( Scene_Main.mEndlessFlg )
		{
			// Uses the same delay as the text fade; the coroutine runs on this component, so
			// disabling or destroying this object stops it.
			StartCoroutine( SingletonCustom<DirectionDeleteEffect>.Instance._StartDeleteEffect( Scene_Main.GetEndlessAreaNum(), TEXT_EXPAND_TIME+FADE_DELAY ) );
		}
		else
		{
			StartCoroutine( SingletonCustom<DirectionDeleteEffect>.Instance._StartDeleteEffect( Main3DObjectManger.GetSelectAreaNo(), TEXT_EXPAND_TIME+FADE_DELAY ) );
		}
		
		
		
		
		if( Scene_Main.mEndlessFlg )
		{
			// Area 0 and any unmatched area number both use AREA01_DELETE.
			switch( Scene_Main.GetEndlessAreaNum() )
			{
				case 0:
				default:
			
					SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.AREA01_DELETE, false, 0.0f, 1.0f);
			
				break;
			
			
				case 1:
			
					SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.AREA02_DELETE, false, 0.0f, 1.0f);
			
				break;
			
			
				case 2:
			
					SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.AREA03_DELETE, false, 0.0f, 1.0f);
			
				break;
			}		
		}
		else
		{
			switch( Main3DObjectManger.GetSelectAreaNo() )
			{
				case 0:
				default:
			
					SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.AREA01_DELETE, false, 0.0f, 1.0f);
			
				break;
			
			
				case 1:
			
					SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.AREA02_DELETE, false, 0.0f, 1.0f);
			
				break;
			
			
				case 2:
			
					SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.AREA03_DELETE, false, 0.0f, 1.0f);
			
				break;
			}			
		}

	}
}
