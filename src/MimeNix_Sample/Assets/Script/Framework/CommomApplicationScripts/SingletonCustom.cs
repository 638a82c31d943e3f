/*
 * Returns the T in the scene, cached after one FindObjectOfType search and looked up again once
 * Unity reports the cached object destroyed; null when none exists.
 */
using UnityEngine;

//--------------------------------------------------------------------
// シングルトン基底クラス
//---
// 生きているオブジェクトを返す（シーンが作り直されたら探し直す）
//--------------------------------------------------------------------
public class SingletonCustom<T> : MonoBehaviour where T : MonoBehaviour
{
	private	static	T	mInstance;

	public static T Instance
	{
		get
		{
			if( mInstance == null )
			{
				mInstance = (T)FindObjectOfType( typeof(T) );
			}
			return mInstance;
		}
	}
}
