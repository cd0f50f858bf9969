/*
 * Runs the base hover and click handling, then calls CursolEnterProc2 or CursolClickProc2 only
 * when the referenced UI_StageSelect is not in SELECT_MODE.STOP. Subclasses override the ...2
 * hooks, which keeps the STOP check in front of their own behavior.
 */
using UnityEngine;
using Assets.script.UI_InterMission;

namespace Assets.script.UI_ButtonControl
{
    public class UI_Button_Select_Base : UI_ButtonBase
    {
        [SerializeField]
        [Tooltip("ステージセレクト")]
        protected UI_StageSelect insUI_StageSelect;

        protected override void CursolEnterProc()
        {
            base.CursolEnterProc();

            if (insUI_StageSelect.SelectMode != UI_StageSelect.SELECT_MODE.STOP)
            {
                CursolEnterProc2();
            }

        }

        protected override void CursolClickProc()
        {
            base.CursolClickProc();

            if (insUI_StageSelect.SelectMode != UI_StageSelect.SELECT_MODE.STOP)
            {
                CursolClickProc2();
            }

        }

        protected virtual void CursolEnterProc2()
        {

        }

        protected virtual void CursolClickProc2()
        {

        }

    }
}
