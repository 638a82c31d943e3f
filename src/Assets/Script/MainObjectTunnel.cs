/*
 * Applies the shared material and spawns appear and optional delete effects, both enlarged by 3.5.
 * It reveals the renderer once the appear effect has run 1.2 times its duration.
 */
using UnityEngine;
using System.Collections;

public class MainObjectTunnel : MainObjectBase
{
	// Use this for initialization
	void Start ()
	{
		gameObject.renderer.material = mMaterial;
		mApperEffect = (ParticleSystem)Instantiate( mApperEffectPref, transform.position, mApperEffectPref.transform.rotation );
		mApperEffect.startSize *= 3.5f;
		mApperEffect.Play();
		mApperEffect.transform.parent = transform;
		// The wait reads duration from the spawned effect, and the startSize change does not alter
		// that duration.
		StartCoroutine(_ApperMesh( mApperEffect.duration * 1.2f ));
		if( mDeleteEffectPref != null )
		{
			mDeleteEffect = (ObjDeleteEffect)Instantiate( mDeleteEffectPref, transform.position, mDeleteEffectPref.transform.rotation );
			mDeleteEffect.transform.parent = MainPuckManager.Instance.transform;
			mDeleteEffect.SetEffectMag( 3.5f );
		}
	}

	IEnumerator _ApperMesh(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		gameObject.renderer.enabled = true;
	}
}
