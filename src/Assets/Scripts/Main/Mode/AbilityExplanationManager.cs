/*
 * Shows a text panel describing an ability chosen by number, and opens or closes it by scaling its
 * own transform. ShowExplanation picks the string for the current language, sets the text and
 * enters the expand state; a hide request enters the shrink state. Both animations compare
 * mStateTime with EXPAND_TIME and write through the shared CalcManager.mCalcVector3 scratch
 * vector. DirectHideExplanation skips the animation, and IsShow and IsExpand report the current
 * phase.
 */
using UnityEngine;

public class AbilityExplanationManager : StateBaseClass
{
    //////////////////////////////////////////////////
    //変数定数.

    //ゲームオブジェクト.
    public TextMesh mExplanationText;

    public float EXPAND_TIME;
    
    /// <summary>
    /// Indexed by the ability number given to ShowExplanation; both tables hold 12 entries, and one
    /// index selects from either table, so they must keep the same length and order.
    /// </summary>
    private string[] EXPLANATION_TEXT_JPN =
    {
        "特殊能力無し",
        "特殊能力無し",
        "パックが右回転しながら" + System.Environment.NewLine + "ショットされる",
        "パックが左回転しながら" + System.Environment.NewLine + "ショットされる",
        "パックの大きさが小さい",
        "パックの大きさが大きい",
        "ワープの影響を受けない",
        "パックの大きさが小さい",
        "壊れるオブジェクトを" + System.Environment.NewLine + "１回で壊すことができる",
        "パックがゴールに入ると" + System.Environment.NewLine + "残機が回復する",
        "壊れるオブジェクトを" + System.Environment.NewLine + "１回で壊すことができる",
        "パックがゴールに入ると" + System.Environment.NewLine + "残機が回復する"
    };
    
    private string[] EXPLANATION_TEXT_ENG =
    {
        "No special abilities.",
        "No special abilities.",
        "Reft spins when" + System.Environment.NewLine + "launched.",
        "Left spins when" + System.Environment.NewLine + "launched.",
        "Smaller than normal" + System.Environment.NewLine + "size.",
        "Bigger than normal" + System.Environment.NewLine + "size.",
        "Is not affected by" + System.Environment.NewLine + "the wormhole.",
        "Smaller than normal" + System.Environment.NewLine + "size.",
        "Can break obstacles" + System.Environment.NewLine + "in one hit.",
        "Grants an extra life" + System.Environment.NewLine + "if it enters the goal.",
        "Can break obstacles" + System.Environment.NewLine + "in one hit.",
        "Grants an extra life" + System.Environment.NewLine + "if it enters the goal."
    };

    
    //今のところ能力の数は全12です.
    
    

    //アクセサ.
    public void ShowExplanation( bool _flg, int _no )
    {
        if( _flg == true)
        {
            // Ignored while already expanding or shown, so repeated calls neither replace the text
            // nor restart the animation; a number outside 0 to 11 throws when the table is
            // indexed.
            if( GetState() != StateShowExplanation )
            {
                //説明文更新.
                if (Define.IsEnglishLanguage())
                {
                    mExplanationText.text = EXPLANATION_TEXT_ENG[_no];
                }
                else
                {
                    mExplanationText.text = EXPLANATION_TEXT_JPN[_no];
                }
                SetState( StateShowExplanation,true );
            }
        }
        else
        {
            // Hiding starts only from the expand state, so a call while shrinking or directly
            // hidden does nothing.
            if( GetState() == StateShowExplanation )
            {
                SetState( StateHideExplanation,true );
            }
        }
    }
    
    public void DirectHideExplanation()
    {
        // Collapses at once and parks in an empty state, so no animation overwrites the scale and
        // IsShow returns false.
        this.gameObject.transform.localScale = CalcManager.mVector3Zero;
        SetState(StateDirectHideExplanation, true);
    }

    //広がって表示する処理.
    void StateShowExplanation()
    {
        // Example: with EXPAND_TIME 0.25 and mStateTime 0.1, x and y are 0.4; z stays 1, and from
        // EXPAND_TIME on the scale is held at exactly 1.
        CalcManager.mCalcVector3.x = mStateTime / EXPAND_TIME;
        CalcManager.mCalcVector3.y = mStateTime / EXPAND_TIME;
        CalcManager.mCalcVector3.z = 1.0f;
        if( mStateTime >= EXPAND_TIME )
        {
            CalcManager.mCalcVector3.x = 1.0f;
            CalcManager.mCalcVector3.y = 1.0f;
            CalcManager.mCalcVector3.z = 1.0f;
        }

        this.gameObject.transform.localScale = CalcManager.mCalcVector3;
    }
    
    //縮んで非表示する処理.
    void StateHideExplanation()
    {
        // Mirror of the expand ratio: at 0.1 of 0.25 the scale is 0.6, reaching 0 at EXPAND_TIME
        // and held there.
        CalcManager.mCalcVector3.x = 1.0f - mStateTime / EXPAND_TIME;
        CalcManager.mCalcVector3.y = 1.0f - mStateTime / EXPAND_TIME;
        CalcManager.mCalcVector3.z = 1.0f;
        if( mStateTime >= EXPAND_TIME )
        {
            CalcManager.mCalcVector3.x = 0.0f;
            CalcManager.mCalcVector3.y = 0.0f;
            CalcManager.mCalcVector3.z = 1.0f;
        }

        this.gameObject.transform.localScale = CalcManager.mCalcVector3;
    }
    
    //即座に非表示にした状態.
    void StateDirectHideExplanation()
    { 
        
    }
    
    //アクセサ.
    public bool IsShow()
    {
        return GetState() == StateShowExplanation;
    }
    
    public bool IsExpand()
    {
        // Checks only elapsed time, not the state, so it is also true while shrinking or directly
        // hidden until EXPAND_TIME passes.
        return mStateTime < EXPAND_TIME;
    }
};
