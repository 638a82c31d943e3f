/*
 * Shows the user agreement as a scrolling list of text lines, using the English or Japanese line
 * array depending on the language. Awake sizes the line array, moves the scroll end anchor to fit
 * the list, and measures the visible and fade distances. Each LateUpdate then sets every line's
 * opacity from its distance to this object and creates lines only as they come into range. All
 * lines are parented under one scroll object so they move together. All position math goes through
 * the shared static CalcManager.mCalcVector3, which each step overwrites before reading.
 */
using UnityEngine;

public class UserAgreementAnchorManager : MonoBehaviour {
	public	TextMesh				mTextPref;
	public	Transform				mTextCreateAnchor;//作成開始位置
	public	Transform				mTextCreateSpaceAnchor;//作成する位置の間隔
	public	Transform				mTextFadeAnchorTop;//フェード開始位置Top
	public	Transform				mTextFadeAnchorUnder;//フェード開始位置Tail
	public	ScrollManager			mScrollManager;//リストの現在のスクロールポジションを取得するために使う
	public	GameObject				mScrollObj;//一括で動かすためのオブジェクト

	/// <summary>
	/// One slot per agreement line. A slot stays null until CreateText instantiates that line, so
	/// the array length must match the chosen language's string array.
	/// </summary>
	private	TextMesh[]				mText;
	public	Transform				mScrollEndAnchor;
	/// <summary>
	/// Distance from this object to the first line; lines closer than this are fully opaque.
	/// </summary>
	private	float					mShowLength;
	/// <summary>
	/// One line spacing; past the show distance, lines fade from opaque to invisible over this
	/// extra distance.
	/// </summary>
	private float					mFadeLength;
	private	float					mTextPos;
	private	Color					mTextColor;

	private string[]				mTextJP	= new string[]{
		"第1条（利用規約について）",
		"1.アプリ利用規約（以下、「本利用規約」とします）は、",
		"　株式会社サンプルゲームス（以下、「当社」とします）が",
		"　モンスターダッシュ（以下、「本アプリ」とします）上で",
		"　提供するコンテンツをアプリ利用者（以下、「ユーザー」",
		"　とします）が利用する一切の行為に適用されるものとします。",
		"2.本利用規約は本アプリの利用についての条件を定めるものです。",
		"　ユーザーは本利用規約に基づき本アプリを利用するものと",
		"　します。",
		"3.当社は当社独自の判断において本利用規約の記載内容を",
		"　任意の理由で変更することができるものとします。",
		"4.ユーザーが本アプリのコンテンツを利用する場合、",
		"　本利用規約の記載内容に同意したものとみなします。",
		"第2条（利用条件等）",
		"1.ユーザーは、自己の責任において本アプリをユーザーの",
		"　スマートフォン等（以下、「携帯端末」とします）に",
		"　ダウンロードし、インストールするものとします。",
		"2.ユーザーは、本アプリのダウンロードを完了し、",
		"　その利用を開始することが可能になった時点から",
		"　本アプリを利用することができます。",
		"　本アプリは該当携帯端末のみにダウンロードおよび",
		"　インストールできるものとします。",
		"3.本アプリの著作権その他の権利は、当社に帰属します。",
		"　本規約は、明示的に定めがある場合を除き",
		"　ユーザーに本アプリの著作権その他いかなる権利も",
		"　移転することを許諾するものではありません。",
		"4.ユーザーは本アプリ内通貨等につき、本アプリによって",
		"　定められた範囲の利用権を有するのみであるものとします。",
		"5.ユーザーは、以下の行為を行ってはならないものとします。",
		"　　5-1.本アプリをリバースエンジニアリング、逆アセンブル、",
		"　　　　逆コンパイル、その他アプリのソースコードや構造を",
		"　　　　解析するような行為。",
		"　　5-2.当社が本来意図しない動作を利用して本アプリにて",
		"　　　　利益を得ようとする行為。",
		"　　5-3.本アプリを複製、貸与、譲渡、改変、その他",
		"　　　　ソフトウェアと結合等する行為。",
		"　　5-4.本アプリに組み込まれているセキュリティに関する",
		"　　　　コードおよびデバイスを破壊する行為。",
		"　　5-5.その他、本アプリに関して当社が有する権利を",
		"　　　　侵害する行為",
		"　　5-6.その他、当社が本アプリ利用に関して不適切と",
		"　　　　判断する行為。",
		"6.ユーザーが本利用規約のいずれかの条項に違反した場合、",
		"　当社はユーザーに対し何時でも本利用規約に基づき",
		"　本アプリの利用を終了させることができます。",
		"　またその場合、当社はユーザーに対して何ら責任を",
		"　負うものではありません。",
		"第3条（免責）",
		"1.当社は本アプリの利用により発生したユーザーの損害に",
		"　ついては一切の賠償責任を負いません。",
		"2.ユーザーが本アプリを利用することにより第三者に対して",
		"　損害を与えた場合、ユーザーは自己の費用と責任において",
		"　これを賠償するものとします。",
		"3.当社は本アプリに発生した不具合、エラー、障害等により",
		"　引き起こされた損害について一切の賠償責任を負いません。",
		"4.当社は、本アプリのバグその他不具合を修正、改良または",
		"　改善する義務は負いません。",
		"5.本アプリが何らかの外的要因においてデータ破損等の問題を",
		"　引き起こした場合、当社はその責任を負いません。",
		"第4条（法律の適用及び裁判管轄）",
		"1.本利用規約は、日本法に準拠し、日本法によって",
		"　解釈されるものとします。",
		"2.本利用規約に関する紛争に関しては、名古屋地方裁判所",
		"　または名古屋簡易裁判所を第一の専属的合意管轄裁判所",
		"　とします。",
	};

