/*
 * Drags a scroll object along up to three configured axes from touch input, damps its velocity,
 * and keeps it between its start position and mEndAnchor, allowing a SCROLL_OVER_LENGTH overshoot
 * while it moves. Two states alternate through SetState. StateScrollCheck follows the finger and
 * coasts. Once the released object is slow enough, StateAutoScroll eases it toward the anchor
 * picked by CheckClosestObj or toward the clamped position, then switches back. mAccele,
 * mScrollFlg and mOverFlg carry state across frames, and TouchManager's mCalcVector3 serves as
 * shared scratch space.
 */
using UnityEngine;

public class ScrollManager : StateBaseClass
{
	// 列挙の中で使う
	// numberがfalgに使われるから必ず2^nでいれること多重列挙するから
	public	enum SCROLL_TYPE
	{
		/// <summary>
		/// Each member is a single bit starting at 2, so members can be OR-ed into mOverFlg and
		/// tested by IsOverScroll. A new member needs an unused power of two.
		/// </summary>
		NONE	= 0,
		UP		= 1 << 1,	// 2
		DOWN	= 1 << 2,	// 4
		LEFT	= 1 << 3,	// 8
		RIGHT	= 1 << 4,	// 16
		NEAR	= 1 << 5,	// 32
		FAR		= 1 << 6,	// 64
	}

	/// <summary>
	/// A released auto scroller snaps once its speed falls to this value. The non-auto path uses a
	/// tenth of it.
	/// </summary>
	float	AUTO_SCROLL_CHECK_SPEED		= 30;

	public	SCROLL_TYPE		mScrollTypeVertical;
	public	SCROLL_TYPE		mScrollTypeHorizon;
	public	SCROLL_TYPE		mScrollTypeDepth;

	float	STOP_SCROLL_CHECK_LENGTH	= 1;

	public	GameObject		mScrollObj;
	/// <summary>
	/// This holds the position when the current drag began, which CheckClosestObj compares with the
	/// current position.
	/// </summary>
	private	Vector3			mScrollObjPosBuf;
	public	GameObject		mEndAnchor;

	Vector3		mStartPos;
	Vector3		mEndPos;

	public	Vector2	EFFECTIVE_NEED_LENGTH;

	Vector3[]	CalcPos;

	public	 bool	AUTO_SCROLL_FLG;
	public	 float	AUTO_SCROLL_SPEED;
	public	 float	AUTO_SCROLL_NEED_LENGTH;
	bool	mAutoScrollFlg;
	public	Vector3[] mAutoScrollAnchor;
	Vector3[] mAutoScrollAnchorBuf;
	Vector3 mAutoScrollPos;

	public	Vector3		SCROLL_OVER_LENGTH;
	Vector3		mScrollOverLength;

	bool		mTouchFlg;

	Vector3		mAccele;

	bool		mDisableFlg;
	static bool	mAllDisableFlg	= false;

	bool		mScrollFlg;

	/// <summary>
	/// SCROLL_TYPE bits from the last IsOutScrollArea call, zero when inside the range.
	/// </summary>
	int			mOverFlg;

	public void Start () {
	

		if( mScrollObj == null )
		{
			mScrollObj	= gameObject;
		}


		mStartPos		= mScrollObj.transform.position;

		if( mEndAnchor != null )
		{
			mEndPos			= mEndAnchor.transform.position;
		}
		mTouchFlg		= false;

		mAutoScrollFlg	= false;

		mDisableFlg		= false;

		mScrollFlg		= false;

		// mStartPos captured above is one end of the range. mAutoScrollAnchor.Length is read next,
		// so the array must be assigned before Start.
		SetState(StateScrollCheck,true);

		mAutoScrollAnchorBuf	= new Vector3[mAutoScrollAnchor.Length];

		mOverFlg	= 0;
	
	}

