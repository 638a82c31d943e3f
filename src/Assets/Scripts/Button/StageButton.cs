/*
 * Drives a stage-select button. SetButtonNo shows the stage number within its group, and
 * SetClearRank unlocks the button and lights rank sprites. A click forwards the one-based button
 * number to the send target, but only while the lock sprite is hidden.
 */
using UnityEngine;

/**
 * クリップボタン.
 */ 
public class StageButton : MonoBehaviour {
    GameObject mSendTarget;
    int mButtonNo;
    tk2dButtonController mButton;
    public tk2dSprite[] mRankSprite;
    public tk2dSprite[] mRankBackSprite;
    public GameObject mLockSprite;
    public NumberSpriteManager mMapNumber;
    public tk2dSprite mBackSprite;

    public void SetClearRank(int _rank)
    {
        mLockSprite.SetActive( false );
        mBackSprite.color = new Color(1, 1, 1, 1);



        // A negative rank still unlocks the button and makes it opaque, but shows no rank sprites
        // or rank backgrounds.
        if( _rank<0)
        {
            return;
        }

        // Every back sprite is shown, and front sprites up to the rank: rank 2 lights indices 0
        // and 1. mRankBackSprite must be at least as long as mRankSprite, and nothing is hidden
        // here.
        for (int i = 0; i < mRankSprite.Length; i++)
        {
                mRankBackSprite[i].gameObject.SetActive(true);

            if( i <= _rank - 1 )
            {
                mRankSprite[i].gameObject.SetActive( true );
            }
        }
    }

    public void SetLock( bool _flg )
    {
        mLockSprite.SetActive( _flg );
    }

    void Awake()
    {
        mButton = GetComponent<tk2dButtonController>();
        mButtonNo = 0;
    }

    /// <summary>
    /// 送信元を指定する.
    /// </summary>
    /// <param name="_target">送信元オブジェクト。</param>
    public void SetSendTarget(GameObject _target)
    {
        mSendTarget = _target;
    }

    /// <summary>
    /// ボタン番号を指定する.
    /// </summary>
    public void SetButtonNo(int _no)
    {
        mButtonNo = _no;
        // The shown number wraps by Define.STAGE_NUM; with a STAGE_NUM of 10, button 12 shows 3.
        mMapNumber.SetNumber((_no % Define.STAGE_NUM + 1).ToString(), -1, NumberSpriteManager.FONT_TYPE.MAX);
    }

    /// <summary>
    /// ボタンを取得する.
    /// </summary>
    public tk2dButtonController GetButton()
    {
        return mButton;
    }

    /// <summary>
    /// ボタンを押したときに呼び出す.
    /// </summary>
    public void ClickStageSelectButton()
    {
        // The lock sprite's visibility is the lock state, set by SetLock and cleared by
        // SetClearRank.
        if (!mLockSprite.activeSelf)
        {
            mSendTarget.SendMessage("ClickStageSelectButton", mButtonNo + 1);
        }
    }
}
