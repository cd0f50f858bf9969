/*
 * Controls one volume slider in the option menu. Start copies the matching static volume from
 * UI_OptionParent into the slider. OnValueChange, driven by the UI, passes a changed value to the
 * parent's VolumeChange method for this slider's type and plays a test sound. OnCursolIn tells the
 * parent to select this slider's entry, and the label shows the value with a percent sign every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Assets.script.Option
{
    /// <summary>オプションスライドバー</summary>
    public class UI_OptionVolumeSlide : MonoBehaviour
    {
        [SerializeField, Tooltip("管理してる親")]
        private UI_OptionParent insUI_OptionParent;
        [SerializeField, Tooltip("タイプ")]
        private UI_OptionParent.VOLUME_TYPE enmVolType = UI_OptionParent.VOLUME_TYPE.MAX;//スライドタイプ
        [SerializeField, Tooltip("テスト音声")]
        private AudioClip insPlayAudioClip;
        [SerializeField, Tooltip("テキスト")]
        private Text insText;

        private Slider insSlider;
        private Assets.script.Audio.AudioMake insAudioMake;
        /// <summary>
        /// Holds the last value passed on, so that events repeating that value do nothing.
        /// </summary>
        private float fOldSliderInfo = -1.0f;

        // Start is called before the first frame update
        void Start()
        {
            insAudioMake = Camera.main.GetComponent<Assets.script.Audio.AudioMake>();
            insSlider = transform.GetComponent<Slider>();

            switch (enmVolType)
            {//それぞれの音量情報を取得
                case UI_OptionParent.VOLUME_TYPE.BGM:
                    // fOldSliderInfo is set before the slider. A change event raised by this
                    // assignment then matches it, so it neither reaches the mixer nor plays a
                    // sound.
                    insSlider.value = fOldSliderInfo = UI_OptionParent.BgmVolume;
                    break;
                case UI_OptionParent.VOLUME_TYPE.SE:
                    insSlider.value = fOldSliderInfo = UI_OptionParent.SeVolume;
                    break;
                case UI_OptionParent.VOLUME_TYPE.BGS:
                    insSlider.value = fOldSliderInfo = UI_OptionParent.BgsVolume;
                    break;
                case UI_OptionParent.VOLUME_TYPE.VOICE:
                    insSlider.value = fOldSliderInfo = UI_OptionParent.VoiceVolume;
                    break;
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Shows the raw float: 80 reads 80%, and a value with a fraction shows its decimals.
            insText.text = insSlider.value.ToString() + "%";
        }

        /// <summary>
        /// 再生値を変更するイベントトリガー
        /// </summary>
        public void OnValueChange()
        {
            float fSLiderValue = insSlider.value;//保存しておく

            if (fOldSliderInfo != fSLiderValue)
            {//以前の値と比較して違うものであれば
                switch (enmVolType)
                {//それぞれの型の音量情報を設定
                    case UI_OptionParent.VOLUME_TYPE.BGM:
                        BgmVolumeChange();
                        break;
                    case UI_OptionParent.VOLUME_TYPE.SE:
                        SeVolumeChange();
                        break;
                    case UI_OptionParent.VOLUME_TYPE.BGS:
                        BgsVolumeChange();
                        break;
                    case UI_OptionParent.VOLUME_TYPE.VOICE:
                        VoiceVolumeChange();
                        break;
                }

                // Updated only after a forwarded change, so the next event compares against what
                // the parent last received.
                fOldSliderInfo = fSLiderValue;//スライダーの保存値を現在地を保存
            }
        }

        /// <summary>
        /// BGM音量変更
        /// </summary>
        void BgmVolumeChange()
        {
            // BGM changes play no test sound.
            insUI_OptionParent.VolumeChangeBgm(insSlider.value);
        }

        /// <summary>
        /// SE音量変更
        /// </summary>
        void SeVolumeChange()
        {
            insUI_OptionParent.VolumeChangeSe(insSlider.value);

            if (insPlayAudioClip != null)
            {
                // Stopping first keeps repeated changes from stacking copies of the test sound.
                insAudioMake.StopSe();
                insAudioMake.PlaySe(insPlayAudioClip);
            }
        }

        /// <summary>
        /// BGS音量変更
        /// </summary>
        void BgsVolumeChange()
        {
            insUI_OptionParent.VolumeChangeBgs(insSlider.value);

            if (insPlayAudioClip != null)
            {
                insAudioMake.StopBgs();
                insAudioMake.PlayBgs(insPlayAudioClip);
            }
        }

        /// <summary>
        /// ボイス音量変更
        /// </summary>
        void VoiceVolumeChange()
        {
            insUI_OptionParent.VolumeChangeVoice(insSlider.value);

            if (insPlayAudioClip != null)
            {
                // The voice preview is played without stopping an earlier one first.
                insAudioMake.PlayVoice(insPlayAudioClip, true, Assets.script.Audio.AudioControler.LOOP_VOICE_ID.GENERAL);
            }
        }

        /// <summary>
        /// カーソルが入った時のイベントトリガー
        /// </summary>
        public void OnCursolIn()
        {
            insUI_OptionParent.ConvertIndex(enmVolType);
        }

        /// <summary>
        /// スライダーの値を取得する
        /// </summary>
        public float SliderValue
        {
            get
            {
                return insSlider.value;
            }

            // The parent uses this setter for pad input; the Slider then raises its change event,
            // which leads to OnValueChange.
            set
            {
                insSlider.value = value;
            }
        }
    }
}
