//-------------------
//UnityUIでのボタンを
//プログラムで使用するための共通基幹　クリックとカーソル動作がある
//-------------------

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Assets.script.Audio;

namespace Assets.script.UI_ButtonControl
{
    /// <summary>
    /// UI用ボタン基底クラス
    /// </summary>
    public class UI_ButtonBase : MonoBehaviour
    {
        //変数--------------------------------------
        //コンポーネント取得用
        Image myImage;              //自身のImageコンポ
        protected EventTrigger myEvent;        //自身のEventコンポ
        protected AudioMake insAudioMake;  //オーディオクリップ

        [Header("----ボタン操作音設定----")]

        [SerializeField]
        [Tooltip("決定SE")]
        protected AudioClip adcConfirmSe;     //確定音

        [SerializeField]
        [Tooltip("選択SE")]
        protected AudioClip adcSelectSe;      //選択音

        AudioClip adcDummy;     //ダミー保存用音源


        void Awake()
        {
            // Awake runs before Start, so the camera's AudioMake is fetched here and subclasses
            // can rely on insAudioMake and myEvent in every later hook.
            insAudioMake = Camera.main.transform.GetComponent<AudioMake>();
            myImage = GetComponent<Image>();
            // The EventTrigger must sit on the same object as the Image; without either, Awake
            // throws before AwakeProc runs.
            myEvent = myImage.GetComponent<EventTrigger>();
            AwakeProc();
        }
        // Start is called before the first frame update
        void Start()
        {

            //ダミーに音源を保存
            adcDummy = Common.NoSeFile;

            //サウンド取得
            adcConfirmSe = adcConfirmSe != null ? adcConfirmSe : adcDummy;
            // A clip left unset in the inspector falls back to Common.NoSeFile, so PlaySe is never
            // handed null.
            adcSelectSe = adcSelectSe != null ? adcSelectSe : adcDummy;
            StartProc();
        }

        // Update is called once per frame
        void Update()
        {
            //ボタンイベントの制御
            if (!myImage.enabled)
            {
                // Hiding the Image also disables its event trigger each frame, so a hidden button
                // gets no hover or click callbacks.
                myEvent.enabled = false;
            }
            else
            {
                myEvent.enabled = true;
            }
            UpdateProc();
        }

        /// <summary>
        /// Every pointer hook hands Common.Initiative to the mouse so other input paths can tell
        /// which device acted last.
        /// </summary>
        public void OnCursolIn()
        {
            //競合知らせ
            Common.Initiative = Common.INITIATIVE.MOUSE;

            if (insAudioMake != null)
            {
                insAudioMake.PlaySe(adcSelectSe);
            }
            else
            {
                Debug.Log("insAudioMake取れてない");
            }

            CursolEnterProc();
        }

        /// <summary>
        /// Runs the click only on a left-button press this frame; other buttons still reach the
        /// trigger but do nothing.
        /// </summary>
        public void OnClick()
        {
            //左クリックならば
            if (Input.GetMouseButtonDown(0))
            {
                //競合知らせ
                Common.Initiative = Common.INITIATIVE.MOUSE;

                if (insAudioMake != null)
                {
                    insAudioMake.PlaySe(adcConfirmSe);
                }

                CursolClickProc();
            }
        }

        public void OnCursolOut()
        {
            //競合知らせ
            Common.Initiative = Common.INITIATIVE.MOUSE;

            CursolOutProc();
        }



        //以下ボタンのヒットイベント処理
        //------Protected

        //Awake時専用処理
        protected virtual void AwakeProc() { }

        //Start用
        protected virtual void StartProc() { }

        //Update用
        protected virtual void UpdateProc() { }

        //カーソルを乗っけたら
        protected virtual void CursolEnterProc() { }

        //カーソルをクリックしたら
        protected virtual void CursolClickProc() { }

        //カーソルをどかしたら
        protected virtual void CursolOutProc() { }
    }
}
