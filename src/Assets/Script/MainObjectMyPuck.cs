/*
 * Controls the puck as a state machine. Init hides the puck and stores its start pose and scale.
 * STATE_APPER tweens a spawn effect down onto the puck, reveals it, and then leaves it in standby.
 * STATE_STOP_CHECK watches it each frame until it stops or falls, then hides it, resets it to the
 * start pose and marks it dead. Death forces the same end from outside.
 */
using UnityEngine;
using System.Collections;

public class MainObjectMyPuck : StateBaseClass
{
	Vector3 mDefPos;
	Quaternion mDefRot;
	public ParticleSystem mCrashEffect;
	public ParticleSystem mCrashWaveEffect;
	public ParticleSystem mContactEffect;
	public ParticleSystem mDeathEffect;
	bool mDreathFlg;
	public MeshCollider mCollider;
	public ParticleSystem mApperEffect;
	public GameObject mApperBulletEffectPref;
	GameObject mApperBulletEffect;
	Vector3 mApperBulletEffectDefPos;
	public ParticleSystem mAfterEffect;
	Vector3 mDefScale;

	float STOP_SPEED = 0.1f;
	float STOP_POS_Y = 0.1f;
	float DEATH_INTERVAL = 2.0f;
	float STANDBY_DERAY = 1f;
	float APPER_TIME = 0.3f;
	
	public override void Init()
	{
		mDefPos = transform.position;
		mDefRot = transform.rotation;
		mDreathFlg = false;
		gameObject.renderer.enabled = mCollider.enabled = false;
		gameObject.rigidbody.isKinematic = true;
		mApperBulletEffectDefPos = mApperBulletEffectPref.transform.position;
		// These effects are moved under the manager, so returning the puck to its start pose does
		// not drag them along.
		mCrashWaveEffect.transform.parent = MainPuckManager.Instance.transform;
		mDeathEffect.transform.parent = MainPuckManager.Instance.transform;
		mDefScale = gameObject.transform.localScale;
		// MAXIMUM is checked last, so with both abilities the scale ends at 1.2.
		if( PuckStatusManager.CheckSpecialAbility( PuckStatusManager.SPECIAL_ABILITY.MINIMUM ) )
		{
			mDefScale.x = mDefScale.y = mDefScale.z = 0.85f;
		}
		if( PuckStatusManager.CheckSpecialAbility( PuckStatusManager.SPECIAL_ABILITY.MAXIMUM ) )
		{
			mDefScale.x = mDefScale.y = mDefScale.z = 1.2f;
		}

	}

	public void STATE_APPER( float _waitTime = 0 )
	{
		SetState(StateApperInit, StateApper);
		mIntervalTime = _waitTime;
		mDreathFlg = false;
	}

	void StateApperInit()
	{
		StartCoroutine( ApperPuck( APPER_TIME ) );
		// The effect starts at the prefab's stored position and moves to the puck's height over
		// APPER_TIME. It arrives just as ApperPuck reveals the puck.
		mApperBulletEffect = (GameObject)Instantiate(mApperBulletEffectPref, mApperBulletEffectDefPos, mApperBulletEffectPref.transform.rotation);
		mApperBulletEffect.transform.parent = transform;
		mApperBulletEffect.SetActive(true);

		iTween.MoveTo( mApperBulletEffect, iTween.Hash(
			iTween.PARAM_LIST.Y, transform.position.y
			, iTween.PARAM_LIST.TIME, APPER_TIME
			));

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.PACK_APPER, false, 0f, 1.0f);
	}

	void StateApper()
	{
		// Standby begins one second after the appear state began, which is 0.7 s after the puck
		// becomes visible.
		if( mStateTime > STANDBY_DERAY )
		{
			SetState(StateStandbyInit, StateStandby);
		}
	}

	public IEnumerator ApperPuck(float _waitTime = 0)
	{
		yield return new WaitForSeconds (_waitTime);
		transform.localScale = mDefScale;
		gameObject.renderer.enabled = mCollider.enabled = true;
		mApperEffect.Play ();
	}

	public void STATE_STOP_CHECK()
	{
		SetState(StateStopCheck, true);
	}

	void StateStopCheck()
	{
		// A speed of 0.1 or less counts as stopped and ends the run with the death effect and
		// sound.
		if ( CalcManager.Length (CalcManager.mVector3Zero, gameObject.rigidbody.velocity) <= STOP_SPEED ) {
			mDeathEffect.transform.position = transform.position;
			mDeathEffect.Play ();
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.PACK_DEATH, false, 0f, 1f);
			mAfterEffect.Stop ();
			mIntervalTime = DEATH_INTERVAL;

			gameObject.renderer.enabled = mCollider.enabled = false;
			gameObject.rigidbody.isKinematic = true;
			gameObject.collider.isTrigger = true;
			SetState(StateDeathInit, StateDeath);
		} else {
			if( !mAfterEffect.isPlaying )
			{
				mAfterEffect.Play ();
				mAfterEffect.loop = true;
			}
			// Trail emission tracks speed, so 5 units/s gives a rate of 10.
			mAfterEffect.emissionRate = CalcManager.Length( CalcManager.mVector3Zero,gameObject.rigidbody.velocity) * 2.0f;
		}
		// Dropping 0.1 below the start height also ends the run, but without the death effect or
		// sound.
		if ( transform.position.y <= mDefPos.y - STOP_POS_Y)
		{
			gameObject.renderer.enabled = mCollider.enabled = false;
			gameObject.rigidbody.isKinematic = true;
			gameObject.collider.isTrigger = true;
			mAfterEffect.Stop ();
			mIntervalTime = DEATH_INTERVAL;
			SetState(StateDeathInit, StateDeath);
		}
	}

	void StateDeathInit()
	{
		mDreathFlg = true;
		ResetPuck ();
	}

	void StateDeath()
	{
	}
	
	void StateStandbyInit()
	{
		// Clearing the trigger lets the puck collide physically again after the death paths set
		// it.
		gameObject.collider.isTrigger = false;
	}

	void StateStandby()
	{
	}

	public bool IsStandby()
	{
		// Compares the current update delegate, so this is true only while StateStandby is
		// running.
		return GetState () == StateStandby;
	}

	public bool IsDeath()
	{
		return mDreathFlg;
	}

	void ResetPuck()
	{
		transform.rotation = mDefRot;
		transform.position = mDefPos;
	}

	void OnCollisionEnter( Collision col )
	{
		if( col.gameObject.tag == "Field" )
		{
			return;
		}

		// Contacts with Field are ignored. A wave that is already playing is not moved or
		// restarted, so overlapping hits give one wave and one sound.
		if( !mCrashWaveEffect.isPlaying )
		{
			mCrashWaveEffect.transform.position = col.contacts[0].point;
			mCrashWaveEffect.Play();
			
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.PACK_CRASH, false, 0f, 1.0f);
		}
	}

	void OnCollisionExit( Collision col )
	{
		if( col.gameObject.tag == "Field" )
		{
			return;
		}
	}

	public void Death()
	{
		mDeathEffect.transform.position = transform.position;
		mDeathEffect.Play ();
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.PACK_DEATH, false, 0f, 1f);
		mAfterEffect.Stop ();
		mIntervalTime = DEATH_INTERVAL;
		
		gameObject.renderer.enabled = mCollider.enabled = false;
		gameObject.rigidbody.isKinematic = true;
		gameObject.collider.isTrigger = true;
		SetState(StateDeathInit, StateDeath);
	}
}
