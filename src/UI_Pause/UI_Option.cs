/*
 * Runs a volume options screen. Vertical input moves a cursor over four volume sliders and an exit
 * entry, and horizontal input changes the highlighted slider in steps of 0.1. Each change goes to
 * the slider, to an AudioMixer parameter in decibels and to the shared Common volume, and plays a
 * preview sound. Confirm on the exit entry, or cancel anywhere, deactivates the object; disabling
 * it stops any test BGS.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using Assets.script.Input_Control;
using Assets.script.Audio;

namespace Assets.script.UI_Pause
{
    public class UI_Option : Assets.script.UI.UI_CursolMoveBase
    {
        private enum OPTION_ID
        {
            /// <summary>
            /// The first four values double as indexes into tblVolumeCtrl and tblStrMixserChanel,
            /// so all three orders must stay aligned. MAX-1 (EXIT) is the last cursor stop.
            /// </summary>
            SLIDER_BGM, SLIDER_SE, SLIDER_BGS, SLIDER_VOICE, EXIT, MAX
        }

        private enum VOLUME_ID
        {
            BGM, SE, BGS, VOICE, MAX
        }

        [Header("---個別項目---")]
        [SerializeField, Tooltip("ボリュームコントローラースライダー")]
        private Slider[] tblVolumeCtrl = new Slider[(int)VOLUME_ID.MAX];

        [SerializeField, Tooltip("オーディオミキサ－")]
        private AudioMixer insAudioMixer;

        /// <summary>
        /// Names of AudioMixer parameters, in VOLUME_ID order.
        /// </summary>
        private string[] tblStrMixserChanel = { "VolumeBgm", "VolumeSe", "VolumeBgs", "VolumeVoice" };

        [SerializeField, Tooltip("セレクト音")]
        private AudioClip adcSelect;

        [SerializeField, Tooltip("テストBgs")]
        private AudioClip adcTestBgs;

        [SerializeField, Tooltip("テストVoice")]
        private AudioClip adcTestVoice;

        private AudioMake insAudioMake;

        private OPTION_ID enmSelectId = OPTION_ID.SLIDER_BGM;

        // Use this for initialization
        void Awake()
        {
            insAudioMake = Camera.main.GetComponent<AudioMake>();
            // The sliders start from the stored volumes; the mixer itself is not set here.
            tblVolumeCtrl[(int)VOLUME_ID.BGM].value = Common.BGM_Volume;
            tblVolumeCtrl[(int)VOLUME_ID.SE].value = Common.SE_Volume;
            tblVolumeCtrl[(int)VOLUME_ID.BGS].value = Common.BGS_Volume;
            tblVolumeCtrl[(int)VOLUME_ID.VOICE].value = Common.VOICE_Volume;
        }

        void OnEnable()
        {
            // Each opening starts the cursor on the BGM slider.
            enmSelectId = OPTION_ID.SLIDER_BGM;
            InitCursolPos();
        }

        // Update is called once per frame
        void Update()
        {
            // Cursor input runs first, so an item switched to this frame is the one KoumokuProc
            // handles.
            CursolInput();
            KoumokuProc();
            CancelEnd();
        }
        
        void OnDisable()
        {
            insAudioMake.StopBgs();
        }

        private void SetMixserVolume(int intIndex, float fVolume)
        {
            // Maps the linear 0–1 slider value to decibels. 1 gives 0 dB and 0.5 about -6 dB. 0 is
            // clamped to 0.0001, giving -80 dB instead of negative infinity.
            float fOutVolume = Mathf.Log10(Mathf.Clamp(fVolume, 0.0001f, 1.0f)) * 20.0f;

            insAudioMixer.SetFloat(tblStrMixserChanel[intIndex], fOutVolume);
        }

        private bool AudioMixserSetting(int intId)
        {
            bool bSetFlg = false;
            float InputXvalue = PadKeyInput.TrigerInputHorizontal();

            if ((InputXvalue == 1.0f) || (InputXvalue == -1.0f))
            {
                bSetFlg = true;
                float fNowVolume = tblVolumeCtrl[intId].value;
                // Example: at 0.3 a right push (+1) gives 0.4. At 0.95 it gives 1.05, which is
                // capped at 1.
                float fVolume = fNowVolume + (0.1f) * InputXvalue;
                if (fVolume >= 1.0f)
                {
                    fVolume = 1.0f;
                }
                if (fVolume <= 0f)
                {
                    fVolume = 0f;
                }
                tblVolumeCtrl[intId].value = fVolume;
                SetMixserVolume(intId, fVolume);
                // The select sound plays on every step, so it also previews the SE level.
                insAudioMake.PlaySe(adcSelect);
            }

            // True only when a horizontal push changed the value, which tells the caller to store
            // it.
            return bSetFlg;
        }

        private void KoumokuProc()
        {
            switch (enmSelectId)
            {
                default:
                    break;
                case OPTION_ID.SLIDER_BGM:
                    if (AudioMixserSetting((int)enmSelectId))
                    {
                        Common.BGM_Volume = tblVolumeCtrl[(int)enmSelectId].value;
                    }
                    break;

                case OPTION_ID.SLIDER_SE:
                    if (AudioMixserSetting((int)enmSelectId))
                    {
                        Common.SE_Volume = tblVolumeCtrl[(int)enmSelectId].value;
                    }
                    break;

                case OPTION_ID.SLIDER_BGS:
                    if (AudioMixserSetting((int)enmSelectId))
                    {
                        // Test clips let the player hear the BGS and voice levels after each
                        // change.
                        insAudioMake.PlayBgs(adcTestBgs);
                        Common.BGS_Volume = tblVolumeCtrl[(int)enmSelectId].value;
                    }
                    break;

                case OPTION_ID.SLIDER_VOICE:
                    if (AudioMixserSetting((int)enmSelectId))
                    {
                        insAudioMake.PlayVoice(adcTestVoice, false, AudioControler.LOOP_VOICE_ID.GENERAL);
                        Common.VOICE_Volume = tblVolumeCtrl[(int)enmSelectId].value;
                    }
                    break;

                case OPTION_ID.EXIT:
                    if (PadKeyInput.ConfirmButtonPush())
                    {
                        transform.gameObject.SetActive(false);
                    }
                    break;
            }
        }

        private void CursolInput()
        {
            // Negated so that a positive vertical value moves to a lower index.
            float InputXvalue = -(PadKeyInput.TrigerInputVirtical());

            if ((InputXvalue == 1.0f) || (InputXvalue == -1.0f))
            {
                int intNextIndex = (int)enmSelectId + (int)InputXvalue;

                if (intNextIndex <= 0)
                {
                    intNextIndex = 0;
                }
                // Example: on EXIT (4), another step down gives 5, which is clamped back to 4. The
                // cursor animation still restarts.
                if (intNextIndex >= (int)OPTION_ID.MAX - 1)
                {
                    intNextIndex = (int)OPTION_ID.MAX - 1;
                }

                enmSelectId = (OPTION_ID)intNextIndex;

                if (cor != null)
                {
                    StopCoroutine(cor);
                    cor = null;
                }
                // Needs one target rect for each of the five entries.
                cor = StartCoroutine(CursolMoveDelta(lstTargetRect[(int)enmSelectId]));
            }

        }

        private void CancelEnd()
        {
            if (PadKeyInput.CancelButtonPush())
            {
                transform.gameObject.SetActive(false);
            }
        }

    }
}
