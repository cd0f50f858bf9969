/*
 * Leaves its second-stage hover and click hooks empty, so it gets only the base sounds and the
 * STOP-mode gating.
 */
using UnityEngine;
using Assets.script.UI_InterMission;

namespace Assets.script.UI_ButtonControl
{
    public class UI_Button_Nantoka : UI_Button_Select_Base
    {
        protected override void CursolClickProc2()
        {
            base.CursolClickProc2();
        }

        protected override void CursolEnterProc2()
        {
            base.CursolEnterProc2();
        }

    }
}
