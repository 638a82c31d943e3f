/*
 * Gives the object the shared material, spawns the appear effect under itself and an optional
 * delete effect under the puck manager, and makes its renderer visible once the appear effect has
 * run 1.2 times its duration.
 */
using UnityEngine;
using System.Collections;

public class MainObjectPole : MainObjectBase
{
	// Use this for initialization
	void Start ()
	{
		gameObject.renderer.material = mMaterial;
		mApperEffect = (ParticleSystem)Instantiate( mApperEffectPref, transform.position, mApperEffectPref.transform.rotation );
		mApperEffect.Play();
		mApperEffect.transform.parent = transform;
		if( mDeleteEffectPref != null )
		{
			mDeleteEffect = (ObjDeleteEffect)Instantiate( mDeleteEffectPref, transform.position, mDeleteEffectPref.transform.rotation );
			mDeleteEffect.transform.parent = MainPuckManager.Instance.transform;
		}

		StartCoroutine(_ApperMesh( mApperEffect.duration * 1.2f ));
	}

	IEnumerator _ApperMesh(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		gameObject.renderer.enabled = true;
	}
}
