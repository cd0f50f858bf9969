/*
 * Shows a radial cooldown gauge for the equipped amulet or summon and plays feedback when it is
 * triggered. Start reads the cooldown length from the equipped item's Delay. UseCircleGageSkill
 * fills the gauge and clears isCoolDownEnd, and Update drains the fill each frame until it reaches
 * zero and sets the flag again. Every trigger, accepted or refused, restarts the ZoomStart pulse
 * on the parent RectTransform. Other code polls GetCoolDownEndFlg to know whether the skill can
 * fire.
 */
using Assets.script.Input_Control;
using Assets.script.SubWeponInfo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI
{
    public class UI_CircleGauge : MonoBehaviour
    {
		[SerializeField]
		private Image gaugeImage = null;

		[SerializeField][Tooltip("取得種別")]
		private ATTRI_TYPE enmAttri = ATTRI_TYPE.NONE;

		private AudioSource insAudioSource = default;

		[SerializeField][Tooltip("発動音")]
		private AudioClip adcEffectiveSe = default;

		//クールタイムが終わっていないときに再生するセットのSE
		private AudioClip adcBuzzerSe = default;

		/// <summary>
		/// True while the gauge is empty and a trigger is accepted; it starts true so the first use
		/// works at once.
		/// </summary>
		private bool isCoolDownEnd = true;

		//ゲージ発動時のアニメーションで使用するコルーチン
		private Coroutine corZoom = default;

		private float fCooldownTime = default;

		private Vector3 vec3InitScale = default;

		private RectTransform rectParent = default;

		// Start is called before the first frame update
		void Start()
        {
			rectParent = transform.parent.GetComponent<RectTransform>();
			// The pulse always starts from and returns to this scale, so a restarted pulse never
			// compounds the enlargement.
			vec3InitScale = rectParent.localScale;

			insAudioSource = transform.parent.GetComponent<AudioSource>();

			adcBuzzerSe = Common.BuzzerSeLoad();

			//取得したアミュレットやサモンからクールダウン時間を求める
			if (enmAttri == ATTRI_TYPE.AMURET)
			{
				fCooldownTime = SubWeponEffective.GetJemEffective[(int)Common.EquipAmuret].Delay;
			}
			else if(enmAttri == ATTRI_TYPE.SAMON)
			{
				fCooldownTime = SubWeponEffective.GetSamonEffective[(int)Common.EquipSamon].Delay;
			}

			gaugeImage.fillAmount = 0f;
		}

        // Update is called once per frame
        void Update()
        {
			//ゲージが減る処理
			if (isCoolDownEnd == false)
			{
				// Drains 1/fCooldownTime of the full gauge per second; with a Delay of 4, fill
				// drops 0.25 per second and empties after about 4 seconds.
				gaugeImage.fillAmount -= (1 / fCooldownTime) * Time.deltaTime;

				//クールダウンが過ぎたらフラグを建てる
				if (gaugeImage.fillAmount <= 0f)
				{
					isCoolDownEnd = true;
				}
			}

		}

		/// <summary>
		/// クールダウンが終了したかのフラグ取得
		/// </summary>
		public bool GetCoolDownEndFlg
		{
			get { return isCoolDownEnd; }
		}

		/// <summary>
		/// アミュレットを発動したときに使用する
		/// </summary>
		public void UseCircleGageSkill()
		{
			//クールダウンが終了したら
			if (isCoolDownEnd == true)
			{
				gaugeImage.fillAmount = 1f;

				isCoolDownEnd = false;
				insAudioSource.Stop();
				insAudioSource.PlayOneShot(adcEffectiveSe);
			}
			else
			{
				// A trigger during cooldown only plays the buzzer; the fill and the flag are left
				// as they are.
				insAudioSource.Stop();
				insAudioSource.PlayOneShot(adcBuzzerSe);
			}

			//アニメーションコルーチンの起動 使用中の場合はアニメーションを再生成する
			if (corZoom != null) { StopCoroutine(corZoom); corZoom = null; }
			// Any running pulse is stopped first, so only one coroutine writes the parent scale.
			corZoom = StartCoroutine(ZoomStart());
		}

		/// <summary>
		/// ゲージを発動させたときのアニメーション
		/// </summary>
		private IEnumerator ZoomStart()
		{
			rectParent.localScale = vec3InitScale;

			//拡大
			Vector3 targetScale = new Vector3(vec3InitScale.x + 0.15f, vec3InitScale.y + 0.15f, vec3InitScale.z);
			Vector3 outNum;
			while (true)
			{
				outNum = rectParent.localScale;
				// Each frame closes 75% of the remaining gap. A 0.15 gap becomes 0.0375, 0.0094,
				// 0.0023 and then 0.0006, so the scale snaps to target on the fourth frame. Only x
				// is checked because x and y grow by the same amount.
				outNum = Vector3.Lerp(outNum, targetScale, 0.75f);
				rectParent.localScale = outNum;

				if (outNum.x < targetScale.x + 0.001f &&
					outNum.x > targetScale.x - 0.001f)
				{
					rectParent.localScale = targetScale;
					break;
				}
				yield return null;
			}
			yield return null;

			//通常サイズに戻す
			targetScale = vec3InitScale;

			// Shrinks back to normal size over the following frames.
			while (true)
			{
				outNum = rectParent.localScale;
				outNum = Vector3.Lerp(outNum, targetScale, 0.75f);
				rectParent.localScale = outNum;

				if (outNum.x < targetScale.x + 0.001f &&
					outNum.x > targetScale.x - 0.001f)
				{
					rectParent.localScale = targetScale;
					break;
				}
				yield return null;
			}
			yield return null;

			corZoom = null;
		}

		private enum ATTRI_TYPE
		{
			NONE = 0,
			AMURET = 1,
			SAMON = 2,
		}
	}
}
