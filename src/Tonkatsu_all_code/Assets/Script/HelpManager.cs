/*
 * Holds the help pages set in the inspector and hands out that same array, not a copy.
 */
using UnityEngine;

//--------------------------------------------------------------------
// ヘルプのページ（言語ごとに1つ）
//--------------------------------------------------------------------
public class HelpManager : MonoBehaviour
{
	public	GameObject[]	mHelpList;		// ページ（最初は非表示）

	public GameObject[] GetHelpList()
	{
		return mHelpList;
	}
}
