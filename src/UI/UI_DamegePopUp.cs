/*
 * Damage number popup that follows a hit target on screen and removes itself when its animation
 * ends. SetPopUpOut sets the text, color and target and starts AnimeEndWait. Update repositions
 * the popup every frame from the target's world position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Assets.script.UI
{
    public class UI_DamegePopUp : MonoBehaviour
    {
        //ポップアップ位置X座標微調整
        private const float POPUP_OFFSET_X = 0.5f;
        //ポップアップ位置Y座標微調整
        private const float POPUP_OFFSET_Y = 1.5f;

		//ダメージ確認用のテキストを調整しポップアップさせるUI

		//テキストコンポーネントを格納する
		private Text txtUI = default;

		//アニメーション再生のトリガーを探る変数
		private Animator insAnimator = default;

		//現在のポップアップの位置
		private Transform tran = default;

		void Awake()
        {
			//自身の第一子アクセス
			txtUI = transform.GetChild(0).GetComponent<Text>();
			insAnimator = this.GetComponent<Animator>();
		}

        // Update is called once per frame
        void Update()
        {
			if (tran != null)
			{
				Vector3 vec3 = tran.position;
				vec3.x += POPUP_OFFSET_X;
				vec3.y -= POPUP_OFFSET_Y;

				// Offsets the target's world point by +0.5 on x and -1.5 on y, then converts it to
				// screen space through Camera.main.
				transform.position = Camera.main.WorldToScreenPoint(vec3);
			}
		}

		/// <summary>
		/// ダメージを確認させるUIを出す場合呼び出し
		/// </summary>
		/// <param name="intPoint">表示する数字。WorldSapceCanvasでの呼び出しのため-付き</param>
		/// <param name="ColoWrk">色指定。設定されたカラーをセットしてください</param>
		/// <param name="HitChar">当たった対象</param>
		public void SetPopUpOut(int intPoint, Color ColoWrk,Transform HitChar)
		{
			//文字を色付け
			txtUI.color = ColoWrk;

			//文字を反映
			txtUI.text = intPoint.ToString();

			//対象を指定
			tran = HitChar;

			StartCoroutine(AnimeEndWait());
		}

		IEnumerator AnimeEndWait()
		{

			//停止している現在のトランジションの正規化された時間を取得します
			while(insAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1f)
            {
				yield return null;
            }

			Destroy(this.gameObject);
		}
	}
}
