/*
 * Acts as an equipment choice button. Hovering writes its weapon id as an int into the
 * UI_InitEquipChange and moves that screen's cursor; clicking asks it to confirm the equip.
 */
using UnityEngine;
using Assets.script.UI_InterMission;

namespace Assets.script.UI_ButtonControl
{
    public class UI_Button_EquipSelect : UI_ButtonBase
    {
        UI_InitEquipChange insUi_InitEquipChange;

        [SerializeField]
        [Tooltip("選択インデックス")]

        ItemLv.WEPON_ID enmWeponId = ItemLv.WEPON_ID.MAX;


        protected override void StartProc()
        {
            base.StartProc();

            // The lookup goes to the parent's parent, so the button must sit exactly two levels
            // below UI_InitEquipChange.
            insUi_InitEquipChange = transform.parent.parent.GetComponent<UI_InitEquipChange>();
        }

        protected override void CursolClickProc()
        {
            base.CursolClickProc();

            insUi_InitEquipChange.EquipConfirm();
        }

        protected override void CursolEnterProc()
        {
            base.CursolEnterProc();

            insUi_InitEquipChange.SelectIndex = (int)enmWeponId;

            insUi_InitEquipChange.ToMoveCursol();
        }
    }
}
