/*
 * Runs a breakable object through the steps in mBreakFlg. The first collision swaps the intact
 * mObject[0] for mObject[1], and the end of that contact turns the collider into a trigger. The
 * next trigger entry hides both meshes, plays the break effect and sound, and schedules the
 * object's removal. Start also spawns the appear effect and reveals the mesh after 1.2 effect
 * durations.
 */
using UnityEngine;
using System.Collections;

public class MainObjectBreak : MainObjectBase
{
	public MeshCollider mCollider;
	public GameObject[] mObject;
	public ParticleSystem mBreakEffect;
	int mBreakFlg;
	public Material[] mBreakEffectMaterials;

	public void Start ()
	{
		for( int i = 0; i < mObject.Length; i++)
		{
			mObject[i].renderer.material = mMaterial;
		}

		// IndexOf > 0 matches a suffix only when it appears after the first character. A name with
		// none of the three suffixes leaves the break effect's material unchanged.
		if( mMaterial.name.IndexOf( "_0" ) > 0 )
		{
			mBreakEffect.renderer.material = mBreakEffectMaterials[0];
		}
		else if( mMaterial.name.IndexOf( "_1" ) > 0 )
		{
			mBreakEffect.renderer.material = mBreakEffectMaterials[1];
		}
		else if( mMaterial.name.IndexOf( "_2" ) > 0 )
		{
			mBreakEffect.renderer.material = mBreakEffectMaterials[2];
		}


		mBreakFlg = 0;
		mApperEffect = (ParticleSystem)Instantiate( mApperEffectPref, transform.position, mApperEffectPref.transform.rotation );
		mApperEffect.Play();
		mApperEffect.transform.parent = transform;
		if( mDeleteEffectPref != null )
		{
			mDeleteEffect = (ObjDeleteEffect)Instantiate( mDeleteEffectPref, transform.position, mDeleteEffectPref.transform.rotation );
			mDeleteEffect.transform.parent = MainPuckManager.Instance.transform;
		}

		StartCoroutine(_ApperMesh( mApperEffect.duration * 1.2f ));

		// With this ability the object starts at step 2 as a trigger, so the first touch breaks it
		// at once.
		if( PuckStatusManager.CheckSpecialAbility( PuckStatusManager.SPECIAL_ABILITY.BREAK_CLYSTAL ) )
		{
			mCollider.isTrigger = true;
			mBreakFlg = 2;
		}
	}

	IEnumerator _ApperMesh(float _waitTime)
	{
		yield return new WaitForSeconds(_waitTime);
		mObject[0].renderer.enabled = true;
	}

	public void OnCollisionEnter()
	{
		if( mBreakFlg == 0 )
		{
			mObject[0].SetActive(false);
			mObject[1].SetActive(true);
			mBreakFlg++;
		}
	}

	public void OnCollisionExit()
	{
		if( mBreakFlg == 1 )
		{
			mBreakFlg++;
			mCollider.isTrigger = true;
		}
	}

	public void OnTriggerEnter()
	{
		if (mBreakFlg == 2)
		{
			mObject[0].SetActive(false);
			mObject[1].SetActive(false);
			mCollider.enabled = false;
			mBreakEffect.Play();
			mDeleteEffectFlg = false;

			StartCoroutine( ObjectDestroy( 5f ));
			
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CRYSTAL_BREAK, false, 0f, 1.0f);
			mBreakFlg++;
		}
	}
}
