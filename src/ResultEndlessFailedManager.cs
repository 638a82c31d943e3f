/*
 * Runs the result screen after an endless run ends: Init grows the clear text and starts its
 * particles, and Resume shows ads, awards ten points per stage reached and calls
 * ShowEndlessStageNum. That method times the stage number, its per-digit effects and the board
 * shakes from one summed delay. When the new-record flag is set, it switches to a state that spins
 * the new-record text back to its resting angle, then to an empty pause state. The buttons do
 * nothing while a fade runs.
 */
using UnityEngine;
using System.Collections;

public class ResultEndlessFailedManager : StateBaseClass
{

		public float SCALE_TIME = 0.5f;
		public float STAR_SCALE = 0.3f;
		public float SCALE_DELAY = 0.3f;
		public float DIRECTION_DELAY = 0.5f;
		public float CLEAR_TEXT_EXPAND_TIME = 1.0f;
		public GameObject mClearText;
		public ParticleSystem mClearTextApperEffect;

		public ParticleSystem mClearTextEffect;

		public float NEW_RECORD_ROT_DELAY = 0.5f;
		public float NEW_RECORD_ROT_TIME = 1.0f;
		public float NEW_RECORD_ROT = 360.0f;

		public tk2dSpriteController mTextNewRecord;
		public Vector3 mTextNewRecordDefRot;

		private bool mNewRecordFlg;

		public NumberSpriteManager[] mStageNum;

		public GameObject mClearBack;
		public float SHAKE_POWER = 5.0f;

		private int mAreaNo;

		public NumberExpandEffect mNumberEffectPref;
		private NumberExpandEffect mNumberEffect;

	public NumberSpriteManager mGetPoint;

