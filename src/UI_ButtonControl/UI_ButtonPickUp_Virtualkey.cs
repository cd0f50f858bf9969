/*
 * Extends the pickup button so that, after the base click handling and animation, a click writes
 * fMath into VirtualKeyInput's vertical or horizontal virtual key, depending on enmKey. With NONE,
 * the default, a click sets nothing.
 */
using UnityEngine;
using Assets.script.Input_Control;

namespace Assets.script.UI_ButtonControl
{
    public class UI_ButtonPickUp_Virtualkey : UI_ButtonPickUp
    {
        /// <summary>
        /// カーソルの入力
        /// </summary>
        protected override void CursolClickProc()
        {
            base.CursolClickProc();

            switch (enmKey)
            {
                case VERTUAL_KEY.V_INPUT:
                    VirtualKeyInput.VirtualVKey = fMath;
                    break;
                case VERTUAL_KEY.H_INPUT:
                    VirtualKeyInput.VirtualHKey = fMath;
                    break;
                default:
                    break;
            }
        }

        enum VERTUAL_KEY
        {
            V_INPUT,
            H_INPUT,
            NONE
        }

        [Header("----仮想キー----")]

        [Tooltip("キー操作ID")]
        [SerializeField]
        VERTUAL_KEY enmKey = VERTUAL_KEY.NONE;

        /// <summary>
        /// The value is written once per click and is not reset by this class.
        /// </summary>
        [Tooltip("入力数値")]
        [SerializeField]
        float fMath;
    }
}
