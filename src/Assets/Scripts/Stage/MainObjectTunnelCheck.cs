/*
 * Catches a puck entering this trigger while moving toward positive z: it moves the puck to this
 * object's position, points its velocity along z with the magnitude from CalcManager.Length, and
 * sets its scale to 0.65. A flag blocks further catches until some collider leaves the trigger.
 */
using UnityEngine;

public class MainObjectTunnelCheck : MonoBehaviour
{
    //////////////////////////////////////////////////
    //変数定数.
    private bool mCheckFlg;

    /// <summary>
    /// ステージオブジェクトのドアと自機が衝突.
    /// </summary>
    public void OnTriggerEnter( Collider _col )
    {
        if( _col.tag == "MyPack" || _col.tag == "TargetPack" )
        {
            if( mCheckFlg == false )
            {
                // Pucks entering with zero or negative z velocity pass through untouched and do
                // not set the flag.
                if( _col.rigidbody.velocity.z > 0.0f )
                {
                    _col.gameObject.transform.position = this.transform.position;
                    CalcManager.mCalcVector3.x = 0.0f; 
                    CalcManager.mCalcVector3.y = 0.0f; 
                    CalcManager.mCalcVector3.z = CalcManager.Length(CalcManager.mVector3Zero, _col.rigidbody.velocity);
                    _col.rigidbody.velocity = CalcManager.mCalcVector3;
                    CalcManager.mCalcVector3.x = 0.65f; 
                    CalcManager.mCalcVector3.y = 0.65f; 
                    CalcManager.mCalcVector3.z = 0.65f;
                    _col.transform.localScale = CalcManager.mCalcVector3;
                    mCheckFlg = true;
                }
            }
        }
    }
    public void OnTriggerExit( Collider _col )
    {
        // Any collider leaving rearms the check, not only the puck that set it.
        mCheckFlg = false;
    }
}
