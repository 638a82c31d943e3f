/*
 * Wraps the tk2dButtonController on the same object as a numbered area button. Awake caches the
 * controller and its starting scale, and SetButtonNo picks the texture. A click forwards the
 * one-based number to the object given by SetSendTarget.
 */
using UnityEngine;

/**
 * クリップボタン.
 */ 
public class AreaButton : MonoBehaviour {
    GameObject mSendTarget;
    int mButtonNo;
    tk2dButtonController mButton;

    Vector2 mDefScale;

    void Awake()
    {
        mButton = GetComponent<tk2dButtonController>();
        mButtonNo = 0;
        // Baseline for ButtonExpansion and ResetScale, so repeated expansions multiply this value
        // and don't compound.
        mDefScale = mButton.Scale;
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

        // The texture name comes from the zero-based number, e.g. 2 gives "btn_area2".
        mButton.TextureName = "btn_area" + _no;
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
    public void ClickAreaButton()
    {
        // The receiver gets the number plus one, so button 0 reports 1; SetSendTarget must have
        // run first.
        mSendTarget.SendMessage("ClickAreaButton", mButtonNo + 1);
    }

    //拡大する
    public void ButtonExpansion(float _mag)
    {
        mButton.Scale = mDefScale * _mag;

    }

    public void ResetScale()
    {
        mButton.Scale = mDefScale;
    }
    
    public void SetColor(Color _color)
    {
        mButton.ColorA = _color.a;
        mButton.ColorR = _color.r;
        mButton.ColorG = _color.g;
        mButton.ColorB = _color.b;
    }

    public void SetColor(float _r, float _g, float _b, float _a)
    {
        mButton.ColorR = _r;
        mButton.ColorG = _g;
        mButton.ColorB = _b;
        mButton.ColorA = _a;
    }
}