	//----------------------------------------
	// スクロール状態
	//---
	// デフォルト状態からスクロールさせる
	//----------------------------------------
	public	void	StateScrollCheck()
	{
		// Returning here also skips damping and clamping, so a disabled scroller freezes in place
		// and keeps its velocity for when it is re-enabled.
		if( mDisableFlg || mAllDisableFlg )
		{
			return;
		}

		// タッチ終了検出
		if(!SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.MOVE,0))
		{
			mTouchFlg	= false;
		}
		else
		{
			if( !mScrollFlg )
			{
				// 移動量が基準以上ならスクロール開始
				if(SingletonCustom<TouchManager>.Instance.MoveVec2Length(0).x		>=	EFFECTIVE_NEED_LENGTH.x)
				{
					// The checks are nested, so the x and y move lengths must both reach
					// EFFECTIVE_NEED_LENGTH. The drag then latches, and mScrollFlg stays true
					// until StateAutoScroll finishes.
					if(SingletonCustom<TouchManager>.Instance.MoveVec2Length(0).y	>=	EFFECTIVE_NEED_LENGTH.y) 
					{
						mTouchFlg	= true;
						mScrollFlg	= true;

						mScrollObjPosBuf	= mScrollObj.transform.position;
					}
				}
			}
		} 

		// Clearing mAccele on release stops an auto scroller from coasting, so the release check
		// below finds its speed under the threshold.
		if(SingletonCustom<TouchManager>.Instance.CheckTouchUp(0)&&AUTO_SCROLL_FLG)
		{
			mAutoScrollFlg	= true;
			mAccele	*=0;
		}

		// While held, each configured axis takes the raw mouse delta as its velocity, negated for
		// DOWN, RIGHT and NEAR. Depth follows vertical movement.
		if(mTouchFlg)
		{
			// 上方向にスクロールさせる
			if(mScrollTypeVertical==SCROLL_TYPE.UP)
			{
				mAccele.y	= SingletonCustom<TouchManager>.Instance.GetMouseDeltaPnt().y;
			}
			// 下方向にスクロールさせる
			else if(mScrollTypeVertical==SCROLL_TYPE.DOWN)
			{
				mAccele.y	= -SingletonCustom<TouchManager>.Instance.GetMouseDeltaPnt().y;
			}

			// 左方向にスクロールさせる
			if(mScrollTypeHorizon==SCROLL_TYPE.LEFT)
			{
				 mAccele.x	=SingletonCustom<TouchManager>.Instance.GetMouseDeltaPnt().x;
			}
			// 右方向にスクロールさせる
			else if(mScrollTypeHorizon==SCROLL_TYPE.RIGHT)
			{
				 mAccele.x	=-SingletonCustom<TouchManager>.Instance.GetMouseDeltaPnt().x;
			}

			// 遠方向にスクロールさせる
			if(mScrollTypeDepth==SCROLL_TYPE.FAR)
			{
				 mAccele.z	=SingletonCustom<TouchManager>.Instance.GetMouseDeltaPnt().y;
			}
			// 近方向にスクロールさせる
			else if(mScrollTypeDepth==SCROLL_TYPE.NEAR)
			{
				 mAccele.z	=-SingletonCustom<TouchManager>.Instance.GetMouseDeltaPnt().y;
			}
		}

		// スクロールの減速処理
		mAccele	*= 0.9f;
		// Damping by 0.9 per call turns a velocity of 10 into 9, then 8.1, so the object coasts
		// and slows. Translate moves in the object's local space.
		mScrollObj.transform.Translate( mAccele );

		// 画面領域制限
		mScrollObj.transform.position	= CheckScrollArea(true);

		// 画面外に出たら加速を止める
		if(IsOutScrollArea())
		{
			// This test has no overshoot margin, so reaching an end kills velocity while the clamp
			// above still allows up to SCROLL_OVER_LENGTH past it.
			mAccele	*= 0;
		}


