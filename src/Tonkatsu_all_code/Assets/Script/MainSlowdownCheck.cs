/*
 * Trigger zone that catches pucks entering it. A target puck that has not yet reached the goal
 * gets a slow, downward velocity, along with strike sounds, a cut-in and the current area's strike
 * effect. The player's puck gets the same velocity and can restore a stock.
 */
using UnityEngine;

public class MainSlowdownCheck : MonoBehaviour
{
	public ParticleSystem[]		mStrikeEffect	= null;
	
	
	public void OnTriggerEnter(Collider _collider)
	{
		if(_collider.gameObject.tag == "TargetPack"){
			// Only a collider that matches a listed target puck with its goal flag unset is
			// handled. The break at the end stops after the first match.
			for(int i=0; i<SingletonCustom<MainPuckManager>.Instance.GetTargetPuck().Length; i++){
				if(_collider.gameObject == SingletonCustom<MainPuckManager>.Instance.GetTargetPuck()[i].gameObject && !SingletonCustom<MainPuckManager>.Instance.GetTargetPuck()[i].GetGoalFlg()){
					// Only 10% of the sideways speed is kept, and y and z are fixed. An x speed of
					// 8 becomes 0.8.
					CalcManager.mCalcVector3.x = _collider.gameObject.rigidbody.velocity.x * 0.1f;
					CalcManager.mCalcVector3.y = -1.5f;
					CalcManager.mCalcVector3.z = 0.5f;
					// The new velocity goes to both the puck component and its rigidbody.
					_collider.gameObject.GetComponent<MainObjectTargetPuck>().SetVelocity( CalcManager.mCalcVector3 );
			        _collider.gameObject.rigidbody.velocity = CalcManager.mCalcVector3;
					SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.PACK_GOAL_TARGET );
					SingletonCustom<StrikeCutIn>.Instance.STATE_STRIKE_CUT_IN();
					// SendMessage invokes any STATE_STRIKE method on the puck's components and by
					// default logs an error if none exists.
					_collider.gameObject.SendMessage( "STATE_STRIKE" );
					if( Scene_Main.mEndlessFlg )
					{
						mStrikeEffect[ Scene_Main.GetEndlessAreaNum() ].Play();
					}
					else
					{
						mStrikeEffect[ Main3DObjectManger.GetSelectAreaNo() ].Play();
					}
					// Area 1 and area 2 have their own sounds. Area 0 and any other value use the
					// area one sound.
					switch( Scene_Main.mEndlessFlg ? Scene_Main.GetEndlessAreaNum() : Main3DObjectManger.GetSelectAreaNo() ) {
						case 0 :
					default :
						SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.AREA01_DELETE );
						break;
					case 1 :
						SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.AREA02_DELETE );
						break;
					case 2 :
						SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.AREA03_DELETE );
						break;
					}
					Debug.Log("Define.TAG_TARGET_PACK");
					break;
				}
			}
		}else if(_collider.gameObject.tag == "MyPack"){
			// Either of the two heal abilities gives back one stock before the puck is slowed.
			if( PuckStatusManager.CheckSpecialAbility ( PuckStatusManager.SPECIAL_ABILITY.HEAL_STOCK )
			||	PuckStatusManager.CheckSpecialAbility ( PuckStatusManager.SPECIAL_ABILITY.HEAL_STOCK_AND_SPIN_SHOT ) )
			{
				SingletonCustom<MainPuckManager>.Instance.AddStockNum();
			}
			CalcManager.mCalcVector3.x = _collider.gameObject.rigidbody.velocity.x * 0.1f;
			CalcManager.mCalcVector3.y = -1.5f;
			CalcManager.mCalcVector3.z = 0.5f;
			_collider.gameObject.rigidbody.velocity = CalcManager.mCalcVector3;
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.PACK_GOAL_ME );
			Debug.Log("Define.TAG_MY_PACK");
		}
	}
}
