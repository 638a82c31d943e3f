/*
 * Drives a bumper that flings any rigidbody hitting it directly away from the bumper at a fixed
 * speed, then pulses its mesh. A hit sets mScaleFlg, and Update then grows mScaleTime up to
 * SCALE_TIME and shrinks it back to zero. The mesh scale follows mScaleTime. Start spawns appear
 * and delete effects at 1.3 times their size.
 */
using UnityEngine;
using System.Collections;

public class MainObjectBumper : MainObjectBase
{
	public GameObject mMesh;
	float mScaleTime;
	bool mScaleFlg;
	Vector3 mObjScale;
	Vector3 mObjDefScale;
	float BUMPER_POWER = 15.0f;
	float SCALE_TIME = 0.2f;
	float EFFECT_SCALE = 0.2f;

	// Use this for initialization
	void Start ()
	{
		mScaleTime = 0f;
		mMesh.renderer.material = mMaterial;
		mApperEffect = (ParticleSystem)Instantiate( mApperEffectPref, transform.position, mApperEffectPref.transform.rotation );
		mApperEffect.startSize *= 1.3f;
		mApperEffect.Play();
		mApperEffect.transform.parent = transform;
		if( mDeleteEffectPref != null )
		{
			mDeleteEffect = (ObjDeleteEffect)Instantiate( mDeleteEffectPref, transform.position, mDeleteEffectPref.transform.rotation );
			mDeleteEffect.transform.parent = MainPuckManager.Instance.transform;
			mDeleteEffect.SetEffectMag( 1.3f );
		}

		StartCoroutine(_ApperMesh( mApperEffect.duration * 1.2f ));
		mObjDefScale = mMesh.transform.localScale;
	}

	IEnumerator _ApperMesh(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		mMesh.renderer.enabled = true;
	}

	// Update is called once per frame
	void Update ()
	{
		base.Update();
		if (mScaleFlg)
		{
			mScaleTime += Time.deltaTime;
			if (mScaleTime > SCALE_TIME)
			{
				mScaleTime = SCALE_TIME;
				mScaleFlg = false;
			}
		}
		else if (mScaleTime > 0)
		{
			mScaleTime -= Time.deltaTime;
			if (mScaleTime < 0)
			{
				mScaleTime = 0;
			}
		}

		// The scale runs from the default at mScaleTime 0 to 1.2 times the default at SCALE_TIME.
		// At 0.1 s it is 1 + 0.2 × 0.5 = 1.1 times the default.
		mObjScale = mObjDefScale * (1.0f + EFFECT_SCALE * (mScaleTime / SCALE_TIME));
		mMesh.transform.localScale = mObjScale;
	}

	void OnCollisionEnter( Collision collison )
	{
		if( collison.rigidbody != null )
		{
			// Negating the vector that points toward the bumper gives a direction away from it.
			// Zeroing y afterwards keeps the push horizontal, so the horizontal speed is at most
			// 15.
			collison.rigidbody.velocity = Vector3.Normalize( transform.position - collison.transform.position ) * -BUMPER_POWER;
			CalcManager.mCalcVector3 = collison.rigidbody.velocity;
			CalcManager.mCalcVector3.y = 0.0f;
			collison.rigidbody.velocity = CalcManager.mCalcVector3;
			collison.rigidbody.angularVelocity = collison.rigidbody.velocity;
			mMesh.transform.localScale = mObjDefScale;
			mScaleTime = 0f;
			mScaleFlg = true;
		}
	}
}
