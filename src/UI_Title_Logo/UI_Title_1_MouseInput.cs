/*
 * Makes a title-screen entry respond to the mouse for UI_Title_1. Hovering selects the entry and
 * moves the cursor to its height. Clicking passes the entry's mode to SceneSelect, which applies
 * its own guards.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.script.Audio;

namespace Assets.script.UI_Title_Logo
{
    public class UI_Title_1_MouseInput : UI_OptionBtnText
    {

        [SerializeField, Tooltip("選択カーソル")]
        private RectTransform rectSelectTran;

        [SerializeField, Tooltip("開始時アタッチ親")]
        private UI_Title_1 insUiTitle0;

        [SerializeField, Tooltip("タイトルモード")]
        private UI_Title_base.SELECT_MODE enmTitle = UI_Title_base.SELECT_MODE.NONE;

        /// <summary>
        /// 開始時呼び出し
        /// </summary>
        protected override void StartProc()
        {
            base.StartProc();
            adcConfirmSe = Common.ConfirmSeLoad();
            adcSelectSe = Common.SelectSeLoad();
        }

        protected override void CursolClickProc()
        {
            base.CursolClickProc();
            insUiTitle0.SceneSelect(enmTitle);
        }

        protected override void CursolEnterProc()
        {
            base.CursolEnterProc();
            // Because both indexes are synced, the base Update's CursolPosSet does not move the
            // cursor or play the select sound again for this hover.
            insUiTitle0.SelectIndexUpdate(enmTitle);
            Vector3 vec3Pos = rectSelectTran.position;
            vec3Pos.y = transform.position.y;
            rectSelectTran.position = vec3Pos;
        }
    }
}