	private string[]				mTextEN = new string[]{
		"Article 1 (About the User Agreement) ",
		"1. This User Agreement shall cover all acts of the user of ",
		"   this application (Monster Dash), contents offered by  ",
		"   Sample Games Co., Ltd. ",
		"2. This User Agreement outlines the use of this application. ",
		"   The user shall use this application based of this  ",
		"   User Agreement. ",
		"3. We (Sample Games Co., Ltd.) have the right to chage the ",
		"   contents of this User agreement based on our judgments. ",
		"4. When the user uses this application, thay ar agreeing to ",
		"   to all contents listed in this User Agreement.  ",

		"Article 2 (Conditions of use) ",
		"1. The user is responsible for downloading and installing ",
		"   this application on their smartphone. ",
		"2. The user may use this application after successfully ",
		"   downloading and installing this application. ",
		"   This application may be downloaded and installed on  ",
		"   supported smartphone. ",
		"3. The user dose not hold any rights to use any of the  ",
		"   copyrighted content, only when stated otherwise. ",
		"4. In application currency can only be used at the prices ",
		"   defined by this application. ",
		"5. The user is not allowed to do any of the following. ",
		"   5-1 Reverse engineer, assemble, compile, or use any of  ",
		"       this applications source code. ",
		"   5-2 Use this application for monetary gain that we did ",
		"       not originally aim for. ",
		"   5-3 The act of re-releasing, transferring, modifying of ",
		"       this application ",
		"   5-4 Violate the security of this application or the ",
		"       device this application is running on. ",
		"   5-5 Violating any of the rights he have concerning ",
		"       this application ",
		"   5-6 In addition we deem what actions are inappropriate ",
		"       of this application ",
		"6. If a user violates anything in this User Agreement we ",
		"   reserve the right to terminate that users ability to use  ",
		"   this application and any responsibilities we have towards ",
		"   the user.  ",

		"Article 3 (Disclaimer) ",
		"1. We assume no liability for any damages to the users ",
		"   device when operating this application ",
		"2. The user assumes all liability when third parties are ",
		"   damaged as this is the responsibility of the user ",
		"3. We assume no liability for any damages caused by  ",
		"   defects, errors or crashes in this application. ",
		"4. We are under no obligation to improve or fix any part ",
		"   of this application. ",
		"5. We do not take responsibility of any data corruption ",
		"   or loss while using this application ",
		"Article 4 (Jurisdiction and applicable law) ",
		"1. This user agreement shall be governed by Japanese law ",
		"   and interpreted by the laws of Japan. ",
		"2. Any conflicts with this User Agreement should be taken up ",
		"   with the Nagoya high court ",
	};


