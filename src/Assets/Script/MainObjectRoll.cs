/*
 * Gives the object and every renderer in mRollObj the shared material. They are enabled together
 * once the appear effect has run 1.2 times its duration.
 */
using UnityEngine;
using System.Collections;

public class MainObjectRoll : MainObjectBase
{
	public Renderer[] mRollObj;
	public Transform mRollCenter;
	Vector3 mDefPos;
	
	// Use this for initialization
	void Start ()
	{
		gameObject.renderer.material = mMaterial;
		for (int i = 0; i < mRollObj.Length; ++i) {
			mRollObj [i].renderer.material = mMaterial;
		}
		mApperEffect = (ParticleSystem)Instantiate( mApperEffectPref, transform.position, mApperEffectPref.transform.rotation );
		// The appear effect is enlarged by 2.5, the same factor later passed to the delete effect,
		// so both effects share one size.
		mApperEffect.startSize *= 2.5f;
		mApperEffect.Play();
		mApperEffect.transform.parent = transform;
		
		StartCoroutine(_ApperMesh( mApperEffect.duration * 1.2f ));
		if( mDeleteEffectPref != null )
		{
			mDeleteEffect = (ObjDeleteEffect)Instantiate( mDeleteEffectPref, transform.position, mDeleteEffectPref.transform.rotation );
			mDeleteEffect.transform.parent = MainPuckManager.Instance.transform;
			mDeleteEffect.SetEffectMag( 2.5f );
		}
	}
	
	IEnumerator _ApperMesh(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		gameObject.renderer.enabled = true;
		for ( int i = 0 ; i < mRollObj.Length ; ++i)
		{
			mRollObj[i].enabled = true;
		}
	}
}