		//-------------------------------------
		//! @breaf	初期化
		//-------------------------------------
		public override void Init()
		{
				// The zero-time tween snaps the text to zero width and height first, so the next
				// tween always grows it from nothing to full size.
				iTween.ScaleTo(mClearText.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 0 , iTween.PARAM_LIST.Y , 0 , iTween.PARAM_LIST.TIME , 0));
				iTween.ScaleTo(mClearText.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 1, iTween.PARAM_LIST.Y, 1, iTween.PARAM_LIST.TIME, CLEAR_TEXT_EXPAND_TIME));

				mClearTextApperEffect.Play();
				// With the default 1.0s expand time this effect starts at 0.8s, just before the
				// text reaches full size.
				StartCoroutine(_ShowClearTextEffect(CLEAR_TEXT_EXPAND_TIME * 0.8f));

				mAreaNo = 0;
		}
		//-------------------------------------
		//! @breaf	復帰
		//-------------------------------------
		public override void Resume()
		{
			base.Resume();

			AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
			AdManager.Instance.ShowRectangle(AdManager.BANNER_POS.BOTTOM, true);
			AdManager.Instance.ShowInterstitial(1);

			ShowEndlessStageNum();
			// Each stage reached is worth ten points, so stage 12 adds 120, and the same product
			// is shown in mGetPoint below.
			GameSaveData.AddPuckPoint(Scene_Main.GetEndlessStageNum() * 10);

			mGetPoint.SetNumber((Scene_Main.GetEndlessStageNum() * 10).ToString(), 0.225f, NumberSpriteManager.FONT_TYPE.MAX);
		}


		//-------------------------------------
		//! @breaf	ステージ数の表示
		//-------------------------------------
		public void ShowEndlessStageNum()
		{
			mStageNum[mAreaNo].SetNumber(Scene_Main.GetEndlessStageNum().ToString(), 1.75f, NumberSpriteManager.FONT_TYPE.MAX);	//スコアの表示
			// The number is hidden and reset to full scale here, and _ShowStageNum makes it
			// visible at the moment the shrink tween below begins.
			mStageNum[mAreaNo].SetAlpha(0.0f);
			iTween.ScaleTo(mStageNum[mAreaNo].gameObject, iTween.Hash(iTween.PARAM_LIST.X, 1.0f, iTween.PARAM_LIST.Y, 1.0f, iTween.PARAM_LIST.TIME, 0.0f));
			// With defaults the shrink to STAR_SCALE starts after 0.3 + 1.0 + 0.5 = 1.8s, once the
			// clear text has finished growing, and lasts 0.5s.
			iTween.ScaleTo(mStageNum[mAreaNo].gameObject, iTween.Hash(iTween.PARAM_LIST.X, STAR_SCALE, iTween.PARAM_LIST.Y, STAR_SCALE, iTween.PARAM_LIST.TIME, SCALE_TIME, iTween.PARAM_LIST.DELAY, SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear));

			StartCoroutine(_ShowStageNum(SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY));
			// The star effect fires when the shrink ends, at 2.3s with defaults.
			StartCoroutine(_ShowStarEffect(SCALE_TIME + SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY));

			// One expand effect is made per digit of the stage number, so stage 123 gets three.
			for (int i = 0; i < Scene_Main.GetEndlessStageNum().ToString().Length; i++)
			{
				CalcManager.mCalcVector3 = mStageNum[0].GetTransform(i).position;
				// The effect is placed 5 units toward negative z from its digit.
				CalcManager.mCalcVector3.z -= 5.0f;

				mNumberEffect = (NumberExpandEffect)Instantiate(mNumberEffectPref, CalcManager.mCalcVector3, mNumberEffectPref.transform.rotation);
				// Parenting to the digit makes the effect follow that digit's transform while the
				// number is scaled down.
				mNumberEffect.transform.parent = mStageNum[0].GetTransform(i);
				mNumberEffect.SetDelay(SCALE_TIME + SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY);
				mNumberEffect.SetNumber(mStageNum[0].GetNumber(i));
				mNumberEffect.Play();
			}

			// The flag is read here, so SetNewRecordFlg has to be called before Resume for the
			// new-record spin to run.
			if (mNewRecordFlg)
			{
				Debug.Log("if(mNewRecordFlg)");
				SetState(StateNewRecordInit, StateNewRecord);
			}

			// This is the sum of all delays plus the new-record delay, 2.8s with defaults.
			mIntervalTime = SCALE_TIME + SCALE_DELAY + CLEAR_TEXT_EXPAND_TIME + DIRECTION_DELAY + NEW_RECORD_ROT_DELAY;
		}
		//-------------------------------------
		//! @breaf	新記録
		//-------------------------------------
		private void StateNewRecordInit()
		{
			mTextNewRecord.gameObject.SetActive(true);
			iTween.ScaleTo(mTextNewRecord.gameObject, iTween.Hash(iTween.PARAM_LIST.X, 0.8f, iTween.PARAM_LIST.Y, 0.8f, iTween.PARAM_LIST.TIME, NEW_RECORD_ROT_TIME));

			// Saved as the resting angle that StateNewRecord spins back to and restores at the
			// end.
			mTextNewRecordDefRot = mTextNewRecord.transform.rotation.eulerAngles;
			// The shake waits until the scale-in and the spin have both ended.
			StartCoroutine(_StartShake(NEW_RECORD_ROT_TIME));
		}

		private void StateNewRecord()
		{
			CalcManager.mCalcVector3 = mTextNewRecord.transform.rotation.eulerAngles;
			// The offset runs from -360 at the start to 0 at NEW_RECORD_ROT_TIME; with the default
			// one-second time, at 0.5s the text sits 180 degrees short of its resting angle.
			CalcManager.mCalcVector3.z = mTextNewRecordDefRot.z - NEW_RECORD_ROT * (1.0f - mStateTime / NEW_RECORD_ROT_TIME);
			if (mStateTime >= NEW_RECORD_ROT_TIME)
			{
				SetState(StatePause, true);

				// Snaps to the exact resting angle, since the last frame's time can pass
				// NEW_RECORD_ROT_TIME and would otherwise leave a small overshoot.
				CalcManager.mCalcVector3 = mTextNewRecordDefRot;
			}

			mTextNewRecord.transform.rotation = Quaternion.Euler(CalcManager.mCalcVector3);
		}
		//-------------------------------------
		//! @breaf	入力待ち
		//-------------------------------------
		private void StatePause()
		{

		}

		/// <summary>
		/// 記録ボタン
		/// </summary>
		public void SetNewRecordFlg(bool _flg)
		{
			Debug.Log("SetNewRecordFlg : _flg = " + _flg);
			mNewRecordFlg = _flg;
		}

		/// <summary>
		/// クリアボードエフェクト演出
		/// </summary>
		public IEnumerator _ShowClearTextEffect(float _waitTime)
		{
			yield return new WaitForSeconds(_waitTime);
			mClearTextEffect.Play();
		}

		/// <summary>
		/// 数表示
		/// </summary>
		public IEnumerator _ShowStageNum(float _waitTime)
		{
			yield return new WaitForSeconds(_waitTime);
			mStageNum[mAreaNo].SetAlpha(1.0f);
		}
		/// <summary>
		/// クリアボードシェイク演出
		/// </summary>
		public IEnumerator _StartShake(float _waitTime)
		{
			yield return new WaitForSeconds(_waitTime);
			// With SHAKE_POWER 5 the board shakes by an amount of 5 on x and y and none on z.
			iTween.ShakePosition(mClearBack, iTween.Hash("amount", new Vector3(1.0f, 1.0f, 0.0f) * SHAKE_POWER));
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SHAKE);
		}
		/// <summary>
		/// スターエフェクト演出
		/// </summary>
		public IEnumerator _ShowStarEffect(float _waitTime)
		{
			yield return new WaitForSeconds(_waitTime);
			// Same shake and sound as _StartShake, followed by the number effect sound.
			iTween.ShakePosition(mClearBack, iTween.Hash("amount", new Vector3(1.0f, 1.0f, 0.0f) * SHAKE_POWER));
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SHAKE);
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.NUMBER_EFECT);
		}

		/// <summary>
		/// タイトルボタン
		/// </summary>
		public void ClickTitleButton()
		{
			// Taps are ignored while a scene fade is running, so repeated taps cannot start a
			// second scene change.
			if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;
			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, LoadingManager.FADE_TYPE.OUT);
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
		}
		public void ClickRetryButton()
		{
			if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;
			// Stores 0 as the current endless data before the main scene is reloaded.
			GameSaveData.SaveEndlessNowData(0);
			Scene_Main.gsOmitStartDirectionFlg = true;
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
			SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN, LoadingManager.FADE_TYPE.OUT);
		}

		public void ClickRecoedButton()
		{
			if (SingletonCustom<SceneManager>.Instance.GetFadeFlg()) return;
			GoogleManager.instance.ShowLeaderBoard(GameSaveData.ENDLESS_DATA_LEADER_BOARD_NO);
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
		}





}
