/*
 * Lets a child button of a message box drive its parent. Hovering writes the button's answer into
 * the box's selection, and clicking confirms it. The immediate transform parent must carry
 * UI_MsgBox.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.script.UI_ButtonControl;

namespace Assets.script.UI_MessageBox
{
    /// <summary>
    /// メッセージボックスのボタン挙動共通設定
    /// Yes/No
    /// </summary>
    public class UI_MsgYesNoButton : UI_ButtonControl.UI_ButtonBase
    {
        /// <summary>
        /// Only used to choose a branch. The selection is written through MESSAGE values, so this
        /// order need not match MESSAGE.
        /// </summary>
        private enum BUTTON_TYPE
        {
            YES, NO
        }

        [SerializeField, Tooltip("ボタン別動作")]
        BUTTON_TYPE enmButton;

        UI_MsgBox insParentMsgBox;

        /// <summary>
        /// 継承クラス専用アウェイク
        /// </summary>
        protected override void AwakeProc()
        {
            base.AwakeProc();
            insParentMsgBox = transform.parent.GetComponent<UI_MsgBox>();
        }

        protected override void CursolClickProc()
        {
            base.CursolClickProc();
            // Turns off this button's event component first so a repeated click cannot confirm
            // again.
            myEvent.enabled = false;
            insParentMsgBox.SelectConfirm();
        }

        protected override void CursolEnterProc()
        {
            base.CursolEnterProc();
            if (enmButton == BUTTON_TYPE.YES)
            {
                insParentMsgBox.SelectId = (int)UI_MsgBox.MESSAGE.YES;
            }
            else if (enmButton == BUTTON_TYPE.NO)
            {
                insParentMsgBox.SelectId = (int)UI_MsgBox.MESSAGE.NO;
            }
        }

    }
}
