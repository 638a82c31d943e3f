/*
 * Wraps a particle effect that shows a digit by swapping in mNumberMaterial[_num]; _num must index
 * that array.
 */
using UnityEngine;

public class NumberExpandEffect : MonoBehaviour 
{
	public ParticleSystem	mEffect;
	public Material[]		mNumberMaterial;


	public void Play () 
	{
		mEffect.Play();
	}
	
	public void		SetDelay( float _delay )
	{
		mEffect.startDelay	=	_delay;
	}
	public void		SetNumber( int _num )
	{
		mEffect.renderer.material	=	mNumberMaterial[_num];
		
	}
}
