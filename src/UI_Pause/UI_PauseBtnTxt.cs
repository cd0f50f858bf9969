/*
 * Links a pause menu button to the UI_PauseMenuWindow two levels up. Hovering selects this
 * button's entry, and clicking confirms the window's current entry.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.script.Input_Control;
using Assets.script.Option;
using Assets.script.Audio;

namespace Assets.script.UI_Pause
{
    public class UI_PauseBtnTxt : Option.UI_OptionBtnText_Base
    {
        private UI_PauseMenuWindow insPauseMenuWindow;

        [SerializeField,Tooltip("PauseButton")]
        private UI_PauseMenuWindow.PAUSE_CTRL enuPauseBtn = UI_PauseMenuWindow.PAUSE_CTRL.STOP;

        protected override void AwakeProc()
        {
            base.AwakeProc();
            // Expects the hierarchy window, then group, then button. At a different depth
            // GetComponent finds no window here.
            insPauseMenuWindow = transform.parent.parent.GetComponent<UI_PauseMenuWindow>();
        }

        protected override void CursolEnterProc()
        {
            base.CursolEnterProc();
            // Hovering writes the selection directly, except while the window is in STOP.
            if (insPauseMenuWindow.PauseCtrl != UI_PauseMenuWindow.PAUSE_CTRL.STOP)
            {
                insPauseMenuWindow.PauseCtrl = enuPauseBtn;
            }
        }

        protected override void CursolClickProc()
        {
            base.CursolClickProc();
            // ConfirmSelect acts on whatever entry the window holds, not on this button's own
            // value. During STOP it only plays the confirm sound and stays in STOP.
            insPauseMenuWindow.ConfirmSelect();
        }
    }
}
