/*
 * Caches its TextMesh on Awake and, each frame, compares its distance from mCenterPos with 80% of
 * mPageSpace.
 */
using UnityEngine;

public class UserPolicyText : MonoBehaviour {
	private	float						mPageSpace;//表示位置間の距離
	private	Vector3						mCenterPos;//Center位置
	private	TextMesh					mText;
	private	Color						mColor;

	private void Awake() {
		mText				=	GetComponent<TextMesh>();
	}

	private void Update() {
		if(CalcManager.Length(mCenterPos, transform.position) >= mPageSpace*0.8f){
		}
	}
}
