/*
 * Launches a fireball particle along its local up axis at a random speed, then swaps it for an
 * explosion particle and destroys the object. The single timer mTime first runs against the
 * fireball's startLifetime, is reset at the swap, and then runs against the explosion's
 * startLifetime; mPlayFlg marks which phase is active.
 */
using UnityEngine;

public class FireworksExploEffect : MonoBehaviour 
{
	ParticleSystem			mFireBallEffect;
	public ParticleSystem	mExploEffect;
	
	bool					mPlayFlg;
	
	float					mTime;
	
	float					mShotSpeed;
	
/*===========================================================================*/	
	private void Awake()
	{
		mTime			=	0.0f;
	
		mPlayFlg		=	false;
	
		mFireBallEffect	=	GetComponent<ParticleSystem>();
		mFireBallEffect.Play( false );
		
		mShotSpeed		=	Random.Range( 1.0f, 1.5f );
	}
/*===========================================================================*/	
	private void Update()
	{
		mTime		+=	Time.deltaTime;
	
		if( ( mTime >= mFireBallEffect.startLifetime ) && ( !mPlayFlg ) )
		{
			mFireBallEffect.Stop( false );
			
			mExploEffect.Play();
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
			

			mPlayFlg	=	true;
			
			mTime		=	0.0f;
		}

		if( !mPlayFlg )
		{
			// Speed decays linearly to zero at the fireball lifetime: with speed 1.2 and lifetime
			// 2, at 1 s it moves 0.6 units per second.
			gameObject.transform.Translate( 0.0f, mShotSpeed*( 1.0f - mTime/mFireBallEffect.startLifetime )*Time.deltaTime, 0.0f );
		}
		else
		{
			if( !mExploEffect.isPlaying )
			{
				mExploEffect.Play();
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
		}
		
		if( ( mTime >= mExploEffect.startLifetime ) && ( mPlayFlg ) )
		{
			
			Destroy( gameObject );
		}
	}
}
