/*
 * Drives the pause menu window: a vertical cursor over Continue, Intermission, Option and Title,
 * with confirm, cancel and mouse buttons all feeding the same state. Confirming starts a coroutine
 * for the entry and switches to STOP, which blocks input until the coroutine hands the entry back.
 * Intermission and Title ask through a message box and, on Yes, fade out and load a scene; Option
 * loads the options scene additively and waits for it to close. Continue and cancel deactivate the
 * window, which UI_PauseMenu watches in order to resume the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using Assets.script.Input_Control;
using Assets.script.Audio;
using Assets.script.Option;
using Assets.script.UI_MessageBox;

namespace Assets.script.UI_Pause
{
    public class UI_PauseMenuWindow : Assets.script.UI.UI_CursolMoveBase
    {
        public enum PAUSE_CTRL
        {
            /// <summary>
            /// The first four values are cursor positions and indexes into lstTargetRect; STOP
            /// marks a running action.
            /// </summary>
            CONTINUE, INTER_MISSION, OPTION, TITLE, STOP
        }

        [SerializeField, Tooltip("メッセージボックス")]
        private GameObject objPreMsgBox;

        [SerializeField, Tooltip("オプション画面")]
        private GameObject objOption;


        private AudioMake insAudioMake;

        private AudioClip adcConfirm;
        private AudioClip adcSelect;
        private AudioClip adcCancel;

        PAUSE_CTRL enmPauseCtrl = PAUSE_CTRL.CONTINUE;

        /// <summary>
        /// Starts at 0 (CONTINUE) and is not reset on enable. If the menu was left with the cursor
        /// elsewhere, the first update after reopening moves it back to CONTINUE with a select
        /// sound.
        /// </summary>
        int intOldMoveIndex = 0;

        private IEnumerator InterMissionSelect()
        {
            GameObject objMsgBox = Instantiate(objPreMsgBox);
            // Parented to the canvas returned by Common.SerchCanvas and centred on it.
            objMsgBox.transform.SetParent(Common.SerchCanvas());
            objMsgBox.transform.localPosition = Vector3.zero;
            UI_MsgBox insMsgBox = objMsgBox.GetComponent<UI_MsgBox>();
            insMsgBox.SetMessageBox("インターミッションに戻りますか？");

            while (insMsgBox.GetMessage == UI_MsgBox.MESSAGE.NONE || insMsgBox.GetMessage == UI_MsgBox.MESSAGE.WAIT) yield return null;

            UI_MsgBox.MESSAGE enmRet = insMsgBox.GetMessage;

            // The box is destroyed as soon as an answer is set, without waiting for its close
            // animation.
            Destroy(objMsgBox);

            if (enmRet == UI_MsgBox.MESSAGE.YES)
            {
                Common.UI_FadeOutMake();
                
                yield return Common.WaitTimeStateNonStop(60);
                SceneManager.LoadScene("InterMission");
            }
            else
            {
                // On No, hands the entry back from STOP so input resumes with the cursor still on
                // Intermission.
                enmPauseCtrl = PAUSE_CTRL.INTER_MISSION;
            }

        }

        private IEnumerator OptionSelect()
        {
            SceneManager.LoadScene("Option", LoadSceneMode.Additive);
            // LoadScene finishes loading in a later frame. Polling the open flag at once could
            // read it as false and return immediately.
            yield return Common.WaitTimeStateNonStop(4);
            while (UI_OptionParent.GetOptionOpen)
            {
                yield return null;
            }
            // Leaving STOP only after the options scene has closed keeps pause-menu input from
            // reacting in the meantime.
            enmPauseCtrl = PAUSE_CTRL.OPTION;

        }

        private IEnumerator TitleSelect()
        {
            GameObject objMsgBox = Instantiate(objPreMsgBox);
            objMsgBox.transform.SetParent(Common.SerchCanvas());
            UI_MsgBox insMsgBox = objMsgBox.GetComponent<UI_MsgBox>();
            objMsgBox.transform.localPosition = Vector3.zero;
            insMsgBox.SetMessageBox("タイトルに戻りますか？");

            while (insMsgBox.GetMessage == UI_MsgBox.MESSAGE.NONE || insMsgBox.GetMessage == UI_MsgBox.MESSAGE.WAIT) yield return null;

            UI_MsgBox.MESSAGE enmRet = insMsgBox.GetMessage;

            Destroy(objMsgBox);

            if (enmRet == UI_MsgBox.MESSAGE.YES)
            {
                Common.UI_FadeOutMake();
                yield return Common.WaitTimeStateNonStop(60);
                // A failure to load the title scene is logged rather than thrown.
                try
                {
                    SceneManager.LoadScene("Title_1");
                }
                catch
                {
                    Debug.Log("タイトル未設定");
                }

            }
            else
            {
                enmPauseCtrl = PAUSE_CTRL.TITLE;
            }

        }

        protected override void AwakeProc()
        {
            base.AwakeProc();
            insAudioMake = Camera.main.transform.GetComponent<AudioMake>();
            adcConfirm = Common.ConfirmSeLoad();
            adcSelect = Common.SelectSeLoad();
            adcCancel = Common.CancelSeLoad();
        }

        protected override void OnEnableProc()
        {
            base.OnEnableProc();
            // Each opening starts on Continue.
            enmPauseCtrl = PAUSE_CTRL.CONTINUE;

        }
        protected override void UpdateProc()
        {
            base.UpdateProc();

            // STOP freezes input while an action started by ConfirmSelect runs.
            if (enmPauseCtrl != PAUSE_CTRL.STOP)
            {
                CursolInput();
                ButtonInput();
                IndexChange();
            }


        }

        private void ButtonInput()
        {
            if (PadKeyInput.ConfirmButtonPush())
            {
                ConfirmSelect();
            }

            if (PadKeyInput.CancelButtonPush())
            {
                insAudioMake.PlaySe(adcCancel);
                // Deactivating ends UI_PauseMenu's wait loop, which then resumes time.
                gameObject.SetActive(false);
            }
        }

        private void IndexChange()
        {
            // Skips STOP, which has no cursor target.
            if ((intOldMoveIndex != (int)enmPauseCtrl) && (enmPauseCtrl != PAUSE_CTRL.STOP))
            {
                insAudioMake.PlaySe(adcSelect);
                if (cor != null)
                {
                    StopCoroutine(cor);
                    cor = null;
                }

                cor = StartCoroutine(CursolMove(lstTargetRect[(int)enmPauseCtrl]));
                intOldMoveIndex = (int)enmPauseCtrl;
            }
        }

        private void CursolInput()
        {
            float InputXvalue = -(PadKeyInput.TrigerInputVirtical());

            int intIndex = 0;

            if ((InputXvalue == -1.0f) || (InputXvalue == 1.0f))
            {
                // Clamps at both ends. At CONTINUE an upward step (-1), and at TITLE a downward
                // step (+1), adds 0, so the cursor never reaches STOP. For example, OPTION (2)
                // plus 1 is TITLE (3), and TITLE plus 1 stays TITLE.
                if (enmPauseCtrl == PAUSE_CTRL.CONTINUE && InputXvalue == -1.0f)
                {
                    intIndex = 0;
                }
                else if (enmPauseCtrl == PAUSE_CTRL.TITLE && InputXvalue == 1.0f)
                {
                    intIndex = 0;
                }
                else
                {
                    intIndex = (int)InputXvalue;
                }
                enmPauseCtrl = enmPauseCtrl + intIndex;
            }
        }

        public bool OptionOpenChk
        {
            // Read by UI_PauseMenu so the pause button does not close the menu behind the options
            // scene.
            get { return UI_OptionParent.GetOptionOpen; }
        }

        public void ConfirmSelect()
        {
            insAudioMake.PlaySe(adcConfirm);
            // Each coroutine runs only to its first yield before STOP is set below. None restores
            // an entry before that point, so the restore is never overwritten.
            switch (enmPauseCtrl)
            {
                case PAUSE_CTRL.CONTINUE:
                    // Deactivation also stops any coroutines on this object, and OnEnableProc
                    // clears the STOP set below.
                    gameObject.SetActive(false);
                    break;
                case PAUSE_CTRL.INTER_MISSION:
                    StartCoroutine(InterMissionSelect());
                    break;

                case PAUSE_CTRL.OPTION:
                    StartCoroutine(OptionSelect());
                    break;

                case PAUSE_CTRL.TITLE:
                    StartCoroutine(TitleSelect());
                    break;
            }
            enmPauseCtrl = PAUSE_CTRL.STOP;
        }
    
        public PAUSE_CTRL PauseCtrl
        {
            get { return enmPauseCtrl; }
            // Written by hovered buttons; the cursor follows on the next IndexChange.
            set { enmPauseCtrl = value; }
        }
    }
}
