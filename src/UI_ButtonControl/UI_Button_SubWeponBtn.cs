/*
 * Handles a button on the sub-weapon select screen. A click dispatches to the UI_SubWeponSelect
 * action that matches enmSubBtnPtn, and hovering makes this button's value the screen's selected
 * index. Leaving sets the screen's SetOutConfirm flag. The screen reference is serialized and also
 * exposed through UiSubWeponSelect, which UI_Button_AmyuSamon_Select reads from its parent button.
 */
using Assets.script.Audio;
using Assets.script.UI_InterMission;
using UnityEngine;

namespace Assets.script.UI_ButtonControl
{
    /// <summary>
    /// サブウェポンセレクトシーンのボタン管理
    /// </summary>
    public class UI_Button_SubWeponBtn : UI_ButtonBase
    {
        [SerializeField]
        [Tooltip("ボタン動作属性")]
        public UI_SubWeponSelect.SELECT_INDEX enmSubBtnPtn = UI_SubWeponSelect.SELECT_INDEX.MAX;

        /// <summary>
        /// 親スクリプト
        /// </summary>
        public UI_SubWeponSelect UiSubWeponSelect
        {
            get => insUI_SubWepon;

            // The setter lets other code change which screen this button reports to.
            set => insUI_SubWepon = value;
        }

        [SerializeField]
        [Tooltip("サブウェポン選択親")]
        UI_SubWeponSelect insUI_SubWepon;

        [SerializeField]
        [Tooltip("カーソル選択")]
        private RectTransform rctCursol;

        private static Coroutine corCursolMove;

        //自分のトランスフォーム
        private RectTransform rectMyTran;

        protected override void StartProc()
        {
            rectMyTran = GetComponent<RectTransform>();
            base.StartProc();
        }

        protected override void CursolClickProc()
        {
            base.CursolClickProc();

            switch (enmSubBtnPtn)
            {
                case UI_SubWeponSelect.SELECT_INDEX.RETURN:
                    insUI_SubWepon.ReturnAction();
                    break;
                case UI_SubWeponSelect.SELECT_INDEX.WEPON_SELECT:
                    insUI_SubWepon.WeponAction();
                    break;
                case UI_SubWeponSelect.SELECT_INDEX.AMURET_SELECT:
                    insUI_SubWepon.AmuletAction();
                    break;
                case UI_SubWeponSelect.SELECT_INDEX.SAMON_SELECT:
                    insUI_SubWepon.SamonAction();
                    break;
                case UI_SubWeponSelect.SELECT_INDEX.START:
                    insUI_SubWepon.StartAction();
                    break;
                // SELECT_INDEX.MAX, the default, falls through here, so such a button gets only
                // the base click handling.
                default:
                    break;
            }
        }

        protected override void CursolEnterProc()
        {
            base.CursolEnterProc();

            if (corCursolMove != null)
            {
                StopCoroutine(corCursolMove);
                corCursolMove = null;
            }

            // UI_ButtonBase has already set Common.Initiative to MOUSE before this runs, and the
            // hovered button then becomes the selected index.
            insUI_SubWepon.SetSelectIndex = enmSubBtnPtn;
        }

        protected override void CursolOutProc()
        {
            base.CursolOutProc();

            // UiSubWeponSelect returns the same reference as insUI_SubWepon, so leaving raises
            // SetOutConfirm on the screen this button was given.
            UiSubWeponSelect.SetOutConfirm = true;
        }
    }
}
