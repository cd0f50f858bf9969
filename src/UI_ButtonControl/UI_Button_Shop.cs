/*
 * Disables UI_StageSelect on hover when the mode is not STOP. Clicks add nothing beyond the base
 * handling.
 */
using UnityEngine;

namespace Assets.script.UI_ButtonControl
{
    public class UI_Button_Shop : UI_Button_Select_Base
    {
        protected override void CursolEnterProc2()
        {
            //ショップモードなのでホバー時に何もせず親の処理を継続
            base.CursolEnterProc2();

            insUI_StageSelect.enabled = false;
        }

        protected override void CursolClickProc2()
        {
            base.CursolClickProc2();
        }
    }
}
