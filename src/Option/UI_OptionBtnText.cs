/*
 * Text button in the option menu that passes pointer events on to its parent UI_OptionParent. On
 * hover, after the base select sound and mouse takeover, it sends its RETURN_TYPE to ConvertIndex.
 * A click calls SceneChangeSelect.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.Option
{
    public class UI_OptionBtnText : UI_OptionBtnText_Base
    {
        [SerializeField, Tooltip("管理してる親")]
        UI_OptionParent insUI_OptionParent;
        [SerializeField,Tooltip("タイプ")]
        UI_OptionParent.RETURN_TYPE enmRetType = UI_OptionParent.RETURN_TYPE.MAX;



        protected override void CursolEnterProc()
        {
            base.CursolEnterProc();
            this.insUI_OptionParent.ConvertIndex(enmRetType);
        }

        protected override void CursolOutProc()
        {
            base.CursolOutProc();
        }

        protected override void CursolClickProc()
        {
            base.CursolClickProc();
            insUI_OptionParent.SceneChangeSelect();
        }
    }
}
