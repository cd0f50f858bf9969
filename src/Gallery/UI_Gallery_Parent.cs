/*
 * Runs a gallery menu. Each frame, unless a scene change is running, key or pad input moves a
 * selection index over a grid of entries, and a cursor RectTransform is moved onto the chosen
 * entry. On confirm, the entry's UI_Gallery_SwitchOpen says whether it is open: open entries play
 * a confirm sound and start a coroutine that fades out, waits, stores the current scene name and
 * loads the entry's scene, while locked entries play a buzzer. Entries can also set the selection
 * on pointer enter through ConvertSelectIndex, which maps a game switch number to a gallery index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.script.Audio;
using Assets.script.Input_Control;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Assets.script.Gallery
{
    /// <summary>
    /// ギャラリー
    /// </summary>
    public class UI_Gallery_Parent : MonoBehaviour
    {
        /// <summary>
        /// Static so that the next scene can read which scene it came from; it is set just before
        /// loading.
        /// </summary>
        public static string gBeforeSceneName = "";

        [SerializeField, Tooltip("選択カーソル")]
        private RectTransform rctSelectCursol = new RectTransform();

        [SerializeField, Tooltip("インデックス")]
        private RectTransform[] tblGallery = new RectTransform[(int)GALLERY_NAME.MAX];

        AudioMake insAudioMake;
        AudioClip adcConfirm = null;
        AudioClip adcSelect = null;
        AudioClip adcBuzzer = null;
        /// <summary>
        /// Vertical step size, so the entries form rows of four: from index 2, one vertical step
        /// gives 2 + 4 = 6.
        /// </summary>
        private const int V_INPUT_ADD = 4;

        [SerializeField, Tooltip("シーンBGM")]
        private AudioClip adcBgm;

        /// <summary>
        /// Both this and enmOldSelectIndex start at OPENING (0), so the cursor is neither moved nor
        /// sounded until the selection first changes.
        /// </summary>
        private GALLERY_NAME enmSelectIndex;
        private GALLERY_NAME enmOldSelectIndex;

        /// <summary>
        /// Non-null while a scene change runs; Update and SceneChangeStart check it so input is
        /// ignored and the change starts only once.
        /// </summary>
        Coroutine corSceneChange = null;
        /// <summary>
        /// ギャラリーシーン番号
        /// </summary>
        enum GALLERY_NAME
        {
            OPENING,
            H_SCENE_1,
            H_SCENE_2,
            H_SCENE_3,
            H_SCENE_4,
            H_SCENE_5,
            H_SCENE_6,
            H_SCENE_7,
            H_SCENE_8,
            H_SCENE_ED,
            H_SCENE_BUT,
            EXIT,
            MAX,
        }
        // Use this for initialization
        void Awake()
        {
        }
        // Use this for initialization
        void Start()
        {
            insAudioMake = Camera.main.GetComponent<AudioMake>();
            adcConfirm = Common.ConfirmSeLoad();
            adcSelect = Common.SelectSeLoad();
            adcBuzzer = Common.BuzzerSeLoad();

            //BGM再生
            insAudioMake.PlayBgm(adcBgm);
        }
        // Update is called once per frame
        void Update()
        {
            //シーン遷移中の場合は操作無効
            if (corSceneChange == null)
            {
                InputSelectKey();
                InputConfirm();
                CursolPosChange();
            }
        }

        void InputSelectKey()
        {
            float fKeyX = PadKeyInput.TrigerInputHorizontal();
            // The vertical trigger value is negated again here; each step changes the index by
            // V_INPUT_ADD.
            float fKeyZ = -PadKeyInput.TrigerInputVirtical();
            int iSelectIndex = (int)enmSelectIndex;

            if (fKeyX != 0)
            {
                // The cast truncates, so a fractional raw pad value such as 0.7 from the trigger
                // fallback adds nothing.
                iSelectIndex += (int)fKeyX;
            }

            if (fKeyZ != 0)
            {
                iSelectIndex += ((int)fKeyZ * V_INPUT_ADD);
            }

            // Out-of-range moves are undone rather than wrapped: from EXIT (11), +1 gives 12,
            // which is past MAX - 1, so the index stays at 11; from 9, +4 gives 13 and it stays at
            // 9.
            if (iSelectIndex > ((int)GALLERY_NAME.MAX - 1))
            {
                iSelectIndex = (int)enmSelectIndex;
            }

            // From index 1, a step of -4 gives -3, so the index stays at 1.
            if (iSelectIndex < 0)
            {
                iSelectIndex = (int)enmSelectIndex;
            }
            enmSelectIndex = (GALLERY_NAME)iSelectIndex;
        }

        void InputConfirm()
        {
            if (PadKeyInput.ConfirmButtonPush())
            {
                //シーン切り替え
                SceneChangeStart();
            }
        }

        void CursolPosChange()
        {
            // Comparing with the last drawn index makes the sound and move happen once per change,
            // whether the change came from keys or from ConvertSelectIndex.
            if (enmOldSelectIndex != enmSelectIndex)
            {
                //カーソル移動時のSE
                insAudioMake.PlaySe(adcSelect);

                //カーソルの移動
                rctSelectCursol.position = tblGallery[(int)enmSelectIndex].position;
                // Size and scale are copied as well so the cursor fits entries of different sizes.
                rctSelectCursol.sizeDelta = tblGallery[(int)enmSelectIndex].sizeDelta;
                rctSelectCursol.localScale = tblGallery[(int)enmSelectIndex].localScale;
                enmOldSelectIndex = enmSelectIndex;
            }
        }

        public void SceneChangeStart()
        {
            // This assumes every entry in tblGallery carries the component.
            UI_Gallery_SwitchOpen insGallerySwitch = tblGallery[(int)enmSelectIndex].GetComponent<UI_Gallery_SwitchOpen>();

            //既に解放されている場合はシーンへ
            if (insGallerySwitch.GetOpenFlg)
            {
                // This check also covers clicks arriving through OnCursolClick, which do not pass
                // through Update's guard.
                if (corSceneChange == null)
                {
                    //決定音
                    insAudioMake.PlaySe(adcConfirm);

                    //選択シーンへ
                    corSceneChange = StartCoroutine(SceneChangeProc(insGallerySwitch.GetSceneName));
                }
            }
            else
            {
                insAudioMake.PlaySe(adcBuzzer);
            }        
        }

        IEnumerator SceneChangeProc(string strNextSceneName)
        {
            Common.UI_FadeOutMake();
            // The fade is started first and the wait is yielded before loading so the fade can
            // play; the wait's unit is defined in Common.
            yield return Common.WaitTimeStateNonStop(60);
            //前シーンの設定
            gBeforeSceneName = SceneManager.GetActiveScene().name;
            SceneManager.LoadScene(strNextSceneName);
        }

        /// <summary>
        /// 対象位置を該当箇所へ持っていく
        /// </summary>
        public void ConvertSelectIndex(clsGameSwitch.GAME_SWITCH_NO enmGameSwitch)
        {

            // Entries with switch MAX, which UI_Gallery_SwitchOpen treats as always open, map to
            // EXIT. The mapping does not follow switch order; for example BUT_ED_DEMO maps to
            // H_SCENE_BUT and ED_DEMO maps to H_SCENE_ED.
            switch (enmGameSwitch)
            {
                case clsGameSwitch.GAME_SWITCH_NO.OP_DEMO:
                    enmSelectIndex = GALLERY_NAME.OPENING;
                    break;
                case clsGameSwitch.GAME_SWITCH_NO.SV2_BOSS_H_DEMO:
                    enmSelectIndex = GALLERY_NAME.H_SCENE_1;
                    break;
                case clsGameSwitch.GAME_SWITCH_NO.SV3_BOSS_H_DEMO:
                    enmSelectIndex = GALLERY_NAME.H_SCENE_2;
                    break;
                case clsGameSwitch.GAME_SWITCH_NO.SV4_BOSS_H_DEMO:
                    enmSelectIndex = GALLERY_NAME.H_SCENE_3;
                    break;
                case clsGameSwitch.GAME_SWITCH_NO.SV5_BOSS_H_DEMO:
                    enmSelectIndex = GALLERY_NAME.H_SCENE_4;
                    break;
                case clsGameSwitch.GAME_SWITCH_NO.BUT_ED_DEMO:
                    enmSelectIndex = GALLERY_NAME.H_SCENE_BUT;
                    break;
                case clsGameSwitch.GAME_SWITCH_NO.ED_DEMO:
                    enmSelectIndex = GALLERY_NAME.H_SCENE_ED;
                    break;
                case clsGameSwitch.GAME_SWITCH_NO.SH1_BOSS_H_DEMO:
                    enmSelectIndex = GALLERY_NAME.H_SCENE_5;
                    break;
                case clsGameSwitch.GAME_SWITCH_NO.SH2_BOSS_H_DEMO:
                    enmSelectIndex = GALLERY_NAME.H_SCENE_6;
                    break;
                case clsGameSwitch.GAME_SWITCH_NO.SH3_BOSS_H_DEMO:
                    enmSelectIndex = GALLERY_NAME.H_SCENE_7;
                    break;
                case clsGameSwitch.GAME_SWITCH_NO.SH4_BOSS_H_DEMO:
                    enmSelectIndex = GALLERY_NAME.H_SCENE_8;
                    break;
                case clsGameSwitch.GAME_SWITCH_NO.MAX:
                    enmSelectIndex = GALLERY_NAME.EXIT;
                    break;
                // These switches have no gallery entry, so the selection is left unchanged.
                case clsGameSwitch.GAME_SWITCH_NO.OPEN_SHOTIONG:
                case clsGameSwitch.GAME_SWITCH_NO.OPEN_SAMON_SKILL:
                default:
                    break;
            }
        }
    }
}
