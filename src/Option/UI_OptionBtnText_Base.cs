using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.script.Option
{
    public class UI_OptionBtnText_Base:MonoBehaviour
    {
        protected Audio.AudioMake insAudioMake;

        /// <summary>
        /// 決定時の効果音
        /// </summary>
        protected AudioClip adcConfirmSe;
        /// <summary>
        /// 選択時の効果音
        /// </summary>
        protected AudioClip adcSelectSe;
        /// <summary>
        /// 選択音を再読み込みしないように触る
        /// </summary>
        AudioClip adcDummy;
        /// <summary>
        /// 表示テキスト
        /// </summary>
        Text myText;

        EventTrigger myEvent;





        private void Awake()
        {
            myText = GetComponent<Text>();
            myEvent = myText.GetComponent<EventTrigger>();
            AwakeProc();
        }
        // Start is called before the first frame update
        void Start()
        {
            // This needs an AudioMake component on the main camera; if it is missing, the sounds
            // are skipped.
            insAudioMake = Camera.main.transform.GetComponent<Audio.AudioMake>();
            //音の割り当て
            adcDummy = Common.NoSeFile;
            adcConfirmSe = Common.ConfirmSeLoad();
            adcSelectSe = Common.SelectSeLoad();
            StartProc();
        }

        // Update is called once per frame
        void Update()
        {
            // The event trigger mirrors the text's visibility, so hidden options cannot be hovered
            // or clicked.
            if (myText.enabled == false)
            {
                myEvent.enabled = false;
            }
            else
            {
                myEvent.enabled = true;
            }
            UpdateProc();
        }


        /// <summary>
        /// カーソルが上にあったとき
        /// </summary>
        public void OnCursolIn()
        {
            // Hovering gives input focus to the mouse, taking it from the pad.
            Common.Initiative = Common.INITIATIVE.MOUSE;//PADから操作を奪取
            if (insAudioMake != null)
            {
                //音の再生
                insAudioMake.PlaySe(adcSelectSe);
            }

            CursolEnterProc();
        }

        /// <summary>
        /// クリックされたとき
        /// </summary>
        public void OnClick()
        {
            //クリックされた時
            if (Input.GetMouseButtonDown(0))
            {
                Common.Initiative = Common.INITIATIVE.MOUSE;//PADから操作を奪取
                if (insAudioMake != null)
                {
                    insAudioMake.PlaySe(adcConfirmSe);//決定音
                }
                CursolClickProc();
            }
        }

        /// <summary>
        /// カーソルが外れたとき
        /// </summary>
        public void OnCursolOut()
        {
            Common.Initiative = Common.INITIATIVE.MOUSE;//PADから操作を奪取
            CursolOutProc();
        }
        #region 仮想関数

        /// <summary>
        /// UnityのAwakeで走らせる
        /// </summary>
        protected virtual void AwakeProc(){}
        /// <summary>
        /// UnityのStartで走らせる処理
        /// </summary>
        protected virtual void StartProc(){}
        /// <summary>
        /// UnityのUpdateで走らせる処理
        /// </summary>
        protected virtual void UpdateProc(){}

        /// <summary>
        /// カーソルが入ってきたとき
        /// </summary>
        protected virtual void CursolEnterProc(){}
        /// <summary>
        /// クリックで実行
        /// </summary>
        protected virtual void CursolClickProc(){}
        /// <summary>
        /// カーソルが出るとき
        /// </summary>
        protected virtual void CursolOutProc(){}
        #endregion 仮想関数
    }
}
