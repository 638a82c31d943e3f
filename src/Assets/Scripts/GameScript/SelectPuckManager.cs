/*
 * Shows one puck model at a time and rotates this transform. The model spins on its own about
 * world Y until the player touches mHitCheck; after that, dragging turns it. The index of the
 * active model is the preview selection that other code reads, and each new selection resets the
 * rotation and restarts the spin.
 */
using UnityEngine;

public class SelectPuckManager : MonoBehaviour {
	public			GameObject[]				mSelectPuckObj;//セレクト画面で回転中使うパックのオブジェクト
	private			Quaternion					mDefRot;

	public			GameObject					mHitCheck;//パックをタッチした時に動かすオブジェクト
	private			bool						mTouchFlg;

	[SerializeField]
	private			float						AUTO_ROT_SPEED;//パックが自動で回転するフレームの速さの吸収
	private			bool						mStopRotFlg;

	// Use this for initialization
	public void Awake () {
		// CalcManager's shared vector is used as scratch to build the default rotation of (50,
		// -150, 0) degrees.
		CalcManager.mCalcVector3.Set(50,-150,0);
		mDefRot		=	Quaternion.Euler(CalcManager.mCalcVector3);
		mTouchFlg	=	false;
		mStopRotFlg	=	false;
		ResetRot();
	}
	
	public void SetSelectPuckNo(int _no) {
		for(int i = 0; i < mSelectPuckObj.Length; i++){
			mSelectPuckObj[i].SetActive(false);
		}
		mSelectPuckObj[_no].SetActive(true);
		ResetRot();
	}

	/// <summary>
	/// The selection is whichever model is active; if none is active this returns 0.
	/// </summary>
	public int GetSelectPuckNo() {
		for(int i = 0; i < mSelectPuckObj.Length; i++){
			if(mSelectPuckObj[i].activeSelf)return i;
		}
		return 0;
	}

	public void ResetRot() {
		mStopRotFlg	=	false;
		transform.rotation = mDefRot;
	}

	public void Update() {
		//タッチ判定
		if(TouchManager.Instance.CheckTouchFlg()){
			//タッチしたところがパック判定だったら
			if(TouchManager.Instance.CheckHitObject(mHitCheck)){
				mTouchFlg		=	true;
				// Once the puck is touched, the auto-spin stays off until ResetRot runs.
				mStopRotFlg		=	true;
			}
		}
		else{
			mTouchFlg	=	false;
		}
		//回転フラグが立っていたら
		if(mTouchFlg){
			// Vertical drag turns the puck about world X, and horizontal drag turns it about world
			// Y in the opposite direction.
			CalcManager.mCalcVector3.x	=	TouchManager.Instance.GetMouseDeltaPnt().y;
			CalcManager.mCalcVector3.y	= - TouchManager.Instance.GetMouseDeltaPnt().x;
			CalcManager.mCalcVector3.z	=	0;
			transform.Rotate(CalcManager.mCalcVector3 ,Space.World);
		}
		if(!mStopRotFlg){
			// AUTO_ROT_SPEED is in degrees per frame and is not scaled by deltaTime.
			transform.Rotate(0,AUTO_ROT_SPEED,0 ,Space.World);
		}
	}
}
