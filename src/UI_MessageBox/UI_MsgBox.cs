/*
 * Runs a two-choice Yes/No message box that takes input from the pad or from its child buttons.
 * SetMessageBox fills in the text and waits for the open animation to finish. Only then does the
 * answer move from WAIT to NONE, and input starts being read. While NONE, each update turns
 * left/right into a 0/1 selection, checks confirm and cancel, and moves the base-class cursor if
 * the selection changed. Confirming stores the selection as the answer, plays the close animation
 * and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI_MessageBox
{
    public class UI_MsgBox : Assets.script.UI.UI_CursolMoveBase
    {
        public enum MESSAGE
        {
            /// <summary>
            /// Order matters: intSelectId 0 and 1 are cast straight to NO and YES when the box
            /// closes.
            /// </summary>
            NO, YES,
            NONE,
            WAIT
        }
        /// <summary>
        /// WAIT until the open animation ends, NONE while input is accepted, then NO or YES as the
        /// answer that callers poll.
        /// </summary>
        MESSAGE enmRetMsg = MESSAGE.WAIT;

        AudioSource insAds;
        Animator myAnim;

        [Header("---カーソル移動設定---")]

        [SerializeField, Tooltip("文字出力先")]
        Text txtTitle;

        int intSelectId;
        /// <summary>
        /// Starts at -1 so the first update after opening always differs from intSelectId. That
        /// update plays the select sound and places the cursor.
        /// </summary>
        int oldSelectId = -1;

        AudioClip adcSelectSe;

        AudioClip adcConfirmSe;

        AudioClip adcCancelSe;

        Coroutine corOpenClose = null;

        private void IndexChange()
        {
            if (oldSelectId != intSelectId)
            {
                insAds.PlayOneShot(adcSelectSe);
                if (cor != null)
                {
                    StopCoroutine(cor);
                    cor = null;
                }
                // With a single target the cursor has nowhere to go, so only the sound plays.
                if (lstTargetRect.Count > 1)
                {
                    cor = StartCoroutine(CursolMove(lstTargetRect[intSelectId]));
                }
                oldSelectId = intSelectId;
            }
        }

        private void ButtonPush()
        {
            if (Input_Control.PadKeyInput.ConfirmButtonPush())
            {
                insAds.PlayOneShot(adcConfirmSe);
                StartCoroutine(CloseWait());
            }

            if (Input_Control.PadKeyInput.CancelButtonPush())
            {
                insAds.PlayOneShot(adcCancelSe);
                // Cancel always answers NO (0), whatever entry was highlighted.
                intSelectId = 0;
                StartCoroutine(CloseWait());
            }
        }

        private void HInput()
        {
            if (enmRetMsg == MESSAGE.NONE)
            {
                float InputXvalue = Input_Control.PadKeyInput.TrigerInputHorizontal();

                if ((InputXvalue == -1.0f) || (InputXvalue == 1.0f))
                {
                    if (InputXvalue == -1.0f)
                    {
                        intSelectId = 0;
                    }

                    if (InputXvalue == 1.0f)
                    {
                        intSelectId = 1;
                    }
                }
            }
        }

        protected override void AwakeProc()
        {
            myAnim = GetComponent<Animator>();
            insAds = GetComponent<AudioSource>();

            adcSelectSe = Common.SelectSeLoad();
            adcConfirmSe = Common.ConfirmSeLoad();
            adcCancelSe = Common.CancelSeLoad();
        }

        protected override void OnEnableProc()
        {
            base.OnEnableProc();
            // Each enable starts back at WAIT, so input stays blocked until SetMessageBox has run
            // OpenWait.
            enmRetMsg = MESSAGE.WAIT;
            corOpenClose = null;
        }

        protected override void UpdateProc()
        {
            base.UpdateProc();
            if (enmRetMsg == MESSAGE.NONE)
            {
                HInput();
                ButtonPush();
                IndexChange();
            }
        }

        IEnumerator OpenWait()
        {
            while (myAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
            {
                yield return null;
            }
            enmRetMsg = MESSAGE.NONE;
        }

        IEnumerator CloseWait()
        {
            myAnim.SetTrigger("Close");
            // Set before the animation so a polling caller sees the answer at once. For example,
            // intSelectId 1 becomes YES.
            enmRetMsg = (MESSAGE)intSelectId;
            // Waits one frame so the animator can act on the Close trigger before normalizedTime
            // is read. Otherwise the already-finished open state could end the loop at once.
            yield return null;
            while (myAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
            {
                yield return null;
            }
            transform.gameObject.SetActive(false);
        }

        public void SelectConfirm()
        {
            //答えを待っている時だけ（開く途中や閉じ始めた後は受け付けない）
            if (enmRetMsg == MESSAGE.NONE)
            {
                insAds.PlayOneShot(adcConfirmSe);
                StartCoroutine(CloseWait());
            }
        }

        public void SetMessageBox(string strText)
        {
            txtTitle.text = strText;
            StartCoroutine(OpenWait());
        }

        public int SelectId
        {
            // Written by the Yes/No buttons on hover; IndexChange then moves the cursor on the
            // next update.
            get { return intSelectId; }
            set { intSelectId = value; }
        }
        public MESSAGE GetMessage
        {
            get { return enmRetMsg; }
        }

    }

}