	// Use this for initialization
	void Awake () {
		if(Define.IsEnglishLanguage()){
			mText				=	new TextMesh[mTextEN.Length];
		}
		else {
			mText				=	new TextMesh[mTextJP.Length];
		}
		CalcManager.mCalcVector3 = mTextCreateAnchor.position;
		// Position of the last line: with a spacing of 0.5 and 10 lines, it lies 4.5 below the
		// start anchor.
		CalcManager.mCalcVector3.y	-=	(mTextCreateAnchor.position.y - mTextCreateSpaceAnchor.position.y)*(mText.Length-1);

		// Moves the scroll end anchor up by the list height (4.5 in that example), so a longer
		// list gets a longer scroll range. This adds to the anchor's current position, so it
		// relies on Awake running once.
		mScrollEndAnchor.position			+= mTextCreateAnchor.position - CalcManager.mCalcVector3;

		mShowLength			=	mTextCreateAnchor.position.y - transform.position.y;
		mFadeLength			=	mTextCreateAnchor.position.y - mTextCreateSpaceAnchor.position.y;
		// Runs once here so lines already in view exist and have their alpha before the first
		// frame.
		UpdateTextAlpha();
	}

	public void LateUpdate() {
		// LateUpdate runs after all Update calls, so opacity follows any scroll movement made
		// earlier in the frame.
		UpdateTextAlpha();
	}

	public void UpdateTextAlpha() {
		for(int i = 0; i < mText.Length; i++){
			CalcManager.mCalcVector3 = mTextCreateAnchor.position;
			// Line i's layout position comes from the anchors, not from its live TextMesh
			// position.
			CalcManager.mCalcVector3.y	-=	(mTextCreateAnchor.position.y - mTextCreateSpaceAnchor.position.y)*i;
			// Distance from this object; Abs treats lines above and below it the same.
			mTextPos	=	Mathf.Abs(CalcManager.mCalcVector3.y - transform.position.y);
			if(mTextPos >= mShowLength){
				// Only lines inside the fade band are created here; lines farther away stay null.
				if(mTextPos <= mShowLength+mFadeLength){
					CreateText(i);
				}
				if(mText[i]!=null){
					mTextColor = mText[i].color;
					// Alpha falls linearly: with show 3 and fade 0.5, a line at distance 3.25 gets
					// 1 - 0.25/0.5 = 0.5, and beyond 3.5 it gets 0.
					mTextColor.a = mTextPos-mShowLength > mFadeLength ? 0 : 1-((mTextPos-mShowLength)/mFadeLength);
					mText[i].color = mTextColor;
				}
			}
			else{
				// Lines inside the show distance are created if needed and made fully opaque;
				// CreateText ensures the slot is non-null before its color is read.
				CreateText(i);
				mTextColor = mText[i].color;
				mTextColor.a = 1;
				mText[i].color = mTextColor;
			}
		}
	}

	//戻るボタン
	public void ClickCloseButton() {
		// Ignored during a scene fade. Hiding this object also stops its LateUpdate.
		if(SceneManager.Instance.GetFadeFlg())return;
		gameObject.SetActive(false);
		AudioManager.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
	}

	private void CreateText(int _textNo) {
		// Each line is instantiated at most once; later calls return early.
		if(mText[_textNo]!=null)return;
		if(Define.IsEnglishLanguage()){
			CalcManager.mCalcVector3 = mTextCreateAnchor.position;
			// Uses the same offset formula as UpdateTextAlpha, so the line spawns at its layout
			// position. This overwrites the shared vector, but the caller has already finished
			// using it for this index.
			CalcManager.mCalcVector3.y	-=	(mTextCreateAnchor.position.y - mTextCreateSpaceAnchor.position.y)*_textNo;
			mText[_textNo]				=	(TextMesh)Instantiate(mTextPref, CalcManager.mCalcVector3, Quaternion.identity);
			// Parenting to the scroll object makes the line move with the whole list.
			mText[_textNo].transform.parent	=	mScrollObj.transform;
			// The index comes from mText, which Awake sized using the same language check, so it
			// stays within this array.
			mText[_textNo].text	=	mTextEN[_textNo];
		}
		else {
			CalcManager.mCalcVector3 = mTextCreateAnchor.position;
			CalcManager.mCalcVector3.y	-=	(mTextCreateAnchor.position.y - mTextCreateSpaceAnchor.position.y)*_textNo;
			mText[_textNo]				=	(TextMesh)Instantiate(mTextPref, CalcManager.mCalcVector3, Quaternion.identity);
			mText[_textNo].transform.parent	=	mScrollObj.transform;
			mText[_textNo].text	=	mTextJP[_textNo];
		}
	}
}
