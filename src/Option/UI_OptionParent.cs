/*
 * Drives the option menu: four volume sliders and three exit entries (close, back to title, quit),
 * navigated through PadKeyInput, with a cursor rectangle copied onto the selected entry. Volumes
 * sit in static fields, so they outlast this object and the sliders can read them. Each change
 * goes to the AudioMixer after mapping 0–100 to the range -20 to 0. Pointer focus reaches the
 * selection through ConvertIndex. Confirming an exit entry saves audio settings and starts a scene
 * change coroutine. The static isOptionOpen follows OnEnable and OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.script.Input_Control;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

namespace Assets.script.Option
{
    /// <summary>親クラス</summary>
    public class UI_OptionParent : MonoBehaviour
    {
        //const
        private const float MAX_VOLUME = 100.0f;//この数値を割ることで0.0f01の単位でできる

        //list
        /// <summary>オプション内シーン移管番号</summary>
        public enum OPTION_INDEX
        {
            /// <summary>
            /// The order matters: vertical moves add or subtract 1, so the four volume entries must
            /// be consecutive and directly before CLOSE. The values also index tblRectTargetObj.
            /// </summary>
            BGM = 0,
            SE,
            BGS,
            VOICE,
            CLOSE,
            TO_TITLE,
            QUIT,
            MAX,
        }
        /// <summary>オプションの返答インデックス</summary>
        public enum RETURN_TYPE
        {
            /// <summary>
            /// ConvertIndex maps these to CLOSE, TO_TITLE and QUIT.
            /// </summary>
            CLOSE = 0,
            TITLE,
            QUIT,
            MAX
        }
        /// <summary>音インデックス</summary>
        public enum VOLUME_TYPE
        {
            /// <summary>
            /// Sliders use MAX to mean no type; ConvertIndex has no case for it.
            /// </summary>
            BGM = 0,
            SE,
            BGS,
            VOICE,
            MAX
        }

        //Serialize
        [SerializeField, Tooltip("全選択オブジェクト")]
        private RectTransform[] tblRectTargetObj = new RectTransform[(int)OPTION_INDEX.MAX];//ターゲット配列
        /// <summary>
        /// The mixer must expose VolumeBgm, VolumeSe, VolumeBgs and VolumeVoice under those names.
        /// </summary>
        [SerializeField, Tooltip("オーディオミキサー")]
        private AudioMixer insAudioMixser;
        /// <summary>
        /// On each selection change, the cursor takes the selected entry's position and size.
        /// </summary>
        [SerializeField, Tooltip("カーソル")]
        private RectTransform rectCursol;

        //フィールド
        public const float DEFAULT_VOLUME = 80.0f;
        /// <summary>
        /// Serves both as the step for one horizontal press on a slider (0 to 100 in five presses)
        /// and as the span of the mixer mapping.
        /// </summary>
        public const float MIXSER_VOLUME_OFFSET = 20.0f;
        public const float MIXSER_BORDER = 20.0f;
        public const float WARU = 100.0f;
        /// <summary>
        /// Being static, the values outlast scene loads while the application runs; each starts at
        /// 80.
        /// </summary>
        private static float m_fBgmVolume = DEFAULT_VOLUME;
        private static float m_fSeVolume = DEFAULT_VOLUME;
        private static float m_fBgsVolume = DEFAULT_VOLUME;
        private static float m_fVoiceVolume = DEFAULT_VOLUME;

        /// <summary>
        /// Both fields start at BGM, so the cursor is not placed and no select sound plays until
        /// the selection first changes.
        /// </summary>
        private OPTION_INDEX enmIndexNo;//インデックス
        private OPTION_INDEX enmOldIndexNo;//過去のインデックス

        private Assets.script.Audio.AudioMake insAudioMake;
        private AudioClip adcConfirmSe;//確定SE
        private AudioClip adcSelectSe;//選択時SE
        private AudioClip adcCancelSe;//キャンセルSE
        private AudioClip adcBuzzerSe;//ブザーSE

        private Coroutine corScenChage;//遷移用コルーチン
        /// <summary>
        /// Once set after a confirm, it blocks all menu input; nothing here clears it.
        /// </summary>
        private bool isStop;
        private static bool isOptionOpen = false;

        void Awake()
        {
            // Loaded in Awake, so the sounds and AudioMake are ready before the first Update.
            insAudioMake = Camera.main.transform.GetComponent<Assets.script.Audio.AudioMake>();

            adcConfirmSe = Common.ConfirmSeLoad();
            adcSelectSe = Common.SelectSeLoad();
            adcCancelSe = Common.CancelSeLoad();
            adcBuzzerSe = Common.BuzzerSeLoad();

            Debug.Log(adcSelectSe.name);
        }

        // Update is called once per frame
        void Update()
        {
            if (!isStop)
            {
                CursolInputStart();//カーソルの入力を開始
            }
        }

        private void OnEnable()
        {
            isOptionOpen = true;
            
        }

        private void OnDisable()
        {
            isOptionOpen = false;
        }

        /// <summary>カーソル入力を開始</summary>
        void CursolInputStart()
        {
            switch (enmIndexNo)
            {
                case OPTION_INDEX.BGM:
                case OPTION_INDEX.SE:
                case OPTION_INDEX.BGS:
                case OPTION_INDEX.VOICE:
                    VolumeChangeCursolInput();//数値の場合の操作
                    break;

                case OPTION_INDEX.CLOSE:
                case OPTION_INDEX.TO_TITLE:
                case OPTION_INDEX.QUIT:
                    CloseCursolInput();//終了系の場合の操作
                    // Confirm is read after this frame's navigation, so it acts on the index as
                    // updated just above.
                    if (PadKeyInput.ConfirmButtonPush())
                    {
                        isStop = true;
                        insAudioMake.PlaySe(adcConfirmSe);
                        SceneChangeSelect();//シーン遷移
                    }
                    break;
            }

            // Also picks up selection changes made by ConvertIndex from pointer events, so the
            // cursor and sound follow both input styles.
            if (enmOldIndexNo != enmIndexNo)
            {//インデックスが更新されてたら
                insAudioMake.PlaySe(adcSelectSe);
                rectCursol.position = tblRectTargetObj[(int)enmIndexNo].position;
                rectCursol.sizeDelta = tblRectTargetObj[(int)enmIndexNo].sizeDelta;

                enmOldIndexNo = enmIndexNo;
            }
        }

        /// <summary>音量編集系の操作</summary>
        void VolumeChangeCursolInput()
        {
            float fHorizontal = PadKeyInput.TrigerInputHorizontal();
            // Negated so that a positive raw vertical value moves to a lower index. The int casts
            // truncate, so only full steps of 1 move anything.
            float fVirtical = -PadKeyInput.TrigerInputVirtical();
            int intIndex = (int)enmIndexNo;

            if (fVirtical != 0.0f)
            {//上下が入力されたら
                intIndex += (int)fVirtical;

                // Only the lower end is clamped; VOICE (3) plus 1 gives CLOSE (4), which moves the
                // selection onto the exit row.
                if (intIndex < 0)
                {
                    intIndex = 0;
                }

                enmIndexNo = (OPTION_INDEX)intIndex;
            }

            if (fHorizontal != 0.0f)
            {
                // The entry's slider is the first child of its first child.
                UI_OptionVolumeSlide insSlider = tblRectTargetObj[(int)enmIndexNo].GetChild(0).GetChild(0).GetComponent<Assets.script.Option.UI_OptionVolumeSlide>();
                float fValue = insSlider.SliderValue;//現在値を取得
                // One press moves 20 points: 80 plus 20 gives 100, a further press clamps at 100,
                // and 20 minus 20 gives 0.
                fValue += fHorizontal * MIXSER_VOLUME_OFFSET;
                
                if (fValue <= 0.0f)
                {
                    fValue = 0.0f;
                }

                if (fValue > MAX_VOLUME)
                {
                    fValue = MAX_VOLUME;
                }

                // Unity's Slider raises onValueChanged when its value changes through this setter.
                insSlider.SliderValue = fValue;
            }
        }

        /// <summary>終了系の操作</summary>
        void CloseCursolInput()
        {
            float fHorizontal = PadKeyInput.TrigerInputHorizontal();
            float fVirtical = -PadKeyInput.TrigerInputVirtical();
            int intIndex = (int)enmIndexNo;

            if (fVirtical!=0.0f)
            {
                // Only fVirtical == -1 reacts here, returning to VOICE from any of the three exit
                // entries.
                if (fVirtical == -1.0f)
                {//下に入力があったら
                    enmIndexNo = OPTION_INDEX.VOICE;
                }
            }

            if (fHorizontal != 0.0f)
            {//左右入力をされたら
                // Moving right from QUIT gives 7, which is clamped back to QUIT. There is no lower
                // clamp, so moving left from CLOSE (4) gives VOICE (3).
                intIndex += (int)(fHorizontal);

                if (intIndex >= (int)OPTION_INDEX.MAX)
                {
                    intIndex = (int)OPTION_INDEX.QUIT;
                }
                enmIndexNo = (OPTION_INDEX)intIndex;
            }
        }
        /// <summary>
        /// オーディオミキサーに書き込む処理
        /// </summary>
        /// <param name="strTrackName">トラック名</param>
        /// <param name="fVolume">調整したい音量</param>
        private void SetMixser(string strTrackName,float fVolume)
        {//オーディオミキサーに書き込む処理
            // Maps 0–100 onto -20 to 0: 100 gives 0, 80 gives -4, and 50 gives -10. A volume of 0
            // gives -20, which meets the test below and is sent as -100.
            float f = ((fVolume) / MAX_VOLUME * MIXSER_VOLUME_OFFSET) - MIXSER_VOLUME_OFFSET;

            if (f <= -MIXSER_VOLUME_OFFSET)
            {
                f = -100.0f;
            }

            // SetFloat changes nothing if the name is not an exposed parameter of this mixer.
            insAudioMixser.SetFloat(strTrackName, f);
        }

        /// <summary>
        /// BGM音量を変更するイベントトリガー
        /// </summary>
        /// <param name="fBgmVolume">現在のBGM音量</param>
        public void VolumeChangeBgm(float fBgmVolume)
        {
            // The mixer is updated first, then the static value the sliders read on Start.
            SetMixser("VolumeBgm", fBgmVolume);
            
            m_fBgmVolume = fBgmVolume;
        }

        /// <summary>
        /// SE音量を変更するイベントトリガー
        /// </summary>
        /// <param name="fSeVolume">現在のSE音量</param>
        public void VolumeChangeSe(float fSeVolume)
        {
            SetMixser("VolumeSe", fSeVolume);

            m_fSeVolume = fSeVolume;
        }

        /// <summary>
        /// BGS音量を変更するイベントトリガー
        /// </summary>
        /// <param name="fBgsVolume">現在のBGS音量</param>
        public void VolumeChangeBgs(float fBgsVolume)
        {
            SetMixser("VolumeBgs", fBgsVolume);

            m_fBgsVolume = fBgsVolume;
        }

        /// <summary>
        /// ボイス音量を変更するイベントトリガー
        /// </summary>
        /// <param name="fVoiceVolume">現在のボイス音量</param>
        public void VolumeChangeVoice(float fVoiceVolume)
        {
            SetMixser("VolumeVoice", fVoiceVolume);

            m_fVoiceVolume = fVoiceVolume;
        }

        /// <summary>
        /// 音量を保存する
        /// </summary>
        public void SysSaveVolume()
        {

        }

        /// <summary>
        /// 音量を取得する
        /// </summary>
        public void SysLoadVolume()
        {

        }

        /// <summary>
        /// オーディオミキサーに音量設定
        /// </summary>
        /// <param name="strTrackName">ミキサートラック名</param>
        /// <param name="fVolume">音量</param>
        private void SysSetMixLoad(string strTrackName, float fVolume)
        {
            float f = ((fVolume) / MAX_VOLUME * MIXSER_VOLUME_OFFSET) - MIXSER_VOLUME_OFFSET;

            if (f <= -MIXSER_VOLUME_OFFSET)
            {
                f = -100.0f;
            }

            insAudioMixser.SetFloat(strTrackName, f);
        }

        /// <summary>
        /// 音量設定の場合のインデックス変換
        /// </summary>
        /// <param name="enmVolumeIndex">変換したいインデックス</param>
        public void ConvertIndex(VOLUME_TYPE enmVolumeIndex)
        {
            // Sets only the selection; the next Update moves the cursor and plays the select
            // sound.
            switch (enmVolumeIndex)
            {//タグ名で分岐
                case VOLUME_TYPE.BGM:
                    enmIndexNo = OPTION_INDEX.BGM;
                    break;
                case VOLUME_TYPE.SE:
                    enmIndexNo = OPTION_INDEX.SE;
                    break;
                case VOLUME_TYPE.BGS:
                    enmIndexNo = OPTION_INDEX.BGS;
                    break;
                case VOLUME_TYPE.VOICE:
                    enmIndexNo = OPTION_INDEX.VOICE;
                    break;
            }
        }

        /// <summary>
        /// 返答タイプのインデックス変換
        /// </summary>
        /// <param name="enmReturnIndex">変換したいインデックス</param>
        public void ConvertIndex(RETURN_TYPE enmReturnIndex)
        {//返り値インデックスをオプションのインデックスに変換する
            switch (enmReturnIndex)
            {
                case RETURN_TYPE.CLOSE:
                    enmIndexNo = OPTION_INDEX.CLOSE;
                    break;
                case RETURN_TYPE.TITLE:
                    enmIndexNo = OPTION_INDEX.TO_TITLE;
                    break;
                case RETURN_TYPE.QUIT:
                    enmIndexNo = OPTION_INDEX.QUIT;
                    break;
            }
        }

        /// <summary>
        /// シーンチェンジを選択時に実行するトリガー
        /// </summary>
        public void SceneChangeSelect()
        {
            // The coroutine reference blocks a second scene change; it is never cleared here, so
            // this runs once per menu object.
            if (corScenChage == null)
            {
                // Settings are saved before the scene change starts, so quitting or leaving for
                // the title keeps the current volumes; pad and mouse both come through here.
                GameDataSaveLoad.AudioSettingSave();
                insAudioMake.StopBgs();
                string strSceneName = "";

                switch (enmIndexNo)
                {//シーン名を取得
                    case OPTION_INDEX.CLOSE:
                        strSceneName = "Close";
                        break;
                    case OPTION_INDEX.TO_TITLE:
                        strSceneName = "Title";
                        break;
                    case OPTION_INDEX.QUIT:
                        // For QUIT the scene name stays empty, so the coroutine started below does
                        // nothing.
                        Application.Quit();
                        break;
                }

                corScenChage = StartCoroutine(SceneChangeProc(strSceneName));
            }
        }

        /// <summary>
        /// シーンチェンジのプロセス
        /// </summary>
        /// <param name="strSceneName">シーン名</param>
        private IEnumerator SceneChangeProc(string strSceneName)
        {
            if (strSceneName == "Close")
            {
                // Starts unloading the scene named Option without waiting for it to finish.
                SceneManager.UnloadSceneAsync("Option");
            }
            else if (strSceneName == "Title")
            {
                Common.UI_FadeOutMake();
                
                // Lets the fade play before the title scene replaces this one.
                yield return Common.WaitTimeStateNonStop(60);

                // The opening switch picks which of the two title scenes to load.
                if (clsGameSwitch.GameSwitch[(int)clsGameSwitch.GAME_SWITCH_NO.OP_DEMO])
                {
                    SceneManager.LoadScene("Title_1");
                }
                else
                {
                    SceneManager.LoadScene("Title_0");
                }
            }
        }
        /// <summary>
        /// オプション画面が開いているか確認
        /// </summary>
        public static bool GetOptionOpen
        {//投げる
            // Static, so it can be read without a reference to the menu.
            get { return isOptionOpen; }
        }
        /// <summary>
        /// オーディオミキサー取得
        /// </summary>
        /// <returns>インスペクターにセットされたオーディオミキサー取得</returns>
        public AudioMixer GetAudioMixer
        {
            get
            {
                return insAudioMixser;
            }
        }

        /// <summary>
        /// BGM音量
        /// </summary>
        public static float BgmVolume
        {
            get
            {
                return m_fBgmVolume;
            }

            // The static setters store values only; the mixer changes only through VolumeChangeBgm
            // and its siblings.
            set
            {
                m_fBgmVolume = value;
            }
        }

        /// <summary>
        /// SE音量
        /// </summary>
        public static float SeVolume
        {
            get
            {
                return m_fSeVolume;
            }

            set
            {
                m_fSeVolume = value;
            }
        }

        /// <summary>
        /// BGS音量
        /// </summary>
        public static float BgsVolume
        {
            get
            {
                return m_fBgsVolume;
            }

            set
            {
                m_fBgsVolume = value;
            }
        }

        /// <summary>
        /// ボイス音量
        /// </summary>
        public static float VoiceVolume
        {
            get
            {
                return m_fVoiceVolume;
            }

            set
            {
                m_fVoiceVolume = value;
            }
        }
    }
}
