/*
 * Disables the UI_StageSelect component on hover, once UI_Button_Select_Base's STOP check passes.
 * A click adds nothing beyond the base handling.
 */
using UnityEngine;

namespace Assets.script.UI_ButtonControl
{
    public class UI_Button_Equip : UI_Button_Select_Base
    {
        protected override void CursolEnterProc2()
        {
            //プレイヤーなのでホバー時に何もせず親の処理を継続
            base.CursolEnterProc2();

            insUI_StageSelect.enabled = false;

        }

        protected override void CursolClickProc2()
        {
            base.CursolClickProc2();
        }
    }
}
