/*
 * A state-driven puck: Init enters an appear state, which switches to StateStopCheck after
 * APPER_TIME. StateStopCheck tracks stopping, drives a speed-scaled trail and moves to StateDeath
 * once the puck falls STOP_POS_Y below its start. STATE_STRIKE with SetVelocity launches it, and
 * collisions play crash effects or park it at a GoalCheck.
 */
using UnityEngine;
using System.Collections;

public class MainObjectTargetPuck : StateBaseClass
{
	Vector3 mDefPos;
	bool mStopFlg;
	bool mDeathFlg;
	public ParticleSystem mCrashEffect;
	public ParticleSystem mCrashWaveEffect;
	public ParticleSystem mContactEffect;
	public ParticleSystem mApperEffect;
	public GameObject mApperBulletEffect;
	public ParticleSystem mAfterEffect;
	Vector3 mVelocity;
	bool mGoalFlg;

	/// <summary>
	/// Speed at or below 0.1 counts as stopped.
	/// </summary>
	float STOP_SPEED = 0.1f;
	float STOP_POS_Y = 2.0f;
	float APPER_TIME = 0.3f;

	public override void Init()
	{
		// Start position, the reference for the fall-death height.
		mDefPos = transform.position;
		mStopFlg = true;
		SetState( StateApperInit, StateApper);
		// Reparented to the manager so the wave effect is not under the puck's transform.
		mCrashWaveEffect.transform.parent = MainPuckManager.Instance.transform;
	}

	void StateApperInit()
	{
		StartCoroutine( ApperPuck( APPER_TIME ) );
		mApperBulletEffect.SetActive( true );
		
		// The bullet effect travels to the puck's height over the same 0.3 s the puck stays
		// hidden.
		iTween.MoveTo( mApperBulletEffect, iTween.Hash(
			iTween.PARAM_LIST.Y, transform.position.y
			, iTween.PARAM_LIST.TIME, APPER_TIME
			) );

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.PACK_APPER, false, 0f, 1.0f);
	}

	void StateApper()
	{
		// Runs from StateStopCheck, so StateStrike is entered only through STATE_STRIKE.
		if( mStateTime > APPER_TIME )
		{
			SetState(StateStopCheck, true);
		}
	}

	public IEnumerator ApperPuck(float _waitTime = 0)
	{
		yield return new WaitForSeconds (_waitTime);
		gameObject.renderer.enabled = true;
		mApperEffect.Play ();
	}

	void StateStopCheck()
	{
		if ( CalcManager.Length(CalcManager.mVector3Zero, gameObject.rigidbody.velocity) <= STOP_SPEED ) {
			// On the first stopped check after moving, the scale resets to 1.
			if( !mStopFlg )
			{
				CalcManager.mCalcVector3.x = CalcManager.mCalcVector3.y = CalcManager.mCalcVector3.z = 1.0f;
				transform.localScale = CalcManager.mCalcVector3;
			}
			mStopFlg = true;
			mAfterEffect.Stop ();
		} else {
			mStopFlg = false;
			if( !mAfterEffect.isPlaying )
			{
				mAfterEffect.Play ();
				mAfterEffect.loop = true;
			}
			// Trail density follows speed: at 5 units/s the rate is 10.
			mAfterEffect.emissionRate = CalcManager.Length( CalcManager.mVector3Zero,gameObject.rigidbody.velocity) * 2.0f;
		}
		// With a start at y = 3 this fires at y ≤ 1.
		if ( transform.position.y <= mDefPos.y - STOP_POS_Y)
		{
			mAfterEffect.Stop ();
			SetState(StateDeath, true);
		}
	}

	public void ResetScale()
	{
		CalcManager.mCalcVector3.x = CalcManager.mCalcVector3.y = CalcManager.mCalcVector3.z = 1.0f;
		transform.localScale = CalcManager.mCalcVector3;
	}

	void StateStrike()
	{
		// Reapplies the stored velocity on each run of this state, so SetVelocity should precede
		// STATE_STRIKE.
		gameObject.rigidbody.velocity = mVelocity;
	}

	void StateStop()
	{
	}

	void StateDeathInit()
	{
	}

	void StateDeath()
	{
	}

	public bool IsStop()
	{
		return mStopFlg;
	}

	public bool IsDeath()
	{
		return GetState() == StateDeath;
	}

	public bool IsStrike()
	{
		return GetState() == StateStrike;
	}

	public void STATE_STRIKE()
	{
		// Set here and never cleared in this class.
		mGoalFlg = true;
		SetState(StateStrike, true);
	}

	public void SetVelocity( Vector3 _velocity )
	{
		mVelocity = _velocity;
	}

	void OnCollisionEnter( Collision _collision )
	{
		if (_collision.gameObject.tag == "Field")
		{
			return;
		}
		// A GoalCheck contact disables the collider and sleeps the body to hold the puck in place.
		if( _collision.gameObject.tag == "GoalCheck" )
		{
			gameObject.collider.enabled = false;
			gameObject.rigidbody.Sleep();
		}
		else if( !mCrashWaveEffect.isPlaying )
		{
			// Skipped while the wave still plays, so rapid hits do not restart it.
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.PACK_CRASH, false, 0f, 1.0f);
			mCrashWaveEffect.transform.position = _collision.contacts[0].point;
			mCrashWaveEffect.Play();
		}
	}

	void OnCollisionExit( Collision _collision )
	{
		if (_collision.gameObject.tag == "Field")
		{
			return;
		}
	}

	public bool GetGoalFlg()
	{
		return mGoalFlg;
	}
}
