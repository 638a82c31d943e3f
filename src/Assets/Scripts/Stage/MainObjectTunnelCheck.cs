using UnityEngine;

public class MainObjectTunnelCheck : MonoBehaviour
{
    //////////////////////////////////////////////////
    //変数定数.
    private bool mCheckFlg;

    /// <summary>
    /// ステージオブジェクトのドアと自機が衝突.
    /// </summary>
    public void OnTriggerEnter( Collider _cal )
    {
        if( _cal.tag == "MyPack" || _cal.tag == "TargetPack" )
        {
            if( mCheckFlg == false )
            {
                if( _cal.rigidbody.velocity.z > 0.0f )
                {
                    _cal.gameObject.transform.position = this.transform.position;
                    CalcManager.mCalcVector3.x = 0.0f; 
                    CalcManager.mCalcVector3.y = 0.0f; 
                    CalcManager.mCalcVector3.z = CalcManager.Length(CalcManager.mVector3Zero, _cal.rigidbody.velocity);
                    _cal.rigidbody.velocity = CalcManager.mCalcVector3;
                    CalcManager.mCalcVector3.x = 0.65f; 
                    CalcManager.mCalcVector3.y = 0.65f; 
                    CalcManager.mCalcVector3.z = 0.65f;
                    _cal.transform.localScale = CalcManager.mCalcVector3;
                    mCheckFlg = true;
                }
            }
        }
    }
    public void OnTriggerExit( Collider _cal )
    {
        mCheckFlg = false;
    }
};
