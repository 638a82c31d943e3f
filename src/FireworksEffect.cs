/*
 * Spawns one or two random firework prefabs near this object each time ShotOffFireworks runs,
 * which Start hands to the base class through SetState; each burst ends by choosing the next
 * mIntervalTime.
 */
using UnityEngine;

public class FireworksEffect : StateBaseClass
{
	public GameObject[]		mFireworksEffectPref;
	GameObject				mFireworksEffect;

	int			mCreateNum;
	
	void Start()
	{
		SetState( ShotOffFireworks, true );
	}
	
	public void ShotOffFireworks()
	{
		// Integer Random.Range excludes its upper bound, so this yields 1 or 2.
		mCreateNum	=	Random.Range( 1, 3 );
		
		for( int i=0; i<mCreateNum; i++ )
		{
			CalcManager.mCalcVector3	=	transform.position;
			CalcManager.mCalcVector3.x	+=	Random.Range( -1.5f, 1.5f );
			
		
			mFireworksEffect			=	Instantiate( mFireworksEffectPref[Random.Range( 0, 3 )]
															,CalcManager.mCalcVector3
															,mFireworksEffectPref[Random.Range( 0, 3 )].transform.rotation ) as GameObject;
															
			mFireworksEffect.transform.parent	=	transform;
			
			
			switch( Random.Range( 0, 3 ) )
			{
				case 0:
				default:
				break;
				
				
				case 1:
				break;
				
				
				case 2:
				break;
				
			}
		}
		
		mIntervalTime				=	Random.Range( 0.15f, 0.5f );
	}
}