		// スクロール離したら
		if(!mTouchFlg&&mScrollFlg)
		{
			// 自動スクロールフラグをオンにしたならば
			if(mAutoScrollFlg)
			{
				// 加速度がある程度以下なら停止
				if(SingletonCustom<TouchManager>.Instance.Length(Vector3.zero,mAccele) <= AUTO_SCROLL_CHECK_SPEED)
				{
					mAutoScrollPos	= CheckClosestObj();

					SetState(StateAutoScroll,true);
				}
			}
			// 自動スクロールしなかったら一番近い点を返す
			else
			{
				// Without auto scroll the speed threshold is 3 (a tenth of 30). The target is the
				// position clamped without margin, which pulls an overshoot back to the exact end.
				if(SingletonCustom<TouchManager>.Instance.Length(Vector3.zero,mAccele) <= AUTO_SCROLL_CHECK_SPEED*0.1f)
				{
					// 画面内の座標
					mAutoScrollPos	= CheckScrollArea(false);

					SetState(StateAutoScroll,true);
				}
			}
		}
	}

	//----------------------------------------
	// オートスクロール状態
	//---
	// スクロールの慣性
	//----------------------------------------
	public	void	StateAutoScroll()
	{
		// 上下方向にスクロールさせない
		if(mScrollTypeVertical==SCROLL_TYPE.NONE)
		{
			// Non-scrolling axes are pinned to the current position, so the approach moves only
			// along scrolling axes. ForcingMove targets are pinned the same way.
			mAutoScrollPos.y	= mScrollObj.transform.position.y;
		}
		// 左右方向にスクロールさせない
		if(mScrollTypeHorizon==SCROLL_TYPE.NONE)
		{
			mAutoScrollPos.x	= mScrollObj.transform.position.x;
		}
		// 遠近方向にスクロールさせない
		if(mScrollTypeDepth==SCROLL_TYPE.NONE)
		{
			mAutoScrollPos.z	= mScrollObj.transform.position.z;
		}

		// 自動スクロール
		mScrollObj.transform.position += ( (mAutoScrollPos - mScrollObj.transform.position) * AUTO_SCROLL_SPEED * DELTA_TIME ) ;

		// 誤差修正
		if(SingletonCustom<TouchManager>.Instance.Length(mScrollObj.transform.position, mAutoScrollPos) <= STOP_SCROLL_CHECK_LENGTH)
		{
			// Each call closes the fraction AUTO_SCROLL_SPEED × DELTA_TIME of the remaining gap,
			// for example 10 × 0.02 = 20%, so the approach slows and never lands exactly. Within
			// STOP_SCROLL_CHECK_LENGTH it snaps, clears the flags and velocity, and returns to the
			// check state.
			mScrollObj.transform.position	= mAutoScrollPos;

			mAutoScrollFlg	= false;
			SetState(StateScrollCheck,true);

			mScrollFlg	=false;

			mAccele		*= 0;
		}
	}

	//----------------------------------------
	// スクロールのオーバーフロー検出
	//---
	// 画面スクロールが画面外になったかどうか
	//----------------------------------------
	bool IsOutScrollArea()
	{
		// This is rebuilt on every call from StateScrollCheck, and StateAutoScroll does not update
		// it.
		mOverFlg	= 0;

		SingletonCustom<TouchManager>.Instance.mCalcVector3	= mScrollObj.transform.position;


		// 上方向にスクロールさせる
		if(mScrollTypeVertical==SCROLL_TYPE.UP)
		{
			if(mScrollObj.transform.position.y >= mEndAnchor.transform.position.y)
			{
				// The flag set names the direction opposite the configured one: an UP scroller at
				// or above mEndAnchor sets DOWN, and at or below mStartPos sets UP.
				mOverFlg	|= (int)SCROLL_TYPE.DOWN;
			}
			else if(mScrollObj.transform.position.y <= mStartPos.y)
			{
				mOverFlg	|= (int)SCROLL_TYPE.UP;
			}
		}
		// 下方向にスクロールさせる
		else if(mScrollTypeVertical==SCROLL_TYPE.DOWN)
		{
			if(mScrollObj.transform.position.y <= mEndAnchor.transform.position.y)
			{
				mOverFlg	|= (int)SCROLL_TYPE.UP;
			}
			else if(mScrollObj.transform.position.y >= mStartPos.y)
			{
				mOverFlg	|= (int)SCROLL_TYPE.DOWN;
			}
		}

		// 左方向にスクロールさせる
		if(mScrollTypeHorizon==SCROLL_TYPE.LEFT)
		{
			if(mScrollObj.transform.position.x <= mEndAnchor.transform.position.x)
			{
				mOverFlg	|= (int)SCROLL_TYPE.RIGHT;
			}
			else if(mScrollObj.transform.position.x >= mStartPos.x)
			{
				mOverFlg	|= (int)SCROLL_TYPE.LEFT;
			}
		}
		// 右方向にスクロールさせる
		else if(mScrollTypeHorizon==SCROLL_TYPE.RIGHT)
		{
			if(mScrollObj.transform.position.x >= mEndAnchor.transform.position.x)
			{
				mOverFlg	|= (int)SCROLL_TYPE.LEFT;
			}
			else if(mScrollObj.transform.position.x <= mStartPos.x)
			{
				mOverFlg	|= (int)SCROLL_TYPE.RIGHT;
			}
		}

		// 遠方向にスクロールさせる
		if(mScrollTypeDepth==SCROLL_TYPE.FAR)
		{
			if(mScrollObj.transform.position.z >= mEndAnchor.transform.position.z)
			{
				mOverFlg	|= (int)SCROLL_TYPE.NEAR;
			}
			else if(mScrollObj.transform.position.z <= mStartPos.z)
			{
				mOverFlg	|= (int)SCROLL_TYPE.FAR;
			}
		}
		// 近方向にスクロールさせる
		else if(mScrollTypeDepth==SCROLL_TYPE.NEAR)
		{
			if(mScrollObj.transform.position.z <= mEndAnchor.transform.position.z)
			{
				mOverFlg	|= (int)SCROLL_TYPE.FAR;
			}
			else if(mScrollObj.transform.position.z >= mStartPos.z)
			{
				mOverFlg	|= (int)SCROLL_TYPE.NEAR;
			}
		}

		return	mOverFlg!=0;

	}

	//----------------------------------------
	// スクロールのマージンを調整
	//---
	// マージンをかけた座標を調整して返す
	//----------------------------------------
	Vector3	CheckScrollArea( bool _overFlg = false )
	{
		if( _overFlg )
		{
			// The margin widens both ends. For example, an UP scroller from y 0 to end y 100 with
			// margin 20 is clamped to -20..120, so y 130 becomes 120.
			mScrollOverLength	= SCROLL_OVER_LENGTH;
		}
		else
		{
			mScrollOverLength.x	= 0;
			mScrollOverLength.y	= 0;
			mScrollOverLength.z	= 0;
		}

		// The result starts from the current position, so unconfigured axes pass through
		// unchanged, and the Vector3 is returned by value.
		SingletonCustom<TouchManager>.Instance.mCalcVector3	= mScrollObj.transform.position;

		// 上方向にスクロールさせる
		if(mScrollTypeVertical==SCROLL_TYPE.UP)
		{
			if(mScrollObj.transform.position.y > mEndAnchor.transform.position.y+mScrollOverLength.y)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.y	= mEndAnchor.transform.position.y+mScrollOverLength.y;
			}
			else if(mScrollObj.transform.position.y < mStartPos.y-mScrollOverLength.y)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.y	= mStartPos.y-mScrollOverLength.y;
			}
		}
		// 下方向にスクロールさせる
		else if(mScrollTypeVertical==SCROLL_TYPE.DOWN)
		{
			if(mScrollObj.transform.position.y < mEndAnchor.transform.position.y-mScrollOverLength.y)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.y	= mEndAnchor.transform.position.y-mScrollOverLength.y;
			}
			else if(mScrollObj.transform.position.y > mStartPos.y+mScrollOverLength.y)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.y	= mStartPos.y+mScrollOverLength.y;
			}
		}

		// 左方向にスクロールさせる
		if(mScrollTypeHorizon==SCROLL_TYPE.LEFT)
		{
			if(mScrollObj.transform.position.x < mEndAnchor.transform.position.x-mScrollOverLength.x)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.x	= mEndAnchor.transform.position.x-mScrollOverLength.x;
			}
			else if(mScrollObj.transform.position.x > mStartPos.x+mScrollOverLength.x)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.x	= mStartPos.x+mScrollOverLength.x;
			}
		}
		// 右方向にスクロールさせる
		else if(mScrollTypeHorizon==SCROLL_TYPE.RIGHT)
		{
			if(mScrollObj.transform.position.x > mEndAnchor.transform.position.x+mScrollOverLength.x)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.x	= mEndAnchor.transform.position.x+mScrollOverLength.x;
			}
			else if(mScrollObj.transform.position.x < mStartPos.x-mScrollOverLength.x)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.x	= mStartPos.x-mScrollOverLength.x;
			}
		}

		// 遠方向にスクロールさせる
		if(mScrollTypeDepth==SCROLL_TYPE.FAR)
		{
			if(mScrollObj.transform.position.z > mEndAnchor.transform.position.z+mScrollOverLength.z)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.z	= mEndAnchor.transform.position.z+mScrollOverLength.z;
			}
			else if(mScrollObj.transform.position.z < mStartPos.z-mScrollOverLength.z)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.z	= mStartPos.z-mScrollOverLength.z;
			}
		}
		// 近方向にスクロールさせる
		else if(mScrollTypeDepth==SCROLL_TYPE.NEAR)
		{
			if(mScrollObj.transform.position.z < mEndAnchor.transform.position.z-mScrollOverLength.z)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.z	= mEndAnchor.transform.position.z-mScrollOverLength.z;
			}
			else if(mScrollObj.transform.position.z > mStartPos.z+mScrollOverLength.z)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.z	= mStartPos.z+mScrollOverLength.z;
			}
		}
		return	SingletonCustom<TouchManager>.Instance.mCalcVector3;
	}

	//----------------------------------------
	// アンカー配列の設定
	//---
	// 配列
	//----------------------------------------
	public	void	SetAutoScrollAnchor(Transform[] _checkObj)
	{
		// Each overload replaces the anchor list and reallocates the working buffer to the same
		// length.
		mAutoScrollAnchor	= new Vector3[_checkObj.Length];
		mAutoScrollAnchorBuf	= new Vector3[mAutoScrollAnchor.Length];

		for(int i=0; i<mAutoScrollAnchor.Length; i++)
		{
			mAutoScrollAnchor[i]=_checkObj[i].transform.position;
		}
	}

	public	void	SetAutoScrollAnchor(Vector3[] _checkPos)
	{
		mAutoScrollAnchor	= new Vector3[_checkPos.Length];
		mAutoScrollAnchorBuf	= new Vector3[mAutoScrollAnchor.Length];

		for(int i=0; i<mAutoScrollAnchor.Length; i++)
		{
			mAutoScrollAnchor[i]=_checkPos[i];
		}
	}

	public	void	SetAutoScrollAnchor(Vector3[] _checkPos, int _num)
	{
		// Only the first _num entries are copied, so _checkPos needs at least _num elements.
		mAutoScrollAnchor	= new Vector3[_num];
		mAutoScrollAnchorBuf	= new Vector3[mAutoScrollAnchor.Length];

		for(int i=0; i<mAutoScrollAnchor.Length; i++)
		{
			mAutoScrollAnchor[i]=_checkPos[i];
		}
	}

	//----------------------------------------
	// 指定配列の中から最も近いアンカーを検出する
	//---
	// 配列
	//----------------------------------------
	public	Vector3		CheckClosestObj()
	{
		// At least one anchor is required, because with an empty list the final read at index 0 is
		// out of range.
		int		k=0;
		for(int i=0;i<mAutoScrollAnchor.Length;i++)
		{
			// Using >= lets later anchors win ties. The buffer copy replaces non-scrolling axes
			// with the current position, so the returned point never moves the object on those
			// axes.
			if(SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchor[k],mScrollObj.transform.position)>=SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchor[i],mScrollObj.transform.position))
			{
				k=i;
			}

			mAutoScrollAnchorBuf[i]	= mAutoScrollAnchor[i];
			if(mScrollTypeVertical==SCROLL_TYPE.NONE)
			{
				mAutoScrollAnchorBuf[i].y	= mScrollObj.transform.position.y;
			}
			if(mScrollTypeHorizon==SCROLL_TYPE.NONE)
			{
				mAutoScrollAnchorBuf[i].x	= mScrollObj.transform.position.x;
			}
			if(mScrollTypeDepth==SCROLL_TYPE.NONE)
			{
				mAutoScrollAnchorBuf[i].z	= mScrollObj.transform.position.z;
			}
		}

		// もし候補内の最小点の差が一定以下ならば前回の向きにスクロール位置を欲する
		if(SingletonCustom<TouchManager>.Instance.Length(mScrollObjPosBuf, mScrollObj.transform.position)>=SingletonCustom<TouchManager>.Instance.Length(SingletonCustom<TouchManager>.Instance.MoveDir(0)))
		{

			// Direction-based choice applies only if the object has moved since the drag began at
			// least the length of the touch move vector, and a scrolling axis moved at least
			// AUTO_SCROLL_NEED_LENGTH.
			if(((mScrollTypeHorizon!=SCROLL_TYPE.NONE)&&(SingletonCustom<TouchManager>.Instance.MoveVec2Length(0).x>=AUTO_SCROLL_NEED_LENGTH))||((mScrollTypeVertical!=SCROLL_TYPE.NONE)&&(SingletonCustom<TouchManager>.Instance.MoveVec2Length(0).y>=AUTO_SCROLL_NEED_LENGTH)))
			{

				// ソートをかける
				for(int i=0; i<mAutoScrollAnchorBuf.Length; i++)
				{
					// This bubble sort orders by distance in descending order: a pair swaps when
					// the earlier entry is nearer, so the nearest anchor ends up last.
					for(int j=0; j<mAutoScrollAnchorBuf.Length-1; j++)
					{
						//配列を比較して
						if(SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchorBuf[j],mScrollObj.transform.position)<SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchorBuf[j+1],mScrollObj.transform.position))
						{
							//そーと;
							SingletonCustom<TouchManager>.Instance.mCalcVector3 = mAutoScrollAnchorBuf[j];
							mAutoScrollAnchorBuf[j] = mAutoScrollAnchorBuf[j+1];
							mAutoScrollAnchorBuf[j+1] = SingletonCustom<TouchManager>.Instance.mCalcVector3;
						}
					}
				}


				// Each anchor's direction from the object is compared with the opposite of the
				// touch move direction, and the smallest difference wins. With <=, a later and
				// nearer entry takes ties.
				SingletonCustom<TouchManager>.Instance.mCalcVector3 = -SingletonCustom<TouchManager>.Instance.MoveDir(0);

				for(int i=0;i<mAutoScrollAnchorBuf.Length;i++)
				{
					if(SingletonCustom<TouchManager>.Instance.Length(SingletonCustom<TouchManager>.Instance.mCalcVector3,SingletonCustom<TouchManager>.Instance.DirVec3(mAutoScrollAnchorBuf[i],mScrollObj.transform.position))<=SingletonCustom<TouchManager>.Instance.Length(SingletonCustom<TouchManager>.Instance.mCalcVector3,SingletonCustom<TouchManager>.Instance.DirVec3(mAutoScrollAnchorBuf[k],mScrollObj.transform.position)))
					{
						k	= i;
					}
				}
			}
		}

		return mAutoScrollAnchorBuf[k];
	}

	//----------------------------------------
	// 強制座標移動
	//---
	// 指定座標に強制移動します
	//----------------------------------------
	public	void	ForcingMove(Vector3 _pos)
	{
		// On arrival the scroller returns to StateScrollCheck with mScrollFlg cleared, as after a
		// release.
		mAutoScrollPos	= _pos;

		SetState(StateAutoScroll,true);
	}

	//----------------------------------------
	// スクロールの座標ロックフラグを設定する
	//---
	// スクロールのロックフラグ
	//----------------------------------------
	public	void	SetDisableFlg(bool _flg)
	{
		// Only StateScrollCheck reads this flag, so an auto scroll already running still
		// completes.
		mDisableFlg	= _flg;
	}

	//----------------------------------------
	// スクロールの全てのスクロールの状態を設定する
	//---
	// スクロールのロックフラグ
	//----------------------------------------
	public	static	void	SetAllDisableFlg(bool _flg)
	{
		// Because it is static, this locks every ScrollManager at once.
		mAllDisableFlg	= _flg;
	}

	//----------------------------------------
	// スクロールのスクロールの状態を返す
	//---
	// スクロールの状態
	//----------------------------------------
	public	bool	GetScrollFlg()
	{
		return	mScrollFlg;
	}

	//----------------------------------------
	// 画面端判定リターン
	//---
	// 終端ならtrue
	//----------------------------------------
	public	bool	IsOverScroll(SCROLL_TYPE	_flg)
	{
		// This reads the bits from the last IsOutScrollArea call. Passing NONE always yields
		// false.
		return ((mOverFlg&(int)_flg)!=0);
	}

		
	//----------------------------------------
	// スクロールのオーバーフローフラグを渡す
	//---
	// スクロールのオーバーフローフラグ
	//----------------------------------------
	public	int		GetOverScrollFlg()
	{
		return	mOverFlg;
	}
}
