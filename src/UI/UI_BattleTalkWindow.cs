/*
 * Shows a speaker name and types a line of dialogue one character at a time, with an optional
 * sound per character, then raises a completion flag after a reading delay. TalkTextOut cancels
 * any typing still running, clears the flag and the text, and starts WriteWait. WriteWait appends
 * one character every four frames through WaitTime and finally sets isInputComplete, which callers
 * poll through GetInputEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//TextMeshのやつはやめた。理由はデバックの用に変更しやすくする
using UnityEngine.UI;


namespace Assets.script.UI
{
    /// <summary>
    /// バトル画面で使用する会話ウィンドウ管理
    /// </summary>
    public class UI_BattleTalkWindow : MonoBehaviour
    {

        //会話終了状態取得
        public bool GetInputEnd => isInputComplete;

        //会話終了フラグ
        private bool isInputComplete = false;

        //文字を外部から入力したときの処理止め
        private Coroutine corWriteWait = null;

        //SE流す用
        AudioSource insAds;

        [SerializeField]
        [Tooltip("名前テキスト")]
        UnityEngine.UI.Text txtName;

        [SerializeField]
        [Tooltip("内容テキスト")]
        Text txtTalkText;

        // Start is called before the first frame update
        void Start()
        {
            // WriteWait uses insAds only when a non-null clip is passed, so the two-argument
            // overload never touches it.
            insAds = GetComponent<AudioSource>();
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// テキストの出力方法
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="strTalkText"></param>
        public void TalkTextOut(string strName, string strTalkText)
        {
            TalkTextOut(strName, strTalkText, null);
        }

        /// <summary>
        /// テキストの出力方法 オーバーロード
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="strTalkText"></param>
        /// <param name="adcInputSe"></param>
        public void TalkTextOut(string strName, string strTalkText, AudioClip adcInputSe)
        {

            //ビジーならば止める
            if (corWriteWait != null)
            {
                // Stopping the previous coroutine first keeps two typers from appending into the
                // same Text. A new line therefore cuts the old one off mid-sentence.
                StopCoroutine(corWriteWait);
                corWriteWait = null;
            }

            isInputComplete = false;
            txtName.text = strName;
            txtTalkText.text = "";

            corWriteWait = StartCoroutine(WriteWait(strTalkText, adcInputSe));
        }

        IEnumerator WriteWait(string strText, AudioClip adcInputSe)
        {
            yield return null;

            //文字、読み上げ
            foreach (char c in strText)
            {

                //もしSEがnullじゃないならSEを鳴らしたい
                if (adcInputSe != null)
                {
                    insAds.Stop();
                    insAds.PlayOneShot(adcInputSe);
                }

                //1文字ずつ書く
                txtTalkText.text = txtTalkText.text + c;

                //少し待つ
                yield return WaitTime(4);
            }

            //文字を表示し終わった後のタイマー
            //読む時間=文字数分
            int intReadTimerMax = (8 * strText.Length) / 4;
            yield return WaitTime(intReadTimerMax);

            isInputComplete = true;

            // Clearing the handle lets the next TalkTextOut skip StopCoroutine.
            corWriteWait = null;
        }

        /// <summary>
        /// 待つ時間を作る。他の処理に応用必須
        /// </summary>
        /// <param name="intFrameTime"></param>
        /// <returns></returns>
        IEnumerator WaitTime(int intFrameTime)
        {
            // Yields once per count, so the wait is measured in rendered frames, not seconds. A
            // zero or negative count returns at once.
            for (int i = 0; i < intFrameTime; i++)
            {
                yield return null;
            }
        }

    }
}
