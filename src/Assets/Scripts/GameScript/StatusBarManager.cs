/*
 * Lights the first _num segments of a bar, then fades segments in one after another. The fade runs
 * as a StateBaseClass state driven by mStateTime and clears itself after the last segment.
 */
using UnityEngine;

public class StatusBarManager : StateBaseClass {
	public	tk2dSpriteController[]		mStatusBar;//ステータスバー
	public	float						ANIMATION_TIME;
	private	int							mAnimationNo;

	public override void Init() {
	}

	public void SetStatusBar(int _num) {
		for(int i = 0; i < mStatusBar.Length; i++){
			if(i < _num)	mStatusBar[i].gameObject.SetActive(true);
			else			mStatusBar[i].gameObject.SetActive(false);
			// Every segment, hidden or not, starts fully transparent before the fade.
			mStatusBar[i].ColorA = 0;
		}
		mAnimationNo		=	0;
		SetState(StateBarAnimation);
	}

	//点灯するアニメーション
	public void StateBarAnimation() {
		// Alpha rises from 0 to 1 over ANIMATION_TIME for the current segment, then the next one
		// starts, until every segment has been visited.
		mStatusBar[mAnimationNo].ColorA	=	mStateTime / ANIMATION_TIME;
		if(mStateTime >= ANIMATION_TIME){
			mStatusBar[mAnimationNo].ColorA	=	1;
			mAnimationNo++;
			if(mAnimationNo >= mStatusBar.Length){
				SetState(null);
			}
			// Restarts the timer for the next segment's fade.
			mStateTime = 0;
		}
	}
}
