/*
 * Destroys the game object this script sits on, removing the whole effect, when tornadoDestroy is
 * called.
 */
using UnityEngine;

//--------------------------------------------------------------------
// スピンショットの竜巻エフェクト
//--------------------------------------------------------------------
public class TrailScript : MonoBehaviour
{
	// エフェクトを終わらせる
	public void tornadoDestroy()
	{
		Destroy( gameObject );
	}
}
